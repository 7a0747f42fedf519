using MiniGames._0;
using Zenbedor.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames._0.UI
{
    /// <summary>
    /// Confirms leaving. Resume goes back to the pause menu instead of straight to the game.
    /// </summary>
    public class QuitMiniGame : Popup
    {
        [SerializeField]
        private Button resumeButton, leaveButton;

        void Awake()
        {
            resumeButton.onClick.AddListener(ResumeGame);
            leaveButton.onClick.AddListener(LeaveGame);
        }

        void ResumeGame()
        {
            this.ShowEntity<PausePopupGeral>(null);
        }

        void LeaveGame()
        {
             // Outside a minigame, or in one played without the board, leaving goes to the initial
             // screen. Inside one, it returns to the board.
             if(!BoardController.BoardManager.Instance || !BoardController.BoardManager.Instance.IsInMiniGame)
                {
                    SceneLoader.Instance.LoadAsync(Misc.SceneNames.InitialScreen, UnityEngine.SceneManagement.LoadSceneMode.Single);
                    return;
                }

            if(BoardController.BoardManager.Instance)
            {
                BoardController.BoardManager.Instance.SetSlotToBackToBoard();
            }
        }
    }
}
