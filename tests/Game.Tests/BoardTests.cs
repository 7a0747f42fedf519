/*
 * Drives the game end to end through a GameHost. Text commands such as screen, click, wait and
 * objects return what the host prints, and assertions read that text or read the singletons
 * (BoardManager.Instance, Manager.Instance, SemaphoreController.Instance) and Time.timeScale
 * directly. Each test starts its own host from a seed, through Play.ToBoard, Play.ToFirstTurn,
 * Play.Start or BoardOnly. Some tests set BoardManager fields by hand before calling its methods.
 * WaitFor polls the screen text in half-second steps of game time, so tests wait on what is shown
 * rather than on a fixed delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BoardController;
using Host;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenbedor.UI;

namespace Game.Tests
{
    public class BoardTests
    {
        /// <summary>Waits in half seconds until the screen shows text; returns that screen.</summary>
        internal static string WaitFor(GameHost host, string text)
        {
            // The screen is read before each wait, so text that is already shown returns without
            // advancing time. Forty tries of 0.5 s allow 20 s of game time before the exception is
            // thrown.
            for (int i = 0; i < 40; i++)
            {
                var screen = host.Run("screen");
                if (screen.Contains(text)) return screen;
                host.Run("wait 0.5");
            }
            throw new Exception($"'{text}' never showed");
        }

        /// <summary>Only the board scene, without the menu and the transition: for the rules.</summary>
        private static GameHost BoardOnly(int seed)
        {
            var host = Play.Start(seed);
            // Loads the scene by the enum member's name; the 0.1 s wait gives the host time to run
            // the loaded scene before callers read BoardManager.Instance.
            SceneManager.LoadScene(nameof(SceneNames.BoardScreen));
            host.Run("wait 0.1");
            return host;
        }

        [Fact]
        public void PlayLoadsTheBoardWithItsTutorialAndTheOpponentDrawnAtPlay()
        {
            var screen = Play.ToBoard(3).Run("screen");
            Assert.Contains("scenes: BoardScreen\n", screen);
            Assert.True(Manager.Instance);
            Assert.Contains("TutorialMiniGame", screen);
            Assert.Contains("currentHouse: 00", screen);
            // Takes the digits after "finalHouse: / ", the index of the last slot, so it must
            // equal the board's count minus one; 30 to 55 matches the 31 to 56 slots checked in
            // the regions test.
            int last = int.Parse(Regex.Match(screen, @"finalHouse: / (\d+)").Groups[1].Value);
            Assert.Equal(BoardManager.Instance.board.Count - 1, last);
            Assert.InRange(last, 30, 55);
            var ia = BoardManager.Instance.IA.transform;
            var look = IARandomValues.Instance;
            Assert.True(ia.Find("foot" + look.Foot).gameObject.activeSelf);
            Assert.True(ia.Find("accessories" + look.Accessories).gameObject.activeSelf);
            // Hair 0 is the one look whose object stays hidden.
            Assert.Equal(look.Hair != 0, ia.Find("hair" + look.Hair).gameObject.activeSelf);
            // Seed 3 draws the overalls (top 3): they stay on and hide the bottom.
            Assert.True(ia.Find("clothTop" + look.ClothTop).gameObject.activeSelf);
            // The bottom shows only while the drawn top is below 3.
            Assert.Equal(look.ClothTop < 3, ia.Find("clothBottom" + look.ClothBottom).gameObject.activeSelf);
        }

        [Fact]
        public void TheGeneratedBoardShowsNumberedSlotsPortalsOnSpecialSlotsAndTheSchoolPastTheEnd()
        {
            var host = Play.ToBoard(3);
            var built = UnityEngine.Object.FindObjectOfType<BoardController.Board>();
            void Check()
            {
                // One line per slot object in order: the first and last are the untagged ends. A
                // numbered slot i ends with its index in quotes, such as "7", while a special
                // slot's line ends with ")".
                var slots = host.Run("objects Slots").Trim().Split('\n');
                Assert.StartsWith("emptyFirstSlots", slots[0]);
                Assert.StartsWith("emptyLastSlots", slots[^1]);
                Assert.Contains("[Untagged]", slots[0]);
                Assert.Contains("[Untagged]", slots[^1]);
                for (int i = 0; i < slots.Length; i++)
                    Assert.EndsWith(slots[i].Contains("[Special") ? ")" : $"\"{i}\"", slots[i]);
                var portals = host.Run("objects portal").Trim().Split('\n');
                // One portal for each special slot.
                Assert.Equal(slots.Count(s => s.Contains("[Special")), portals.Length);
                var school = host.Run("objects school").Trim().Split('\n');
                // The school's x is six times the slot count: with 40 slots the line must contain
                // (240.00, 4.21, -8.60).
                Assert.Contains($"({(slots.Length) * 6}.00, 4.21, -8.60)", Assert.Single(school));
                // Six roads lead in, one follows each slot but the last, and eleven run past the school.
                Assert.Equal(6 + slots.Length - 1 + 11, ((GameObject)Build.Get(built, "roadParent")).transform.childCount);
            }
            Check();
            // Built again, the board takes the old one's place: numbered from 0, with its own roads, portals and school.
            built.Create();
            host.Run("wait 0.1");
            Check();
        }

        [Fact]
        public void AfterTheTutorialTheCameraFliesOverTheCharactersGreetAndThePlayerRolls()
        {
            var host = Play.ToBoard(3);
            // Steps through the tutorial's two pages and start, then gives the camera flight 5.6 s
            // before its end position is checked to within 0.01.
            foreach (var line in new[] { "click nextButton1", "click nextButton2", "click startButton", "wait 5.6" }) host.Run(line);
            Assert.InRange(Vector3.Distance(new Vector3(0, 2.5f, -3.22f), Camera.main.transform.position), 0, 0.01f);
            // A further 0.1 s passes before both Hello animator flags are expected to be set.
            host.Run("wait 0.1");
            Assert.True(BoardManager.Instance.Player.GetComponent<Animator>().GetBool("Hello"));
            Assert.True(BoardManager.Instance.IA.GetComponent<Animator>().GetBool("Hello"));
            var screen = WaitFor(host, "button rollDiceButton");
            Assert.Contains("text playerCurrentTurnText: Sua vez!", screen);
            Assert.DoesNotContain("TutorialMiniGame", screen);
            Assert.True(BoardManager.Instance.PlayerTurn);
        }

        [Fact]
        public void TheSidesRollAndWalkInTurns()
        {
            var host = Play.ToFirstTurn(1);
            var board = BoardManager.Instance.board;
            host.Run("click rollDiceButton");
            // The wait's output and the screen are joined so the roll message is found in either;
            // the pattern takes a single digit.
            var rolled = host.Run("wait 2") + host.Run("screen");
            int n = int.Parse(Regex.Match(rolled, @"Você tirou o número (\d) no dado\.").Groups[1].Value);
            host.Run("click nextPartButton");
            WaitFor(host, "Aguarde seu oponente.");
            // The player stands 3 units past slot n in x, compared to two decimals;
            // SlotIndex_Player equal to n means the walk began at slot 0.
            Assert.Equal(board[n].transform.position.x + 3, BoardManager.Instance.Player.transform.position.x, 2);
            Assert.Equal(n, BoardManager.Instance.SlotIndex_Player);
            var opponent = WaitFor(host, "Seu oponente tirou o número");
            int m = int.Parse(Regex.Match(opponent, @"oponente tirou o número (\d) no dado\.").Groups[1].Value);
            host.Run("click nextPartButton");
            var back = WaitFor(host, "button rollDiceButton");
            // The house counter shows the player's slot in two digits: a roll of 4 reads
            // "currentHouse: 04".
            Assert.Contains($"currentHouse: {n:D2}", back);
            // The opponent also starts from slot 0, so it ends at slot m, again 3 units further in
            // x.
            Assert.Equal(board[m].transform.position.x + 3, BoardManager.Instance.IA.transform.position.x, 2);
            Assert.True(BoardManager.Instance.PlayerTurn);
        }

        [Fact]
        public void PauseResumesOrLeavesForTheMenu()
        {
            var host = Play.ToFirstTurn(3);
            // The click's own output includes the sound it plays.
            Assert.Contains("sound pauseSound", host.Run("click pauseButton"));
            Assert.Contains("PausePopupGeral", host.Run("screen"));
            host.Run("wait 1");
            Assert.Equal(0, Time.timeScale);
            host.Run("click resumeButton");
            var screen = host.Run("screen");
            Assert.DoesNotContain("PausePopupGeral", screen);
            Assert.Contains("button pauseButton", screen);
            Assert.Equal(1, Time.timeScale);
            host.Run("wait 0.5");
            // A resume at once after the pause leaves time running.
            host.Run("click pauseButton");
            host.Run("click resumeButton");
            host.Run("wait 2");
            Assert.Equal(1, Time.timeScale);
            host.Run("click pauseButton");
            host.Run("wait 1");
            // The first leave opens the QuitMiniGame confirmation; the second, on that popup, goes
            // back to the menu scenes.
            host.Run("click leaveButton");
            Assert.Contains("QuitMiniGame", host.Run("screen"));
            host.Run("click leaveButton");
            screen = host.Run("wait 6") + host.Run("screen");
            // No line the host printed during the 6 s may contain "error", such as an exception
            // logged on the way out.
            Assert.DoesNotContain("error", screen);
            Assert.Contains("scenes: InitialScreen\nFirstScreen", screen);
        }

        [Fact]
        public void BoardsHaveFiveRegionsOfFiveToTenSlotsAndCapRunsOfSpecialAndEmptySlots()
        {
            int regionsSeen = 0;
            // Twelve seeds, each on a fresh host, so one unlucky layout cannot pass or fail the
            // whole test alone.
            for (int seed = 1; seed <= 12; seed++)
            {
                BoardOnly(seed);
                var board = BoardManager.Instance.board;
                // Five regions of 5 to 10 slots plus six boundary slots (first, last and four
                // transitions) give 31 to 56.
                Assert.InRange(board.Count, 31, 56);
                Assert.True(board[0].CompareTag("Untagged") && board[^1].CompareTag("Untagged"));
                int special = 0, empty = 0;
                foreach (var slot in board.Skip(1).SkipLast(1))
                {
                    bool isSpecial = slot.tag.StartsWith("Special");
                    Assert.True(isSpecial || slot.CompareTag("EmptySlot"));
                    // Run counters: a special slot resets the empty run and the reverse, so
                    // Special, Special, Special, Empty passes but a fourth Special in a row fails.
                    special = isSpecial ? special + 1 : 0;
                    empty = isSpecial ? 0 : empty + 1;
                    Assert.True(special <= 3 && empty <= 2, $"seed {seed}: a run too long at {board.IndexOf(slot)}");
                }
                // Transitions into another region type are recorded; where all four are, the regions between show.
                var transitions = ((List<GameObject>)Build.Get(UnityEngine.Object.FindObjectOfType<BoardController.Board>(), "transitions"))
                    .Select(s => board.IndexOf(s)).Prepend(0).Append(board.Count - 1).ToList();
                // Seeds with fewer than four recorded transitions are skipped here; the check
                // after the loop still needs at least two seeds that had all four.
                if (transitions.Count < 6) continue;
                regionsSeen++;
                // Counts the slots strictly between two boundaries: boundaries at 0 and 7 leave 6
                // slots.
                for (int i = 1; i < 6; i++) Assert.InRange(transitions[i] - transitions[i - 1] - 1, 5, 10);
            }
            Assert.True(regionsSeen > 1);
        }

        [Fact]
        public void DiceRollsLowForTheLeaderAndHighForTheTrailerMoreThanEightSlotsApart()
        {
            BoardOnly(1);
            var manager = BoardManager.Instance;
            var dice = (Dice)Build.Get(manager, "diceScript");
            dice.gameObject.SetActive(true);
            // Each roll resets both positions and the turn, rolls, and runs 31 frames. The check
            // then needs DiceValue to equal the distance moved by the side whose turn it is.
            List<int> Rolls(int player, int ia, bool playerTurn, int count = 5) => Enumerable.Range(0, count).Select(_ =>
            {
                manager.SlotIndex_Player = player;
                manager.SlotIndex_IA = ia;
                manager.PlayerTurn = playerTurn;
                dice.RollDice();
                for (int f = 0; f < 31; f++) EngineLoop.Frame();
                Assert.Equal(manager.DiceValue, (playerTurn ? manager.SlotIndex_Player - player : manager.SlotIndex_IA - ia));
                return manager.DiceValue;
            }).ToList();
            // Ten slots apart: the side ahead rolls 1 to 3 and the side behind 4 to 6, whether it
            // is the player or the opponent. The pair 20 and 10 on the player's turn is the low
            // case, and on the opponent's turn the high one.
            Assert.All(Rolls(20, 10, true), v => Assert.InRange(v, 1, 3));
            Assert.All(Rolls(20, 10, false), v => Assert.InRange(v, 4, 6));
            Assert.All(Rolls(10, 20, true), v => Assert.InRange(v, 4, 6));
            Assert.All(Rolls(2, 12, false), v => Assert.InRange(v, 1, 3));
            // Eight apart is not more than eight, so twelve rolls are expected to show both low
            // and high values.
            var normal = Rolls(10, 18, false, 12);
            Assert.Contains(normal, v => v <= 3);
            Assert.Contains(normal, v => v >= 4);
        }

        [Fact]
        public void TheRollGoesToTheSideWhoseTurnItIs()
        {
            BoardOnly(1);
            var manager = BoardManager.Instance;
            manager.SlotIndex_Player = 4;
            manager.PlayerTurn = true;
            // Only the side whose turn it is moves: player 4 + 3 = 7 with the opponent still at 0,
            // then opponent 0 + 5 = 5, with DiceValue keeping the last roll.
            manager.ReciveDiceValue(3);
            Assert.Equal((7, 0), (manager.SlotIndex_Player, manager.SlotIndex_IA));
            manager.PlayerTurn = false;
            manager.ReciveDiceValue(5);
            Assert.Equal((7, 5, 5), (manager.SlotIndex_Player, manager.SlotIndex_IA, manager.DiceValue));
        }

        [Fact]
        public void ALandedSlotOpensAMinigameOrTheCardsOrPassesTheTurn()
        {
            var host = BoardOnly(1);
            var manager = BoardManager.Instance;
            var board = manager.board;
            int Find(string tag) => board.FindIndex(s => s.CompareTag(tag));
            manager.Set("Minigame", new GameObject("Minigame"));

            // Each call is followed by a wait long enough for that slot's outcome before the flags
            // are read: 0.6 s for an empty slot, 3.6 s for a semaphore slot and 2.6 s for a
            // minigame slot.
            manager.ShowBlockType(board, Find("EmptySlot"));
            host.Run("wait 0.6");
            Assert.True(manager.PlayerTurn);

            manager.ShowBlockType(board, Find("SpecialSemaphoreSlot"));
            host.Run("wait 3.6");
            Assert.True(manager.IsInSemaphore && !manager.IsInMiniGame && manager.PlayerTurn);

            // Cleared by hand so the next check sees only the new slot's effect.
            manager.IsInSemaphore = false;
            manager.ShowBlockType(board, Find("SpecialMiniGameSlot"));
            host.Run("wait 2.6");
            Assert.True(manager.IsInMiniGame && !manager.IsInSemaphore && manager.PlayerTurn);

            // The last slot, or past it, ends the game and nothing else: the turn stays.
            manager.IsInMiniGame = false;
            manager.ShowBlockType(board, board.Count - 1);
            // An index past the end of the list must also reach the game-over branch without
            // throwing.
            manager.ShowBlockType(board, board.Count + 1);
            host.Run("wait 0.6");
            Assert.True(manager.GameOver && manager.PlayerTurn);
        }

        [Fact]
        public void ASecondManagerOrSemaphoreControllerDestroysItselfAndLeavesTheFirstInCharge()
        {
            BoardOnly(1);
            var (manager, semaphore) = (Manager.Instance, BoardController.SemaphoreController.Instance);
            for (int i = 0; i < 2; i++)
            {
                new GameObject("Manager").AddComponent<Manager>();
                new GameObject("SemaphoreController").AddComponent<BoardController.SemaphoreController>();
                // The semaphore singleton is checked right after the copy is added, before any
                // frame runs; the Manager copies are checked only after the frames.
                Assert.Same(semaphore, BoardController.SemaphoreController.Instance);
                EngineLoop.Frame();
            }
            Assert.Same(manager, Manager.Instance);
            Assert.Same(semaphore, BoardController.SemaphoreController.Instance);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Manager>());
        }

        [Fact]
        public void SlotsWalkPicksOneToThreeSlotsThatAreNotSpecial()
        {
            Play.Start(1);
            // Tag indices 0 to 8: the ends are Untagged, 2 and 4 are EmptySlot, and the rest are
            // special.
            var slots = new GameObject("slots").AddComponent<Slots>();
            string[] tags = { "Untagged", "SpecialMiniGameSlot", "EmptySlot", "SpecialSemaphoreSlot", "EmptySlot", "SpecialMiniGameSlot", "SpecialSemaphoreSlot", "SpecialMiniGameSlot", "Untagged" };
            slots.OnReciveList(tags.Select(t => new GameObject { tag = t }).ToList());
            // Thirty calls collect the distinct step counts Walk returns, so every allowed count
            // is expected to appear.
            HashSet<int> Walks(int from, int direction) => Enumerable.Range(0, 30).Select(_ => slots.Walk(from, direction)).ToHashSet();
            // Walk returns a step count from 1 to 3 that lands inside the list on a slot that is
            // not special. From 1 forward, 1 step reaches 2 and 3 steps reach 4, while 2 steps hit
            // special slot 3.
            Assert.Equal(new HashSet<int> { 1, 3 }, Walks(1, 1));
            Assert.Equal(new HashSet<int> { 2 }, Walks(2, 1));
            Assert.Equal(new HashSet<int> { 1, 3 }, Walks(5, -1));
            Assert.Equal(new HashSet<int> { 3 }, Walks(5, 1));
            // From 4 forward slots 5, 6 and 7 are all special, and from 8 forward every step
            // leaves the list, yet Walk still returns 1 in both cases.
            Assert.Equal(new HashSet<int> { 1 }, Walks(4, 1));
            Assert.Equal(new HashSet<int> { 1 }, Walks(8, 1));
            // From 1 backward only 1 step stays in the list, reaching untagged slot 0.
            Assert.Equal(new HashSet<int> { 1 }, Walks(1, -1));
        }
    }
}
