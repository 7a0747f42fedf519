/*
 * Slides menu buttons in from the left each time the object is enabled. Awake records each
 * button's layout position and replaces the list. OnEnable pushes each button 1000 units left of
 * its recorded position, and a coroutine tweens them back one at a time with DOTween.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
struct ButtonsAndPos
{
    public Transform button;
    /// <summary>
    /// Filled by Awake from the button's local position, not from the Inspector.
    /// </summary>
    [HideInInspector] public Vector3 pos;

    public ButtonsAndPos(Transform button, Vector3 pos)
    {
        this.button = button;
        this.pos = pos;
    }
}

public class MenuButtonsAnim : MonoBehaviour
{
    [SerializeField] private List<ButtonsAndPos> buttons;

    private void Awake()
    {
        // A new list is built because the struct copies given by foreach are read-only and cannot
        // have pos written back.
        List<ButtonsAndPos> temp = new List<ButtonsAndPos>();

        foreach (var t in buttons)
        {
            var entry = new ButtonsAndPos(t.button, t.button.localPosition);
            temp.Add(entry);
            t.button.localPosition = new Vector3(t.button.localPosition.x - 1000, t.button.localPosition.y,
                t.button.localPosition.z);
        }

        buttons = temp;
    }

    private void OnEnable()
    {
        foreach (var t in buttons)
            t.button.localPosition = new Vector3(t.pos.x - 1000, t.pos.y, t.pos.z);
        StartCoroutine(Couroutine());
    }

    private IEnumerator Couroutine()
    {
        yield return new WaitForSeconds(0.25f);
        foreach (var t in this.buttons)
        {
            t.button.DOLocalMove(t.pos, 1).SetEase(Ease.OutBack);
            // Each button starts its one second OutBack tween half a second after the previous
            // one, so neighbouring moves overlap.
            yield return new WaitForSeconds(0.5f);
        }
    }
}
