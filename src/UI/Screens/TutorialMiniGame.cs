/*
 * Tutorial panels shown before a mini-game or the board. Start sets the pause state for the active
 * mini-game's scene, or for the board when no mini-game manager exists, then plays the entry
 * animation of panel 1. Moving forward or back plays the exit of the outgoing panel, waits 0.25
 * seconds, then plays the entry of the incoming one. StartMiniGame and StartBoard hide the
 * tutorial and hand control to the right manager.
 */
using System.Collections;
using System.Collections.Generic;
using Zenbedor.UI;
using Misc;
using MiniGames;
using _Scripts.Singleton;
using TMPro;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;
using BoardController;

namespace UI.Screens
{
    public class TutorialMiniGame : Zenbedor.UI.Screen
    {
        [SerializeField] TutorialAnims tutorialAnims;
        const float WaitPanelAnim = 0.25f;
        void Awake()
        {
            AssingButtons();            
        }
        void Start()
        {  
            if(MonoSingleton<MiniGameManagerBase>.Instance)
            {
                Manager.Instance.ShowPause(false, MonoSingleton<MiniGameManagerBase>.Instance.sceneNames);
            }
            else
            {
                Manager.Instance.ShowPause(false, SceneNames.BoardScreen);
            }                             
            tutorialAnims.PanelAnim(1, "Entry", true);            
        }      
        void AssingButtons()
        {

        }        

        public void GoToNextPanel(int index)
        {
            StartCoroutine(AnimNextPanel(index));
        }

        /// <summary>
        /// index is the panel being entered. For example, index 2 exits panel 1, waits 0.25 s, then
        /// enters panel 2.
        /// </summary>
        IEnumerator AnimNextPanel(int index)
        {
            tutorialAnims.PanelAnim(index - 1, "Entry", false);
            tutorialAnims.PanelAnim(index - 1, "Exit", true);
            yield return new WaitForSeconds(WaitPanelAnim);            
            tutorialAnims.PanelAnim(index, "Exit", false);
            tutorialAnims.PanelAnim(index, "Entry", true);
           // Entering panel 3 also starts its item animations, after one more 0.25-second wait.
           if(index == 3)
           {
                StartCoroutine(WaitToStartAnimsItensSecondPanel());
           }
        }
        IEnumerator WaitToStartAnimsItensSecondPanel()
        {
            yield return new WaitForSeconds(WaitPanelAnim);
            tutorialAnims.SecondPanelItensAnim(true);
        }
        public void BackToLastPanel(int index)
        {
            StartCoroutine(AnimBackPanel(index));
        }

        /// <summary>
        /// index is the panel being returned to, and index + 1 is the panel left. The panel-3 item
        /// animations are switched off as well.
        /// </summary>
        IEnumerator AnimBackPanel(int index)
        {
            tutorialAnims.PanelAnim(index, "Exit", false);
            tutorialAnims.PanelAnim(index + 1, "Entry", false);
            tutorialAnims.PanelAnim(index + 1, "Exit", true);
            yield return new WaitForSeconds(WaitPanelAnim);
            tutorialAnims.PanelAnim(index, "Entry", true);
            tutorialAnims.SecondPanelItensAnim(false);
        }
        public void StartMiniGame()
        {
            Hide();
            // Requires a mini-game manager to exist. Unlike Start, this method has no fallback to
            // the board.
            MonoSingleton<MiniGameManagerBase>.Instance.EndTutorial();
            Manager.Instance.ShowPause(true, MonoSingleton<MiniGameManagerBase>.Instance.sceneNames);
        }
        public void StartBoard()
        {
            Hide();            
            BoardManager.Instance.EndTutorial();
        }
    }
}
