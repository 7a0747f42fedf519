/*
 * Runs the card drawn on the board for the current turn. It shows the card's text and image, and
 * it works out how many houses the current character moves and in which direction. OnEnable reads
 * the turn's slot index and the chosen colour, then fills the card. Red cards move back and green
 * cards move forward, both at once. Yellow cards show a true/false question, and the direction is
 * set only after AnswerButton and ConfirmPopup have run. ButtonGo then applies the move to
 * BoardManager and hands control back to the board scene.
 */
using Zenbedor.UI;
using BoardController;
using Misc;
using Misc.Audios;
using MiniGames;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.Singleton;

namespace UI.Screens
{
    public class CardsScreen : Zenbedor.UI.Screen
    {
        /// <summary>
        /// Each colour keeps its own list of cards: questions for yellow, right for green and wrong
        /// for red. Each list must hold at least one entry, because the draw in CheckCardRepeated
        /// indexes into it.
        /// </summary>
        [SerializeField] List<Question> questions = new List<Question>();
        [SerializeField] List<ImagesAndTexts> right = new List<ImagesAndTexts>();
        [SerializeField] List<ImagesAndTexts> wrong = new List<ImagesAndTexts>();        
        
        [SerializeField] GameObject falseOrTrueButtonsObj;        
        [SerializeField] GameObject informationHousesToWalk;
        [SerializeField] TextMeshProUGUI txtMainText;
        [SerializeField] TextMeshProUGUI informationWalkToText;
        [SerializeField] Image mainImage;
        [SerializeField] GameObject confirmButton;
        [SerializeField] GameObject _rightObj, _wrongObj;        
        /// <summary>
        /// Set by slots.Walk and shown as the number of houses. ButtonGo multiplies it by direction
        /// to get the target slot.
        /// </summary>
        int walkValue;
        int questionSelected; 
        int index;
        int direction;
        /// <summary>
        /// Scratch list of the card indices still allowed in the current draw. It is cleared on
        /// every call to CheckCardRepeated.
        /// </summary>
        List<int> options = new List<int>();

        BoardController.CardType choosed;
        /// <summary>
        /// The draw history for each colour. These lists are never reset in OnEnable, so repeats
        /// are avoided across every card shown while this component exists.
        /// </summary>
        List<int> redCardsRepeated = new List<int>();
        List<int> yellowCardsRepeated = new List<int>();
        List<int> greenCardsRepeated = new List<int>();
        /// <summary>
        /// Points at one of the three history lists and is reassigned on each draw.
        /// </summary>
        List<int> list = new List<int>();
        bool rightAnswer;
        
