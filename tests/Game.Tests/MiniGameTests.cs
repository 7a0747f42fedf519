/*
 * Tests the hand-off from a board minigame slot into minigame 0 and back, then the draw and result
 * rules. The full-flow tests play through GameHost text commands and poll with WaitFor. The rule
 * tests load scenes directly with BoardOnly or additively. They call
 * MiniGamesController.RandomizeMiniGame, EndMiniGame and the minigame's trigger handlers, and
 * reach private fields through Build.Get. Board state such as SlotIndex_Player and WalkValue is
 * read before and after the minigame so the walk back can be checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BoardController;
using Cinemachine;
using Host;
using MiniGames;
using MiniGames._0;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenbedor.UI;

namespace Game.Tests
{
    /// <summary>The hand-off from a minigame slot to a minigame and back, minigame 0, and their rules.</summary>
    public class MiniGameTests
    {
        /// <summary>
        /// A character made, Play, and through the board's tutorial; the first roll's piece is placed
        /// on the first minigame slot and the draw forced to minigame 0.
        /// </summary>
        private static (GameHost host, string output) ToMiniGameSlot(int seed = 1)
        {
            var host = Play.ToFirstTurn(seed);
            host.Run("click rollDiceButton");
            host.Run("wait 3");
            Play.OntoMiniGameSlot(0);
            // Both the click's output and the 3.5 second wait's output are returned, so sounds
            // played during the hand-off can be asserted.
            return (host, host.Run("click nextPartButton") + host.Run("wait 3.5"));
        }

        /// <summary>Into minigame 0 and through its tutorial to the start of the round.</summary>
        private static GameHost ToRound()
        {
            var host = ToMiniGameSlot().host;
            WaitFor(host, "TutorialMiniGame");
            // Clicks through the minigame's tutorial; the 6 second wait after startButton lets the
            // countdown finish so the round is running.
            foreach (var line in new[] { "click nextButton1", "click nextButton2", "wait 0.5", "click startButton", "wait 6" }) host.Run(line);
            return host;
        }

        /// <summary>Waits in half seconds until the output of cmd holds text; returns everything printed meanwhile.</summary>
        private static string WaitFor(GameHost host, string text, string cmd = "screen", int tries = 160)
        {
            // Everything printed is kept, including the output of each wait, so sounds played
            // while polling show up in the result.
            var output = "";
            for (int i = 0; i < tries; i++)
            {
                var seen = host.Run(cmd);
                output += seen;
                // The chunk that matched is part of what is returned.
                if (seen.Contains(text)) return output;
                // Each failed try waits half a second, so the default 160 tries allow up to 80
                // seconds of game time.
                output += host.Run("wait 0.5");
            }
            // The exception message carries all output seen, so a failure shows what the screen
            // held instead.
            throw new Exception($"'{text}' never showed:\n{output}");
        }

        [Fact]
        public void AMiniGameSlotPlaysTheBannerSpinsTheTurnHolderAndLoadsTheDrawnMiniGameOverTheBoard()
        {
            var (host, output) = ToMiniGameSlot();
            Assert.Contains("sound especialSlot", output);
            // The portal sound comes within 4 seconds after the slot banner.
            output += host.Run("wait 4");
            Assert.Contains("sound audioPortal", output);
            Assert.True(BoardManager.Instance.Player.GetComponent<Animator>().GetBool("Girar"));
            WaitFor(host, "TutorialMiniGame");
            var screen = host.Run("wait 3") + host.Run("screen");
            // The board scene stays loaded, with MiniGame0 added beside it rather than replacing
            // it.
            Assert.Contains("scenes: BoardScreen, MiniGame0\n", screen);
            Assert.Contains("button startButton", screen);
            Assert.Equal(0, MiniGamesController.Instance.MiniGameTurn);
            // The board piece is hidden while the minigame runs.
            Assert.False(BoardManager.Instance.Player.activeSelf);
            Assert.Equal("cameraMain", Camera.main.name);
            Assert.DoesNotContain("GameUI", screen);
        }

        [Fact]
        public void MiniGame0ScoresTappedItemsAndTheHigherScoreWinsAtTheEnd()
        {
            var host = ToRound();
            Assert.Equal("camGame", CinemachineVirtualCamera.Live.name);
            // Polls the object list until an instantiated item clone appears, because items spawn
            // after the round starts.
            var objects = WaitFor(host, "(Clone) [", "objects Instance");
            Assert.Matches(@"ObjectToInstance\d\(Clone\) \[(Correct|Incorrect)Item\]", objects);

            // Taps an item of the tag nearer the player than the opponent, until the player's counter shows it.
            var player = ((MiniGame0Manager)MiniGameManagerBase.Instance).Player.transform;
            var ia = ((MiniGame0Manager)MiniGameManagerBase.Instance).Ia.transform;
            // Collect picks the first item with the tag that lies closer to the player than to the
            // opponent, taps it and waits 3 seconds. With no such item it waits half a second. It
            // stops once the counter text shows 1, or after 40 tries.
            string Collect(string tag, string counter)
            {
                var output = "";
                for (int i = 0; i < 40 && !host.Run("screen").Contains(counter + ": 1"); i++)
                {
                    var item = UnityEngine.Object.FindObjectsOfType<Itens>().FirstOrDefault(x => x.CompareTag(tag)
                        && Vector3.Distance(x.transform.position, player.position) < Vector3.Distance(x.transform.position, ia.position));
                    output += item ? host.Run("tap " + item.name) + host.Run("wait 3") : host.Run("wait 0.5");
                }
                return output;
            }
            Assert.Contains("sound right2Audio", Collect("CorrectItem", "txtCountCorrectItens_Player"));
            Assert.Contains("sound wrongAudio", Collect("IncorrectItem", "txtCountIncorrectItens_Player"));

            WaitFor(host, "EndGamePopup");
            var screen = host.Run("screen");
            // Reads the number printed after "text name: " up to the end of that line.
            int Count(string name) => int.Parse(screen.Split("text " + name + ": ")[1].Split('\n')[0]);
            int mine = Count("txtCountCorrectItens_Player") - Count("txtCountIncorrectItens_Player");
            int theirs = Count("txtCountCorrectItens_IA") - Count("txtCountIncorrectItens_IA");
            // Net scores decide the expected text. For example, player 1−1=0 against opponent
            // 2−0=2 expects "Você perdeu!", and equal nets expect "Empate!".
            Assert.Contains(mine > theirs ? "Você ganhou!" : mine < theirs ? "Você perdeu!" : "Empate!", screen);
        }

        [Fact]
        public void BackToBoardUnloadsTheMiniGameAndTheLoserWalksBackThenTheTurnPasses()
        {
            var host = ToRound();
            var board = BoardManager.Instance;
            int slot = board.SlotIndex_Player;
            // Nothing is tapped in this round, and the popup shows a loss.
            var output = WaitFor(host, "EndGamePopup");
            Assert.Contains("text winOrLoseText: Você perdeu!", output);
            int houses = MiniGamesController.Instance.WalkValue;
            Assert.Contains($"text housesToWalkText: VOLTE {houses} CASA", output);
            Assert.Contains("sound looseSound", output);

            // After one second the back button is clicked, and WaitFor runs until the opponent's
            // turn label appears, which means the walk back has finished.
            output = host.Run("wait 1") + host.Run("click backToBoard") + WaitFor(host, "iaCurrentTurnText: Vez do oponente");
            Assert.Contains("scenes: BoardScreen\n", output);
            Assert.True(board.Player.activeSelf);
            Assert.Equal(slot - houses, board.SlotIndex_Player);
            // The piece must stand within half a unit on x of the first grandchild of its new
            // slot's transform.
            Assert.InRange(board.Player.transform.position.x - board.board[slot - houses].transform.GetChild(0).GetChild(0).position.x, -0.5f, 0.5f);
            // The minigame's screens went with its scene: the cards take the board's screen's place as before.
            BoardController.SemaphoreController.Instance.SetCard();
            Assert.DoesNotContain("GameUI", host.Run("screen"));
        }

        [Fact]
        public void LeavingAMiniGameCountsAsTheOpponentsWinAndBackOnTheBoardTheTurnHolderWalksBack()
        {
            var host = ToRound();
            int slot = BoardManager.Instance.SlotIndex_Player;
            // A player's pace: each popup is read before the next click.
            host.Run("click pauseButton");
            Assert.Contains("PausePopupGeral", host.Run("wait 1") + host.Run("screen"));
            // Leaving takes two steps: the pause popup's leave opens the QuitMiniGame
            // confirmation, and its leave ends the round.
            host.Run("click leaveButton");
            Assert.Contains("QuitMiniGame", host.Run("wait 1") + host.Run("screen"));
            var output = host.Run("click leaveButton") + host.Run("wait 1") + host.Run("screen");
            Assert.Contains("sound looseSound", output);
            Assert.Contains("text winOrLoseText: Você perdeu!", output);
            // Nothing was collected, so both counts read 0.
            Assert.Contains("text secondPanelText: Você coletou 0 itens certos e 0 itens errados.", output);

            host.Run("click backToBoard");
            WaitFor(host, "iaCurrentTurnText: Vez do oponente");
            // The loss from leaving moves the player back by WalkValue.
            Assert.Equal(slot - MiniGamesController.Instance.WalkValue, BoardManager.Instance.SlotIndex_Player);
        }

        [Fact]
        public void LeavingAMiniGamePlayedWithoutTheBoardGoesToTheMenu()
        {
            var host = Play.Start();
            // MiniGame0 is loaded alone, with no board scene behind it.
            SceneManager.LoadScene(nameof(SceneNames.MiniGame0));
            foreach (var line in new[] { "wait 0.1", "click nextButton1", "click nextButton2", "wait 0.5", "click startButton", "wait 6",
                "click pauseButton", "wait 1", "click leaveButton", "wait 1", "click leaveButton" }) host.Run(line);
            WaitFor(host, "scenes: InitialScreen\n");
        }

        /// <summary>Only the board scene, without the menu and the transition: for the rules.</summary>
        private static BoardManager BoardOnly()
        {
            var host = Play.Start(2);
            // SceneManager.LoadScene finishes on a later frame, so the wait of 0.1 lets
            // BoardManager.Instance be set before it is returned.
            SceneManager.LoadScene(nameof(SceneNames.BoardScreen));
            host.Run("wait 0.1");
            return BoardManager.Instance;
        }

        [Fact]
        public void TheDrawNeverRepeatsTheLastAndPlaysAllFiveBeforeAnyRepeats()
        {
            var board = BoardOnly();
            var controller = (MiniGamesController)Build.Get(board, "miniGamesController");
            // Fifteen draws are made back to back on one controller, so the draw history builds up
            // across them.
            var draws = Enumerable.Range(0, 15).Select(_ => { controller.RandomizeMiniGame(); return controller.MiniGameTurn; }).ToList();
            // Each block of five must be a permutation of 0 to 4, so all five play before any
            // repeats.
            for (int i = 0; i < 15; i += 5) Assert.Equal(new[] { 0, 1, 2, 3, 4 }, draws.Skip(i).Take(5).OrderBy(d => d));
            // Neighbours differ, including across block edges, such as draws 4 and 5.
            for (int i = 1; i < 15; i++) Assert.NotEqual(draws[i - 1], draws[i]);

            // Any minigame can be a game's first.
            var firsts = Enumerable.Range(0, 30).Select(_ =>
            {
                // A new controller starts with no draw history, so across 30 first draws each of
                // the five minigames is expected to appear.
                var fresh = new GameObject("fresh").AddComponent<MiniGamesController>();
                fresh.RandomizeMiniGame();
                return fresh.MiniGameTurn;
            });
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, firsts.Distinct().OrderBy(d => d));
        }

        [Fact]
        public void TheResultMovesTheTurnHolderForwardOnItsWinBackOnItsLossAndNotOnATie()
        {
            var board = BoardOnly();
            var controller = (MiniGamesController)Build.Get(board, "miniGamesController");
            // Six cases: each result is tried with the player's turn and with the opponent's turn.
            foreach (bool playerTurn in new[] { true, false })
                foreach (var (state, sign) in new[] { (GameState.PlayerWinTheGame, 1), (GameState.IaWinTheGame, -1), (GameState.Tie, 0) })
                {
                    board.PlayerTurn = playerTurn;
                    // Both pieces are reset to slot 10 before each case, so each case moves only
                    // from 10.
                    board.SlotIndex_Player = board.SlotIndex_IA = 10;
                    controller.EndMiniGame(state);
                    int moved = playerTurn ? board.SlotIndex_Player : board.SlotIndex_IA;
                    // The sign is relative to the player. For example, on the opponent's turn a
                    // IaWinTheGame result has sign −1, so direction is +1 and SlotIndex_IA becomes
                    // 10 + WalkValue.
                    int direction = playerTurn ? sign : -sign;
                    Assert.Equal(10 + direction * controller.WalkValue, moved);
                    // A tie leaves HouseIndex at −1 and WalkValue at 0; otherwise HouseIndex is
                    // the moved piece's new slot and WalkValue is 1 to 3.
                    Assert.Equal(direction == 0 ? -1 : moved, controller.HouseIndex);
                    Assert.InRange(controller.WalkValue, direction == 0 ? 0 : 1, direction == 0 ? 0 : 3);
                    // The piece not holding the turn stays at 10.
                    Assert.Equal(10, playerTurn ? board.SlotIndex_IA : board.SlotIndex_Player);
                }
        }

        [Fact]
        public void ItemsScoreOneUpOrDownAndTheHigherScoreWins()
        {
            ((MiniGamesController)Build.Get(BoardOnly(), "miniGamesController")).gameObject.SetActive(true);
            SceneManager.LoadScene(nameof(SceneNames.MiniGame0), LoadSceneMode.Additive);
            // One engine frame lets the additive scene load before its entities are looked up.
            EngineLoop.Frame();
            Manager.Instance.EndLoadTOFindEntities();
            var manager = (MiniGame0Manager)MiniGameManagerBase.Instance;
            // Touch makes a new object with the given tag and a BoxCollider and passes the
            // collider to the trigger handler, as if the item reached that destination.
            void Touch(Action<Collider> who, string tag) => who(new GameObject("item") { tag = tag }.AddComponent<BoxCollider>());
            Action<Collider> player = manager.Player.GetComponent<PlayerDestination>().OnTriggerEnter;
            Action<Collider> ia = manager.Ia.GetComponent<IADestination>().OnTriggerEnter;
            Touch(player, "CorrectItem");
            Touch(player, "CorrectItem");
            Touch(player, "IncorrectItem");
            Touch(ia, "CorrectItem");
            var texts = UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshProUGUI>().Where(t => t.name.StartsWith("txtCount")).ToDictionary(t => t.name, t => t.text);
            // After player correct, correct, incorrect and opponent correct, the counts are 2 and
            // 1 for the player and 1 and 0 for the opponent.
            Assert.Equal(("2", "1", "1", "0"), (texts["txtCountCorrectItens_Player"], texts["txtCountIncorrectItens_Player"],
                texts["txtCountCorrectItens_IA"], texts["txtCountIncorrectItens_IA"]));

            manager.EndGame();
            // Nets are 2−1=1 and 1−0=1, so EndGame gives a tie.
            Assert.Equal(GameState.Tie, manager.CurrentGameState);
            Touch(player, "CorrectItem");
            manager.EndGame();
            // One more correct item puts the player's net at 2 against 1.
            Assert.Equal(GameState.PlayerWinTheGame, manager.CurrentGameState);
            Touch(ia, "CorrectItem");
            Touch(ia, "CorrectItem");
            manager.EndGame();
            // Two more correct items for the opponent make 3 against 2.
            Assert.Equal(GameState.IaWinTheGame, manager.CurrentGameState);
        }
    }
}
