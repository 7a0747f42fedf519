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
    }
}