        //Animation
        [SerializeField] Animation _feedackAnim;
        [SerializeField] AnimationClip feedackAnimEnter;
        [SerializeField] AnimationClip feedackAnimExit;
        /// <summary>
        /// Set only when the opponent answers a yellow card correctly. It is read and cleared by
        /// ButtonGo.
        /// </summary>
        bool dontWalk;
        void OnEnable()
        {       
            // Cache the current character's slot before the walk distance is computed from it.
            index = BoardManager.Instance.PlayerTurn ? BoardManager.Instance.SlotIndex_Player : BoardManager.Instance.SlotIndex_IA;
            choosed = BoardController.SemaphoreController.Instance.Choosed;
            SetCard();
        }
        void SetCard()
        {
            GenerateRandomCardInformation();
        }
        void GenerateRandomCardInformation()
        {  
            // Hide both panels first, so that each card colour turns on only the panel it uses.
            falseOrTrueButtonsObj.SetActive(false);
            informationHousesToWalk.SetActive(false);
            switch (choosed)
            {   
                case BoardController.CardType.Red:
                direction = -1;
                informationHousesToWalk.SetActive(true);                
                walkValue = BoardManager.Instance.slots.Walk(index, -1);                
                var draw = CheckCardRepeated(wrong.Count, BoardController.CardType.Red);
                SetInformation(wrong[draw].image, wrong[draw].texts);
                if (BoardManager.Instance.PlayerTurn)
                {
                    // One house reads "CASA". Two or more read "CASAS", and a value of 0 also
                    // reads "CASA".
                    string steps = walkValue > 1 ? "CASAS" : "CASA";
                    informationWalkToText.text = string.Format("VOLTE {0} {1}.", walkValue, steps);
                }
                else
                {
                    string steps = walkValue > 1 ? "CASAS" : "CASA";
                    informationWalkToText.text = string.Format("OPONENTE VOLTE {0} {1}.", walkValue, steps);
                }
                break;
                case BoardController.CardType.Yellow:
                falseOrTrueButtonsObj.SetActive(true);
                questionSelected = CheckCardRepeated(questions.Count, BoardController.CardType.Yellow);
                SetInformation(questions[questionSelected].image, questions[questionSelected].texts);
                break;
                case BoardController.CardType.Green:
                var index2 = CheckCardRepeated(right.Count, BoardController.CardType.Green);
                direction = 1;
                informationHousesToWalk.SetActive(true);                
                walkValue = BoardManager.Instance.slots.Walk(index, 1);
                SetInformation(right[index2].image, right[index2].texts);
                if (BoardManager.Instance.PlayerTurn)
                {
                    string steps = walkValue > 1 ? "CASAS" : "CASA";                    
                    informationWalkToText.text = string.Format("AVANCE {0} {1}.", walkValue, steps);
                }
                else
                {
                    string steps = walkValue > 1 ? "CASAS" : "CASA";
                    informationWalkToText.text = string.Format("OPONENTE AVANCE {0} {1}.", walkValue,steps);
                }
                break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }        

        /// <summary>
        /// Picks a random card index in [0, count) that was not drawn recently for this colour. The
        /// history resets once it holds count entries, so with 5 cards five distinct draws happen
        /// before repeats become possible. count must be at least 1 or the options list stays empty
        /// and indexing throws.
        /// </summary>
        int CheckCardRepeated(int count, BoardController.CardType type)
        {
            options.Clear();
            if (type == BoardController.CardType.Red)
            {
                // Assignment copies the reference, not the list, so the Add at the end of this
                // method writes straight into that colour's history.
                list = redCardsRepeated;
            }
            else if (type == BoardController.CardType.Yellow)
            {
                list = yellowCardsRepeated;
            }
            else if (type == BoardController.CardType.Green)
            {
                list = greenCardsRepeated;
            }
            // Once every index has been drawn, the history is emptied and all cards become
            // available again.
            if (list.Count >= count)
            {
                list.Clear();
            }
            for (int i = 0; i < count; i++)
            {                
                if(!list.Contains(i))
                {
                    options.Add(i);
                }
            }
            var random = options[UnityEngine.Random.Range(0, options.Count)];
            list.Add(random);
            return random;
        }

        void SetInformation(Sprite image, string text)
        {
            txtMainText.text = text;
            mainImage.sprite = image;
        }        

        public void AnswerButton(bool option)
        {
            // Only the result is stored here; nothing moves yet. A later call replaces it, so the
            // last button pressed before confirming wins.
            rightAnswer = option == questions[questionSelected].isTrue;
            confirmButton.SetActive(true);            
        }
        /// <summary>
        /// If the choice is declined, only the confirm button is hidden, so the player can answer
        /// again.
        /// </summary>
        public void ConfirmPopup(bool yes)
        {            
            confirmButton.SetActive(false);
            if (!yes)
            {
                return;
            }
            // The sign is mirrored for the opponent. A right answer gives +1 for the player and -1
            // for the opponent, and a wrong answer gives -1 for the player and +1 for the
            // opponent.
            if(BoardManager.Instance.PlayerTurn)
            {
                direction = rightAnswer ? 1 : -1;
            }
            else
            {
                direction =  rightAnswer ? -1 : 1;
            }
            _rightObj.SetActive(false);
            _wrongObj.SetActive(false);
            // The enter clip plays now, and ExitFeedBack switches to the exit clip one second
            // later.
            _feedackAnim.clip = feedackAnimEnter;
            _feedackAnim.Play();
            walkValue = BoardManager.Instance.slots.Walk(index, direction);
            if (rightAnswer)
            {
                _rightObj.SetActive(true);
                if (BoardManager.Instance.PlayerTurn)
                {
                    string steps = walkValue > 1 ? "CASAS" : "CASA";
                    informationWalkToText.text = string.Format("AVANCE {0} {1}.", walkValue, steps);
                }
                else
                {
                    // With this flag set, ButtonGo sends -1 as the slot and skips the slot update
                    // and the pause call.
                    dontWalk = true;
                    informationWalkToText.text = "OPONENTE PERMANEÇA NA CASA.";
                }
                AudioEvents.Right2Sound?.Invoke();
            }
            else
            {
                _wrongObj.SetActive(true);
                if (BoardManager.Instance.PlayerTurn)
                {                    
                    string steps = walkValue > 1 ? "CASAS" : "CASA";
                    informationWalkToText.text = string.Format("VOLTE {0} {1}.", walkValue, steps);
                }
                else
                {
                    string steps = walkValue > 1 ? "CASAS" : "CASA";
                    informationWalkToText.text = string.Format("OPONENTE AVANCE {0} {1}.", walkValue, steps);
                }
                AudioEvents.WrongSound?.Invoke();
            }
            StartCoroutine(ExitFeedBack());
            falseOrTrueButtonsObj.SetActive(false);
            informationHousesToWalk.SetActive(true);
        }
        System.Collections.IEnumerator ExitFeedBack()
        {
            yield return new WaitForSeconds(1);
            _feedackAnim.clip = feedackAnimExit;
            _feedackAnim.Play();
            yield break;
        }
        /// <summary>
        /// Example: the player is on slot 10 with walkValue 3 and direction -1, so slotIndex
        /// becomes 7. That value is stored in SlotIndex_Player and passed to CharactersBoards.Walk.
        /// </summary>
        public void ButtonGo()
        {
            Hide();
            _rightObj.SetActive(false);
            _wrongObj.SetActive(false);
            if (dontWalk)
            {
                BoardManager.Instance.CharactersBoards.Walk(direction, -1, BoardManager.Instance.PlayerTurn);
                dontWalk = false;
                return;
            }
            var slotIndex = (BoardManager.Instance.PlayerTurn ? BoardManager.Instance.SlotIndex_Player : BoardManager.Instance.SlotIndex_IA) + walkValue * direction;
            if (BoardManager.Instance.PlayerTurn)
            {                
                BoardManager.Instance.SlotIndex_Player = slotIndex;
            }
            else
            {
                BoardManager.Instance.SlotIndex_IA = slotIndex;
            }
            BoardManager.Instance.CharactersBoards.Walk(direction, slotIndex, BoardManager.Instance.PlayerTurn);
            Manager.Instance.ShowPause(true, SceneNames.BoardScreen);
        }
    }
}
