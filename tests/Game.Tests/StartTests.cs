/*
 * Drives the game's start through a host that takes text commands (wait, screen, click, choose)
 * and answers in text, and checks both that text and the state held by `Manager.Instance`. The
 * `Menu` helper starts a run and brings it to the menu. A data directory can be passed so that a
 * later start reads what an earlier run saved. Together the tests cover the terms popup and
 * whether it is remembered, the sound and quality settings, credits, quitting, event sounds,
 * screen stacking and loading saved terms.
 */
using System.IO;
using System.Linq;
using UI.Popups;
using UI.Screens;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using Zenbedor.UI;

namespace Game.Tests
{
    /// <summary>The start: splash, terms, menu, settings, credits, quit and the sounds of game events.</summary>
    public class StartTests
    {
        /// <summary>
        /// A null `dataDir` is passed unchanged to `Play.Start`, so only callers that give a
        /// directory share saved data between runs.
        /// </summary>
        private static Host.GameHost Menu(string dataDir = null) => Play.ToMenu(Play.Start(dataDir: dataDir));

        [Fact]
        public void SplashAsksForTheTermsThenTheMenuShows()
        {
            var host = Play.Start();
            // The output of the wait is joined to the screen listing, so the assertions below can
            // match text from either one.
            var screen = host.Run("wait 9") + host.Run("screen");
            Assert.Contains("TermsPopUp", screen);
            Assert.Contains("button acceptButton", screen);
            host.Run("click acceptButton");
            Assert.Contains("button showCam", host.Run("screen"));
            host.Run("click showCam");
            host.Run("wait 7");
            screen = host.Run("screen");
            Assert.Contains("FirstScreen", screen);
            foreach (var button in new[] { "openGameButton", "openCharacterButton", "openSettingsButton", "quitButton" })
                Assert.Contains("button " + button, screen);
        }

        [Fact]
        public void AcceptedTermsAreRememberedByTheNextStart()
        {
            // A fresh temporary directory, so the only terms present are the ones this test's
            // first run accepts on its way to the menu.
            var dir = Directory.CreateTempSubdirectory("game-data").FullName;
            Menu(dir);
            // A second start on the same directory must skip the terms popup and offer `showCam`
            // straight after the splash wait.
            var host = Play.Start(dataDir: dir);
            host.Run("wait 9");
            var screen = host.Run("screen");
            Assert.Contains("button showCam", screen);
            Assert.DoesNotContain("TermsPopUp", screen);
        }

        [Fact]
        public void SettingsToggleTheSoundsAndSetTheQuality()
        {
            var host = Menu();
            host.Run("click openSettingsButton");
            // The bracketed name is the button's current look, which flips to `musicButtonOff`
            // after the click.
            Assert.Contains("button musicButton [musicButtonOn]", host.Run("screen"));
            host.Run("click musicButton");
            host.Run("click effectsButton");
            Assert.Contains("button musicButton [musicButtonOff]", host.Run("screen"));
            Assert.False(Manager.Instance.isMusicOn);
            Assert.False(Manager.Instance.isSfxOn);
            // Takes the mixer from the `audioMixer` member of the scene's settings component. An
            // `audioMusic` value of -80 is the mixer's lowest decibel level, meaning muted music.
            var mixer = (AudioMixer)Host.Build.Get(Object.FindObjectOfType<DefaultNamespace.Settings>(), "audioMixer");
            Assert.True(mixer.GetFloat("audioMusic", out var volume) && volume == -80f);
            host.Run("click musicButton");
            Assert.True(Manager.Instance.isMusicOn);

            // "5 of" names the selected index among six levels, so Ultra is selected at the start.
            // Choosing 2 selects Medium, which must match `QualitySettings` level 2.
            Assert.Contains("dropdown qualityDropdown: 5 of Very Low | Low | Medium | High | Very High | Ultra", host.Run("screen"));
            host.Run("choose qualityDropdown 2");
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            host.Run("click backFirstScreenButton");
            Assert.DoesNotContain("SettingsScreen", host.Run("screen"));
        }

        [Fact]
        public void CreditsReturnToSettings()
        {
            var host = Menu();
            host.Run("click openSettingsButton");
            host.Run("click creditsButton");
            var screen = host.Run("screen");
            Assert.Contains("CreditsScreen", screen);
            Assert.DoesNotContain("SettingsScreen", screen);
            host.Run("click backSettings");
            Assert.Contains("SettingsScreen", host.Run("screen"));
        }

        [Fact]
        public void QuitEndsTheGameFromTheMenuAndFromSettings()
        {
            var host = Menu();
            host.Run("click quitButton");
            Assert.True(host.Quit);
            // A new host is needed because the first one has already quit.
            host = Menu();
            host.Run("click openSettingsButton");
            host.Run("click quitButton");
            Assert.True(host.Quit);
        }

        [Fact]
        public void GameEventsPlayTheirClips()
        {
            var host = Menu();
            // The click's own output reports the clip that plays when the character screen opens.
            Assert.Contains("sound characterMusic", host.Run("click openCharacterButton"));
        }

        [Fact]
        public void ScreenStackAndSinglePopup()
        {
            Menu();
            var manager = Manager.Instance;
            // After reaching the menu, the first screen covers the splash. Hiding it shows the
            // splash again, and showing it covers the splash once more.
            var splash = manager.GetEntity<SplashScreen>();
            var first = manager.GetEntity<FirstScreen>();
            Assert.False(splash.IsShowing);
            first.Hide();
            Assert.True(splash.IsShowing);
            first.Show();
            Assert.False(splash.IsShowing);

            // `popupBlocker` is switched on by an open popup and sits beside it under the same
            // parent. Only one popup shows at a time: opening credits hides settings, and hiding
            // credits switches the blocker off.
            var blocker = (GameObject)Host.Build.Get(manager, "popupBlocker");
            var settings = manager.GetEntity<SettingsScreen>();
            var credits = manager.GetEntity<CreditsScreen>();
            settings.Show();
            Assert.True(blocker.activeSelf);
            Assert.Equal(settings.transform.parent, blocker.transform.parent);
            credits.Show();
            Assert.False(settings.IsShowing);
            Assert.True(credits.IsShowing);
            credits.Hide();
            Assert.False(blocker.activeSelf);
        }

        [Fact]
        public void TermsSaveSystemWithAndWithoutItsFile()
        {
            // With no data directory, no terms have been saved, so `LoadTerms` returns null until
            // `SaveTerm` writes a popup with `accepted` set.
            Play.Start();
            Assert.Null(TermsSaveSystem.LoadTerms());
            var terms = new GameObject("terms").AddComponent<TermsPopUp>();
            terms.accepted = true;
            TermsSaveSystem.SaveTerm(terms);
            Assert.True(TermsSaveSystem.LoadTerms().accepted);
        }
    }
}
