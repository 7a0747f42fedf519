/*
 * These tests drive the character creator through GameHost commands and read the model's active
 * parts by matching the lines of the "objects" output. OpenCreator reaches the menu and opens the
 * creator, NextUntil steps forward until a button shows, and Click repeats a click. Other tests
 * call CharacterCreation and SaveSystem directly, without going through the screens. Each
 * Play.Start sets a new temporary data folder, so one test's save cannot reach another, unless the
 * same folder is passed in again, as the reload test does.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CharacterCreationManager;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CharacterCreatorTests
    {
        /// <summary>The player model's active parts, as `objects` shows them.</summary>
        private static string Parts(GameHost host) => string.Join(" ",
            Regex.Matches(host.Run("objects"), @"^(hair|clothTop|clothBottom|foot|accessories)\d+", RegexOptions.Multiline).Select(m => m.Value));

        private static GameHost OpenCreator(GameHost host, string button = "openCharacterButton")
        {
            // The two-second wait gives the creator time to open before the caller reads the
            // screen.
            Play.ToMenu(host).Run("click " + button);
            host.Run("wait 2");
            return host;
        }

        /// <summary>Clicks next until the screen shows the button; returns that screen.</summary>
        private static string NextUntil(GameHost host, string button)
        {
            // Looks at no more than 16 screens; if the button never shows, the method returns an
            // empty string, and callers that ignore the result carry on from the last screen
            // reached.
            for (int i = 0; i < 16; i++)
            {
                var screen = host.Run("screen");
                // The \b makes sure the match ends at the end of the button's name, so "save" does
                // not match a longer name that only begins with it.
                if (Regex.IsMatch(screen, $@"button {button}\b")) return screen;
                host.Run("click next");
            }
            return "";
        }

        private static void Click(GameHost host, string button, int times)
        {
            for (int i = 0; i < times; i++) host.Run("click " + button);
        }

        [Fact]
        public void BrowsingHighlightsChoicesAndWalksTheScreens()
        {
            var host = OpenCreator(Play.Start());
            var screen = host.Run("screen");
            // The first screen of the creator lists skinTonesButton0 right under CharacterScreen,
            // and the chosen button is marked [buttonSelect].
            Assert.Contains("CharacterScreen\n  button skinTonesButton0", screen);
            Assert.Contains("button next", screen);
            host.Run("click skinTonesButton1");
            Assert.Contains("button skinTonesButton1 [buttonSelect]", host.Run("screen"));

            host.Run("click next");
            host.Run("click hairButtons5");
            Assert.Contains("button hairButtons5 [buttonSelect]", host.Run("screen"));
            // Exactly one hair part may be active after the choice, and the face camera exists on
            // this second screen, where the first progress dot shows as complete.
            Assert.Equal(new[] { "hair5" }, Parts(host).Split(' ').Where(p => p.StartsWith("hair")));
            Assert.NotNull(GameObject.Find("camFace"));
            Assert.Equal("dotComplete", GameObject.Find("dotProgress1").GetComponent<Image>().sprite.name);

            // With a plain top and no accessory: every screen but the cape and glasses colours.
            host.Run("click back");
            // Takes twelve steps: each records the first button on the screen whose name ends in 0
            // followed by a space, minus that 0 (for example "button hairButtons0 " gives
            // "hairButtons"), and then clicks next.
            var walked = Enumerable.Range(0, 12).Select(_ =>
            {
                var first = Regex.Match(host.Run("screen"), @"button (\w+)0 ").Groups[1].Value;
                host.Run("click next");
                return first;
            }).ToList();
            Assert.Equal(new[] { "skinTonesButton", "hairButtons", "hairColorsButton", "eyesButton", "eyebrownButton", "clothTopButtons",
                "clothTopColorsButtons", "clothBottomButtons", "clothBottomColorsButtons", "footButtons", "footColorsButtons", "accessoriesButtons" }, walked);
            Assert.Contains("button save", host.Run("screen"));
            // Seven clicks of back from the save screen must reach the screen that offers the way
            // back to the start screen.
            Click(host, "back", 7);
            Assert.Contains("button backInicialScreenButton", host.Run("screen"));

            host.Run("click rotDirButton");
            host.Run("wait 1");
            // One second after a click on the rotation button, the character must face 300 degrees
            // around y, within one degree.
            Assert.Equal(300f, GameObject.Find("character").transform.eulerAngles.y, 1f);
        }

        [Fact]
        public void SavedCharacterIsLoadedOnTheNextStart()
        {
            // The folder is created here so that the second Start below can read the same save.
            var dir = Directory.CreateTempSubdirectory("game-data").FullName;
            // Seed 7 draws the dress for the first character: it shows without a bottom.
            var host = OpenCreator(Play.Start(7, dir));
            // "clothTop4 foot" side by side shows that no bottom part is active between them.
            Assert.Contains("clothTop4 foot", Parts(host));
            host.Run("click next");
            host.Run("click hairButtons5");
            NextUntil(host, "save");
            host.Run("click save");
            // The confirm popup shows only after a one-second wait, not at the moment of the
            // click.
            Assert.DoesNotContain("ConfirmCharacterPopup", host.Run("screen"));
            host.Run("wait 1");
            Assert.Contains("ConfirmCharacterPopup", host.Run("screen"));
            host.Run("click confirmNameButton");
            Assert.True(File.Exists(Path.Combine(dir, "character.features")));
            Assert.StartsWith("scenes: InitialScreen\nFirstScreen\n", host.Run("screen"));
            var saved = Parts(host);

            // A new host with another seed and the same folder must load the saved parts and
            // report that a character exists.
            host = Play.Start(2, dir);
            host.Run("wait 1");
            Assert.Equal(saved, Parts(host));
            Assert.True(CharacterCreation.Instance.HaveCharacter);
        }

        [Fact]
        public void DiscardRestoresTheSavedLook()
        {
            var host = OpenCreator(Play.Start());
            var saved = Parts(host);
            int skin = CharacterCreation.Instance.SaveIndexSkinTone;
            // Picks a skin tone other than the saved one among tones 0 to 4: a saved 4 gives
            // button 0, and a saved 1 gives button 2.
            host.Run($"click skinTonesButton{(skin + 1) % 5}");
            host.Run("click next");
            host.Run("click hairButtons5");
            NextUntil(host, "clothTopButtons0");
            host.Run("click clothTopButtons4");
            NextUntil(host, "accessoriesButtons0");
            host.Run("click accessoriesButtons1");
            Assert.NotEqual(saved, Parts(host));
            Click(host, "back", 7);

            host.Run("click backInicialScreenButton");
            // Choosing to continue keeps the creator open and closes the popup; only
            // confirmBackButton leaves and restores the saved look.
            host.Run("click confirmContinueButon");
            var screen = host.Run("screen");
            Assert.Contains("CharacterScreen", screen);
            Assert.DoesNotContain("PopupBackToInitialScreen", screen);
            host.Run("click backInicialScreenButton");
            host.Run("click confirmBackButton");
            Assert.StartsWith("scenes: InitialScreen\nFirstScreen\n", host.Run("screen"));
            Assert.Equal(saved, Parts(host));

            // The discarded cape is not counted: taking glasses off again offers save, not next.
            host.Run("click openCharacterButton");
            host.Run("wait 2");
            NextUntil(host, "accessoriesButtons0");
            Click(host, "accessoriesButtons2", 2);
            Assert.DoesNotContain("button next", host.Run("screen"));

            // A save after the discard keeps the saved skin tone, not the discarded one.
            foreach (var line in new[] { "click save", "wait 1", "click confirmNameButton" }) host.Run(line);
            // Reads back what was written to this test's temporary folder.
            Assert.Equal(skin, SaveSystem.LoadCharacter().IndexSkinTone);
        }

        [Fact]
        public void PlayWithoutCharacterWarnsThenCreatesOrGoesBack()
        {
            var host = Play.ToMenu(Play.Start());
            // Choosing Play without a character opens the creator with a warning, and back returns
            // to the menu.
            host.Run("click openGameButton");
            var screen = host.Run("screen");
            Assert.Contains("CharacterScreen", screen);
            Assert.Contains("WarningCharacter", screen);
            host.Run("click back");
            Assert.StartsWith("scenes: InitialScreen\nFirstScreen\n", host.Run("screen"));

            // After the cancelled Play, a save from the Character button goes back to the menu.
            Play.WithCharacter(host);
            // Six seconds after the save, the menu must be showing.
            Assert.StartsWith("scenes: InitialScreen\nFirstScreen\n", host.Run("wait 6") + host.Run("screen"));
        }

        [Fact]
        public void CreateFromTheWarningSavesThenPlaysAgainstADrawnOpponent()
        {
            var host = Play.ToMenu(Play.Start());
            host.Run("click openGameButton");
            // Choosing create from the warning removes the warning and starts at the skin-tone
            // screen.
            host.Run("click create");
            host.Run("wait 2");
            var screen = host.Run("screen");
            Assert.DoesNotContain("WarningCharacter", screen);
            Assert.Contains("button skinTonesButton0", screen);

            NextUntil(host, "save");
            foreach (var line in new[] { "click save", "wait 1", "click confirmNameButton", "wait 6" }) host.Run(line);
            // A save made from the warning goes to the board instead of the menu.
            Assert.StartsWith("scenes: BoardScreen\n", host.Run("screen"));
            var look = IARandomValues.Instance;
            // The opponent's drawn look may not be all zeros, and its model must show the foot
            // that was drawn.
            Assert.NotEqual(new[] { 0, 0, 0, 0 }, new[] { look.ClothTop, look.ClothBottom, look.Foot, look.Accessories });
            Assert.True(BoardController.BoardManager.Instance.IA.transform.Find("foot" + look.Foot).gameObject.activeSelf);
        }

        [Fact]
        public void SaveSystemReadsBackWhatItWroteAndNullWithoutAFile()
        {
            Play.Start();
            // The folder is new, so there is no file yet and the load gives null.
            Assert.Null(SaveSystem.LoadCharacter());
            var c = CharacterCreation.Instance;
            (c.SaveIndexSkinTone, c.SaveIndexHair, c.SaveIndexClothTop, c.SaveIndexClothBottom, c.SaveIndexFoot, c.SaveIndexEyes, c.SaveIndexEyebrown,
             c.SaveIndexHairColor, c.SaveIndexClothTopColor, c.SaveIndexClothBottomColor, c.SaveIndexFootColor, c.SaveIndexCapeColor, c.SaveIndexGlassesColor) =
                (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13);
            (c.HaveCharacter, c.WithCape, c.WithGlasses, c.WithDress, c.WithOveralls) = (true, false, true, false, true);
            // Thirteen indices set to 1 to 13 and five flags are saved; the load must give them
            // back in the same order, even though the loaded field names differ from the saved
            // ones.
            SaveSystem.SavePlayer(c);

            var d = SaveSystem.LoadCharacter();
            Assert.Equal(Enumerable.Range(1, 13), new[] { d.IndexSkinTone, d.IndexHair, d.IndexClothTop, d.IndexClothBottom, d.IndexFoot, d.IndexEyes,
                d.IndexEyesbrowns, d.IndexHairColor, d.IndexClothTopColor, d.IndexClothBottomColor, d.IndexFootColor, d.IndexCapeColor, d.IndexGlassesColor });
            Assert.Equal(new[] { true, false, true, false, true }, new[] { d.IfHaveCharacter, d.WithCape, d.WithGlasses, d.WithDress, d.WithOveralls });
        }

        [Fact]
        public void DressAndOverallsTakeTheBottomAndABottomTakesThemOff()
        {
            var host = Play.Start();
            // Waits a second before calling the creator's selection methods directly.
            host.Run("wait 1");
            var c = CharacterCreation.Instance;
            // Top 4 sets the dress flag and removes the bottom; choosing top 1 clears the flag and
            // brings back bottom 0.
            c.ClothTopSelection(4);
            Assert.True(c.LastBoolWithDress);
            Assert.DoesNotContain("clothBottom", Parts(host));
            c.ClothTopSelection(1);
            Assert.False(c.LastBoolWithDress);
            Assert.Contains("clothTop1 clothBottom0", Parts(host));

            // Top 3 sets the overalls flag and removes the bottom; choosing bottom 2 clears the
            // flag and sets the top back to 0.
            c.ClothTopSelection(3);
            Assert.True(c.LastBoolWithOverwalls);
            Assert.DoesNotContain("clothBottom", Parts(host));
            c.ClothBottomSelection(2);
            Assert.False(c.LastBoolWithOverwalls);
            Assert.Contains("clothTop0 clothBottom2", Parts(host));
        }

        [Fact]
        public void ColourScreensShowOnlyForTheChosenParts()
        {
            var host = OpenCreator(Play.Start());
            NextUntil(host, "clothTopButtons0");
            host.Run("click clothTopButtons4");
            // With the dress on, three clicks of next reach the foot screen, so the bottom colour
            // screen is left out.
            Click(host, "next", 3);
            Assert.Contains("button footButtons0 ", host.Run("screen"));
            host.Run("click back");
            // Choosing a bottom brings the bottom colour screen back into the path.
            host.Run("click clothBottomButtons1");
            host.Run("click next");
            Assert.Contains("button clothBottomColorsButtons0 ", host.Run("screen"));

            NextUntil(host, "accessoriesButtons0");
            // With both the cape and the glasses on, the cape colour screen is followed by the
            // glasses colour screen, which also offers save.
            host.Run("click accessoriesButtons1");
            host.Run("click accessoriesButtons2");
            host.Run("click next");
            Assert.Contains("button capeColorsButtons0 ", host.Run("screen"));
            host.Run("click next");
            var screen = host.Run("screen");
            Assert.Contains("button glassesColorsButtons0 ", screen);
            Assert.Contains("button save", screen);

            host.Run("click back");
            // A second click on accessory 1 takes the cape off, so next leads straight to the
            // glasses colours.
            host.Run("click accessoriesButtons1");
            host.Run("click next");
            Assert.Contains("button glassesColorsButtons0 ", host.Run("screen"));
            host.Run("click back");
            // A second click on accessory 2 takes the glasses off too; with no colour screen left,
            // save takes the place of next.
            host.Run("click accessoriesButtons2");
            screen = host.Run("screen");
            Assert.Contains("button save", screen);
            Assert.DoesNotContain("button next", screen);
        }
    }
}
