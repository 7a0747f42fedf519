/*
 * Tests the end of a board game: a side reaching the last slot, the school doors, the winner
 * screen and the way back to a new game. `RollFromTheLastButOne` places the player one slot short
 * of the end, rolls and walks, and returns the text of the sounds and events. `ToBoard` loads the
 * board scene directly, so tests can set the turn, indexes and flags on `BoardManager.Instance` by
 * hand and then call `ReciveDiceValue`, `SetSlotIndex` or `BackToGame`. The winner screen is then
 * checked through its scene list, background sprite, animator flags and character positions.
 */
using System.Linq;
using BoardController;
using CharacterCreationManager;
using Host;
using MiniGames;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenbedor.UI;

namespace Game.Tests
{
    /// <summary>Reaching the school: the doors, the winner screen and the way back to the menu.</summary>
    public class WinnerTests
    {
        /// <summary>
        /// Counts as a win pose when any of the three victory flags is set on the animator.
        /// </summary>
        private static bool Wins(Animator pose) => new[] { "Vitoria1", "Vitoria2", "Vitoria3" }.Any(pose.GetBool);

        /// <summary>The player placed one roll from the end (index and piece), then the roll and the walk.</summary>
        private static string RollFromTheLastButOne(GameHost host)
        {
            var manager = BoardManager.Instance;
            // The index and the piece's position are both set so that the logical slot and the
            // visible piece agree. The player stands on the first child point of the
            // second-to-last slot.
            manager.SlotIndex_Player = manager.board.Count - 2;
            manager.Player.transform.position = manager.board[^2].transform.GetChild(0).GetChild(0).position;
            host.Run("click rollDiceButton");
            host.Run("wait 2");
            // The click and wait outputs are joined so callers can look for sounds played during
            // the walk.
            return host.Run("click nextPartButton") + host.Run("wait 3");
        }

        /// <summary>The menu, then the board loaded as Play loads it, without the tutorial's turns.</summary>
        private static GameHost ToBoard()
        {
            var host = Play.ToMenu(Play.Start(2));
            // Loading the board in single mode replaces the menu scene without going through the
            // menu's buttons.
            SceneLoader.Instance.LoadAsync(SceneNames.BoardScreen, LoadSceneMode.Single);
            host.Run("wait 6");
            return host;
        }

        [Fact]
        public void ThePlayerReachingTheSchoolOpensTheDoorsAndTakesTheWinnersPlace()
        {
            var host = Play.ToFirstTurn(1);
            var doors = (Animator)Build.Get(Object.FindObjectOfType<SchoolDoors>(), "doorR");
            // The door sound must come during the final walk, and the right door's animator must
            // receive the `Open` trigger.
            Assert.Contains("sound door", RollFromTheLastButOne(host));
            Assert.True(doors.HasTriggered("Open"));
            Assert.Equal(GameState.PlayerWinTheGame, Manager.Instance.Winner);

            Assert.Contains("sound winnerPlayer", host.Run("wait 8"));
            Assert.StartsWith("scenes: WinnerScreen\n", host.Run("screen"));
            Assert.StartsWith("winnerBGSprite", host.Run("objects BGSprite"));
            var player = GameObject.Find("player");
            Assert.True(Wins(player.GetComponent<Animator>()));
            Assert.True(GameObject.Find("ia").GetComponent<Animator>().GetBool("Derrota"));
            // The winner's spot is higher on screen than the loser's.
            Assert.True(player.transform.position.y > GameObject.Find("ia").transform.position.y);
            // The player on the winner screen wears the top saved with the character.
            Assert.True(player.transform.Find("clothTop" + SaveSystem.LoadCharacter().IndexClothTop).gameObject.activeSelf);
        }

        [Fact]
        public void AfterTheCamerasTheButtonLeadsBackToTheMenuAndANewGame()
        {
            var host = Play.ToFirstTurn(1);
            RollFromTheLastButOne(host);
            // After 16 seconds the last camera, `camera4`, exists and the `showPopUp` button is
            // expected.
            host.Run("wait 16");
            Assert.True(GameObject.Find("camera4"));
            host.Run("click showPopUp");
            Assert.Contains("BackToInitialScreenPopUp\n", host.Run("screen"));
            host.Run("click backFinal");
            Assert.DoesNotContain("BackToInitialScreenPopUp", host.Run("screen"));
            host.Run("click showPopUp");
            host.Run("click backInitialScreen");
            host.Run("wait 6");
            var screen = host.Run("screen");
            // The return goes straight to the first screen, with no splash.
            Assert.StartsWith("scenes: InitialScreen\nFirstScreen\n", screen);
            Assert.DoesNotContain("SplashScreen", screen);
            host.Run("click openGameButton");
            host.Run("wait 6");
            screen = host.Run("screen");
            Assert.StartsWith("scenes: BoardScreen\n", screen);
            // The new game starts again at house 00.
            Assert.Contains("currentHouse: 00", screen);
        }

        [Fact]
        public void TheSideWhoseTurnItIsWinsOnReachingTheLastSlot()
        {
            var host = ToBoard();
            var manager = BoardManager.Instance;
            manager.PlayerTurn = false;
            manager.SlotIndex_IA = manager.board.Count - 2;
            // The AI piece stands on the second child point of the slot, next to the player's
            // point.
            manager.IA.transform.position = manager.board[^2].transform.GetChild(0).GetChild(1).position;
            // From index count-2, a value of 2 aims at count, one past the last index, and the
            // game must still end with the AI winning.
            manager.ReciveDiceValue(2);
            manager.SetSlotIndex();
            host.Run("wait 3");
            Assert.True(manager.GameOver);
            Assert.Equal(GameState.IaWinTheGame, Manager.Instance.Winner);

            Assert.Contains("sound winnerIa", host.Run("wait 8"));
            Assert.StartsWith("loserBGSprite", host.Run("objects BGSprite"));
            Assert.True(Wins(GameObject.Find("ia").GetComponent<Animator>()));
            Assert.True(GameObject.Find("player").GetComponent<Animator>().GetBool("Derrota"));
        }

        [Fact]
        public void BackToGameEndsTheGameWhenAMinigameOrCardResultReachesTheLastSlot()
        {
            ToBoard();
            var manager = BoardManager.Instance;
            manager.PlayerTurn = true;
            manager.IsInSemaphore = true;
            manager.SlotIndex_Player = manager.board.Count - 3;
            manager.BackToGame();
            // Three slots from the end, `BackToGame` does not end the game. It clears the
            // semaphore flag and passes the turn away from the player.
            Assert.False(manager.GameOver || manager.IsInSemaphore || manager.PlayerTurn);

            manager.IsInMiniGame = true;
            // The turn is now the AI's, so the AI standing on the last index must end the game in
            // its favour once the minigame returns.
            manager.SlotIndex_IA = manager.board.Count - 1;
            manager.BackToGame();
            Assert.True(manager.GameOver);
            Assert.Equal(GameState.IaWinTheGame, Manager.Instance.Winner);
        }
    }
}
