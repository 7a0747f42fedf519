/*
 * Sets boolean parameters on tutorial canvas Animators assigned in the inspector: one of four
 * panels, a panel-items animator, and two gif animators kept in step.
 */
using System.Collections.Generic;
using DG.Tweening;
using MiniGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialAnims : MonoBehaviour
{
    [SerializeField] private List<Animator> panels;
    [SerializeField] private Animator secondPanelItens;
    [SerializeField] private Animator gif1, gif2;
    
    public void PanelAnim(int firstPanel, string boolean, bool entry) //funçao de controle do animator do canvas
    {
        Animator animator = new Animator();
        // firstPanel is 1-based, so values 1 to 4 pick panels[0] to panels[3] and the list needs
        // at least four entries.
        switch (firstPanel)
        {
            case 1:
                animator = panels[0];
                break;
            case 2:
                animator = panels[1];
                break;
            case 3:
                animator = panels[2];
                break;
            case 4:
                animator = panels[3];
                break;
        }
        
        animator.SetBool(boolean, entry);
    }


    public void SecondPanelItensAnim(bool state)
    {
        secondPanelItens.SetBool("PlayAnim", state);
    }

    public void SetGifBoolean(string animator, bool state)
    {
        // Both gifs receive the same parameter so they stay in sync.
        gif1.SetBool(animator, state);
        gif2.SetBool(animator, state);
    }
    
    
}
