/*
 * Runs the turn flow of a two-character board game. SetDiceEnable flips PlayerTurn through
 * ChangeTurn and, after a short delay, updates the turn UI. ReciveDiceValue adds the roll to the
 * moving character's slot index, and SetCanvasDiceDisable hands that index to
 * CharactersBoard.Walk. When the walk ends, CharactersBoard calls ShowBlockType or BackToGame.
 * These end the game, play the feedback for a semaphore or minigame slot, or go straight on to the
 * next turn. While IsInMiniGame or IsInSemaphore is set, SetDiceEnable does nothing; BackToGame
 * clears both flags before it calls SetDiceEnable. GameEnded names the winner from whose turn it
 * is, opens the doors and loads the winner scene.
 */
using Zenbedor.UI;
using UI.Screens;
using CameraController;
using DG.Tweening;
using MiniGames;
using MiniGames._0.UI;
using Misc.Audios;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BoardController
{
    public class BoardManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake by the first copy; any later copy destroys its own GameObject.
        /// WaitToEndGame passes this instance to Destroy at the end of the game.
        /// </summary>
        public static BoardManager Instance;

        [SerializeField] private CharactersBoard charactersBoard;
        [SerializeField] private CharactersBoardUi charactersBoardUi;
        [SerializeField] private DiceCanvasController diceCanvas;
        [SerializeField] private GameUI gameUI;
        [SerializeField] private CameraCinemachine cameraCinemachine;
        [SerializeField] private Dice diceScript;
        [SerializeField] private MiniGamesController miniGamesController;
        [SerializeField] public Slots slots;
        [SerializeField] private FollowCharacter followCharacter;
        private SchoolDoors schoolDoors;

        public GameObject Player { get { return player; } }
        public GameObject IA { get { return ia; } }

        [SerializeField] private GameObject player;
        [SerializeField] private GameObject ia;
        [SerializeField] private GameObject miniGameController;
        [SerializeField] private SemaphoreController semaphoreController;
        [SerializeField] private GameObject BoardSlots;
        [SerializeField] private GameObject cenary;
        [SerializeField] private GameObject boardCameras;
        [SerializeField] private GameObject gamePanelCanvas;
        [SerializeField] private TextMeshProUGUI winnerText;
        [SerializeField] private GameObject dice;
        [SerializeField] private GameObject panelDice;
        [SerializeField] private GameObject cam;

        private int diceValue;
        private int diceValueAUX;

        private bool firtsRollDice;

        public bool GameOver { get { return gameOver; } }
        public bool IsInMiniGame { get { return isInMiniGame; } set { isInMiniGame = value; } }
        public bool IsInSemaphore { get { return isInSemaphore; } set { isInSemaphore = value; } }

        private bool isInMiniGame;
        private bool isInSemaphore;

        public bool FirstRollDice { get { return firtsRollDice; } set { firtsRollDice = value; } }

        public int DiceValue { get { return diceValue; } set { diceValue = value; } }
        public int SlotIndex_Player { get { return slotIndex_Player; } set { slotIndex_Player = value; } }
        public int SlotIndex_IA { get { return slotIndex_IA; } set { slotIndex_IA = value; } }
        public bool PlayerTurn { get { return playerTurn; } set { playerTurn = value; } }

        private const float waitStartTransition = 1;
        private const float waitTransition = 1;
        private const float endApresentation = 0.5f;
        private const float WaitCharactersWalkFeedback = 1f;
        private const float WaitAnimPopup = 0.31f;
        public bool AnimationChangeTurnOver = true;

        public List<GameObject> board;

        private bool gameOver;

        [SerializeField] private GameObject Semaforo;
        [SerializeField] private GameObject Minigame;
        private Vector3[] listPositionsSemaforo;
        private Vector3[] listaPositionsMinigame;
        /// <summary>
        /// Local position of Semaforo, captured in Start. FeddBackSlot restores it to whichever
        /// banner it animated, Semaforo or Minigame.
        /// </summary>
        private Vector3 InitialPos;

        private int slotIndex_Player;
        private int slotIndex_IA;

        private bool playerTurn;

        public CharactersBoard CharactersBoards { get { return charactersBoard; } }


        private void Start()
        {
            InitialPos = Semaforo.transform.localPosition;
        }

        private void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            // Starts false so that the first ChangeTurn, reached through SetDiceEnable, flips it
            // to true and the player moves first.
            PlayerTurn = false;
        }

        public void EndTutorial()
        {
            Manager.Instance.ShowPause(true, global::Misc.SceneNames.BoardScreen);
            CamerasMovimentBoard.Instance.EndTutorial();
        }
        /// <summary>
        /// Entry point for the first turn: after a 0.5 s wait it goes through SetDiceEnable, so the
        /// first turn is also blocked while a special-slot flag is set.
        /// </summary>
        public void StartTheCoroutine()
        {
            StartCoroutine(WaitApresentation());
        }

        private IEnumerator WaitApresentation()
        {
            yield return new WaitForSeconds(endApresentation);
            SetDiceEnable();
        }

        /// <summary>
        /// Clears AnimationChangeTurnOver and refreshes the turn UI and camera only after the 0.5 s
        /// delay; by then PlayerTurn already holds the new turn.
        /// </summary>
        private IEnumerator WaitChangeTurn()
        {
            yield return new WaitForSeconds(endApresentation);
            AnimationChangeTurnOver = false;
            ShowCharacterTurn();
            cameraCinemachine.SetCharactersPositions();
        }
        /// <summary>
        /// The flip happens before the coroutine starts, so everything in WaitChangeTurn sees the
        /// character whose turn is starting.
        /// </summary>
        public void ChangeTurn()
        {
            PlayerTurn = !PlayerTurn;
            StartCoroutine(WaitChangeTurn());
        }

        /// <summary>
        /// Shows the current turn with its animation without flipping PlayerTurn.
        /// </summary>
        public void ChangeTurnJustToShowFirstTime()
        {
            charactersBoardUi.SetCount();
            charactersBoardUi.ChangeTurnWithAnimation(PlayerTurn);
        }

        public void ShowCharacterTurn()
        {
            gameUI.SetTurn();
            charactersBoardUi.ChangeTurnWithAnimation(PlayerTurn);
        }

        public void Follow(Vector3 position, float speed, bool goToDice)
        {
            followCharacter.Follow(position, speed, goToDice);
        }

        public void CharactersHello()
        {
            charactersBoard.CharactersHello();
        }

        /// <summary>
        /// Turn advance point. While a semaphore or minigame flow is running it returns without
        /// changing the turn.
        /// </summary>
        public void SetDiceEnable()
        {
            if(IsInMiniGame || IsInSemaphore) return;

            ChangeTurn();
        }

        public void ShowDice()
        {
            dice.SetActive(true);
            panelDice.SetActive(true);
        }

        public void RollDice()
        {
            diceScript.RollDice();
        }

        /// <summary>
        /// Stores an absolute slot index, not a step. For example, the player on slot 4 rolling 3
        /// gets SlotIndex_Player 7. The sum is not clamped, so it can pass the last slot; Walk and
        /// ShowBlockType treat that as reaching the end.
        /// </summary>
        public void ReciveDiceValue(int value)
        {
            DiceValue = value;

            if (PlayerTurn) SlotIndex_Player += DiceValue;
            else SlotIndex_IA += DiceValue;

            diceValueAUX = DiceValue;
        }

        /// <summary>
        /// Must follow ReciveDiceValue, because SetSlotIndex reads the index that call updated.
        /// </summary>
        public void SetCanvasDiceDisable()
        {
            dice.SetActive(false);
            Manager.Instance.GetEntity<DiceCanvasController>().Hide();
            SetSlotIndex();
        }

        /// <summary>
        /// Sends the moving character's target index with direction 1; CharactersBoard.Walk
        /// resolves it to that slot's anchor position.
        /// </summary>
        public void SetSlotIndex()
        {
            if (PlayerTurn) charactersBoard.Walk(DIRECTION_CONST, SlotIndex_Player, PlayerTurn);
            else charactersBoard.Walk(DIRECTION_CONST, SlotIndex_IA, PlayerTurn);
        }
        private const int DIRECTION_CONST = 1;

        /// <summary>
        /// Only the offset list reaches the camera controller.
        /// </summary>
        public void SendListToCamera(List<Vector3> slotOffsetPositions, int boardsize)
        {
            CamerasMovimentBoard.Instance.ReviceFinalPos(slotOffsetPositions);
        }

        public void ShowHousesToEnd()
        {
            gameUI.CountHousesToEnd();
        }

        /// <summary>
        /// Receives the built level. CharactersBoard places both characters on slot 0, and Slots
        /// keeps the list for its step choices. SchoolDoors is looked up here, and WaitToEndGame
        /// uses it, so this must run before any game end.
        /// </summary>
        public void BoardEnded(List<GameObject> level)
        {
            board = level;
            charactersBoard.EndBoard(level);
            slots.OnReciveList(level);
            schoolDoors = FindObjectOfType<SchoolDoors>();
        }

        public void SetFinalHouseText(int housetxt)
        {
            gameUI.SetFinalHouseText(housetxt);
        }

        /// <summary>
        /// Reaching or passing the last slot ends the game, and nothing of a slot runs after it.
        /// </summary>
        public void ShowBlockType(List<GameObject> board, int index)
        {
            if (index >= board.Count - 1)
            {
                GameEnded();
                return;
            }

            // Special slots turn pause off (ShowPause false) while their feedback plays; plain
            // slots turn it back on and schedule the next turn. A slot with any other tag starts
            // nothing here, so the turn does not advance from this call.
            if (board[index].CompareTag("SpecialMiniGameSlot"))
            {
                Manager.Instance.ShowPause(false, global::Misc.SceneNames.BoardScreen);
                StartCoroutine(FeddBackSlot(false));
            }
            else if (board[index].CompareTag("SpecialSemaphoreSlot"))
            {
                Manager.Instance.ShowPause(false, global::Misc.SceneNames.BoardScreen);
                StartCoroutine(FeddBackSlot(true));
            }
            else if (board[index].CompareTag("EmptySlot") || board[index].CompareTag("Untagged"))
            {
                Manager.Instance.ShowPause(true, global::Misc.SceneNames.BoardScreen);
                StartCoroutine(WaitApresentation());
            }
        }

        void Update()
        {
        }

        /// <summary>
        /// Timeline: the banner moves to the screen centre over 1.5 s. After 1 s its children
        /// bounce, then after 1.5 s it slides 3000 units right. The flags are set and the semaphore
        /// popup or minigame starts, and 1.5 s later the banner returns to InitialPos.
        /// </summary>
        IEnumerator FeddBackSlot(bool isSemaphore)
        {
            AudioEvents.EspecialSlot?.Invoke();

            GameObject parentGameObj;

            if (isSemaphore)
                parentGameObj = Semaforo;
            else parentGameObj = Minigame;

            // Uses half the screen width and height in pixels as the target world position.
            parentGameObj.transform.DOMove(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0), 1.5f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(1f);

            for (int j = 0; j < 2; j++)
                for (int i = 0; i < parentGameObj.transform.childCount; i++)
                {
                    // Each child rises 45 units and comes back (two yoyo loops of 0.2 s), with
                    // children staggered 0.05 s apart; the outer loop runs the whole wave twice.
                    parentGameObj.transform.GetChild(i).transform.DOLocalMove(new Vector3(parentGameObj.transform.GetChild(i).transform.localPosition.x, parentGameObj.transform.GetChild(i).transform.localPosition.y + 45, 0), 0.2f).SetEase(Ease.Flash).SetLoops(2, LoopType.Yoyo);
                    yield return new WaitForSeconds(0.05f);
                }


            yield return new WaitForSeconds(1.5f);

            parentGameObj.transform.DOMove(new Vector3(parentGameObj.transform.position.x + 3000, parentGameObj.transform.position.y, 0), 1.2f).SetEase(Ease.Linear);
            
            // Exactly one flag ends up true. It keeps SetDiceEnable from advancing the turn until
            // BackToGame clears both.
            IsInSemaphore = isSemaphore;
            IsInMiniGame = !isSemaphore;

            if (isSemaphore)
                semaphoreController.ShowSemaphore();
            else
                StartCoroutine(CharacterAnimationToMiniGame());

            yield return new WaitForSeconds(1.5f);

            parentGameObj.transform.localPosition = InitialPos;
        }

        /// <summary>
        /// Both characters go idle and the portal sound plays. After 0.5 s, the moving character's
        /// Animator is enabled with Girar on. After 1.3 s more, the minigame object is activated
        /// and a minigame is chosen. The Animator stays enabled until StopRotate disables it.
        /// </summary>
        private IEnumerator CharacterAnimationToMiniGame()
        {
            charactersBoard.playerAnimationsManager.SetAnimation("Idle1", true);
            charactersBoard.iaAnimationsManager.SetAnimation("Idle1", true);

            AudioEvents.Portal?.Invoke();
            yield return new WaitForSeconds(0.5f);


            if (PlayerTurn)
            {
                player.GetComponent<Animator>().enabled = true;
                player.GetComponent<Animator>().SetBool("GirarAoContrário", false);
                player.GetComponent<Animator>().SetBool("Girar", true);
            }
            else
            {
                ia.GetComponent<Animator>().enabled = true;
                ia.GetComponent<Animator>().SetBool("GirarAoContrário", false);
                ia.GetComponent<Animator>().SetBool("Girar", true);
            }

            yield return new WaitForSeconds(1.3f);

            miniGameController.SetActive(true);
            RandomizeMiniGame();
        }

        public void StopRotate()
        {
            StartCoroutine(StopRotateCoutorine());
        }

        /// <summary>
        /// After 0.7 s, disables the moving character's Animator and turns its Idle1 animation off.
        /// </summary>
        private IEnumerator StopRotateCoutorine()
        {
            yield return new WaitForSeconds(0.7f);
            if (PlayerTurn)
            {
                player.GetComponent<Animator>().enabled = false;
                charactersBoard.playerAnimationsManager.SetAnimation("Idle1", false);
            }
            else
            {
                ia.GetComponent<Animator>().enabled = false;
                charactersBoard.iaAnimationsManager.SetAnimation("Idle1", false);
            }
        }

        /// <summary>
        /// The winner is read from PlayerTurn at the moment of the call, whichever route led here.
        /// Setting gameOver makes CharactersBoard skip ShowBlockType after later walks.
        /// </summary>
        public void GameEnded()
        {
            gameOver = true;

            Manager.Instance.Winner = PlayerTurn ? GameState.PlayerWinTheGame : GameState.IaWinTheGame;

            StartCoroutine(WaitToEndGame());
        }

        /// <summary>
        /// Waits 0.8 s, opens the doors, waits 1.2 s, and sends the winner running off the board.
        /// After 1 s more it starts loading the winner scene in Single mode and passes both
        /// controller instances to Destroy.
        /// </summary>
        IEnumerator WaitToEndGame()
        {
            yield return new WaitForSeconds(0.8f);
            Manager.Instance.ShowPause(false, global::Misc.SceneNames.BoardScreen);
            schoolDoors.OpenDoors();
            AudioEvents.Door?.Invoke();
            yield return new WaitForSeconds(1.2f);
            charactersBoard.SendCharacterToEnd();
            yield return new WaitForSeconds(1f);
            SceneLoader.Instance.LoadAsync(global::Misc.SceneNames.WinnerScreen, LoadSceneMode.Single);
            Destroy(MiniGamesController.Instance);
            Destroy(Instance);
        }

        public void RandomizeMiniGame()
        {
            miniGamesController.RandomizeMiniGame();
        }

        public void HideTransition()
        {
            boardCameras.SetActive(false);
            cam.SetActive(false);
        }

        public void HideBoard()
        {
            BoardSlots.SetActive(false);
            cenary.SetActive(false);
            gamePanelCanvas.SetActive(false);
            ia.SetActive(false);
            player.SetActive(false);
        }

        public void SetCamActive()
        {
            cam.SetActive(true);
        }

        /// <summary>
        /// Re-enables everything HideBoard and HideTransition turned off, and resumes the game.
        /// </summary>
        public void ShowBoard()
        {
            ia.SetActive(true);
            player.SetActive(true);
            cenary.SetActive(true);
            Manager.Instance.ResumeGame();
            boardCameras.SetActive(true);
            cam.SetActive(true);
            BoardSlots.SetActive(true);
            gamePanelCanvas.SetActive(true);
        }
        /// <summary>
        /// Reached when a walk ends during a semaphore or minigame flow. If either index has
        /// reached the last slot, the game ends. Otherwise the flags are cleared before
        /// SetDiceEnable, so the turn does flip.
        /// </summary>
        public void BackToGame()
        {
            if (slotIndex_Player >= board.Count - 1 || slotIndex_IA >= board.Count - 1)
            {
                GameEnded();
            }
            else
            {
                gamePanelCanvas.SetActive(true);
                IsInSemaphore = IsInMiniGame = false;
                Manager.Instance.ShowPause(true, global::Misc.SceneNames.BoardScreen);
                SetDiceEnable();
                charactersBoardUi.BackToGame();
            }
        }

        public void SetGamePanelEnable()
        {
            gamePanelCanvas.SetActive(true);
        }

        /// <summary>
        /// Quitting a minigame is scored as an AI win. The game is resumed while the minigame is
        /// ended and the end popup is shown for the current minigame turn, then paused again with
        /// the popup open.
        /// </summary>
        public void SetSlotToBackToBoard()
        {
            Manager.Instance.ShowPause(false, global::Misc.SceneNames.BoardScreen);
            MiniGameManagerBase.Instance.CurrentGameState = GameState.IaWinTheGame;
            MiniGamesController.Instance.EndMiniGame(GameState.IaWinTheGame);
            Manager.Instance.ResumeGame();
            var endGame = Manager.Instance.GetEntity<EndGamePopup>();
            endGame.Show();
            endGame.QuitMiniGame(MiniGamesController.Instance.MiniGameTurn);
            Manager.Instance.PauseGame();
        }

        /// <summary>
        /// Minigames 0 and 2 use the first layout; 1, 3 and 4 use the second; any other value
        /// leaves the UI as it is.
        /// </summary>
        public void SetCharactersFeedbackUiPosition(int miniGame)
        {
            switch (miniGame)
            {
                case 0: charactersBoardUi.CharactersMiniGame(); break;
                case 1: charactersBoardUi.CharactersMiniGame1(); break;
                case 2: charactersBoardUi.CharactersMiniGame(); break;
                case 3: charactersBoardUi.CharactersMiniGame1(); break;
                case 4: charactersBoardUi.CharactersMiniGame1(); break;
            }
        }
    }
}
