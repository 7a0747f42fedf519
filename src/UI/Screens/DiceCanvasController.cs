/*
 * Runs the dice popup as a small sequence of steps counted in countParts. At step 0 it prompts for
 * a roll: the player rolls with a button, and the opponent rolls on its own after one second.
 * Rolling advances to step 1, which shows BoardManager.DiceValue after the same delay. The
 * next-part button advances to step 2, which resets the counter and asks BoardManager to close the
 * dice canvas. OnEnable restarts the sequence at step 0 on every show.
 */
using System.Collections;
using System.Collections.Generic;
using Zenbedor.UI;
using BoardController;
using DG.Tweening;
using MiniGames;
using TMPro;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Screens
{
    public class DiceCanvasController : Zenbedor.UI.Screen
    {
        [SerializeField] Button rollDiceButton;
        [SerializeField] Button nextPartButton;
        [SerializeField] Image descriptive;
        [SerializeField] Image descriptiveDiceValue;
        [SerializeField] TextMeshProUGUI descriptiveText;
        [SerializeField] TextMeshProUGUI diceValue;
        bool canClick;
        int countParts;
        const float waitToShowResult = 1f;
        /// <summary>
        /// Listeners are added here and not in OnEnable, so showing the screen again does not
        /// register them twice.
        /// </summary>
        void Awake()
        {
            AssingButtons();
        }
        void OnEnable()
        {
            countParts = 0;
            canClick = true;
            RollDice();
        }
        void AssingButtons()
        {
            rollDiceButton.onClick.AddListener(RollTheDice);
            nextPartButton.onClick.AddListener(NextPart);
        }
        void RollTheDice()
        {
            // canClick stays false from the roll until the result is shown. This blocks a second
            // roll while the one-second wait is running.
            if (canClick)
            {
                canClick = false;
                BoardManager.Instance.RollDice();
                // Moves from step 0 to step 1. RollDice is called only after the delay, so the
                // result text is drawn after BoardManager has produced the value.
                countParts++;
                StartCoroutine(ShowDiceResult());
            }                        
        }
        void NextPart()
        {            
            countParts++;
            // The normal path runs 1 to 2, and step 2 resets the counter itself. The wrap above 4
            // only catches values that skipped that reset.
            if(countParts > 4)
            {
                countParts = 0;
            }
            RollDice();
        }
        void RollDice()
        {            
            switch (countParts)
            {
                case 0:
                descriptive.gameObject.SetActive(true);
                descriptiveDiceValue.gameObject.SetActive(false);
                if (BoardManager.Instance.PlayerTurn)
                {
                    descriptiveText.text = "Clique em 'Jogar Dado' para descobrir quantas casas você vai andar.";
                    nextPartButton.gameObject.SetActive(false);
                    rollDiceButton.gameObject.SetActive(true);
                }
                else
                {
                    descriptiveText.text = "Aguarde seu oponente.";
                    // The opponent has no button, so this coroutine calls RollTheDice after
                    // waitToShowResult seconds.
                    StartCoroutine(WaitIARollDice());
                    nextPartButton.gameObject.SetActive(false);
                    rollDiceButton.gameObject.SetActive(false);
                }
                break;
                case 1:
                descriptive.gameObject.SetActive(false);
                descriptiveDiceValue.gameObject.SetActive(true);
                if (BoardManager.Instance.PlayerTurn)
                {
                    diceValue.text = "Você tirou o número " + BoardManager.Instance.DiceValue + " no dado.";
                }
                else
                {
                    diceValue.text = "Seu oponente tirou o número " + BoardManager.Instance.DiceValue + " no dado.";
                }
                nextPartButton.gameObject.SetActive(true);
                rollDiceButton.gameObject.SetActive(false);
                break;
                case 2:
                countParts = 0;
                // The counter is reset before the canvas is disabled, so the next roll also starts
                // at step 0.
                BoardManager.Instance.SetCanvasDiceDisable();                
                break;
            }
        }
        IEnumerator ShowDiceResult()
        {
            yield return new WaitForSeconds(waitToShowResult);
            RollDice();                                 
            canClick = true;
        }
        IEnumerator WaitIARollDice()
        {            
            yield return new WaitForSeconds(waitToShowResult);
            RollTheDice();
        }
    }
}
