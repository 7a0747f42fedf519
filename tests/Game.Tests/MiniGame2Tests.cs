using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BoardController;
using Cinemachine;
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
        /// <summary>
        /// From the menu to the board and its first roll; the piece is placed on the first minigame
        /// slot and the draw forced to this minigame, whose tutorial then shows.
        /// </summary>
        private static GameHost ToTutorial()
        {
            var host = Play.ToFirstTurn(4);
            host.Run("click rollDiceButton");
            host.Run("wait 3");
            Play.OntoMiniGameSlot(2);
            host.Run("click nextPartButton");
            for (int i = 0; i < 40 && !host.Run("screen").Contains("TutorialMiniGame"); i++) host.Run("wait 0.5");
            return host;
        }

        [Fact]
        public void TheRoundShowsTheSafeCrosswalksThenTheFirstAcrossEveryStreetWins()
        {
            var host = ToTutorial();
            int slot = BoardManager.Instance.SlotIndex_Player;
            Assert.Contains("scenes: BoardScreen, SC_Minigame2Memory\n", host.Run("screen"));
            host.Run("click startButton");

            // The tour: the safe crosswalk of each street drops its streetVisible cover while the
            // cameras pass, then every crosswalk is covered again and the countdown runs.
            var covered = host.Run("wait 3") + host.Run("objects streetVisible");
            Assert.Equal("cameras1", CinemachineVirtualCamera.Live.name);
            var slots = host.Run("objects street").Split('\n').Where(line => Regex.IsMatch(line, @"^street\d")).ToList();
            var safe = slots.Where(s => !covered.Contains(s.Substring(s.IndexOf('(')) + "\n")).Select(s => s.Split(' ')[0]).ToList();
            Assert.Equal(Enumerable.Range(0, 5).Select(street => "street" + street), safe.Select(name => name.Split('_')[0]));
            host.Run("wait 12");
            Assert.Equal("cameras0", CinemachineVirtualCamera.Live.name);
            host.Run("wait 5");
            Assert.Equal(slots.Count, host.Run("objects streetVisible").Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);

            // Each safe pick crosses a street; the opponent picks alongside.
            for (int street = 0; street < 5; street++)
            {
                host.Run("tap " + safe[street]);
                host.Run("wait 5");
                Assert.Contains($"text playerText: {street + 1}", host.Run("screen"));
                Assert.Equal("cameras" + (street + 1), CinemachineVirtualCamera.Live.name);
            }
            var screen = host.Run("wait 6") + host.Run("screen");
            Assert.Contains("EndGamePopup", screen);
            Assert.Matches("text iaText: [1-4]\n", screen);
            Assert.Contains("text winOrLoseText: Você Ganhou!", screen);
            int houses = MiniGamesController.Instance.WalkValue;
            Assert.Contains($"text housesToWalkText: AVANCE {houses} CASA", screen);

            // Back on the board the winner's piece walks on and the turn passes.
            host.Run("click backToBoard");
            for (int i = 0; i < 40 && !screen.Contains("iaCurrentTurnText: Vez do oponente"); i++) screen = host.Run("wait 0.5") + host.Run("screen");
            Assert.Contains("scenes: BoardScreen\n", screen);
            Assert.Equal(slot + houses, BoardManager.Instance.SlotIndex_Player);
        }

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
            var (host, manager) = Round(chance: 100);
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

            // The safe pick made during the stun crosses that street.
            host.Run("wait 0.4");
            Assert.True(stars.activeSelf);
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
