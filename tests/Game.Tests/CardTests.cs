/*
 * These tests play a fresh game through a GameHost until a side lands on the semaphore slot, fix
 * the light's colour, and check the card screen and the move it gives. The usual order is Land,
 * then Card, then Steps: Land rolls and places a piece, Card waits for the popup, forces the
 * colour and returns the card screen, and Steps reads the slot count from that screen. The last
 * two tests skip landing; they set the board's turn, indices and colour themselves and call Show
 * on the card screen. All board state is read from the BoardManager singleton, which the
 * assembly-wide setting that disables parallel tests keeps to one game at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BoardController;
using Host;
using TMPro;
using UI.Popups;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenbedor.UI;
using static Game.Tests.BoardTests;

namespace Game.Tests
{
    /// <summary>The traffic-light card of a semaphore slot: the lights, each colour's move, and the card rules.</summary>
    public class CardTests
    {
        private static BoardManager Board => BoardManager.Instance;
        /// <summary>
        /// The search starts at index 4, so a slot tagged this way among slots 0 to 3 is never
        /// found; FindIndex gives -1 when no later slot has the tag.
        /// </summary>
        private static int SemaphoreSlot => Board.board.FindIndex(4, s => s.CompareTag("SpecialSemaphoreSlot"));

        /// <summary>The side whose turn it is rolls, and is put on a semaphore slot (the opponent after the player's move to an empty slot).</summary>
        private static GameHost Land(int seed, bool opponent = false)
        {
            var host = Play.ToFirstTurn(seed);
            host.Run("click rollDiceButton");
            WaitFor(host, "button nextPartButton");
            // For the opponent, the player is first sent to the first EmptySlot so that its own
            // move opens no card, and the turn passes on.
            if (opponent)
            {
                Board.SlotIndex_Player = Board.board.FindIndex(s => s.CompareTag("EmptySlot"));
                host.Run("click nextPartButton");
                WaitFor(host, "button nextPartButton");
                // This is set only after the button shows again, so the opponent's index is in
                // place before the click below moves it onto the semaphore.
                Board.SlotIndex_IA = SemaphoreSlot;
            }
            else Board.SlotIndex_Player = SemaphoreSlot;
            // This click makes the move onto whichever slot index was just set, and that move
            // opens the semaphore.
            host.Run("click nextPartButton");
            return host;
        }

        /// <summary>Lands, forces the light's colour while it blinks, and returns the card's screen.</summary>
        private static string Card(GameHost host, CardType colour)
        {
            WaitFor(host, "SemaphorePopup");
            // The colour is written while the light still blinks, so the card that follows is of
            // this colour rather than a drawn one.
            Manager.Instance.GetEntity<SemaphorePopup>().Set("choosed", colour);
            return WaitFor(host, "CardsScreen");
        }

        /// <summary>
        /// Reads the single digit after the move text: "informationWalkToText: AVANCE 2 CASAS."
        /// gives 2, and "S?" also accepts the singular form. A count of two digits or a missing
        /// line leaves the group empty, and int.Parse then throws.
        /// </summary>
        private static int Steps(string screen, string move) =>
            int.Parse(Regex.Match(screen, $@"informationWalkToText: {move} (\d) CASAS?\.").Groups[1].Value);

        [Fact]
        public void TheBannerPassesTheLightsBlinkAndTheCardOpens()
        {
            var host = Land(3);
            var banner = ((GameObject)Build.Get(Board, "Semaforo")).transform;
            string printed = "";
            var passed = new List<float>();
            // Polls every 0.1 s until the card screen shows, collecting everything each wait
            // prints and the banner's x at every step.
            while (!host.Run("screen").Contains("CardsScreen"))
            {
                printed += host.Run("wait 0.1");
                passed.Add(banner.position.x);
            }
            // The banner must have stood exactly at x 960 at one of the samples on its way across,
            // and it must end at local x -1000.
            Assert.Contains(960f, passed);
            Assert.Equal(-1000f, banner.localPosition.x);
            // The blinking must print exactly 21 pop sounds before the card opens.
            Assert.Equal(21, Regex.Matches(printed, "sound pop").Count);
            var lights = ((Image[])Build.Get(Manager.Instance.GetEntity<SemaphorePopup>(), "semaphoreSpritesListImages")).Select(i => i.sprite.name);
            var colour = BoardController.SemaphoreController.Instance.Choosed;
            // Only the light of the chosen colour uses its bright sprite and the other two stay
            // shadowed, in the order red, yellow, green.
            Assert.Equal(new[] { "Red", "Yellow", "Green" }.Select(c => (c == colour.ToString() ? "brightColor" : "shadowColor") + c), lights);
            var card = ((TextMeshProUGUI)Build.Get(Manager.Instance.GetEntity<CardsScreen>(), "txtMainText")).text;
            Assert.Contains("text txtMainText: " + card, host.Run("screen"));
            Assert.NotEmpty(card);
        }

        [Fact]
        public void RedWalksTheOpponentBackAndPassesTheTurn()
        {
            var host = Land(3, opponent: true);
            int slot = SemaphoreSlot;
            int n = Steps(Card(host, CardType.Red), "OPONENTE VOLTE");
            host.Run("click goButton");
            WaitFor(host, "button rollDiceButton");
            // The opponent ends n slots behind the semaphore, on an empty slot, so the move sets
            // off no further special slot.
            Assert.Equal(slot - n, Board.SlotIndex_IA);
            Assert.True(Board.board[slot - n].CompareTag("EmptySlot"));
            // The piece stands 3 units to the right of its slot, compared to one decimal place.
            Assert.Equal(Board.board[slot - n].transform.position.x + 3, Board.IA.transform.position.x, 1);
            Assert.True(Board.PlayerTurn);
        }

        [Fact]
        public void GreenWalksThePlayerForward()
        {
            var host = Land(3);
            int slot = SemaphoreSlot;
            int n = Steps(Card(host, CardType.Green), "AVANCE");
            host.Run("click goButton");
            WaitFor(host, "Aguarde seu oponente.");
            Assert.Equal(slot + n, Board.SlotIndex_Player);
            Assert.True(Board.board[slot + n].CompareTag("EmptySlot"));
            Assert.Equal(Board.board[slot + n].transform.position.x + 3, Board.Player.transform.position.x, 1);
        }

        [Fact]
        public void YellowAsksConfirmsAndMovesByTheAnswer()
        {
            var host = Land(3);
            int slot = SemaphoreSlot;
            var screen = Card(host, CardType.Yellow);
            var questions = (List<Question>)Build.Get(Manager.Instance.GetEntity<CardsScreen>(), "questions");
            // Finds the question whose text is on screen and picks the button that matches its
            // answer.
            var right = questions.Single(q => screen.Contains("txtMainText: " + q.texts)).isTrue ? "trueButton" : "falseButton";
            Assert.Contains("button trueButton\n  button falseButton", screen);
            host.Run("click " + right);
            // An answer only asks for confirmation; answering "no" returns to the same question,
            // still unanswered.
            Assert.Contains("button yesButton", host.Run("screen"));
            host.Run("click noButton");
            screen = host.Run("screen");
            Assert.DoesNotContain("yesButton", screen);
            Assert.Contains("button trueButton", screen);
            host.Run("click " + right);
            // A confirmed right answer plays the right sound, shows the right-answer object,
            // removes the answer buttons, and only then shows the move.
            Assert.Contains("sound right2Audio", host.Run("click yesButton"));
            screen = host.Run("screen");
            Assert.Contains("_rightObj", screen);
            Assert.DoesNotContain("trueButton", screen);
            int n = Steps(screen, "AVANCE");
            host.Run("click goButton");
            WaitFor(host, "Aguarde seu oponente.");
            Assert.Equal(slot + n, Board.SlotIndex_Player);
        }

        [Fact]
        public void AYellowAnswerMovesThePlayerByItAndTheOpponentTheOtherWay()
        {
            var host = Play.ToFirstTurn(3);
            var cards = Manager.Instance.GetEntity<CardsScreen>();
            var questions = (List<Question>)Build.Get(cards, "questions");
            var text = (TextMeshProUGUI)Build.Get(cards, "txtMainText");
            int slot = SemaphoreSlot;
            BoardController.SemaphoreController.Instance.Choosed = CardType.Yellow;
            // Each row gives whose turn it is, whether the answer is right, the move text
            // expected, and the direction: for example, the player answering wrong must move back
            // n slots, and the opponent answering right stays put with n taken as 0.
            foreach (var (player, right, move, walks) in new[]
                { (true, true, "AVANCE", 1), (true, false, "VOLTE", -1), (false, true, "OPONENTE PERMANEÇA NA CASA.", 0), (false, false, "OPONENTE AVANCE", 1) })
            {
                Board.PlayerTurn = player;
                // Both pieces start every row on the semaphore slot, so each expected index is
                // counted from the same slot.
                Board.SlotIndex_Player = Board.SlotIndex_IA = slot;
                Board.IsInSemaphore = true;
                cards.Show();
                bool isTrue = questions.Single(q => q.texts == text.text).isTrue;
                // Clicks true exactly when the question's truth equals the answer the row wants,
                // so a row with right = false always answers wrongly.
                host.Run(isTrue == right ? "click trueButton" : "click falseButton");
                Assert.Contains(right ? "sound right2Audio" : "sound wrongAudio", host.Run("click yesButton"));
                var screen = host.Run("screen");
                Assert.Contains("informationWalkToText: " + move, screen);
                int n = walks == 0 ? 0 : Steps(screen, move);
                host.Run("click goButton");
                Assert.Equal(slot + walks * n, player ? Board.SlotIndex_Player : Board.SlotIndex_IA);
                // Lets the move and the turn change finish before the next row resets the board.
                host.Run("wait 5");
            }
        }

        [Fact]
        public void ACardComesAgainOnlyOnceAllCardsOfItsColourWereDrawn()
        {
            Play.ToFirstTurn(3);
            var cards = Manager.Instance.GetEntity<CardsScreen>();
            var text = (TextMeshProUGUI)Build.Get(cards, "txtMainText");
            Board.SlotIndex_Player = SemaphoreSlot;
            var drawn = new Dictionary<CardType, List<string>>();
            // Six rounds over the three colours give six draws of each colour, with each card
            // hidden before the next is shown.
            for (int i = 0; i < 6; i++)
                foreach (var colour in new[] { CardType.Red, CardType.Yellow, CardType.Green })
                {
                    BoardController.SemaphoreController.Instance.Choosed = colour;
                    cards.Show();
                    (drawn.TryGetValue(colour, out var list) ? list : drawn[colour] = new List<string>()).Add(text.text);
                    cards.Hide();
                }
            foreach (var list in drawn.Values)
            {
                // The first three draws of a colour must all differ, and so must the last three; a
                // repeat inside either group fails the test.
                Assert.Equal(3, list.Take(3).Distinct().Count());
                Assert.Equal(3, list.Skip(3).Distinct().Count());
            }
        }
    }
}
