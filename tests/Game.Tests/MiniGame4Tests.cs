/*
 * Drives minigame 4 through the host's text commands and checks scoring, pausing, timeouts and the
 * end popup. ToFirstCard brings a game to the first answerable card, either through the menu or
 * with the board loaded straight. Answer reads the showing card's sprite and clicks right or
 * wrong. Card and EndPopup read their values back out of the "screen" dump. Each test takes a
 * fresh ToFirstCard and plays five cards in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BoardController;
using Host;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Minigame 4: five cards judged right or wrong, each before its timer runs out.</summary>
    public class MiniGame4Tests
    {
        /// <summary>
        /// Play with a saved character from the menu (or, for the rules, the board's load straight
        /// from the start), onto a minigame slot with the draw forced to minigame 4, then through its
        /// tutorial and countdown until the first card can be answered.
        /// </summary>
        private static GameHost ToFirstCard(bool fromMenu = false)
        {
            var host = Play.Start();
            // The menu path needs a character made first, and openGameButton then loads the board;
            // the other path skips the menu.
            if (fromMenu) Play.WithCharacter(Play.ToMenu(host)).Run("click openGameButton");
            else SceneLoader.Instance.LoadAsync(SceneNames.BoardScreen, LoadSceneMode.Single);
            host.Run("wait 6");
            // The board's own tutorial is clicked through; the wait of 11 sits between its start
            // and the first roll.
            foreach (var line in new[] { "click nextButton1", "click nextButton2", "click startButton", "wait 11", "click rollDiceButton", "wait 3" })
                host.Run(line);
            Play.OntoMiniGameSlot(4);
            // The hand-off to the minigame takes 12 seconds before its tutorial buttons can be
            // clicked, and 4.5 more covers the countdown to the first card.
            foreach (var line in new[] { "click nextPartButton", "wait 12", "click nextButton1", "click nextButton2", "click startButton", "wait 4.5" })
                host.Run(line);
            return host;
        }

        /// <summary>
        /// A failed match yields an empty group value, so an empty string means no card text was on
        /// screen.
        /// </summary>
        private static string Card(GameHost host) => Regex.Match(host.Run("screen"), @"text text: (.*)").Groups[1].Value;

        /// <summary>Judges the showing card as a player who knows the rules would, or the other way; waits for the next card.</summary>
        private static string Answer(GameHost host, bool well)
        {
            // The choice works as a truth table: a safe card with well true clicks rightButton,
            // and with well false it clicks wrongButton. An unsafe card is the reverse.
            bool safe = GameObject.Find("currentCard").GetComponent<Image>().sprite.name.StartsWith("cardsRights");
            var output = host.Run("click " + (safe == well ? "rightButton" : "wrongButton"));
            // The 4 seconds cover the answer's feedback and the arrival of the next card.
            host.Run("wait 4");
            return output;
        }

        /// <summary>
        /// Takes the text after the first "EndGamePopup"; if the popup is absent, indexing [1]
        /// throws and the test fails.
        /// </summary>
        private static string EndPopup(GameHost host) => host.Run("screen").Split("EndGamePopup")[1];

        [Fact]
        public void CardsAreJudgedScoredAndTheRoundEndsBackOnTheBoard()
        {
            var host = ToFirstCard(fromMenu: true);
            var first = Card(host);
            Assert.NotEqual("", first);
            host.Run("wait 2");
            // Two seconds in, the timer fill is still above zero, so the card has not yet timed
            // out.
            Assert.True(GameObject.Find("timerBGFill").GetComponent<Image>().fillAmount > 0);

            Assert.Contains("sound rightAudio", Answer(host, true));
            var screen = host.Run("screen");
            Assert.Contains("text playerText: 1", screen);
            Assert.DoesNotContain(first, screen);
            Assert.Contains("button pauseButton", screen);
            host.Run("click pauseButton");
            host.Run("wait 1");
            Assert.Contains("PausePopupGeral", host.Run("screen"));
            host.Run("click resumeButton");
            Assert.Contains("button pauseButton", host.Run("screen"));

            // A wrong answer plays wrongAudio and leaves the score at 1.
            Assert.Contains("sound wrongAudio", Answer(host, false));
            Assert.Contains("text playerText: 1", host.Run("screen"));
            Answer(host, true);
            Answer(host, false);
            // Five cards in all: right, wrong, right, wrong, wrong, which gives two right.
            Answer(host, false);

            var popup = EndPopup(host);
            Assert.Contains("signalsText: Você quase acertou todas as cartas!", popup);
            Assert.Contains("NINGUÉM AVANÇA CASAS.", popup);
            // The pause button is gone once the popup shows.
            Assert.DoesNotContain("button pauseButton", host.Run("screen"));
            host.Run("click backToBoard");
            host.Run("wait 6");
            Assert.Contains("scenes: BoardScreen\n", host.Run("screen"));
        }

        [Fact]
        public void TimedOutCardsCountOnceWithoutAPointAndNoCardComesTwice()
        {
            var host = ToFirstCard();
            var texts = new List<string> { Card(host) };
            Answer(host, true);
            // The second card is answered just as its clock runs out: it counts once.
            texts.Add(Card(host));
            // Waiting 9 seconds on the second card lets its clock run out, and audioFinal plays.
            Assert.Contains("sound audioFinal", host.Run("wait 9"));
            Answer(host, false);
            for (int i = 0; i < 3; i++)
            {
                texts.Add(Card(host));
                // Each of the last three cards is left for 13 seconds, so each times out with no
                // answer.
                Assert.Contains("sound audioFinal", host.Run("wait 13"));
            }
            // Five cards were seen and all five texts differ, so no card repeated.
            Assert.Equal(5, texts.Distinct().Count());
            var popup = EndPopup(host);
            Assert.Contains("winOrLoseText: Você Perdeu!", popup);
            Assert.Contains("signalsText: Você não acertou todas as cartas!", popup);
            // Only the first card's right answer scored.
            Assert.Contains("text playerText: 1", host.Run("screen"));
        }

        [Fact]
        public void FiveRightWins()
        {
            var host = ToFirstCard();
            for (int i = 0; i < 5; i++) Answer(host, true);
            var popup = EndPopup(host);
            Assert.Contains("winOrLoseText: Você Ganhou!", popup);
            Assert.Contains("signalsText: Você acertou todas as cartas!", popup);
            Assert.Contains("text housesToWalkText: AVANCE", popup);
        }
    }
}
