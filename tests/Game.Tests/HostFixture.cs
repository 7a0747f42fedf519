using System.Linq;
using BoardController;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh game per test, with GAME_DATA_DIR in a new temporary folder.</summary>
    public static class Play
    {
        public static GameHost Start(int seed = 1, string dataDir = null)
        {
            dataDir ??= System.IO.Directory.CreateTempSubdirectory("game-data").FullName;
            System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            return new GameHost(seed, echo: false);
        }

        /// <summary>Through the splash and the terms to the main menu (FirstScreen showing).</summary>
        public static GameHost ToMenu(GameHost host)
        {
            foreach (var line in new[] { "wait 9", "click acceptButton", "click showCam", "wait 7" }) host.Run(line);
            return host;
        }

        /// <summary>From the menu: makes a character in the creator and saves it, back on the menu.</summary>
        public static GameHost WithCharacter(GameHost host)
        {
            host.Run("click openCharacterButton");
            host.Run("wait 2");
            for (int i = 0; i < 16 && !host.Run("screen").Contains("button save"); i++) host.Run("click next");
            foreach (var line in new[] { "click save", "wait 1", "click confirmNameButton", "wait 1" }) host.Run(line);
            return host;
        }

        /// <summary>A saved character, then Play on the menu and the load.</summary>
        public static GameHost ToBoard(int seed) => WithCharacter(ToMenu(Start(seed))).RunAll("click openGameButton", "wait 6");

        /// <summary>Through the board's tutorial to the player's first roll.</summary>
        public static GameHost ToFirstTurn(int seed) =>
            ToBoard(seed).RunAll("click nextButton1", "click nextButton2", "click startButton", "wait 11");

        /// <summary>
        /// Puts the player's piece on the first minigame slot and leaves only minigame n to the draw
        /// (the others count as played): what the next move onto that slot opens.
        /// </summary>
        public static void OntoMiniGameSlot(int n)
        {
            var board = BoardManager.Instance;
            board.SlotIndex_Player = board.board.FindIndex(slot => slot.CompareTag("SpecialMiniGameSlot"));
            ((MiniGamesController)Build.Get(board, "miniGamesController")).Set("minigamesAlready", Enumerable.Range(0, 5).Where(i => i != n).ToList());
        }

        private static GameHost RunAll(this GameHost host, params string[] lines)
        {
            foreach (var line in lines) host.Run(line);
            return host;
        }
    }
}
