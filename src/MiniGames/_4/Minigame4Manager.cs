/*
 * Runs mini-game 4, a card quiz: each card is drawn at random from a right or a wrong list and
 * shown with its text, and the player answers whether it is right before the timer runs out. An
 * answer or a timeout counts the card. CheckEndGame then either ends the round after cardAmount
 * cards or plays the exit animation, which draws the next card. EndGame grades the score into a
 * win, a tie or an AI win and shows the end popup.
 */
using System.Collections;
using System.Collections.Generic;
using Zenbedor.UI;
using Misc;
using Misc.Audios;
using MiniGames._0.UI;
using MiniGames._2;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace MiniGames._4
{
    public class Minigame4Manager : MiniGameManagerBase
    {
        [SerializeField] private Image currentCard;
        [SerializeField] private List<BoardController.ImagesAndTexts> cardsRights = new List<BoardController.ImagesAndTexts>();
        [SerializeField] private List<BoardController.ImagesAndTexts> cardsWrong = new List<BoardController.ImagesAndTexts>();

        /// <summary>
        /// Cards per round; answers and timeouts both count toward it through currentAmount.
        /// </summary>
        private int cardAmount = 5;

        /// <summary>
        /// True when the current card came from cardsRights.
        /// </summary>
        private bool isRight;
        
        [SerializeField] private Timer timer;
        [SerializeField] private CountStartMiniGame countStartMiniGame;
        [SerializeField] private AnimationClip enterAnimation, exitAnimation, correctAnimation, wrongAnimation;
        [SerializeField] private Animation animation;

        private int pontosPlayer;

        public int PontosPlayer
        {
            get
            {
                return pontosPlayer;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                pontosPlayer = value;
                uiManager.SetTexts(pontosPlayer,0);
            
            }
        }

        [SerializeField] private UIMinigame2 uiManager;

        /// <summary>
        /// Open only from the end of the enter animation until an answer or a timeout.
        /// </summary>
        private bool _canClick;
        private int currentAmount;

        [SerializeField] private Transform feedback;
        private Animation _feedackAnim;
        [SerializeField] private AnimationClip feedackAnimEnter;
        [SerializeField] private AnimationClip feedackAnimExit;

        private GameObject _rightObj,_wrongObj;

        /// <summary>
        /// With 5 cards, the fifth answer or timeout ends the round; before that the card leaves
        /// and the next one is generated.
        /// </summary>
        private void CheckEndGame()
        {
            if (GameEnded)
            {
                return;
            }
            if (currentAmount>= cardAmount)
            {
                EndGame();
            }
            else
            {
                StartCoroutine(ExitCard(true));
            }
        }

        /// <summary>
        /// The wait used after both the enter and the exit animation.
        /// </summary>
        private float _timeToEnterCard = 1f;

        public override void Initialize()
        {
            // feedback's first child is the right mark and its second child is the wrong mark.
            _feedackAnim = feedback.GetComponent<Animation>();
            _rightObj = feedback.GetChild(0).gameObject;
            _wrongObj = feedback.GetChild(1).gameObject;
        }

        [SerializeField] private TextMeshProUGUI text;


        public void StartedGame()
        {
            countStartMiniGame.StarMiniGame();
        }

        public override void StartGame()
        {
            base.StartGame();
            StartCoroutine(GenerateCard());
        }

        public override void EndTutorial()
        {
            base.EndTutorial();
            StartedGame();
        }

        /// <summary>
        /// Grades with integer division, so cardAmount/2 is 2: 5 points is a win, 0 or 1 is an AI
        /// win, and 2 to 4 is a tie. GameEnded is set before the Manager check, so input stops even
        /// when no Manager exists.
        /// </summary>
        public override void EndGame()
        {
            base.EndGame();
            GameEnded = true;
            if (!Manager.Instance)
            {
                return;
            }
            if (PontosPlayer == cardAmount)
            {
                CurrentGameState = GameState.PlayerWinTheGame;
                MiniGamesController.Instance.EndMiniGame(CurrentGameState);
            }
            else if(PontosPlayer < cardAmount/2)
            {
                CurrentGameState = GameState.IaWinTheGame;
                MiniGamesController.Instance.EndMiniGame(CurrentGameState);
            } else
            {
                CurrentGameState = GameState.Tie;
                MiniGamesController.Instance.EndMiniGame(CurrentGameState);
            }
                

            var endPopup = Manager.Instance.GetEntity<EndGamePopup>();
            endPopup.Show();
            endPopup.End_Minigame4();
            Manager.Instance.PauseGame();
        }
        
        
        
        /// <summary>
        /// Flips a coin between the two lists, then picks a random card from the chosen one, which
        /// must not be empty. The card is removed after it is shown, so no card repeats within a
        /// round.
        /// </summary>
        public IEnumerator GenerateCard()
        {
            var random = Random.Range(0,2);

            var currentChoice = random == 0 ? cardsRights : cardsWrong;

            var choosed = Random.Range(0, currentChoice.Count);
            
            isRight = random == 0;
            currentCard.sprite = currentChoice[choosed].image;

            StartCoroutine(EnterCard());
            // The timer starts with the enter animation, and the text appears half a second later.
            timer.StartMiniGame();
            yield return new WaitForSeconds(0.5f);

            text.text = currentChoice[choosed].texts;
            
            if (random == 0)
            {
                cardsRights.RemoveAt(choosed);
            }
            else
            {
                cardsWrong.RemoveAt(choosed);
            }
        }

        private IEnumerator EnterCard()
        {
            animation.clip = enterAnimation;
            animation.Play();
            yield return new WaitForSeconds(_timeToEnterCard);
            _canClick = true;
        }
        
        private IEnumerator ExitCard(bool generateNextCard)
        {
            _canClick = false;
            // Clears the text so the next card enters blank until GenerateCard fills it.
            text.text = "";
            
            animation.clip = exitAnimation;
            animation.Play();
            yield return new WaitForSeconds(_timeToEnterCard);
            if (generateNextCard)
            {
                StartCoroutine(GenerateCard());
            }
        }
        /// <summary>
        /// Timeout path: counts the card as played without a point.
        /// </summary>
        private void EndTime()
        {
            timer.StopTimer();
            currentAmount += 1;
            _canClick = false;
            CheckEndGame();
        }

        public void AnswerButton(bool correct)
        {
            if (GameEnded)
            {
                return;
            }
            if (!_canClick) return;
            _canClick = false;
            // An answer is correct when the button matches the card: true on a card from
            // cardsRights scores, and so does false on one from cardsWrong.
            var answeredCorrectly = correct == isRight;
            currentAmount += 1;
            StartCoroutine(FeedBackCard(answeredCorrectly));
            timer.StopTimer();
        }
        
        /// <summary>
        /// Hides both marks, shows the one for this answer with its sound and animation, and after
        /// 1.5 seconds checks for the end of the round before playing the feedback exit.
        /// </summary>
        IEnumerator FeedBackCard(bool correct)
        {
            _rightObj.SetActive(false);
            _wrongObj.SetActive(false);
            _feedackAnim.clip = feedackAnimEnter;
            if (correct)
            {
                PontosPlayer += 1;
                AudioEvents.RightSound?.Invoke();
                animation.clip = correctAnimation;
                _rightObj.SetActive(true);
            }
            else
            {
                AudioEvents.WrongSound?.Invoke();
                animation.clip = wrongAnimation;
                _wrongObj.SetActive(true);
            }
            
            _feedackAnim.Play();
            animation.Play();
            yield return new WaitForSeconds(1.5f);
            
            CheckEndGame();
            _feedackAnim.clip = feedackAnimExit;
            _feedackAnim.Play();
        }

        /// <summary>
        /// Routes the base timer hook to EndTime.
        /// </summary>
        public override void EndTimer()
        {
            EndTime();
        }
    }
}
