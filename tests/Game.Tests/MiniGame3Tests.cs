using System;
using System.Collections.Generic;
using System.Linq;
using _Scripts.MiniGames._3.NPC;
using BoardController;
using Host;
using MiniGames;
using MiniGames._3;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Minigame 3: walking the waiting people across before they lose patience, and its rules.</summary>
    public class MiniGame3Tests
    {
        private static Minigame3Manager Manager3 => (Minigame3Manager)MiniGameManagerBase.Instance;

        private static Npc[] People(int lane = -1) => UnityEngine.Object.FindObjectsOfType<Npc>().Where(n => lane < 0 || n.currentIndex == lane).ToArray();

        private static int LivesShown() => Resources.FindObjectsOfTypeAll<Image>().Count(i => i.name == "playerLifesObj" && i.gameObject.activeSelf);

        /// <summary>
        /// The board (for the rules, loaded straight), the draw forced to minigame 3 (for the round,
        /// from a minigame slot on the player's first roll), then its tutorial and countdown.
        /// </summary>
        private static GameHost ToRound(bool fromSlot = false)
        {
            var host = Play.Start();
            if (fromSlot) SceneLoader.Instance.LoadAsync(SceneNames.BoardScreen, LoadSceneMode.Single);
            else SceneManager.LoadScene(nameof(SceneNames.BoardScreen));
            host.Run(fromSlot ? "wait 6" : "wait 0.1");
            var board = BoardManager.Instance;
            var controller = (MiniGamesController)Build.Get(board, "miniGamesController");
            if (fromSlot)
            {
                foreach (var line in new[] { "click nextButton1", "click nextButton2", "click startButton", "wait 11", "click rollDiceButton", "wait 3" })
                    host.Run(line);
                Play.OntoMiniGameSlot(3);
                host.Run("click nextPartButton");
            }
            else
            {
                controller.Set("minigamesAlready", new List<int> { 0, 1, 2, 4 });
                controller.gameObject.SetActive(true);
                controller.RandomizeMiniGame();
            }
            foreach (var line in new[] { fromSlot ? "wait 12" : "wait 6", "click nextButton1", "click nextButton2", "click startButton", "wait 4" }) host.Run(line);
            return host;
        }

        /// <summary>Up or down to the lane, a second for each step.</summary>
        private static void MoveTo(Func<string, string> run, int lane)
        {
            var inputs = Manager3.GetComponent<InputManagerMinigame3>();
            for (int i = 0; i < 3 && inputs.CurrentIndex != lane; i++)
            {
                run(inputs.CurrentIndex > lane ? "click upButton" : "click downButton");
                run("wait 1");
            }
        }

        [Fact]
        public void PeopleWaitInTheLanesTheFrontOneCrossesWithThePlayerAndTheThirdToLosePatienceEndsTheRound()
        {
            var host = ToRound(fromSlot: true);
            int slot = BoardManager.Instance.SlotIndex_Player;
            var arrivals = new List<float>();
            var output = "";
            string Run(string line)
            {
                var seen = host.Run(line);
                if (seen.Contains("sound enterNpc")) arrivals.Add(Time.time);
                output += seen;
                return seen;
            }
            void Until(Func<bool> done)
            {
                for (int i = 0; i < 200 && !done(); i++) Run("wait 0.5");
            }
            // The first person walks to a lane and waits; the patience bar drains from 100.
            var first = People().Single();
            Until(() => first.State == NpcState.Stopped);
            var patience = (Slider)Build.Get(Build.Get(first, "bar"), "slider");
            Assert.Equal(100, patience.value);
            Run("wait 2");
            Assert.InRange(patience.value, 90, 97.5f);

            // To that lane: the person crosses with the player, who then walks back to the lane.
            MoveTo(Run, first.currentIndex);
            Run("click crossButton");
            Assert.Equal(NpcState.Crossing, first.State);
            Until(() => !first);
            Assert.Contains("sound rightAudio", output);
            Assert.Contains("text playerText: 1", Run("screen"));
            var place = Manager3.GetComponent<InputManagerMinigame3>().placesPlayer[first.currentIndex].position;
            Assert.Contains($"player [Untagged] ({place.x:0.00}, 0.00, {place.z:0.00})", Run("objects player"));

            // The next ones, left waiting, run out of patience: a life each, the third ends the round.
            for (int lost = 1; lost <= 3; lost++)
            {
                Until(() => output.Split("sound wrongAudio").Length > lost);
                Assert.Equal(3 - lost, LivesShown());
                Run("wait 0.5");
                Assert.Equal(lost == 3, Run("screen").Contains("EndGamePopup"));
            }
            Assert.Contains("text winOrLoseText: Você Perdeu!", output);
            Assert.Contains("text signalsText: Algumas pessoas ficaram impacientes!", output);
            // The opponent played alongside.
            Assert.Matches("text iaText: [1-7]\n", output);
            Assert.True(arrivals.Count >= 3);
            for (int i = 1; i < arrivals.Count; i++) Assert.InRange(arrivals[i] - arrivals[i - 1], 7.5f, 11.5f);

            int houses = MiniGamesController.Instance.WalkValue;
            Assert.Contains($"text housesToWalkText: VOLTE {houses} CASA", output);
            Run("wait 1");
            Run("click backToBoard");
            for (int i = 0; i < 40 && !Run("screen").Contains("iaCurrentTurnText: Vez do oponente"); i++) Run("wait 0.5");
            Assert.Contains("scenes: BoardScreen\n", output);
            Assert.Equal(slot - houses, BoardManager.Instance.SlotIndex_Player);
        }

        [Fact]
        public void ALaneTakesNoMorePeopleThanItsSpotsAndOnlyAWaitingFrontPersonCrosses()
        {
            var host = ToRound();
            var first = People().Single();
            // Still walking to the lane: not yet waiting, so it does not cross.
            MoveTo(host.Run, first.currentIndex);
            host.Run("click crossButton");
            Assert.Equal(NpcState.Walking, first.State);

            for (int i = 0; i < 20; i++) Manager3.EnterNpc();
            var lines = (Transform[])Build.Get(Manager3, "lines");
            for (int i = 0; i < 4; i++) Assert.Equal(lines[i].childCount - 1, People(i).Length);
            host.Run("wait 6");
            var lane = People(first.currentIndex).OrderByDescending(n => n.transform.position.x).ToList();
            Assert.Equal(first, lane[0]);
            Assert.All(lane, n => Assert.Equal(NpcState.Stopped, n.State));
            host.Run("click crossButton");
            Assert.Equal(new[] { NpcState.Crossing, NpcState.Walking, NpcState.Walking }, lane.Select(n => n.State));
            // The one crossing has left the queue, so the lane takes one more.
            Manager3.EnterNpc();
            Assert.Equal(lines[0].childCount - 1, People(first.currentIndex).Count(n => n.State != NpcState.Crossing));
        }

        [Fact]
        public void EightAcrossWinsForEitherSideAndEachRoundTheThirdLostLifeLoses()
        {
            var host = ToRound();
            for (int i = 0; i < 7; i++) Manager3.PontosPlayer++;
            Manager3.Lifes--;
            Manager3.Lifes--;
            Assert.Equal(1, LivesShown());
            Assert.DoesNotContain("EndGamePopup", host.Run("wait 1") + host.Run("screen"));
            Manager3.PontosPlayer++;
            var screen = host.Run("wait 1") + host.Run("screen");
            Assert.Contains("text winOrLoseText: Você Ganhou!", screen);
            Assert.Contains("text signalsText: Quase lá! Você atravessou poucas pessoas!", screen);

            host = ToRound();
            // The opponent's lost lives leave the player's as they are, and the next round still loads.
            for (int i = 0; i < 4; i++) Manager3.IaLifes--;
            Assert.Equal(3, LivesShown());
            Manager3.Lifes--;
            Manager3.Lifes--;
            Assert.DoesNotContain("EndGamePopup", host.Run("wait 1") + host.Run("screen"));
            // A fourth lost in the moment before the round closes changes nothing.
            Manager3.Lifes--;
            Manager3.Lifes--;
            Assert.Contains("text winOrLoseText: Você Perdeu!", host.Run("wait 1") + host.Run("screen"));

            host = ToRound();
            Manager3.PontosIa = 8;
            Assert.Contains("text winOrLoseText: Você Perdeu!", host.Run("wait 1") + host.Run("screen"));
            Assert.Equal(GameState.IaWinTheGame, Manager3.CurrentGameState);
        }
    }
}
