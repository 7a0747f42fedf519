/*
 * Runs the item-collecting mini game between the player and the rival. EndTutorial plays greeting
 * animations and starts the camera switch, which calls StartCountMiniGame. StartGame, when called,
 * enables the player agent, spawner, timer and mouse and sets IsRunning. Scores and item counts
 * arrive through SetScore and SetCorrectAndIncorretItensValue, and when the timer ends EndGame
 * compares the two scores, reports the result and shows the summary popup. Initialize places both
 * characters and overwrites iaDestination and playerDestination with their components.
 */
using Zenbedor.UI;
using MiniGames;
using MiniGames._0;
using MiniGames._0.UI;
using _Scripts.Singleton;
using UnityEngine;

public class MiniGame0Manager : MiniGameManagerBase
{
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject ia;
    [SerializeField] private LayerMask _layerMask;

    public IADestination iaDestination;
    public PlayerDestination playerDestination;

    [SerializeField] private Timer timer;
    [SerializeField] private SpawnItens spawnItens;
    [SerializeField] private CameraMovimentCinemachine cameraMovimentCinemachine;
    [SerializeField] private CountStartMiniGame countStartMiniGame;
    [SerializeField] private Mouse mouse;
    [SerializeField] private ItensUI itensUI;
    [SerializeField] private EndGamePopup endGamePopup;

    /// <summary>
    /// SetScore adds any signed value, so with penalties a score can drop below zero.
    /// </summary>
    private int IAscore;
    private int playerScore;

    /// <summary>
    /// Item counters are kept apart from the scores and only feed the end-game popup.
    /// </summary>
    private int correctItensCollected_Player = 0;
    private int incorretItensCollected_Player = 0;
    private int correctItensCollected_IA = 0;
    private int incorretItensCollected_IA = 0;

    public GameObject Player => player;

    public GameObject Ia => ia;

    public void StartMiniGame()
    {
        playerAnimationsManager.SetAnimationState(AnimationStateEnum.Hello);
        iaAnimationsManager.SetAnimationState(AnimationStateEnum.Hello);
        cameraMovimentCinemachine.StartMiniGame();
    }

    public void StartCountMiniGame()
    {
        countStartMiniGame.StarMiniGame();
    }

    public void EnableMouse()
    {
        mouse.StartMiniGame();
    }

    public void EnableAgents()
    {
        endApresentation = true;

        playerDestination.StartMiniGame0();

        spawnItens.StartMiniGame();

        timer.StartMiniGame();
    }

    public void SetScore(int value, bool addScorePlayer)
    {
        if (addScorePlayer)
        {
            playerScore += value;
        }
        else
        {
            IAscore += value;
        }
    }

    public void SetCorrectAndIncorretItensValue(int value, bool corretc, bool playerValue)
    {
        if (playerValue)
        {
            if (corretc)
            {
                correctItensCollected_Player += value;
            }
            else
            {
                incorretItensCollected_Player += value;
            }
        }
        else
        {
            if (corretc)
            {
                correctItensCollected_IA += value;
            }
            else
            {
                incorretItensCollected_IA += value;
            }
        }
    }

    public void ShowText(Transform local, bool correct)
    {
        itensUI.ShowText(local.position, correct);
        itensUI.UpdateCountItens_Player();
    }

    public void UpdateCountItens_IA(bool correct)
    {
        itensUI.UpdateCountItens_IA(correct);
    }

    private void Update()
    {
        // Clicks are forwarded only while running and not paused, with the layer mask passed
        // through to the player's handler.
        if (IsRunning && !Manager.Instance.Paused && Input.GetMouseButtonDown(0))
            playerDestination.OnClick(_layerMask);
    }

    public override void Initialize()
    {
        // Both characters are placed 2.5 units either side of their parent and turned 180 degrees
        // about Y.
        player.transform.localPosition = new Vector3(-2.5f, 0, 0);
        player.transform.eulerAngles = new Vector3(0, 180, 0);

        ia.transform.localPosition = new Vector3(2.5f, 0, 0);
        ia.transform.eulerAngles = new Vector3(0, 180, 0);

        iaDestination = ia.GetComponent<IADestination>();

        playerDestination = player.GetComponent<PlayerDestination>();
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
        StartMiniGame();
    }

    public override void EndGame()
    {
        base.EndGame();
        GameEnded = true;
        spawnItens.EndGame();

        // The three checks are mutually exclusive. For example, player 3 and rival 3 gives Tie,
        // and player 2 and rival 4 gives IaWinTheGame.
        if (playerScore > IAscore)
        {
            CurrentGameState = GameState.PlayerWinTheGame;
        }

        if (playerScore == IAscore)
        {
            CurrentGameState = GameState.Tie;
        }

        if (playerScore < IAscore)
        {
            CurrentGameState = GameState.IaWinTheGame;
        }

        // The result is reported before the popup opens, and the game is paused last.
        MiniGamesController.Instance.EndMiniGame(CurrentGameState);

        EndGamePopup endGamePopup = Manager.Instance.GetEntity<EndGamePopup>();
        endGamePopup.Show();
        endGamePopup.EndGame_MiniGame0(correctItensCollected_Player,
                                     incorretItensCollected_Player,
                                     correctItensCollected_IA,
                                     incorretItensCollected_IA);

        Manager.Instance.PauseGame();
    }

    public override void StartGame()
    {
        base.StartGame();
        EnableAgents();
        EnableMouse();
        // IsRunning is set after the agents and mouse are enabled, so Update forwards clicks only
        // from this point on.
        IsRunning = true;
    }

    public override void EndTimer()
    {
        EndGame();
    }
}
