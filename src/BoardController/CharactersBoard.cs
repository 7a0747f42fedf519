/*
 * Moves the two board characters with NavMeshAgents and reports each arrival back to BoardManager.
 * EndBoard places both on the anchors of slot 0. Walk turns a target slot index into an anchor
 * position, marks the end of the game when the index reaches the last slot, and starts the running
 * animation and the agent. FixedUpdate polls the distance to the destination; within 0.5 units it
 * calls StopWalking. StopWalking turns the character back around and then calls GameEnded,
 * BackToGame or ShowBlockType for the slot landed on. The class also plays the spin after a
 * minigame and the final run off the board.
 */
using Cinemachine;
using PlayerAnimations;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace BoardController
{
    public class CharactersBoard : MonoBehaviour
    {
        [SerializeField] private FollowCharacter followCharacter;
        [SerializeField] public AnimatorManagerBase playerAnimationsManager;
        [SerializeField] public AnimatorManagerBase iaAnimationsManager;
        [SerializeField] private NavMeshAgent playerAgent;
        [SerializeField] private NavMeshAgent iaAgent;
        /// <summary>
        /// Taken from BoardManager in Start, so BoardManager.Awake must run first; EndBoard and
        /// every walk rely on them.
        /// </summary>
        private GameObject player;
        private GameObject ia;

        private GameObject characterUI;
        private GameObject characterOpponentUI;

        /// <summary>
        /// Target anchors: characterPos is for the player (child 0 of the slot's first child) and
        /// opponentPos for the AI (child 1); Walking picks one by turn.
        /// </summary>
        private Vector3 characterPos;
        private Vector3 opponentPos;

        private List<GameObject> board;

        private Vector3 initialPos;
        private Vector3 initialAngle;

        private Vector3 cameraInitialPos;

        /// <summary>
        /// These fields keep the arguments of the last Walk call for Walk(GameObject), Walking,
        /// StopWalking and SendCharacterToEnd.
        /// </summary>
        private int directionRecive;
        private int walkValueRecive;
        private bool playerTurnRecive;
        GameObject characterTurnRecive;
        /// <summary>
        /// Set when the target index reaches the last slot; StopWalking then calls GameEnded
        /// instead of handling the slot.
        /// </summary>
        private bool gameEnded;
        private bool isWalking;

        private Vector3 posCamera;

        void Start()
        {
            player = BoardManager.Instance.Player;
            ia = BoardManager.Instance.IA;
        }

        /// <summary>
        /// Each slot's first child holds two anchors, child 0 for the player and child 1 for the
        /// AI. Both characters face -180 degrees of yaw and end on slot 0's anchors.
        /// </summary>
        public void EndBoard(List<GameObject> level)
        {
            board = level;
            player.transform.localEulerAngles = ia.transform.localEulerAngles = initialAngle = new Vector3(0, -180, 0);
            player.transform.position = ia.transform.position = new Vector3(3.43f, 4.2f, 2.39f);
            Transform aux = board[0].transform.GetChild(0).GetChild(0).gameObject.transform;
            characterPos = aux.position;
            player.gameObject.transform.position = characterPos;
            aux = board[0].transform.GetChild(0).GetChild(1).gameObject.transform;
            opponentPos = aux.position;
            ia.gameObject.transform.position = opponentPos;
        }

        /// <summary>
        /// Plays the reverse spin on the moving character; WaitGirarAnim then resets it and returns
        /// control to the minigame controller.
        /// </summary>
        public void BackToBoardAfterMiniGame()
        {
            if (BoardManager.Instance.PlayerTurn == true)
            {
                player.GetComponent<Animator>().enabled = true;
                player.GetComponent<Animator>().SetBool("Girar", false);
                player.GetComponent<Animator>().SetBool("GirarAoContrário", true);
            }
            else
            {
                ia.GetComponent<Animator>().enabled = true;
                ia.GetComponent<Animator>().SetBool("Girar", false);
                ia.GetComponent<Animator>().SetBool("GirarAoContrário", true);
            }
            StartCoroutine(WaitGirarAnim());
        }

        /// <summary>
        /// After 1 s both spin bools are cleared and the Animator is disabled.
        /// MiniGamesController.BackToBoard follows 0.5 s later.
        /// </summary>
        private IEnumerator WaitGirarAnim()
        {
            yield return new WaitForSeconds(1f);
            if (BoardManager.Instance.PlayerTurn == true)
            {
                player.GetComponent<Animator>().SetBool("Girar", false);
                player.GetComponent<Animator>().SetBool("GirarAoContrário", false);
                player.GetComponent<Animator>().enabled = false;
            }
            else
            {
                ia.GetComponent<Animator>().SetBool("Girar", false);
                ia.GetComponent<Animator>().SetBool("GirarAoContrário", false);
                ia.GetComponent<Animator>().enabled = false;
            }
            yield return new WaitForSeconds(0.5f);
            MiniGamesController.Instance.BackToBoard();
        }

        public void CharactersHello()
        {
            playerAnimationsManager.SetAnimation("Hello", true);
            iaAnimationsManager.SetAnimation("Hello", true);
        }

        /// <summary>
        /// walkValue is an absolute slot index, and -1 means no move: arrival handling runs at
        /// once. With 20 slots, a value of 22 uses slot 19's anchors and sets gameEnded.
        /// </summary>
        public void Walk(int direction, int walkValue, bool playerTurn)
        {
            directionRecive = direction;
            walkValueRecive = walkValue;
            playerTurnRecive = playerTurn;

            if (walkValue == -1)
            {
                if (BoardManager.Instance.IsInSemaphore || BoardManager.Instance.IsInMiniGame)
                    BoardManager.Instance.BackToGame();
                else
                {
                    if (!BoardManager.Instance.GameOver)
                        BoardManager.Instance.ShowBlockType(board, 0);
                }
            }
            else
            {
                if (walkValue >= board.Count - 1)
                {
                    Debug.Log(walkValue);
                    Transform aux = board[board.Count - 1].transform.GetChild(0).GetChild(0).gameObject.transform;
                    characterPos = aux.position;
                    aux = board[board.Count - 1].transform.GetChild(0).GetChild(1).gameObject.transform;
                    opponentPos = aux.position;
                    gameEnded = true;
                }
                else
                {
                    Transform aux = board[walkValue].transform.GetChild(0).GetChild(0).gameObject.transform;
                    // For the player only the anchor's x is kept; y and z are fixed at 4.21 and
                    // 2.39.
                    characterPos = new Vector3(aux.transform.position.x, 4.21f, 2.39f);
                    aux = board[walkValue].transform.GetChild(0).GetChild(1).gameObject.transform;
                    opponentPos = aux.position;
                }

                GameObject characterTurn = playerTurn ? player : ia;
                Walk(characterTurn);
            }
        }

        /// <summary>
        /// Starts the running animation and records the start position and angle; ResetRotating
        /// later interpolates from that angle. At or past the last slot the player anchor is reset
        /// to the last slot's exact position.
        /// </summary>
        private void Walk(GameObject character)
        {
            characterTurnRecive = character;
            if (playerTurnRecive)
            {
                playerAnimationsManager.SetAnimation("Correndo", true);
            }
            else
            {
                iaAnimationsManager.SetAnimation("Correndo", true);
            }
            if (playerTurnRecive) initialPos = player.transform.position;
            else initialPos = ia.transform.position;

            initialAngle = character.transform.localEulerAngles;

            if(walkValueRecive >= board.Count - 1)
            {
                Debug.Log(walkValueRecive);
                Transform aux = board[board.Count - 1].transform.GetChild(0).GetChild(0).gameObject.transform;
                characterPos = aux.position;
                gameEnded = true;
            }
            Walking();
        }

        /// <summary>
        /// Updates the houses-to-end text, shows the game panel during a special-slot flow, sends
        /// the agent to the target and makes the camera follow at speed 6.
        /// </summary>
        private void Walking()
        {
            BoardManager.Instance.ShowHousesToEnd();
            if (BoardManager.Instance.IsInSemaphore || BoardManager.Instance.IsInMiniGame) BoardManager.Instance.SetGamePanelEnable();
            var endStep = playerTurnRecive ? characterPos : opponentPos;

            posCamera = endStep;
            isWalking = true;
            if (playerTurnRecive) playerAgent.SetDestination(endStep);
            else iaAgent.SetDestination(endStep);

            BoardManager.Instance.Follow(endStep, 6, false);
        }

        /// <summary>
        /// isWalking is cleared by StopWalking, so each walk triggers arrival handling once.
        /// </summary>
        private void FixedUpdate()
        {
            if (isWalking)
            {
                if (playerTurnRecive)
                {
                    if (Vector3.Distance(playerAgent.transform.position, playerAgent.destination) <= 0.5f)
                    {
                        StopWalking();
                    }
                }
                else
                {
                    if(Vector3.Distance(iaAgent.transform.position, iaAgent.destination) <= 0.5f)
                    {
                        StopWalking();
                    }
                }
            }
        }

        private void StopWalking()
        {
            isWalking = false;
            StartCoroutine(ResetRotating(180));
            if (playerTurnRecive)
            {
                playerAnimationsManager.SetAnimation("Correndo", false);
            }
            else
            {
                iaAnimationsManager.SetAnimation("Correndo", false);
            }
            if(gameEnded)
            {
                // Both flags are cleared before GameEnded, so a semaphore or minigame flow does
                // not stay flagged at the end of the game.
                if (BoardManager.Instance.IsInSemaphore || BoardManager.Instance.IsInMiniGame) BoardManager.Instance.IsInSemaphore = BoardManager.Instance.IsInMiniGame = false;
                BoardManager.Instance.GameEnded();
            }
            else
            {
                if (BoardManager.Instance.IsInSemaphore || BoardManager.Instance.IsInMiniGame)
                    BoardManager.Instance.BackToGame();
                else
                {
                    // walkValueRecive is the index just reached, so the landed slot decides what
                    // happens next.
                    if (!BoardManager.Instance.GameOver) BoardManager.Instance.ShowBlockType(board, walkValueRecive);
                }
            }
        }

        /// <summary>
        /// i grows by 1.8 per second, so the turn takes about 1/1.8 ≈ 0.56 s. Vector3.Lerp clamps
        /// t, so a last step past 1 still lands on rotateTo.
        /// </summary>
        private IEnumerator ResetRotating(int rotate)
        {
            float i = 0.0f;
            float rate = 1.8f;
            Vector3 rotateTo = new Vector3(0, rotate, 0);
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;

                characterTurnRecive.transform.localEulerAngles = Vector3.Lerp(initialAngle, rotateTo, i);
                yield return null;
            }
        }

        /// <summary>
        /// Runs the moving character to x = 590, keeping y and z. Clearing gameEnded keeps the
        /// arrival from calling GameEnded again; with GameOver set, the arrival only calls
        /// BackToGame if a special-slot flag is still set.
        /// </summary>
        public void SendCharacterToEnd()
        {
            if (playerTurnRecive)
            {
                playerAnimationsManager.SetAnimation("Correndo", true);
                playerAgent.SetDestination(new Vector3(590, playerAgent.transform.position.y, playerAgent.transform.position.z));
            }
            else
            {
                iaAnimationsManager.SetAnimation("Correndo", true);
                iaAgent.SetDestination(new Vector3(590, iaAgent.transform.position.y, iaAgent.transform.position.z));
            }
            isWalking = true;
            gameEnded = false;
        }
    }
}
