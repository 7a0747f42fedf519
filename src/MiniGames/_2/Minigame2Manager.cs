/*
 * Runs a street-crossing race between the player and the computer over an ordered list of strips,
 * each side tracking its progress as an index into stripControllers. AddStrip advances one index
 * and refreshes the score text; two seconds later, if either index equals the strip count,
 * CheckWinners compares the indexes, switches to the last camera and ends the game three seconds
 * after that. The manager also picks the computer's slot, reacts to wrong picks with an animation
 * and a delayed re-enable of input, and holds the colours and materials that StreetCrossController
 * and StreetCrossSlot read through Instance. Initialize sets up every strip, EndTutorial reveals
 * the valid streets, and StartGame hides them again and opens input.
 */
using System.Collections;
using MiniGames._0.UI;
using Zenbedor.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace MiniGames._2
{
    public class Minigame2Manager : MiniGameManagerBase
    {
        [SerializeField]
        public List<StreetCrossController> stripControllers = new List<StreetCrossController>();

        public float timeToViewStreetCross = 2f;
        /// <summary>
        /// Percentage from 0 to 100 of computer turns that pick a wrong slot.
        /// </summary>
        public int chance = 20;
        public InputManagerMiniGame2 Inputs;

        public CamerasManager camerasManager;

        public int PlayerStripIndex;
        public int IAStripIndex;

        public List<Sprite> numbersSprites;
        public CountStartMiniGame countStartMiniGame;
        public GameObject sprinkles;

        public Color redColor;
        public Color greenColor;
        public Color whiteColor;

        public Material redLow;
        public Material redHigh;
        public Material greenLow;
        public Material greenHigh;

        [SerializeField]
        private UIMinigame2 uiManager;

        public StreetCrossController GetStrip(StreetCrossSlot slot)
        {
           // LINQ First throws when no strip contains the slot, so the slot must belong to one of
           // stripControllers.
           return stripControllers.First(c=> c.streets.Exists(g=> g.street == slot));
        }

        public void AddStrip(bool player)
        {
            if (player)
                PlayerStripIndex++;
            else
                IAStripIndex++;
            uiManager.SetTexts(PlayerStripIndex, IAStripIndex);
            // Each advance starts its own delayed check; after the first one ends the game,
            // GameEnded makes later CheckWinners calls return early.
            StartCoroutine(DelayToCheckWinners());

        }
        
        IEnumerator DelayToCheckWinners()
        {
            yield return new WaitForSeconds(2);
            // The test is for equality, so only an index that lands exactly on
            // stripControllers.Count triggers the result.
            if(PlayerStripIndex == stripControllers.Count || IAStripIndex == stripControllers.Count)
                CheckWinners();
        }

        /// <summary>
        /// Indexes the list directly, so the chosen side's index must still be below
        /// stripControllers.Count.
        /// </summary>
        public void FadeStrip(bool player)
        {
            Debug.Log("FadeStrip");
            if (player)
                stripControllers[PlayerStripIndex].SetTransparency();
            else
                stripControllers[IAStripIndex].SetTransparency();
        }

        public IEnumerator CameraChange(float time)
        {
            FadeStrip(true);
            yield return new WaitForSeconds(time);
            // Camera priority is chosen one past the player's strip index after the player's
            // current strip starts fading.
            camerasManager.ChangeCameraPriority(PlayerStripIndex+1);
        }

        void InvisibleStreet()
        {
            foreach (StreetCrossController streetCrossController in stripControllers)
            {
                foreach (var VARIABLE in streetCrossController.streets)
                {
                    // Every semaphore is set to red first, so after StreetVisible below only the
                    // valid slot of each strip shows green.
                    streetCrossController.HighLightSemaphore(VARIABLE.street, true);
                }
                   
            }

            foreach (StreetCrossController streetCrossController in stripControllers)
            {
                streetCrossController.StreetVisible(true);
            }

            StartCoroutine(camerasManager.Animation());
        }
        public StreetCrossSlot ChooseStreetIa()
        {
            
            // The roll is 0 to 99. With chance at 20, a roll of 57 is at least 20 and the first
            // valid slot is returned, about 80 percent of the time; a roll of 12 instead collects
            // the invalid slots and returns a random one.
            var Chance = UnityEngine.Random.Range(0, 100);
            List<StreetCrossSlot> streets = new List<StreetCrossSlot>();
            foreach (StreetsAndSemaphores VARIABLE in stripControllers[IAStripIndex].streets)
            {
                if (Chance >= chance)
                {
                    if (!VARIABLE.street.IsValid)
                        continue;
                    return VARIABLE.street;
                }
                else
                {
                    if(!VARIABLE.street.IsValid)
                        streets.Add(VARIABLE.street);
                } 
            }

            // Relies on the strip holding the single valid slot set by GenerateRandomStreet and at
            // least one invalid slot.
            return streets[UnityEngine.Random.Range(0, streets.Count)];
        }

        public void Wrong(StreetCrossSlot slot, bool ia)
        {
            if (ia)
            {
                // The computer's animation is switched off again after four seconds by DelayTonto,
                // which also re-enables clicks.
                iaAnimationsManager.SetAnimation("Tonto", true);
                StartCoroutine(DelayTonto());
            }
            else
            {
                playerAnimationsManager.SetAnimation("Tonto", true);
                // For the player, HightLightRight shows only the correct number after one second,
                // then two seconds later stops the animation and re-enables clicks.
                StartCoroutine(HightLightRight());
            }
        }

        IEnumerator DelayTonto()
        {
            yield return new WaitForSeconds(4);
            BackTonto(false);
        }

        void BackTonto(bool player)
        {
            if (player)
                playerAnimationsManager.SetAnimation("Tonto", false);
            else
                iaAnimationsManager.SetAnimation("Tonto", false);
           
            Inputs.CanClick = true;
        }

        IEnumerator HightLightRight()
        {
            yield return new WaitForSeconds(1);
            stripControllers[PlayerStripIndex].HightLightRightNumber();
            yield return new WaitForSeconds(2);
            BackTonto(true);
        }
        public override void Initialize()
        {
            foreach (StreetCrossController streetCrossController in stripControllers)
            {
                streetCrossController.Started();
            }
        }

        public override void EndTutorial()
        {
            base.EndTutorial();
            InvisibleStreet();
        }

        public override void EndGame()
        {
            base.EndGame();
            // Unity's implicit bool is false when no Manager exists, so the result is not reported
            // and no popup is shown in that case.
            if (!Manager.Instance)
                return;
            
            MiniGamesController.Instance.EndMiniGame(CurrentGameState);

            EndGamePopup popup = Manager.Instance.GetEntity<EndGamePopup>();
            popup.Show(null);

            popup.EndGame_MiniGame2();
            Manager.Instance.PauseGame();
        }

        public override void StartGame()
        {
            base.StartGame();
            // StreetVisible(false) turns each valid slot's number white and its semaphore red,
            // hiding the answers revealed during the tutorial.
            foreach (StreetCrossController streetCrossController in stripControllers)
            {
                streetCrossController.StreetVisible(false);
            }

            // endApresentation is what lets InputManagerMiniGame2.Update start taking clicks.
            endApresentation = true;
            Inputs.CanClick = true;
        }

        public void StartedGame()
        {
            countStartMiniGame.StarMiniGame();
        }

        public void CheckWinners()
        {
            
            if (GameEnded)
            {
                return;// Se jogo Ja estiver acabado Retornar.
            }
            
            
            
            Debug.Log("CheckWinners");
            // Compara quantidade de faixas instaladas e determina um vencedor:
            if (PlayerStripIndex == IAStripIndex)
            {
                // Equal progress, for example 3 strips each, is a tie; otherwise the side with the
                // higher index wins.
                CurrentGameState = GameState.Tie;
            }
            else if (PlayerStripIndex > IAStripIndex)
            {
                CurrentGameState = GameState.PlayerWinTheGame;
            }
            else
            {
                CurrentGameState = GameState.IaWinTheGame;

            }

            // The last camera in the list is used for the end view.
            camerasManager.ChangeCameraPriority(camerasManager.cameras.Count -1);
            StartCoroutine(DelayEndGame());
        }

        IEnumerator DelayEndGame()
        {
            // GameEnded is set before the wait, so input stops at once and repeated CheckWinners
            // calls return before the popup appears.
            GameEnded = true;
            sprinkles.SetActive(true);
            yield return new WaitForSeconds(3);
            Inputs.CanClick = false;
            EndGame();
        }
    }
  
   
}
