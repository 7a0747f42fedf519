/*
 * Chooses the next mini-game and loads or unloads its scene additively, keeping the board UI in
 * step through SceneLoader events. RandomizeMiniGame picks an index not yet played in the current
 * round and different from the previous one, then loads the matching scene. When a mini-game
 * reports its result through EndMiniGame, the winner's direction and the board's walk value set
 * the house index and the current side's slot index. BackToBoard then uses these values to move
 * the character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using BoardController;
using Misc;
using Random = UnityEngine.Random;

public class MiniGamesController : MonoBehaviour
{
    /// <summary>
    /// Indexes already played in the current round of five; the list is emptied once all five are
    /// in.
    /// </summary>
    [SerializeField] private List<int> minigamesAlready = new();
    [SerializeField] private List<int> options = new();
    /// <summary>
    /// The selection code does not use this enum; it works with plain indexes 0–4, which
    /// GoToMiniGameScene maps to scenes.
    /// </summary>
    public enum MiniGame
    {
        ColectItens,
        Memory,
        Reflection,
        Runner,
        Help
    }

    private static MiniGamesController instance;

    public static MiniGamesController Instance
    {
        get
        {
            // The instance is found on first access and cached; OnDestroy clears it so that a
            // later access searches again.
            if (!instance)
            {
                instance = FindObjectOfType<MiniGamesController>();
            }

            return instance;
        }
    }


    private int walkValue;
    public int WalkValue => walkValue;

    private int index;
    public int Index => index;

    private int direction;
    public int Direction => direction;

    private int houseIndex;
    public int HouseIndex => houseIndex;

    private void Awake()
    {
        // SceneLoader.Instance must exist before this Awake runs, because all four events are
        // subscribed here.
        SceneLoader.Instance.OnStartLoad += OnStartLoad;
        SceneLoader.Instance.OnEndLoad += OnEndLoad;
        SceneLoader.Instance.OnStartUnload += OnStartUnload;
        SceneLoader.Instance.OnEndUnload += OnEndUnload;
    }


    private void OnDestroy()
    {
        instance = null;

        SceneLoader.Instance.OnStartLoad -= OnStartLoad;
        SceneLoader.Instance.OnEndLoad -= OnEndLoad;
        SceneLoader.Instance.OnStartUnload -= OnStartUnload;
        SceneLoader.Instance.OnEndUnload -= OnEndUnload;
    }


    private int minigameTurn;
    public int MiniGameTurn
    {
        get => minigameTurn;
        set => minigameTurn = value;
    }

    private int lastMinigame = -1;

    public void RandomizeMiniGame()
    {
        options.Clear();

        if (minigamesAlready.Count >= 5)
        {
            // Example: after [2,0,4,1,3] the list is cleared and options become 0–4 again; with
            // only [2,0] played, options would be [1,3,4].
            minigamesAlready.Clear();
        }
        
        for (int i = 0; i < 5; i++)
        {
            if (!minigamesAlready.Contains(i))
                options.Add(i);
        }

        MiniGameTurn = MiniGameindex();
        minigamesAlready.Add(MiniGameTurn);
        GoToMiniGameScene();
    }

    private int MiniGameindex()
    {
        // It draws again while the pick equals lastMinigame, so the first game of a new round
        // differs from the last game of the previous one.
        var random = options[Random.Range(0, options.Count)];
        if (lastMinigame == random)
        {
            return MiniGameindex();
        }

        lastMinigame = random;
        return random;
    }

    void GoToMiniGameScene()
    {
        switch (MiniGameTurn)
        {
            case 0:
                LoadAsyncScene(SceneNames.MiniGame0);
                break;
            case 1:
                LoadAsyncScene(SceneNames.MiniGame1);
                break;
            case 2:
                LoadAsyncScene(SceneNames.SC_Minigame2Memory);
                break;
            case 3:
                LoadAsyncScene(SceneNames.SC_Minigame3Gentileza);
                break;
            case 4:
                LoadAsyncScene(SceneNames.SC_Minigame4);
                break;
        }
    }

    public void UnloadScene()
    {
        switch (MiniGameTurn)
        {
            case 0:
                UnloadAsyncScene(SceneNames.MiniGame0);
                break;
            case 1:
                UnloadAsyncScene(SceneNames.MiniGame1);
                break;
            case 2:
                UnloadAsyncScene(SceneNames.SC_Minigame2Memory);
                break;
            case 3:
                UnloadAsyncScene(SceneNames.SC_Minigame3Gentileza);
                break;
            case 4:
                UnloadAsyncScene(SceneNames.SC_Minigame4);
                break;
        }
    }


    private void UnloadAsyncScene(SceneNames scene)
    {
        // The second argument is passed straight to SceneLoader.
        SceneLoader.Instance.UnloadAsync(scene, 2.5f);
    }

    private void OnStartUnload(SceneNames scene)
    {
        BoardManager.Instance.SetCamActive();
    }

    private void OnEndUnload(SceneNames scene)
    {
        Zenbedor.UI.Manager.Instance.ShowPause(false, SceneNames.BoardScreen);
        BoardManager.Instance.ShowBoard();
        BoardManager.Instance.CharactersBoards.BackToBoardAfterMiniGame();
    }


    public void BackToBoard()
    {
        BoardManager.Instance.CharactersBoards.Walk(direction, houseIndex, BoardManager.Instance.PlayerTurn);
    }


    public virtual void EndMiniGame(MiniGames.GameState CurrentGameState)
    {
        houseIndex = 0;
        
        // This is the board slot index of whichever side's turn it is.
        index = BoardManager.Instance.PlayerTurn ? BoardManager.Instance.SlotIndex_Player : BoardManager.Instance.SlotIndex_IA;
        
        switch (CurrentGameState)
        {
            // Direction is +1 when the side whose turn it is wins and -1 when that side loses.
            case MiniGames.GameState.PlayerWinTheGame:
                if (BoardManager.Instance.PlayerTurn) direction = 1;
                else direction = -1;
                break;
            
            case MiniGames.GameState.IaWinTheGame:
                if (BoardManager.Instance.PlayerTurn) direction = -1; 
                else direction = 1;
                break;
            
            case MiniGames.GameState.Tie:
                direction = 0;
                break;
        }

        // Example: it is the player's turn at slot 4, the player wins and Walk returns 3. Then
        // houseIndex = 4 + 3 × 1 = 7 and SlotIndex_Player becomes 7; had the IA won, houseIndex
        // would be 4 − 3 = 1.
        walkValue = BoardManager.Instance.slots.Walk(index, direction);

        // A tie leaves both slot indexes unchanged and hands BackToBoard a houseIndex of -1 with
        // direction 1.
        if(direction == 0)
        {
            walkValue =  0;
            direction = 1;
            houseIndex = -1;
            return;
        }

        houseIndex = index + walkValue * direction;

        if(BoardManager.Instance.PlayerTurn)
        {
            BoardManager.Instance.SlotIndex_Player = houseIndex;
        }
        else
        {
            BoardManager.Instance.SlotIndex_IA = houseIndex;
        }
    }
    
    private void OnStartLoad(SceneNames sceneName)
    {
        BoardManager.Instance.SetCharactersFeedbackUiPosition(MiniGameTurn);
        BoardManager.Instance.HideBoard();
    }

    private void LoadAsyncScene(SceneNames scene)
    {
        // The scene is loaded additively, so the board scene stays loaded underneath the
        // mini-game.
        SceneLoader.Instance.LoadAsync(scene, LoadSceneMode.Additive);
        BoardManager.Instance.StopRotate();
    }

    private void OnEndLoad(SceneNames sceneName)
    {
        BoardManager.Instance.HideTransition();
    }
}
