// The main menu, categories, a puzzle played through, next and replay, settings and language,
// then the rules they rest on: the dock count and scale clamps, star counts never lowered.
using System;
using System.IO;
using System.Linq;
using JALMENIA.GoogleDoc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuAndPuzzleTests
{
    static void Start(Action prepare = null) { Game.Start(Game.English(prepare)); }

    static GameObject[] All(string name) { return Game.All().Where(g => g.name == name).ToArray(); }

    static void Click(GameObject go)
    {
        Assert.True(UnityHost.Click(go), "click not handled: " + go.name);
        Game.Run(0.5f);
    }

    static void Open(int category, int puzzle)
    {
        Click(All("MainMenuItem(Clone)")[category]);
        Click(All("MenuItemBevel(Clone)")[puzzle]);
    }

    static PuzzleInfo Puzzle(string category, int index) { return PuzzleLevels.GetPuzzleList(category)[index]; }

    static int StarsShown(GameObject root) { return root.GetComponentInChildren<Stars>().stars.Count(s => s.gameObject.activeSelf); }

    static JigsawPuzzlePart[] Parts() { return Game.All().Select(g => g.GetComponent<JigsawPuzzlePart>()).Where(p => p != null).ToArray(); }

    static JigsawPuzzleControl WaitDocked()
    {
        JigsawPuzzleControl c = Game.Get<JigsawPuzzleControl>();
        for (int i = 0; i < 40 && (c.puzzleParts == null || c.puzzleParts.Cast<JigsawPuzzlePart>().Any(p => p.state != JigsawPuzzlePart.State.Docked)); i++) {
            Game.Run(0.5f);
        }
        return c;
    }

    // The screen point of the part's home cell, from the game's own home position (canvas space).
    static Vector2 HomeOnScreen(JigsawPuzzlePart p) { return p.puzzleControl.canvas.transform.TransformPoint(p.GetPuzzlePartHomePos()); }

    static bool Shown(string name) { return Game.Find(name) != null; }

    [Fact]
    public void MainMenuShowsTheSheetsCategoriesInTheCurrentLanguageTheFourthLocked()
    {
        Game.Start(() => MyLang.Language = LangCode.de);
        GameObject[] items = All("MainMenuItem(Clone)");
        Assert.Equal(new[] { "Haustiere", "Bauernhof", "Wald", "Meer" }, items.Select(Game.Texts));
        Assert.Equal(new[] { false, false, false, true }, items.Select(i => i.GetComponent<MainMenuItem>().lockImage.gameObject.activeSelf));
    }

    [Fact]
    public void UnlockedCategoryOpensItsPuzzlesWithTheirStarsALockedOneTheUnlockDialog()
    {
        Start(() => Puzzle("farm", 1).SetStarCountIfMoreStars(2));
        Click(All("MainMenuItem(Clone)")[1]);
        Assert.Equal("Farm", Game.Texts(Game.Get("CategoryLabel")));
        GameObject[] tiles = All("MenuItemBevel(Clone)");
        Assert.Equal(new[] { "cow", "pig", "horse", "sheep" }, tiles.Select(t => t.GetComponent<MenuItemBevel>().puzzleInfo.id));
        Assert.Equal(new[] { 0, 2, 0, 0 }, tiles.Select(StarsShown));

        Game.Click("BackButton");
        Click(All("MainMenuItem(Clone)")[3]);
        Assert.True(Shown("RewardDialog(Clone)"), "no unlock dialog");
        Assert.False(Shown("LevelContent"), "a locked category opened the level menu");
        Assert.Equal(4, All("MainMenuItem(Clone)").Length);
    }

    [Fact]
    public void PuzzlePlayedThroughByDragging()
    {
        Start(() => AppSettings.PuzzleComplexity = AppSettings.PuzzleComplexities.puzzle_4x4);
        Open(0, 0);
        JigsawPuzzleControl c = WaitDocked();
        JigsawPuzzlePart[,] p = c.puzzleParts;
        int n = 4;

        // A part set to Docked before its Start takes pointer events from the start.
        JigsawPuzzlePart early = UnityEngine.Object.Instantiate(c.puzzlePartPrefab);
        early.puzzleTexture = c.puzzleHintImage.mainTexture;
        early.state = JigsawPuzzlePart.State.Docked;
        Game.Run(0.1f);
        Assert.True(early.raycastImage.raycastTarget);
        UnityEngine.Object.Destroy(early.gameObject);

        Assert.Equal(n, c.columnCount);
        Assert.Equal(n, c.rowCount);

        // Left, Top, Right, Bottom: 1 a tab, -1 a socket, 0 flat; a shared edge is a tab against a socket.
        for (int y = 0; y < n; y++) {
            for (int x = 0; x < n; x++) {
                Vector4 l = p[x, y].puzzlePartLocks;
                string at = p[x, y].name;
                Assert.True(x == 0 ? l.x == 0 : Math.Abs(l.x) == 1 && l.x == -p[x - 1, y].puzzlePartLocks.z, "left " + at);
                Assert.True(y == 0 ? l.w == 0 : Math.Abs(l.w) == 1 && l.w == -p[x, y - 1].puzzlePartLocks.y, "bottom " + at);
                Assert.True(x == n - 1 ? l.z == 0 : Math.Abs(l.z) == 1, "right " + at);
                Assert.True(y == n - 1 ? l.y == 0 : Math.Abs(l.y) == 1, "top " + at);
                Assert.True(p[x, y].dock != null && p[x, y].transform.parent == p[x, y].dock.transform, "not in a dock: " + at);
            }
        }

        // Dropped on another cell: back to its dock.
        JigsawPuzzlePart a = p[0, 0];
        Game.Drag(a.gameObject, HomeOnScreen(p[n - 1, n - 1]));
        Assert.Equal(JigsawPuzzlePart.State.Docked, a.state);
        Assert.Equal(a.dock.transform, a.transform.parent);
        Assert.Equal(1, a.rt.localScale.z);

        // Dropped on its own cell: placed. Nothing is shown or saved before the last.
        foreach (JigsawPuzzlePart part in p) {
            Assert.Equal(0, StarsShown(Game.Get("RightPanel")));
            Assert.Equal(0, new PuzzleInfo("dog", "pets").StarCount);
            Game.Drag(part.gameObject, HomeOnScreen(part));
            Assert.Equal(JigsawPuzzlePart.State.Home, part.state);
            Assert.Equal(c.puzzleRootObj, part.transform.parent);
            Assert.Equal(part.GetAnchoredHomePos(), part.rt.anchoredPosition);
        }
        Assert.Equal(2, new PuzzleInfo("dog", "pets").StarCount);
        Assert.Contains("play complete", Game.Output);

        Game.Run(1.8f);
        Assert.Equal(2, StarsShown(Game.Get("RightPanel")));
        Assert.False(Shown("Balloons") || Shown("ReplayButton"), "balloons or buttons before the stars");
        Game.Run(1.5f);
        Assert.True(Shown("Balloon(Clone)"), "no balloons");
        Assert.False(Shown("ReplayButton") || Shown("NameText"), "buttons or name during the balloons");
        Game.Run(11);
        Assert.False(Shown("Balloons"), "balloons still up");
        Assert.Equal("Dog", Game.Texts(Game.Get("NameText")));
        Assert.True(Shown("ReplayButton") && Shown("MenuButton") && Shown("NextButton"), "no buttons");
        Assert.Equal(2, StarsShown(Game.Get("RightPanel")));
    }

    [Fact]
    public void NextReplayAndKeepAssembled()
    {
        Start(() => {
            AppSettings.KeepPuzzlesAssembled = true;
            Puzzle("pets", 1).SetStarCountIfMoreStars(3);
            Puzzle("pets", 3).SetStarCountIfMoreStars(1);
        });
        // A solved puzzle opens assembled, with its own stars (3, more than the complexity gives) and the buttons.
        Open(0, 1);
        Game.Run(1.5f);
        Assert.Empty(Parts());
        Assert.Equal(3, StarsShown(Game.Get("RightPanel")));
        Assert.Equal("Cat", Game.Texts(Game.Get("NameText")));
        Assert.True(Shown("ReplayButton") && Shown("NextButton"), "no buttons");

        // Next: the following puzzle (unsolved) is played; a second Next while it comes does nothing.
        JigsawPuzzleControl c = Game.Get<JigsawPuzzleControl>();
        Assert.True(UnityHost.Click(Game.Get("NextButton")));
        c.PlayNextPuzzle();
        Game.Run(1.5f);
        Assert.Equal("hamster", PuzzleLevels.currentPuzzleInfo.id);
        Assert.Equal(9, Parts().Length);
        Assert.Equal(0, StarsShown(Game.Get("RightPanel")));
        // No puzzle given: the picture keeps the current one.
        c.jigsawPuzzleImage.StartImageTransition(c.puzzleHintImage.texture, null, 0.5f);
        Assert.Equal("hamster", c.jigsawPuzzleImage.puzzleInfo.id);
        Game.Click("BackButton");

        // Replay: the solved puzzle is cut up again.
        Click(All("MenuItemBevel(Clone)")[3]);
        Game.Run(1.5f);
        Assert.Equal(1, StarsShown(Game.Get("RightPanel")));
        Assert.Empty(Parts());
        Game.Click("ReplayButton");
        Assert.Equal("parrot", PuzzleLevels.currentPuzzleInfo.id);
        Assert.Equal(9, Parts().Length);
        Assert.Equal(0, StarsShown(Game.Get("RightPanel")));
        Game.Click("BackButton");

        // Next past the last puzzle of the category: the level menu.
        Click(All("MenuItemBevel(Clone)")[3]);
        Game.Run(1.5f);
        Game.Click("NextButton");
        Game.Run(1);
        Assert.True(Shown("LevelContent"), "the level menu did not load");
        Assert.False(Shown("PuzzleSheet"));

        // Without KeepPuzzlesAssembled a solved puzzle is played again.
        AppSettings.KeepPuzzlesAssembled = false;
        Click(All("MenuItemBevel(Clone)")[1]);
        Assert.Equal(9, Parts().Length);
    }

    [Fact]
    public void SettingsSurviveARestartAndTheLanguageDropdownRelocalizes()
    {
        Start();
        Game.Click("SettingsButton");
        Game.Click("Complexity5x5");
        Game.Click("HintImageToggle");
        Game.Click("MusicToggle");
        Game.Click("KeepAssembledToggle");
        Game.Get("LanguageDropdown").GetComponent<Dropdown>().value = (int)LangCode.ru;
        Game.Run(0.5f);
        Assert.Contains("Настройки", Game.Texts(Game.Get("SettingsDialog(Clone)")).Split('|'));
        Assert.Equal("Пазлы с животными", Game.Texts(Game.Get("Header")));
        Assert.Equal("Домашние", Game.Texts(All("MainMenuItem(Clone)")[0]));

        Game.Restart();
        Assert.Equal("Пазлы с животными", Game.Texts(Game.Get("Header")));
        Game.Click("SettingsButton");
        string[] toggles = { "Complexity3x3", "Complexity4x4", "Complexity5x5", "HintImageToggle", "MusicToggle", "KeepAssembledToggle" };
        Assert.Equal(new[] { false, false, true, false, false, true }, toggles.Select(t => Game.Get(t).GetComponent<Toggle>().isOn));
        Assert.Equal("Русский", Game.Texts(Game.Get("LanguageDropdown")));
        Game.Click("SettingsCloseButton");
        Game.Run(0.5f);

        Open(0, 0);
        Assert.Equal(5, Game.Get<JigsawPuzzleControl>().columnCount);
        Assert.Equal(0, Game.Get("HintImage").GetComponent<CanvasGroup>().alpha);
        Game.Click("PuzzleHintToggle");
        Assert.Equal(1, Game.Get("HintImage").GetComponent<CanvasGroup>().alpha);
    }

    // Rules -----------------------------------------------------------------------------------------------------

    static void Fresh()
    {
        UnityHost.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "jigsaw-test-" + Guid.NewGuid().ToString("N") + ".txt");
        UnityHost.Reset();
    }

    [Fact]
    public void DockCountAndScaleAreClamped()
    {
        Start();
        Open(0, 0);
        JigsawDockManager m = Game.Get<JigsawDockManager>();
        // part width -> columns, scale. The part's dock size is part / 0.65 kept within 200 to 400, the count width / size
        // rounded within 1 to 5, the scale width / part / count * 0.65 within 0.2 to 1.4. The dock area is 608 wide at
        // the start size; the screen sizes of ResizeTests take the upper clamps of the count and the scale.
        var cases = new[] {
            new { screen = 1280, part = 100f, count = 3, scale = 1.317f },   // size 154 raised to 200
            new { screen = 1280, part = 400f, count = 2, scale = 0.494f },   // size 615 lowered to 400
            new { screen = 400, part = 1000f, count = 1, scale = 0.2f },     // 0.475 -> 1 column; scale 0.12 -> 0.2
        };
        foreach (var k in cases) {
            UnityHost.Resize(k.screen, 720);
            Game.Run(0.5f);
            m.InitDockControls(new Vector2(k.part, k.part));
            Assert.Equal(k.count, m.dockControls.Length);
            Assert.Equal(k.scale, m.dockScale, 3);
        }
    }

    [Fact]
    public void StarCountsAreNeverLowered()
    {
        Fresh();
        PuzzleInfo dog = new PuzzleInfo("dog", "pets");
        dog.SetStarCountIfMoreStars(2);
        dog.SetStarCountIfMoreStars(1);
        Assert.Equal(2, new PuzzleInfo("dog", "pets").StarCount);
        dog.SetStarCountIfMoreStars(3);
        Assert.Equal(3, new PuzzleInfo("dog", "pets").StarCount);
        // Kept per category and puzzle; a '*' (a silent animal) is not part of the key.
        Assert.Equal(0, new PuzzleInfo("dog", "farm").StarCount);
        new PuzzleInfo("crab*", "sea").SetStarCountIfMoreStars(1);
        Assert.Equal(1, new PuzzleInfo("crab", "sea").StarCount);
    }
}
