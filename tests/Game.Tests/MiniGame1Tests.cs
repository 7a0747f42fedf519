using System;
using System.Collections.Generic;
using System.Linq;
using BoardController;
using Cinemachine;
using Host;
using MiniGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Minigame 1: cross six streets, only on the green pedestrian light.</summary>
    public class MiniGame1Tests
    {
        private static MiniGame1Manager Manager => (MiniGame1Manager)MiniGameManagerBase.Instance;
        private const int SeedRedThenRace = 11, SeedOpponentRunsARed = 2, SeedTie = 4;

        /// <summary>
        /// A character made, Play, through the board's tutorial to the first roll, whose piece is
        /// placed on the first minigame slot with the draw forced to minigame 1; then through its
        /// tutorial and countdown to the start of the round.
        /// </summary>
        private static GameHost ToRound(int seed = SeedRedThenRace)
        {
            var host = Play.ToFirstTurn(seed);
            host.Run("click rollDiceButton");
            host.Run("wait 3");
            Play.OntoMiniGameSlot(1);
            host.Run("click nextPartButton");
            for (int i = 0; i < 40 && !host.Run("screen").Contains("MiniGame1"); i++) host.Run("wait 0.5");
            foreach (var line in new[] { "wait 1", "click nextButton1", "click nextButton2", "wait 0.5", "click startButton", "wait 7.5" }) host.Run(line);
            return host;
        }

        /// <summary>Whether each light is open (tagged SinalAberto), by index, as `objects semaphore` shows them.</summary>
        private static bool[] Open(GameHost host) => host.Run("objects semaphore").Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Contains("[SinalAberto]")).ToArray();

        private static Vector3 Position(GameHost host, string name)
        {
            var p = host.Run("objects " + name).Split('(', ')')[1].Split(", ").Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(p[0], p[1], p[2]);
        }

        /// <summary>Waits in steps of 0.1 s until the player's light (the street it stands at) shows the given state.</summary>
        private static void WaitForPlayerLight(GameHost host, bool open)
        {
            for (int i = 0; i < 100 && !Manager.GameEnded && Open(host)[Manager.PlayerIndex] != open; i++) host.Run("wait 0.1");
        }

        /// <summary>The player crosses each street as soon as its light is green, until the round ends.</summary>
        private static void Race(GameHost host)
        {
            while (!Manager.GameEnded) host.Run(!Manager.PlayerIsCrossing && Open(host)[Manager.PlayerIndex] ? "click crossButton" : "wait 0.1");
        }

        /// <summary>Waits for the end popup (2.5 s after the round ends) and returns the screen.</summary>
        private static string EndPopup(GameHost host)
        {
            for (int i = 0; i < 20 && !host.Run("screen").Contains("EndGamePopup"); i++) host.Run("wait 0.5");
            return host.Run("screen");
        }

        /// <summary>The crosswalk of street i, where a character crossing it walks and where a car holds its light red.</summary>
        private static Bounds CrossWalk(int i) => GameObject.Find("crossWalk" + i).GetComponent<Collider>().bounds;

        [Fact]
        public void AfterTheCountdownTheButtonShowsTheLightsChangeAndCarsWaitOnlyAtOpenLights()
        {
            var host = ToRound();
            Assert.Contains("button crossButton", host.Run("screen"));
            var lights = Open(host);
            Assert.Equal(6, lights.Length);
            var seen = new List<bool[]>();
            int waited = 0;
            for (int i = 0; i < 5; i++)
            {
                // Two looks at the cars 0.5 s apart within one light phase.
                var before = Enumerable.Range(0, 6).Select(c => Position(host, "loopCars" + c)).ToArray();
                var open = Open(host);
                host.Run("wait 0.5");
                var after = Enumerable.Range(0, 6).Select(c => Position(host, "loopCars" + c)).ToArray();
                Assert.Equal(open, Open(host));
                for (int c = 0; c < 6; c++)
                {
                    if (before[c] != after[c]) continue;
                    Assert.True(open[c], $"car {c} stood at a closed light");
                    waited++;
                }
                seen.Add(open);
                host.Run("wait 1.5");
            }
            Assert.Contains(seen, s => !s.SequenceEqual(lights));
            Assert.True(waited > 0);
        }

        [Fact]
        public void OnGreenThePlayerCrossesOnRedHonksLosesAPointAndWaits()
        {
            var host = ToRound(SeedRedThenRace);
            WaitForPlayerLight(host, true);
            host.Run("click crossButton");
            host.Run("wait 2");
            Assert.True(Position(host, "player").z > 2.5f);
            Assert.Equal("cameras0", CinemachineVirtualCamera.Live.name);

            // Street 1 is now the player's.
            WaitForPlayerLight(host, false);
            Assert.Equal(1, Manager.PlayerIndex);
            Assert.Contains("sound audioHorn", host.Run("click crossButton"));
            var screen = host.Run("screen");
            Assert.Contains("text warningText: Espere o sinal verde para atravessar!", screen);
            Assert.DoesNotContain("crossButton", screen);
            Assert.True(Manager.Player.GetComponent<Animator>().GetBool("Tonto"));
            host.Run("wait 4.8");
            Assert.Contains("button crossButton", host.Run("screen"));

            // Both cross all six: the point lost on red decides.
            Race(host);
            screen = EndPopup(host);
            Assert.Equal((6, 6), (Manager.PlayerIndex, Manager.IaIndex));
            Assert.Contains("text winOrLoseText: Você Perdeu!", screen);
        }

        [Fact]
        public void TheOpponentCrossesOnItsGreensAndFinishingFirstWinsThenBackToTheBoard()
        {
            var host = ToRound();
            var board = BoardManager.Instance;
            int slot = board.SlotIndex_Player;
            var ia = Manager.Ia.GetComponent<Collider>();
            var entered = new HashSet<int>();
            while (!Manager.GameEnded)
            {
                for (int i = 0; i < 6; i++)
                    if (ia.bounds.Intersects(CrossWalk(i)) && entered.Add(i)) Assert.True(Open(host)[i], $"the opponent stepped on street {i} at red");
                host.Run("wait 0.1");
            }
            Assert.Equal(6, entered.Count);
            Assert.Equal((0, 6), (Manager.PlayerIndex, Manager.IaIndex));
            Assert.Contains("finalSprinkles", host.Run("objects finalSprinkles"));

            var screen = EndPopup(host);
            int houses = MiniGamesController.Instance.WalkValue;
            Assert.Contains("text winOrLoseText: Você Perdeu!", screen);
            Assert.Contains("text signalsText: Lembre-se de respeitar os sinais!", screen);
            Assert.Contains($"text housesToWalkText: VOLTE {houses} CASA", screen);
            host.Run("wait 1");
            host.Run("click backToBoard");
            for (int i = 0; i < 40 && !host.Run("screen").Contains("iaCurrentTurnText: Vez do oponente"); i++) host.Run("wait 0.5");
            Assert.Contains("scenes: BoardScreen\n", host.Run("screen"));
            Assert.Equal(slot - houses, board.SlotIndex_Player);
        }

        /// <summary>
        /// The result as EndGame decides it: the score (a point lost per red) first, then progress.
        /// An opponent that ran a red loses even to a player who never crossed; sides that both cross
        /// every street on green tie.
        /// </summary>
        [Fact]
        public void TheBetterScoreWinsEvenBehindAndEqualScoreAndProgressTie()
        {
            var host = ToRound(SeedOpponentRunsARed);
            bool stunned = false;
            for (; !Manager.GameEnded; host.Run("wait 0.1")) stunned |= Manager.Ia.GetComponent<Animator>().GetBool("Tonto");
            Assert.True(stunned, "the opponent ran no red in this seed's round");
            var screen = EndPopup(host);
            Assert.Equal((0, 6), (Manager.PlayerIndex, Manager.IaIndex));
            Assert.Contains("text winOrLoseText: Você Ganhou!", screen);
            Assert.Contains("text signalsText: Você respeitou todos os sinais!", screen);

            host = ToRound(SeedTie);
            Race(host);
            screen = EndPopup(host);
            Assert.Equal((6, 6), (Manager.PlayerIndex, Manager.IaIndex));
            Assert.Contains("text winOrLoseText: Empate!", screen);
            Assert.Contains("text housesToWalkText: NINGUÉM AVANÇA CASAS.", screen);
        }

        /// <summary>
        /// Watches every frame of a round in which the player crosses late in its greens: a light turns green
        /// only with no car well on its crosswalk and red only with no character on it; and among the
        /// lights that change, no three in a row (over the six and on into the next change) show one
        /// colour unless one of them was held: red by a car on its crosswalk, green by a crossing character.
        /// </summary>
        [Fact]
        public void LightsOpenOnlyWithNoCarOnTheCrosswalkCloseOnlyWithNobodyCrossingAndRunAtMostTwoOfAColour()
        {
            var host = ToRound();
            var m = Manager;
            var lights = Enumerable.Range(0, 6).Select(i => GameObject.Find("semaphore" + i)).ToArray();
            var cars = Enumerable.Range(0, 6).Select(i => GameObject.Find("loopCars" + i).GetComponent<Collider>()).ToArray();
            var people = new[] { m.Player, m.Ia }.Select(c => c.GetComponent<Collider>()).ToArray();
            bool[] Tags() => lights.Select(l => l.CompareTag("SinalAberto")).ToArray();
            // A car is well on the crosswalk when it is more than a unit (two frames' drive) into it.
            bool CarOn(int i) => Mathf.Abs(cars[i].bounds.center.x - CrossWalk(i).center.x) < CrossWalk(i).extents.x + cars[i].bounds.extents.x - 1;
            var open = Tags();
            var carOn = new bool[6];
            var carFlag = new bool[6];
            var changes = new List<(bool open, bool held)>();
            int opened = 0, closed = 0;
            void Watch()
            {
                var now = Tags();
                for (int i = 0; i < 6; i++)
                {
                    if (now[i] == open[i]) continue;
                    if (now[i])
                    {
                        Assert.False(carOn[i], $"light {i} opened over a car");
                        opened++;
                    }
                    else
                    {
                        Assert.DoesNotContain(people, p => p.bounds.Intersects(CrossWalk(i)));
                        closed++;
                    }
                }
                if (!now.SequenceEqual(open))
                    changes.AddRange(now.Select((o, i) => (o, o ? (m.PlayerIsCrossing && m.PlayerIndex == i) || (m.IaIsCrossing && m.IaIndex == i)
                                                              : carFlag[i] || m.CheckCarBolean(i))));
                open = now;
                carOn = Enumerable.Range(0, 6).Select(CarOn).ToArray();
                carFlag = Enumerable.Range(0, 6).Select(m.CheckCarBolean).ToArray();
            }
            EngineLoop.OnUpdate += Watch;
            // The player sets off late in each green, so that the next change finds it on the street.
            while (!m.GameEnded)
            {
                WaitForPlayerLight(host, false);
                WaitForPlayerLight(host, true);
                host.Run("wait 1.3");
                host.Run("click crossButton");
                while (m.PlayerIsCrossing) host.Run("wait 0.1");
            }
            EngineLoop.OnUpdate -= Watch;
            Assert.True(opened > 5 && closed > 5);
            for (int i = 2; i < changes.Count; i++)
                if (changes[i].open == changes[i - 1].open && changes[i].open == changes[i - 2].open)
                    Assert.True(changes[i].held || changes[i - 1].held || changes[i - 2].held, $"three of a colour at {i}");
        }
    }
}
