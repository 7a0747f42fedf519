/*
 * Base screen switcher that keeps a list of screens (telas) and a current index. It shows one
 * screen at a time by disabling all of them and enabling the chosen one. NextTela steps the index
 * by dir within bounds, and subclasses override it to add conditions.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel : MonoBehaviour
{
    [SerializeField] public List<GameObject> telas;
    public int index;

    public int GetTela()
    {
        return index;
    }

    public void ResetPanel()
    {
        foreach (GameObject tela in telas)
        {
            tela.SetActive(false);
        }
    }

    public void ShowTela()
    {
        ResetPanel();
        telas[index].SetActive(true);
    }

    public void ShowTela(int tela)
    {
        ResetPanel();
        telas[tela].SetActive(true);

        // Only showing screen 0 resets index; any other screen number leaves index unchanged.
        if (tela == 0)
        {
            index = 0;
        }
    }

    public virtual bool NextTela(int dir)
    {
        index += dir;

        // An out-of-bounds step is reverted. Example: with 3 screens, index 2 and dir 1, index
        // becomes 3, goes back to 2, and the call returns false.
        if (index > telas.Count - 1 || index < 0)
        {
            index -= dir;
            return false;
        }

        ShowTela();
        return true;
    }
}
