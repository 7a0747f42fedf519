/*
 * Runs the street-crossing mini-game between the player and the IA. Each side starts with a score
 * equal to its number of destination points, and crossing on red costs a point plus a 4.8 s
 * penalty. Crossing on green sends the character to the destination at its current index and moves
 * the camera. When either index reaches 6 the game ends, the result is worked out from scores and
 * indexes, and it goes to MiniGamesController and the end popup. Cars ask about semaphore state
 * through this manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using Zenbedor.UI;
using MiniGames;
using MiniGames._0;
using MiniGames._0.UI;
using Misc.Audios;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MiniGame1Manager : MiniGameManagerBase
{
    [SerializeField] private GameObject cars;
    [SerializeField] private SemaphoreController semaphoreController;
    [SerializeField] private CamerasMiniGame1Controller camerasMiniGame1Controller;
    [SerializeField] private CountStartMiniGame countStartMiniGame;
    [SerializeField] private List<LoopCars> loopCars;
    [SerializeField] private EndGamePopup endGamePopup;
    
    /// <summary>
    /// These are cached in Initialize from the character objects, so Initialize must run before
    /// Cross or CrossIa.
    /// </summary>
    private IADestination iaDestination;
    private PlayerDestination playerDestination;
    [SerializeField] private GameObject player, ia;
    public GameObject Player => player;
    public GameObject Ia => ia;

    [SerializeField] private List<Transform> localToDestination_Player;
    [SerializeField] private List<Transform> localToDestination_IA;

    [SerializeField] private Button crossButton;
    [SerializeField] private GameObject warningPanel;
    private bool alreadyCrossTheLine;

    [SerializeField] private GameObject finalSprinkles;
    
    private float randomTimeToIaCross;
    private int playerScore, iaScore;
    
    private bool playerIsCrossing, iaIsCrossing;
    private bool iaCanCross = true;
    
    private int playerIndex, iaIndex;
    private const float WaitToCross = 4.8f;
    private const float WaitIAandPlayerCross = 1.5f;
    private const float WaitAnimPopup = 0.31f;
    private const float  WaitToFinishGame = 2.5f;
    
    public int PlayerIndex
    {
        get => playerIndex;
        set => playerIndex = value;
    }

    public int IaIndex
    {
        get => iaIndex;
        set => iaIndex = value;
    }
    
    public bool IaIsCrossing
    {
        get => iaIsCrossing;
        set => iaIsCrossing = value;
    }

    public bool PlayerIsCrossing
    {
        get => playerIsCrossing;
        set => playerIsCrossing = value;
    }

    public override void Initialize()
    {
        iaDestination = ia.GetComponent<IADestination>();
        playerDestination = player.GetComponent<PlayerDestination>();
        
        AssingButtons();
        
        CrossButtonEnableOrDisable(false);
        
        player.transform.localPosition = new Vector3(1.46f, .22f, -1.77f);
        player.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        ia.transform.localPosition = new Vector3(-.9f, .22f, -1.77f);
        ia.transform.eulerAngles = new Vector3(0f, 0f, 0f);

        // Each score starts at the number of destinations in its list and can only go down.
        playerScore = localToDestination_Player.Count;
        iaScore = localToDestination_IA.Count;
    }
    
    public override void StartGame()
    {
        base.StartGame();
        CrossButtonEnableOrDisable(true);
        SemaphoreEnable();
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
        
        cars.SetActive(true);
        camerasMiniGame1Controller.StartGame();
    }

    void AssingButtons()
    {
        crossButton.onClick.AddListener(Cross);
    }

    public void StartCount()
    {
        countStartMiniGame.StarMiniGame();

    }

    public void SemaphoreEnable()
    {
        semaphoreController.StartMiniGame();
        
    }

    public void CrossButtonEnableOrDisable(bool state)
    {
        crossButton.gameObject.SetActive(state);
    }

    void Cross()
    {
        // Taps are ignored after the game ends or while a crossing is already under way.
        if(GameEnded) return;
        
        if(PlayerIsCrossing) return;
        
        // Passing true asks about the player's side of the semaphore.
        if (semaphoreController.SemaphoreIsOpen(true))
        {
            PlayerIsCrossing = true;
            // PlayerIndex selects both the destination point and the camera for this crossing.
            var dest = localToDestination_Player[PlayerIndex].position;
            playerDestination.SetDestination(new Vector3(dest.x, dest.y, dest.z));
            camerasMiniGame1Controller.CameraToLocal(PlayerIndex);
            return;
        }

        // Crossing on red costs one point, hides the button and shows the warning for 4.8 s.
        AudioEvents.HornSound?.Invoke();
        PlayerIsCrossing = false;
        playerAnimationsManager.SetAnimation("Tonto", true);
        CrossButtonEnableOrDisable(false);
        warningPanel.SetActive(true);
        playerScore--;
        StartCoroutine(WaitToCrossAgain());
    }

    IEnumerator WaitToCrossAgain()
    {
        yield return new WaitForSeconds(WaitToCross);
        CrossButtonEnableOrDisable(true);
        playerAnimationsManager.SetAnimation("Tonto", false);
        warningPanel.SetActive(false);
    }

    public void SendIaToCrossInRed()
    {
        if(GameEnded) return;
        
        // The IA loses a point and cannot cross until the Tonto animation has played for 4.8 s.
        iaScore--;
        iaCanCross = false;
        iaAnimationsManager.SetAnimation("Tonto", true);
        StartCoroutine(WaitToAniamtionTontoEnd());
    }
    
    IEnumerator WaitToAniamtionTontoEnd()
    {
        yield return new WaitForSeconds(WaitToCross);
        
        iaAnimationsManager.SetAnimation("Tonto", false);
        iaCanCross = true;
    }

    public void SendIaToCross()
    {
        if(GameEnded) return;
        if(!iaCanCross) return;
        
        // Passing false asks about the IA's side; when that side is closed the call does nothing.
        if (semaphoreController.SemaphoreIsOpen(false))
        {
            StartCoroutine(RandomIaCrossing());
        }
    }

    IEnumerator RandomIaCrossing()
    {
        // The IA waits a random 0.05–0.8 s before moving, so its reaction time changes each time.
        randomTimeToIaCross = Random.Range(0.05f, 0.8f);
        yield return new WaitForSeconds(randomTimeToIaCross);
        CrossIa();
    }

    void CrossIa() 
    {
        if(GameEnded) return;

        // This guards the list lookup once the IA has used every destination.
        if(IaIndex >= localToDestination_IA.Count) return;
        
        IaIsCrossing = true;
        var target = localToDestination_IA[IaIndex];
        iaDestination.ReciveTarget(target);

    }

    void Update()
    {
        // An index of 6 ends the game. alreadyCrossTheLine makes EndGame run only once, even if
        // both indexes reach 6. This class only reads the indexes; they change through the public
        // setters.
        if (playerIndex == 6 && !alreadyCrossTheLine)
        {
            alreadyCrossTheLine = true;
            EndGame();
        }
        else if (iaIndex == 6 && !alreadyCrossTheLine)
        {
            alreadyCrossTheLine = true;
            EndGame();
        }
    }

    public void SetEndedGameBool()
    {
        GameEnded = true;
        StopCoroutine(RandomIaCrossing());
    }
    
    public override void EndGame()
    {
        base.EndGame();
        SetEndedGameBool();
        StartCoroutine(WaitToFinishTheGame());
        camerasMiniGame1Controller.SendCameraToEnd();
    }

    IEnumerator WaitToFinishTheGame()
    {
        finalSprinkles.SetActive(true);
        CrossButtonEnableOrDisable(false);
        yield return new WaitForSeconds(WaitToFinishGame);
        // Example: playerScore 5, iaScore 4, playerIndex 3, iaIndex 6 gives PlayerWinTheGame,
        // because the player branch is tested first. With equal scores, unequal indexes still
        // match one of the last two branches, so exactly one state is set.
        if (playerScore == iaScore && playerIndex == iaIndex)
        {
            CurrentGameState = GameState.Tie;
        }
        else if (playerScore > iaScore || playerIndex > iaIndex)
        {
            CurrentGameState = GameState.PlayerWinTheGame;
        }
        else if (playerScore < iaScore || playerIndex < iaIndex)
        {
            CurrentGameState = GameState.IaWinTheGame;
        }

        // The result is passed on only when a MiniGamesController can be found.
        if (MiniGamesController.Instance)
        {
            MiniGamesController.Instance.EndMiniGame(CurrentGameState);
        }

        // The popup is shown and filled with both scores before the game is paused.
        var uiPopup = Zenbedor.UI.Manager.Instance.GetEntity<EndGamePopup>();
        uiPopup.Show(null);
        uiPopup.EndGame_MiniGame1(playerScore, iaScore);
        Zenbedor.UI.Manager.Instance.PauseGame();

    }

    public bool CompareSemaphore(int index)
    {
        // The index is the semaphore index set on each LoopCars.
        return semaphoreController.SemaphoreIsOpen(index);
    }

    public bool CheckCarBolean(int car)
    {
        // car is an index into loopCars, the same order that CarCanRide uses.
        return loopCars[car].CrossingLine;
    }

    public void CarCanRide(int index, bool state)
    {
        loopCars[index].SetBool(state);
    }
}
