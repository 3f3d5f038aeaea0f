// The back key, debug, balloons, resize, music and credits, localization and library parts, and the
// IsTimeoutReached rule.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using JALMENIA.GoogleDoc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SystemTests
{
    /// <summary>
    /// Helpers shared by the puzzle tests. Each one drives or reads the running game only through
    /// objects looked up by name, so they depend on those scene and prefab names staying as they
    /// are.
    /// </summary>
    static class Play
    {
        /// <summary>Main menu -> first category -> first puzzle, and waits until the parts are docked.</summary>
        public static void EnterPuzzle()
        {
            Game.Click("MainMenuItem(Clone)");
            Game.Run(1);
            Game.Click("MenuItemBevel(Clone)");
            Game.Run(3);
        }

        /// <summary>Five clicks on the main menu's profiler logo: the profiler canvas, with its DebugPlayButton.</summary>
        public static void ProfilerOn()
        {
            for (int i = 0; i < 5; i++) Game.Click("ProfilerLogo");
        }

        /// <summary>
        /// Looks upward from PuzzleSheet to its enclosing Canvas and then collects every
        /// JigsawPuzzlePart under that canvas. Parts that sit in the dock and parts on the sheet
        /// are therefore counted together.
        /// </summary>
        public static JigsawPuzzlePart[] Parts()
        {
            return Game.Get("PuzzleSheet").GetComponentInParent<Canvas>().GetComponentsInChildren<JigsawPuzzlePart>();
        }

        /// <summary>
        /// Counts the PuzzlePartDockControl components under DockArea, which the resize test treats
        /// as the number of dock columns.
        /// </summary>
        public static int DockColumns()
        {
            return Game.Get("DockArea").GetComponentsInChildren<PuzzlePartDockControl>().Length;
        }

        /// <summary>
        /// Reads only the x component of the local scale, so it assumes the panel is scaled the
        /// same on both axes.
        /// </summary>
        public static float PanelScale()
        {
            return Game.Get("PuzzlePanel").transform.localScale.x;
        }
    }

    public class BackKeyTests
    {
        [Fact]
        public void OnlyTheTopMostBackKeyEventAnswersEscape()
        {
            Game.Start();
            Game.Click("AboutButton");
            Game.Click("WebsiteButton");
            // Website opens a parental gate above the About dialog, so two back-key listeners are
            // active at once.
            Assert.NotNull(Game.Find("ParentalGate(Clone)"));

            // The first Escape must close only the gate and leave About open. The gate also has to
            // close without answering, so no "open " line may appear in the output.
            Game.Key(KeyCode.Escape);
            Game.Run(1);
            Assert.Null(Game.Find("ParentalGate(Clone)"));
            Assert.NotNull(Game.Find("AboutDialog(Clone)"));
            Assert.DoesNotContain(Game.Output, l => l.StartsWith("open "));

            // With the gate gone, About is now the topmost listener and the second Escape closes
            // it.
            Game.Key(KeyCode.Escape);
            Game.Run(1);
            Assert.Null(Game.Find("AboutDialog(Clone)"));

            // A scene over the main menu: the level menu's back key loads the main menu.
            Game.Click("MainMenuItem(Clone)");
            Game.Run(1);
            Game.Key(KeyCode.Escape);
            Game.Run(1);
            // ProfilerLogo belongs to the main menu, so finding it again shows that the level
            // menu's back key led back there.
            Assert.NotNull(Game.Find("ProfilerLogo"));
        }
    }

    public class DebugTests
    {
        static void ClickTimes(string name, int times)
        {
            for (int i = 0; i < times; i++) Game.Click(name);
        }

        [Fact]
        public void ClicksToggleProfilerAndDebugPanel_TesterBuildsTypedGrid()
        {
            Game.Start();
            Assert.Null(Game.Find("DebugModeLabel"));
            // Four clicks are one short of the threshold, so debug mode must still be off.
            ClickTimes("ProfilerLogo", 4);
            Assert.False(AppInfo.IsDebugMode);
            Game.Click("ProfilerLogo");
            Assert.True(AppInfo.IsDebugMode);
            Assert.NotNull(Game.Find("ProfilerCanvas(Clone)"));
            Assert.NotNull(Game.Find("DebugModeLabel"));

            // Five more clicks toggle the profiler canvas and label off again, but debug mode
            // stays on. The 0.1 s run gives Unity's deferred Destroy a chance to take effect
            // before the asserts.
            ClickTimes("ProfilerLogo", 5);
            Game.Run(0.1f);
            Assert.Null(Game.Find("ProfilerCanvas(Clone)"));
            Assert.Null(Game.Find("DebugModeLabel"));
            Assert.True(AppInfo.IsDebugMode);

            Assert.Null(Game.Find("DebugPanel"));
            // EditorLogo needs seven clicks before the debug panel appears.
            ClickTimes("EditorLogo", 7);
            Assert.NotNull(Game.Find("DebugPanel"));

            // A grid size of 5 must give a 5 by 5 tester puzzle, so 5 × 5 = 25 parts under
            // DebugPanel.
            Game.Get("GridSizeInput").GetComponent<InputField>().text = "5";
            Game.Click("GenerateButton");
            Game.Run(2);
            JigsawPuzzleControl editor = Game.Get("GenerateButton").GetComponent<JigsawPuzzleTester>().puzzleControl;
            Assert.Equal(5, editor.columnCount);
            Assert.Equal(5, editor.rowCount);
            Assert.Equal(25, Game.Get("DebugPanel").GetComponentsInChildren<JigsawPuzzlePart>().Length);
        }

        [Fact]
        public void PFinishesThePuzzleOnlyInDebugMode()
        {
            Game.Start();
            Play.EnterPuzzle();
            // Outside debug mode the P key must leave every part away from Home.
            Game.Key(KeyCode.P);
            Game.Run(2);
            Assert.DoesNotContain(Play.Parts(), p => p.state == JigsawPuzzlePart.State.Home);

            // With the flag set directly, the same key must bring every part Home and record one
            // star for the current puzzle.
            AppInfo.IsDebugMode = true;
            Game.Key(KeyCode.P);
            Game.Run(2);
            Assert.All(Play.Parts(), p => Assert.Equal(JigsawPuzzlePart.State.Home, p.state));
            Assert.Equal(1, PuzzleLevels.currentPuzzleInfo.StarCount);
        }
    }

    public class BalloonsTests
    {
        [Fact]
        public void TapPopsABalloon_GeneratorClosesWhenDone()
        {
            Game.Start();
            Play.EnterPuzzle();
            // Checked before the profiler is switched on. The two BackButton clicks return to the
            // main menu, where ProfilerOn clicks the logo.
            Assert.Null(Game.Find("DebugPlayButton"));   // only while the profiler is on
            Game.Click("BackButton");
            Game.Click("BackButton");
            Play.ProfilerOn();
            Play.EnterPuzzle();
            Game.Click("DebugPlayButton");
            // Polls in 0.25 s steps for at most 40 steps, which is 10 s, until a balloon appears.
            for (int i = 0; i < 40 && Game.Find("Balloon(Clone)") == null; i++) Game.Run(0.25f);
            Game.Run(0.5f);

            // Last takes the most recently listed balloon. Output is cleared so that "play pop"
            // can only come from this click.
            GameObject balloon = Game.All().Last(go => go.name == "Balloon(Clone)");
            Game.Output.Clear();
            Assert.True(UnityHost.Click(balloon));
            Assert.Contains("play pop", Game.Output);
            // After the pop, none of the balloon's images accept raycasts any more, so a second
            // tap cannot hit it.
            Assert.All(balloon.GetComponentsInChildren<Image>(), img => Assert.False(img.raycastTarget));
            Game.Run(1);
            // Unity's overloaded == reports a destroyed object as null, which is how this checks
            // that the popped balloon was removed.
            Assert.True(balloon == null, "popped balloon not destroyed");

            // Ten more seconds must be enough for the generator and any remaining balloons to be
            // gone.
            Game.Run(10);
            Assert.Null(Game.Find("Balloons"));
            Assert.Null(Game.Find("Balloon(Clone)"));
        }
    }

    public class ResizeTests
    {
        [Fact]
        public void DockCountAndPuzzleScaleFollowTheScreen()
        {
            Game.Start();
            Play.EnterPuzzle();
            // At the starting screen size the dock must have two columns and the panel a scale of
            // about 0.937, checked to 2 decimals.
            Assert.Equal(2, Play.DockColumns());
            Assert.Equal(0.937f, Play.PanelScale(), 2);

            // Each tuple is (width, height, expected dock columns, expected panel scale). For
            // example, an 800 × 720 screen must give one column at scale 0.85.
            var cases = new[] { (800, 720, 1, 0.85f), (5000, 720, 5, 1f) };
            foreach (var (w, h, docks, scale) in cases) {
                UnityHost.Resize(w, h);
                Game.Run(0.5f);
                Assert.Equal(docks, Play.DockColumns());
                Assert.Equal(scale, Play.PanelScale(), 3);
                // Nine parts must stay Docked after every resize, so a relayout must not drop or
                // undock any part.
                Assert.Equal(9, Play.Parts().Count(p => p.state == JigsawPuzzlePart.State.Docked));
            }
        }
    }

    public class MusicAndCreditsTests
    {
        static bool MusicPlaying()
        {
            return Game.Get<MyMusic>().GetComponent<AudioSource>().isPlaying;
        }

        [Fact]
        public void MusicFollowsTheSetting_CreditsShow()
        {
            Game.Start();
            Assert.Contains("play music", Game.Output);
            Assert.True(MusicPlaying());

            Game.Click("SettingsButton");
            Game.Click("MusicToggle");
            Assert.False(MusicPlaying());
            // Output is cleared before switching music back on, so the next assert can only match
            // a play caused by this toggle.
            Game.Output.Clear();
            Game.Click("MusicToggle");
            Assert.True(MusicPlaying());
            Assert.Contains("play music", Game.Output);

            // Music is switched off before the restart. The setting must survive it, so music must
            // neither be played nor be playing afterwards.
            Game.Click("MusicToggle");
            Game.Restart();
            Assert.DoesNotContain("play music", Game.Output);
            Assert.False(MusicPlaying());

            Game.Click("AboutButton");
            // The credits text must equal the file in Resources/Music with surrounding whitespace
            // trimmed.
            string credits = File.ReadAllText(Path.Combine(UnityHost.ResourcesPath, "Music", "credits.txt")).Trim();
            Assert.Equal(credits, Game.Texts(Game.Get("CreditsText")));
        }
    }

    public class LocalizationTests
    {
        [Fact]
        public void SystemLanguageFirst_SavedRestored_UnknownFallsBackToEnglish()
        {
            // The current UI culture is saved and restored in finally, so the German and French
            // cultures set here cannot leak into other tests.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            try {
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                Game.Start();
                Assert.Equal(LangCode.de, MyLang.Language);
                Assert.Equal("Tierpuzzles", Game.Texts(Game.Get("Header")));

                // After the first run the language is stored. Switching the system culture to
                // French must not change it, because the saved language wins over the system one.
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                Game.Restart();
                Assert.Equal(LangCode.de, MyLang.Language);
                Assert.Equal("Tierpuzzles", Game.Texts(Game.Get("Header")));

                // A saved value that names no known language must fall back to English.
                PlayerPrefs.SetString("Language", "klingon");
                Game.Restart();
                Assert.Equal(LangCode.en, MyLang.Language);
                Assert.Equal("Animal Puzzles", Game.Texts(Game.Get("Header")));
            }
            finally {
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }

    public class LibraryPartsTests
    {
        static DictionaryReader Reader(string text)
        {
            return new DictionaryReader(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void DictionaryReader_ReadsKeyValueLines()
        {
            // Traced against the expected result: the // line is skipped, blank lines are skipped,
            // and keys and values are trimmed of spaces and tabs. Only the first '=' splits, so
            // a=b=c gives "b=c". The two-character sequence \n becomes a newline. A line with no
            // '=' and a key with an empty value are both dropped.
            var dict = Reader("// note = skipped\r\n name = Dog \r\n\n\ta=b=c\nlines = one\\ntwo\nnovalue\nempty=\nname2 = Cat")
                .ReadDictionary();
            var expected = new Dictionary<string, string> {
                { "name", "Dog" }, { "a", "b=c" }, { "lines", "one\ntwo" }, { "name2", "Cat" } };
            Assert.Equal(expected, dict);

            // Values that do not parse as floats, such as bad = x, are dropped rather than failing
            // the whole read.
            var floats = Reader("// x = 1\nhalf = 0.5\nneg=-2\nbad = x\nlast = 2.25").ReadDictionaryFloat();
            Assert.Equal(new Dictionary<string, float> { { "half", 0.5f }, { "neg", -2f }, { "last", 2.25f } }, floats);
        }

        [Fact]
        public void StoreLinksAndVersion()
        {
            Game.Start();
            // Every store link must carry this referrer suffix. The boolean argument adds utm_term
            // 0, and the about link adds its content and term keys after the suffix.
            string param = "&referrer=utm_source%3Dtorvotor-app%26utm_medium%3DAnimalJigsaw";
            Assert.Equal("http://play.google.com/store/apps/details?id=x.y" + param + "%26utm_term%3D0",
                AppInfo.GetAndroidMarketLink("x.y", true));
            Assert.Equal("market://details?id=net.torvotor.DinoPuzzlesFull" + param + "%26utm_term%3D0",
                AppInfo.Get(AppInfo.ID.DinoPuzzles).appPurchaseURL);
            Assert.Equal(param + "%26utm_content%3Dabout%26utm_term%3Dkw", AppInfo.GetGooglePlayParamString("about", "kw"));

            // Each digit of the version code becomes one dotted part, so 123 gives "1.2.3". A
            // two-digit code gives two parts, so 70 gives "0.7".
            Assert.Equal("0.7", AppVersion.VersionCodeToVString(70));
            Assert.Equal("1.2.3", AppVersion.VersionCodeToVString(123));
        }

        [Fact]
        public void CanDragImageAlfa_OpaqueYesTransparentNo()
        {
            Game.Start();
            // A 2 × 1 texture with an opaque left pixel and a transparent right pixel, stretched
            // over 100 × 100. Points 25 units left and right of the centre fall in the left and
            // right halves.
            var tex = new Texture2D(2, 1);
            tex.SetPixel(0, 0, new Color(1, 0, 0, 1));
            tex.SetPixel(1, 0, new Color(1, 0, 0, 0));
            var go = new GameObject("AlfaTest", typeof(RectTransform));
            var rt = (RectTransform)go.transform;
            rt.SetParent(Game.Get("Canvas").transform, false);
            rt.sizeDelta = new Vector2(100, 100);
            go.AddComponent<Image>().sprite = Sprite.Create(tex, new Rect(0, 0, 2, 1), new Vector2(0.5f, 0.5f));
            var alfa = go.AddComponent<CanDragImageAlfa>();
            Game.Run(0.1f);

            Vector2 center = UnityHost.ScreenPosition(go);
            Assert.True(alfa.CanDrag(center + new Vector2(-25, 0), null));
            Assert.False(alfa.CanDrag(center + new Vector2(25, 0), null));
        }
    }

    public class TimeoutRule
    {
        [Fact]
        public void IsTimeoutReached_AfterMoreThanTimeoutOfRealTime_ThenRestarts()
        {
            UnityHost.Reset();
            // With time scale 0, game time stands still while real time advances, so the rule must
            // be measured in real time.
            Time.timeScale = 0;
            float start = Time.realtimeSinceStartup;
            float begin = start;
            UnityHost.Run(1.5f);
            // After 1.5 s, which is less than the 2 s timeout, the result is false and start is
            // left unchanged.
            Assert.False(MyUtils.IsTimeoutReached(ref start, 2));
            Assert.Equal(begin, start);
            UnityHost.Run(1);
            // After 2.5 s in total the result is true and start is reset to the current real time,
            // so the next timeout is counted from there.
            Assert.True(MyUtils.IsTimeoutReached(ref start, 2));
            Assert.Equal(Time.realtimeSinceStartup, start);
            // Time scale is restored to 1 so later tests run at normal speed.
            Time.timeScale = 1;
        }
    }
}
