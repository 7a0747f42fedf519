using System.Linq;
using Host;
using MiniGames;
using MiniGames._2;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>Minigame 2, memory: the round through the board, then its rules.</summary>
    public class MiniGame2Tests
    {
        /// <summary>The scene on its own, through the tutorial, the tour and the countdown to the first pick.</summary>
        private static (GameHost host, Minigame2Manager manager) Round(int chance = 20)
        {
            var host = Play.Start();
            SceneManager.LoadSceneAsync(nameof(SceneNames.SC_Minigame2Memory), LoadSceneMode.Single);
            host.Run("wait 0.1");
            var manager = (Minigame2Manager)MiniGameManagerBase.Instance;
            manager.chance = chance;
            host.Run("click startButton");
            host.Run("wait 20");
            return (host, manager);
        }

        private static string Crosswalk(Minigame2Manager manager, int street, bool safe) =>
            manager.stripControllers[street].streets.First(s => s.street.IsValid == safe).street.name;

        [Fact]
        public void EachStreetHasOneSafeCrosswalkAndOnlyTheCurrentStreetTakesAPick()
        {
            var (host, manager) = Round();
            Assert.All(manager.stripControllers, s => Assert.Single(s.streets, x => x.street.IsValid));
            var start = host.Run("objects player");
            Assert.DoesNotContain("StreetVisible", host.Run("tap " + Crosswalk(manager, 1, true)));

            // A wrong crosswalk stuns the player where it stands and shows the right number.
            host.Run("tap " + Crosswalk(manager, 0, false));
            var stars = (GameObject)Build.Get(manager.playerAnimationsManager, "stars");
            Assert.True(stars.activeSelf);
            host.Run("wait 1.1");
            Assert.Equal(new[] { Crosswalk(manager, 0, true) },
                manager.stripControllers[0].streets.Where(s => s.street.allNumbers[1].gameObject.activeSelf).Select(s => s.street.name));
            Assert.Equal(start, host.Run("objects player"));

            host.Run("wait 5");
            Assert.False(stars.activeSelf);
            host.Run("tap " + Crosswalk(manager, 0, true));
            host.Run("wait 5");
            Assert.Contains("text playerText: 1", host.Run("screen"));
        }

        [Fact]
        public void TheFirstAcrossEveryStreetWinsAndEqualProgressTies()
        {
            // The opponent always picks the safe crosswalk, a moment after the player.
            foreach (var (wrongFirst, result) in new[] { (false, GameState.Tie), (true, GameState.IaWinTheGame) })
            {
                var (host, manager) = Round(chance: 0);
                if (wrongFirst)
                {
                    host.Run("tap " + Crosswalk(manager, 0, false));
                    host.Run("wait 5");
                }
                for (int street = 0; street < (wrongFirst ? 4 : 5); street++)
                {
                    host.Run("tap " + Crosswalk(manager, street, true));
                    host.Run("wait 5");
                }
                host.Run("wait 2");
                Assert.True(manager.GameEnded);
                Assert.Equal(result, manager.CurrentGameState);
                Assert.Contains($"text playerText: {(wrongFirst ? 4 : 5)}\n  text iaText: 5", host.Run("screen"));
            }
        }
    }
}
