/*
 * Creates the scenes' object trees at run time by adding components to new GameObjects and filling
 * their fields, with the shared dialogs and items taken from the templates ScenePrefabs builds on
 * its first call. Each public builder first makes sure those templates exist, then creates its
 * roots through SceneUi, hooks buttons to methods of components on the same or nearby objects, and
 * ends with Activate, so every field is set before any component wakes. Private helpers build the
 * repeated pieces: the main canvas, item grids, back and debug buttons, and puzzle-piece buttons.
 * BuildPuzzleArea builds the play field for PuzzlePlay and builds it a second time as the editor
 * inside the MainMenu's hidden debug panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds in code, with the engine's API only, what the game's scene files held. One
/// builder per scene, registered in build-settings order: MainMenu (the first), LevelMenu,
/// PuzzlePlay. As when Unity loads a scene, every field is set before any Awake runs: each root is
/// built inactive and the roots are activated at the end. The prefabs come from ScenePrefabs.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Builds the managers, the finger overlay and the menu canvas with its grid, piece buttons,
    /// zero-size component holders and hidden debug access, then activates the roots in one call at
    /// the end.
    /// </summary>
    public static void BuildMainMenu()
    {
        // After the first build it returns at once, so every builder can call it without a check
        // of its own.
        ScenePrefabs.BuildOnce();

        // The managers keep themselves across scenes; AdMan wakes first.
        GameObject adManObj = SceneUi.Root("AdMan");
        AdMan adMan = adManObj.AddComponent<AdMan>();
        // Two limits that space out interstitials: a count of puzzles and a number of seconds.
        adMan.PuzzlesBetweenInterstitials = 3;
        adMan.SecondsBetweenInterstitials = 120;

        GameObject purchaserObj = SceneUi.Root("Purchaser");
        // The Purchaser's object carries an opener for the message popup, and its child carries a
        // second opener, for the rate dialog, beside AskForReviewAfterPurchase. The Purchaser then
        // holds that component as a field.
        purchaserObj.AddComponent<MyPopupOpener>().popupPrefab = ScenePrefabs.messagePopup;
        Purchaser purchaser = purchaserObj.AddComponent<Purchaser>();
        GameObject askForReview = SceneUi.Node("AskForReviewAfterPurchase", purchaserObj.transform, SceneUi.Center, Vector2.zero, Vector2.zero);
        askForReview.AddComponent<MyPopupOpener>().popupPrefab = ScenePrefabs.rateDialog;
        purchaser.askForReviewAfterPurchase = askForReview.AddComponent<AskForReviewAfterPurchase>();

        GameObject unlockerObj = SceneUi.Root("RewardLevelUnlocker");
        // This opener gets no template here; the unlocker's four dialog templates go on its own
        // fields below.
        unlockerObj.AddComponent<MyPopupOpener>();
        RewardLevelUnlocker unlocker = unlockerObj.AddComponent<RewardLevelUnlocker>();
        unlocker.rewardDialogPrefab = ScenePrefabs.rewardDialog;
        unlocker.purchaseDialogPrefab = ScenePrefabs.buyDialog;
        unlocker.parentalGatePrefab = ScenePrefabs.parentalGate;
        unlocker.messageDialogPrefab = ScenePrefabs.messagePopup;
        // The field is an int, so the ShowDialog value is cast.
        unlocker.ShowRewardVideoDialog = (int)ShowDialog.Yes;

        GameObject musicObj = SceneUi.Root("Music");
        // MyMusic is given only the clip; the AudioSource is added to the same object.
        musicObj.AddComponent<AudioSource>();
        musicObj.AddComponent<MyMusic>().music = SceneUi.Clip("Music/music");

        GameObject profilerObj = SceneUi.Root("StartProfiler");
        StartProfiler startProfiler = profilerObj.AddComponent<StartProfiler>();
        // The same StartProfiler is passed to BuildDebugPanel later, for its Profiler off button.
        startProfiler.profilerCanvas = ScenePrefabs.profilerCanvas;

        GameObject fingerCanvas = SceneUi.Root("FingerCanvas");
        // The finger gets a canvas of its own, outside the main one; its DontDestroyGameObject
        // carries the id Finger.
        fingerCanvas.AddComponent<Canvas>();
        fingerCanvas.AddComponent<DontDestroyGameObject>().objectId = "Finger";
        GameObject fingerObj = SceneUi.Node("Finger", fingerCanvas.transform, SceneUi.BottomLeft, Vector2.zero, new Vector2(64, 64));
        Finger finger = fingerObj.AddComponent<Finger>();
        // FingerImage, the object the Finger component holds, sits (16, -24) off the center of the
        // 64 by 64 Finger node.
        finger.fingerObj = SceneUi.Node("FingerImage", fingerObj.transform, SceneUi.Center, new Vector2(16, -24), new Vector2(64, 64));
        SceneUi.AddImage(finger.fingerObj, "UI/finger", false);

        // Built after the managers and the finger, so the canvas is the last root handed to
        // Activate.
        GameObject canvasObj = MainCanvasRoot();
        Transform canvas = canvasObj.transform;

        GameObject header = SceneUi.Node("Header", canvas, SceneUi.Top, new Vector2(0, -45), new Vector2(900, 70));
        SceneUi.AddText(header, 48);
        LocalizeHeader localizeHeader = header.AddComponent<LocalizeHeader>();
        localizeHeader.key = "MainMenuHeader";
        localizeHeader.singleLine = true;
        // One font entry, Arial at 48, the same size the header Text was given above.
        localizeHeader.fonts = new LocalizeHeader.HeaderFont[] {
            new LocalizeHeader.HeaderFont { name = "Arial", font = new Font("Arial"), defaultSize = 48 }
        };
        GameObject title = SceneUi.Node("Title", canvas, SceneUi.Top, new Vector2(0, -135), new Vector2(520, 100));
        // No sprite path is passed here; LocalizeImage gets the resource name title instead.
        SceneUi.AddImage(title, null, false);
        title.AddComponent<LocalizeImage>().spriteResName = "title";

        // Spans 24% to 76% of the canvas height. The content is 260 high, so it holds one row of
        // 260-pixel cells, 40 pixels apart.
        GameObject categoryContent = GridContent("Category", canvas, new Vector2(0, 0.24f), new Vector2(1, 0.76f), 260, 260, new Vector2(40, 0));
        categoryContent.AddComponent<MainMenuItemLoader>().mainMenuItemPrefab = ScenePrefabs.mainMenuItem;

        // The dialog buttons, drawn as puzzle pieces.
        MyPopupOpener settingsOpener = MenuPiece("SettingsButton", canvas, new Vector2(-80, 80), "UI/settings", new Vector4(-1, 1, 0, 0)).AddComponent<MyPopupOpener>();
        // MenuPiece has already added the MyTweenButton, so GetComponent finds it; the click goes
        // to the opener on the same piece.
        settingsOpener.popupPrefab = ScenePrefabs.settingsDialog;
        settingsOpener.GetComponent<MyTweenButton>().onClick.AddListener(settingsOpener.OpenPopup);
        // Piece centers sit 80, 250 and 420 pixels left of the bottom-right corner: 170 apart,
        // each with a 110-pixel hit area.
        MyPopupOpener aboutOpener = MenuPiece("AboutButton", canvas, new Vector2(-250, 80), "UI/about", new Vector4(-1, 1, 1, 0)).AddComponent<MyPopupOpener>();
        aboutOpener.popupPrefab = ScenePrefabs.aboutDialog;
        aboutOpener.GetComponent<MyTweenButton>().onClick.AddListener(aboutOpener.OpenPopup);
        // A click on the buy piece opens the parental gate; the buy dialog is set as the popup
        // that goes with it.
        ParentalGateOpenPopUp buyOpener = MenuPiece("BuyButton", canvas, new Vector2(-420, 80), "UI/buy", new Vector4(0, 1, -1, 0)).AddComponent<ParentalGateOpenPopUp>();
        buyOpener.popupParentalGate = ScenePrefabs.parentalGate;
        buyOpener.popupPrefab = ScenePrefabs.buyDialog;
        buyOpener.GetComponent<MyTweenButton>().onClick.AddListener(buyOpener.OpenParentalGate);

        // Zero-size nodes without images only carry components; each gets a MyPopupOpener with a
        // dialog, beside the component it is paired with.
        GameObject doYouLike = SceneUi.Node("DoYouLikeThisApp", canvas, SceneUi.Center, Vector2.zero, Vector2.zero);
        doYouLike.AddComponent<MyPopupOpener>().popupPrefab = ScenePrefabs.doYouLikeDialog;
        doYouLike.AddComponent<DoYouLikeThisApp>();
        GameObject startFullGame = SceneUi.Node("StartFullGame", canvas, SceneUi.Center, Vector2.zero, Vector2.zero);
        startFullGame.AddComponent<MyPopupOpener>().popupPrefab = ScenePrefabs.buyDialog;
        startFullGame.AddComponent<StartFullGame>();
        // The same interstitial holder as in LevelMenu.
        ShowInterstitial(canvas);

        // Five clicks on the left logo switch the profiler and debug mode, seven on the right one
        // the debug panel.
        GameObject debugModeLabel = SceneUi.Node("DebugModeLabel", canvas, SceneUi.TopLeft, new Vector2(90, -118), new Vector2(140, 30));
        // This label is the only object the left logo's component switches.
        SceneUi.AddText(debugModeLabel, 20).text = "DEBUG";
        GameObject profilerLogo = SceneUi.Node("ProfilerLogo", canvas, SceneUi.TopLeft, new Vector2(90, -60), new Vector2(140, 90));
        SceneUi.AddImage(profilerLogo, "UI/logo", true);
        profilerLogo.AddComponent<ProfilerOnOffClick5Times>().GameObjectsToOnOff = new GameObject[] { debugModeLabel };
        GameObject editorLogo = SceneUi.Node("EditorLogo", canvas, SceneUi.TopRight, new Vector2(-90, -60), new Vector2(140, 90));
        SceneUi.AddImage(editorLogo, "UI/logo", true);
        ShowHidePuzzleEditor showHideEditor = editorLogo.AddComponent<ShowHidePuzzleEditor>();
        // BuildDebugPanel returns the panel already inactive, so it stays hidden until the right
        // logo's component switches it on.
        showHideEditor.GameObjectsToOnOff = new GameObject[] { BuildDebugPanel(canvas, startProfiler) };

        // Managers first, canvas last. Activate wakes the roots in argument order, so AdMan's
        // Awake runs before those of the other roots.
        Activate(adManObj, purchaserObj, unlockerObj, musicObj, profilerObj, fingerCanvas, canvasObj);
    }

    /// <summary>
    /// Builds one root only, the canvas, with a back button, a title, a category label and the
    /// level grid.
    /// </summary>
    public static void BuildLevelMenu()
    {
        ScenePrefabs.BuildOnce();
        GameObject canvasObj = MainCanvasRoot();
        Transform canvas = canvasObj.transform;

        // The click and Escape both lead to MainMenu.
        BackButton(canvas, "MainMenu");
        GameObject title = SceneUi.Node("Title", canvas, SceneUi.Top, new Vector2(0, -45), new Vector2(900, 70));
        SceneUi.AddText(title, 44);
        title.AddComponent<LocalizeTextAndAddLevelName>().key = "LevelMenuTitle";
        // A plain Text that the loader below receives as its categoryLabel.
        Text categoryLabel = SceneUi.AddText(SceneUi.Node("CategoryLabel", canvas, SceneUi.Top, new Vector2(0, -110), new Vector2(600, 50)), 32);

        // Spans 6% to 80% of the canvas height. The content is 510 high, so it fits two rows of
        // 240-pixel cells with 30 between them: 240 + 30 + 240 = 510.
        GameObject content = GridContent("Level", canvas, new Vector2(0, 0.06f), new Vector2(1, 0.8f), 510, 240, new Vector2(30, 30));
        MenuItemLoader loader = content.AddComponent<MenuItemLoader>();
        loader.menuItemPrefab = ScenePrefabs.menuItemBevel;
        loader.categoryLabel = categoryLabel;
        ShowInterstitial(canvas);

        Activate(canvasObj);
    }

    /// <summary>
    /// Builds the play field, a back button to LevelMenu and two toggles. A dockTop of 0.97 lets
    /// the dock columns reach nearly to the top of the canvas.
    /// </summary>
    public static void BuildPuzzlePlay()
    {
        ScenePrefabs.BuildOnce();
        GameObject canvasObj = MainCanvasRoot();
        Transform canvas = canvasObj.transform;

        // The area goes in before the back button and the toggles, so those later siblings draw
        // over it.
        BuildPuzzleArea(canvas, 0.97f);
        BackButton(canvas, "LevelMenu");
        // One clip is shared by both toggles. HintImage and Music are the label keys passed to
        // ToggleBox, as SettingsToggle passes its key.
        AudioClip toggleSound = SceneUi.Clip("UISounds/toggle");
        SceneUi.ToggleBox("PuzzleHintToggle", canvas, SceneUi.TopLeft, new Vector2(130, -40), "HintImage", null).gameObject.AddComponent<SetPuzzleBackgroundOnOff>().toggleSound = toggleSound;
        SceneUi.ToggleBox("PuzzleMusicToggle", canvas, SceneUi.TopLeft, new Vector2(410, -40), "Music", null).gameObject.AddComponent<SetMusicOnOff>().toggleSound = toggleSound;

        Activate(canvasObj);
    }

    /// <summary>
    /// Activates the roots in argument order. In Unity, SetActive(true) runs Awake and OnEnable of
    /// the object's active components and children before it returns, so earlier roots wake before
    /// later ones.
    /// </summary>
    static void Activate(params GameObject[] roots)
    {
        foreach (GameObject go in roots) {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// The scene's canvas, found by its name and tag, with the resize event that AspectScaler,
    /// AspectScaleMove and JigsawDockManager listen to.
    /// </summary>
    static GameObject MainCanvasRoot()
    {
        GameObject go = SceneUi.Root("Canvas");
        go.tag = "Main Canvas";
        go.AddComponent<Canvas>();
        go.AddComponent<MainCanvas>();
        go.AddComponent<OnRectTransformResizeEvent>();
        // Background is the canvas's first child, so every child added later draws over it.
        SceneUi.AddImage(SceneUi.Fill("Background", go.transform), "UI/background", false);
        return go;
    }

    /// <summary>
    /// The menu's item grid: a viewport spanning the canvas from min to max, and in it, from its left
    /// edge, the content whose GridLayoutGroup places the items the loader adds.
    /// </summary>
    static GameObject GridContent(string name, Transform canvas, Vector2 min, Vector2 max, float height, float cell, Vector2 spacing)
    {
        // The viewport is stretched between the min and max anchors, as fractions of the canvas.
        GameObject viewport = SceneUi.Stretch(name + "Viewport", canvas, min, max);
        GameObject content = SceneUi.Node(name + "Content", viewport.transform, SceneUi.Left, Vector2.zero, new Vector2(1200, height));
        ((RectTransform)content.transform).pivot = new Vector2(0, 0.5f);
        GridLayoutGroup grid = content.AddComponent<GridLayoutGroup>();
        // One size is used for both axes, so the cells are square.
        grid.cellSize = new Vector2(cell, cell);
        grid.spacing = spacing;
        return content;
    }

    static void ShowInterstitial(Transform canvas)
    {
        // A zero-size holder; its component gets a half-second delay.
        SceneUi.Node("ShowInterstitial", canvas, SceneUi.Center, Vector2.zero, Vector2.zero).AddComponent<ShowInterstitialIfScheduled>().interstitialDelay = 0.5f;
    }

    /// <summary>
    /// The back button, and Escape while no dialog is open, load sceneName.
    /// </summary>
    static void BackButton(Transform canvas, string sceneName)
    {
        MyTweenButton back = SceneUi.Button("BackButton", canvas, SceneUi.TopLeft, new Vector2(50, -40), new Vector2(70, 70), "UI/back", null);
        // One LoadScenes serves both the click and Escape, so the target scene is set in one
        // place.
        LoadScenes loadScenes = back.gameObject.AddComponent<LoadScenes>();
        loadScenes.sceneName = sceneName;
        back.onClick.AddListener(loadScenes.LoadScene);
        BackKeyEvent backKey = back.gameObject.AddComponent<BackKeyEvent>();
        backKey.backKeyEvent.AddListener(loadScenes.LoadScene);
    }

    /// <summary>
    /// A main menu button drawn by JigsawMenuItem as a puzzle piece with the given tabs and sockets;
    /// a transparent Image takes the clicks.
    /// </summary>
    static GameObject MenuPiece(string name, Transform canvas, Vector2 pos, string texture, Vector4 locks)
    {
        // 110 by 110, placed at pos from the bottom-right corner; every caller passes a negative
        // x.
        GameObject go = SceneUi.Node(name, canvas, SceneUi.BottomRight, pos, new Vector2(110, 110));
        // Alpha 0: the Image is invisible but is the part of the piece that takes the clicks.
        SceneUi.AddImage(go, null, true).color = new Color(1, 1, 1, 0);
        SceneUi.AddButton(go);
        // The drawn piece is a child sized at 110 times JigsawMenuItem.PuzzleScaleK, apart from
        // the 110-pixel hit area.
        GameObject image = SceneUi.Node("PieceImage", go.transform, SceneUi.Center, Vector2.zero, new Vector2(110, 110) * JigsawMenuItem.PuzzleScaleK);
        JigsawMenuItem menuItem = go.AddComponent<JigsawMenuItem>();
        menuItem.menuItemMaterial = ScenePrefabs.menuItemMaterial;
        // The texture is loaded from Resources by the given path.
        menuItem.menuItemTexture = Resources.Load<Texture2D>(texture);
        menuItem.menuItemImage = SceneUi.AddRawImage(image, false);
        menuItem.puzzlePartLocks = locks;
        return go;
    }

    /// <summary>
    /// The puzzle: the sheet with its hint image and picture on the left (AspectScaler), the dock
    /// columns on the right up to dockTop, the stars and the large buttons over them
    /// (AspectScaleMove), the balloons, and the root the parts move in, over everything.
    /// </summary>
    static JigsawPuzzleControl BuildPuzzleArea(Transform parent, float dockTop)
    {
        // The sheet's panel sits 282 pixels left of the parent's center and 20 below it. The right
        // panel further down sits 332 to the right. Both are 560 square.
        GameObject panel = SceneUi.Node("PuzzlePanel", parent, SceneUi.Center, new Vector2(-282, -20), new Vector2(560, 560));
        // Two presets, one per screen shape, replace the position and size set on the line above.
        AspectScaler scaler = panel.AddComponent<AspectScaler>();
        scaler.posScale_iPad = new Vector3(-215, -20, 0.85f);
        scaler.posScale_S8 = new Vector3(-330, -20, 1);

        // First child of the panel, so the sheet, its parts and the picture all draw over the
        // hint.
        GameObject hint = SceneUi.Fill("HintImage", panel.transform);
        RawImage hintImage = SceneUi.AddRawImage(hint, false);
        hint.AddComponent<CanvasGroup>();

        // The sheet's transparent Image takes the double clicks of DebugCompletePazzle.
        GameObject sheet = SceneUi.Fill("PuzzleSheet", panel.transform);
        SceneUi.AddImage(sheet, null, true).color = new Color(1, 1, 1, 0);
        // PuzzleRoot fills the sheet and becomes the control's puzzleRootObj, where the parts sit.
        RectTransform puzzleRoot = (RectTransform)SceneUi.Fill("PuzzleRoot", sheet.transform).transform;

        // The whole picture over the sheet, before the parts fall and after the last is placed.
        // Its component is made before the sheet's JigsawPuzzleControl, so that it starts first.
        GameObject imageObj = SceneUi.Fill("PuzzleImage", panel.transform);
        SceneUi.AddRawImage(imageObj, true);
        imageObj.AddComponent<CanvasGroup>();
        imageObj.AddComponent<AudioSource>();
        // The overlay is a child of the picture, so it draws over the picture and is moved with
        // it.
        GameObject overlay = SceneUi.Fill("OverlayImage", imageObj.transform);
        RawImage overlayImage = SceneUi.AddRawImage(overlay, false);
        overlay.AddComponent<CanvasGroup>();
        // The name plate sits 50 pixels above the picture's bottom edge. Its tween and text go to
        // SoundLabel, which JigsawPuzzleImage holds as nameLabel.
        GameObject nameObj = SceneUi.Node("NameLabel", imageObj.transform, SceneUi.Bottom, new Vector2(0, 50), new Vector2(420, 80));
        SceneUi.AddImage(nameObj, "UI/button", false);
        nameObj.AddComponent<AudioSource>();
        EasyTween nameTween = nameObj.AddComponent<EasyTween>();
        nameTween.rectTransform = (RectTransform)nameObj.transform;
        SoundLabel soundLabel = nameObj.AddComponent<SoundLabel>();
        soundLabel.label = SceneUi.AddText(SceneUi.Fill("NameText", nameObj.transform), 44);
        soundLabel.EasyTweenStart = nameTween;
        JigsawPuzzleImage puzzleImage = imageObj.AddComponent<JigsawPuzzleImage>();
        puzzleImage.nameLabel = soundLabel;
        puzzleImage.overlayImage = overlayImage;

        // Anchored from 52% to 99.5% of the parent's width, and from 3% up to dockTop of its
        // height; with 0.97 the dock spans 94% of the height.
        GameObject dockArea = SceneUi.Stretch("DockArea", parent, new Vector2(0.52f, 0.03f), new Vector2(0.995f, dockTop));
        JigsawDockManager dockManager = dockArea.AddComponent<JigsawDockManager>();
        // The dock's own RectTransform is the root the dock columns are placed in.
        dockManager.dockControlRootObj = (RectTransform)dockArea.transform;
        dockManager.dockControlPrefab = ScenePrefabs.dockControl;

        GameObject right = SceneUi.Node("RightPanel", parent, SceneUi.Center, new Vector2(332, 0), new Vector2(560, 560));
        // The same two presets as the left panel's, given here as separate scale and position
        // fields.
        AspectScaleMove scaleMove = right.AddComponent<AspectScaleMove>();
        scaleMove.scale_iPad = 0.8f;
        scaleMove.scale_S8 = 1;
        scaleMove.pos_iPad = new Vector2(265, 0);
        scaleMove.pos_S8 = new Vector2(380, 0);

        GameObject starsObj = SceneUi.Node("Stars", right.transform, SceneUi.Center, new Vector2(0, 150), new Vector2(420, 130));
        Stars stars = starsObj.AddComponent<Stars>();
        // Three 120-pixel stars centered at -132, 0 and 132; their outer edges, at ±192, stay
        // inside the 420-wide node.
        stars.stars = ScenePrefabs.StarImages(starsObj.transform, 120);
        stars.starSound = SceneUi.Clip("UISounds/star");
        stars.delay = 0.5f;

        GameObject buttonsObj = SceneUi.Node("LargeButtons", right.transform, SceneUi.Center, new Vector2(0, -80), new Vector2(560, 180));
        buttonsObj.AddComponent<CanvasGroup>();
        ShowHideLargeButtons largeButtons = buttonsObj.AddComponent<ShowHideLargeButtons>();
        EasyTween replayTween, menuTween, nextTween;
        // Holders 160 wide at -190, 0 and 190 leave 30 pixels between the buttons.
        MyTweenButton replay = LargeButton("ReplayButton", buttonsObj.transform, -190, "UI/replay", out replayTween);
        // Each large button's handler is a component added to that button's own object, so a
        // button only calls into itself.
        replay.onClick.AddListener(replay.gameObject.AddComponent<JigsawPuzzleControlHelper>().RePlayCurrentPuzzle);
        MyTweenButton menu = LargeButton("MenuButton", buttonsObj.transform, 0, "UI/menu", out menuTween);
        LoadScenes toLevelMenu = menu.gameObject.AddComponent<LoadScenes>();
        toLevelMenu.sceneName = "LevelMenu";
        menu.onClick.AddListener(toLevelMenu.LoadScene);
        MyTweenButton next = LargeButton("NextButton", buttonsObj.transform, 190, "UI/next", out nextTween);
        next.onClick.AddListener(next.gameObject.AddComponent<JigsawPuzzlePlayHelper>().PlayNextPuzzle);
        // These are the holders' show tweens, in replay, menu, next order; the buttons' press
        // tweens are not in this list.
        largeButtons.StartAnimations = new EasyTween[] { replayTween, menuTween, nextTween };

        GameObject balloonsObj = SceneUi.Fill("Balloons", parent);
        BalloonGenerator balloons = balloonsObj.AddComponent<BalloonGenerator>();
        balloons.balloonPrefab = ScenePrefabs.balloon;
        balloons.sound = SceneUi.Clip("UISounds/balloons");
        balloons.generationTime = 8;
        balloons.balloonSpeed = new Vector2(120, 240);
        // Made inactive, so BalloonGenerator does not wake with the scene; the control gets the
        // reference below.
        balloonsObj.SetActive(false);

        // Last child of the parent, so whatever is placed under MovingRoot draws over every other
        // element of the area.
        RectTransform movingRoot = (RectTransform)SceneUi.Fill("MovingRoot", parent).transform;

        // Added last, once every object it refers to exists. All its fields are set before
        // Activate, so they are in place when its Awake runs.
        JigsawPuzzleControl control = sheet.AddComponent<JigsawPuzzleControl>();
        control.puzzleRootObj = puzzleRoot;
        control.puzzleHintImage = hintImage;
        control.jigsawPuzzleImage = puzzleImage;
        control.diassembleSound = SceneUi.Clip("UISounds/disassemble");
        control.completeSound = SceneUi.Clip("UISounds/complete");
        control.largeButtonPanel = largeButtons;
        control.stars = stars;
        control.balloonGenerator = balloons;
        control.puzzlePartPrefab = ScenePrefabs.puzzlePart;
        control.dockManager = dockManager;
        control.movingRoot = movingRoot;
        // The dock and the control refer to each other.
        dockManager.puzzleControl = control;
        // Placed on the sheet, beside the transparent Image that takes the clicks.
        sheet.AddComponent<DebugCompletePazzle>();
        return control;
    }

    /// <summary>
    /// A large button inside a holder whose EasyTween ShowHideLargeButtons plays to show and hide
    /// it; the button's own EasyTween is its press animation.
    /// </summary>
    static MyTweenButton LargeButton(string name, Transform parent, float x, string sprite, out EasyTween showTween)
    {
        // The holder takes the button's name without Button: ReplayButton gives Replay.
        GameObject holder = SceneUi.Node(name.Replace("Button", string.Empty), parent, SceneUi.Center, new Vector2(x, 0), new Vector2(160, 160));
        showTween = holder.AddComponent<EasyTween>();
        showTween.rectTransform = (RectTransform)holder.transform;
        // A closed holder shrinks to zero scale, taking its button with it.
        showTween.closeScale = Vector3.zero;
        return SceneUi.Button(name, holder.transform, SceneUi.Center, Vector2.zero, new Vector2(160, 160), sprite, null);
    }

    /// <summary>
    /// The hidden debug panel that ShowHidePuzzleEditor shows: a puzzle editor (a puzzle sheet that
    /// JigsawPuzzleTester generates at the typed size) and the test buttons of the components whose
    /// place no caller names.
    /// </summary>
    static GameObject BuildDebugPanel(Transform canvas, StartProfiler startProfiler)
    {
        // Fills the canvas, with a panel image behind all the debug controls.
        GameObject panel = SceneUi.Fill("DebugPanel", canvas);
        SceneUi.AddImage(panel, "UI/panel", true);
        panel.AddComponent<TestLoad>();
        Transform t = panel.transform;
        // The editor gets a full play area of its own, with dockTop 0.86 in place of 0.97, inside
        // a node that fills the panel.
        JigsawPuzzleControl editor = BuildPuzzleArea(SceneUi.Fill("PuzzleEditor", t).transform, 0.86f);

        // The test component sits on a zero-size holder; row 0 gets its buttons in columns 0 to 6.
        MyAppodealTest appodealTest = SceneUi.Node("AppodealTest", t, SceneUi.Center, Vector2.zero, Vector2.zero).AddComponent<MyAppodealTest>();
        // This listener goes to the StartProfiler from the MainMenu's root, not to anything inside
        // the panel.
        DebugButton("ProfilerOffButton", t, 0, 0, "Profiler off").onClick.AddListener(startProfiler.ProfilerOff);
        DebugButton("ShowInterstitialButton", t, 1, 0, "Interstitial").onClick.AddListener(appodealTest.ShowInterstitial);
        DebugButton("IsLoadedButton", t, 2, 0, "Is loaded").onClick.AddListener(appodealTest.IsLoaded);
        DebugButton("CanShowRewardedButton", t, 3, 0, "Can show video").onClick.AddListener(appodealTest.CanShowRewarded);
        DebugButton("ShowRewardedButton", t, 4, 0, "Show video").onClick.AddListener(appodealTest.ShowRewarded);
        DebugButton("ShowTestScreenButton", t, 5, 0, "Test screen").onClick.AddListener(appodealTest.ShowTestScreen);
        DebugButton("SendPlayPuzzleEventButton", t, 6, 0, "Puzzle played").onClick.AddListener(appodealTest.SendPlayPuzzleEvent);
        // Column 7 of row 0 is not a button: it is an image with a label and DebugTestEvent.
        GameObject rewardLoaded = DebugCell("RewardLoadedEvent", t, 7, 0);
        SceneUi.AddImage(rewardLoaded, "UI/button", true);
        SceneUi.AddText(SceneUi.Fill("Label", rewardLoaded.transform), 20).text = "Video loaded";
        rewardLoaded.AddComponent<DebugTestEvent>();

        // Row 1 starts with the two Texts the test component writes its answers into.
        appodealTest.isLoadedText = SceneUi.AddText(DebugCell("IsLoadedText", t, 0, 1), 20);
        appodealTest.canShowRewardedText = SceneUi.AddText(DebugCell("CanShowRewardedText", t, 1, 1), 20);
        panel.AddComponent<DebugPanel>().panelText = SceneUi.AddText(DebugCell("DebugInfoText", t, 2, 1), 16);
        GameObject gridSize = DebugCell("GridSizeInput", t, 3, 1);
        SceneUi.AddImage(gridSize, "UI/button", true);
        InputField gridSizeInput = gridSize.AddComponent<InputField>();
        // The column count starts as the text 4 in the InputField that the tester is given as
        // columnCount.
        gridSizeInput.text = "4";
        MyTweenButton generate = DebugButton("GenerateButton", t, 4, 1, "Generate");
        JigsawPuzzleTester tester = generate.gameObject.AddComponent<JigsawPuzzleTester>();
        tester.puzzleControl = editor;
        tester.columnCount = gridSizeInput;
        generate.onClick.AddListener(tester.GenerateButton);

        // A small image at the bottom-left; its test copies from the texture at Images/pets/dog.
        GameObject imageGen = SceneUi.Node("ImageGenTest", t, SceneUi.BottomLeft, new Vector2(40, 40), new Vector2(60, 60));
        SceneUi.AddImage(imageGen, null, false);
        ImageGenTest imageGenTest = imageGen.AddComponent<ImageGenTest>();
        imageGenTest.sourceTex = Resources.Load<Texture2D>("Images/pets/dog");
        // The status text sits 50 pixels above the test image.
        imageGenTest.text = SceneUi.AddText(SceneUi.Node("ImageGenTestText", t, SceneUi.BottomLeft, new Vector2(40, 90), new Vector2(70, 24)), 14);
        DebugButton("ImageGenTestButton", t, 5, 1, "Copy image").onClick.AddListener(imageGenTest.DoTest);
        DebugButton("AssignImageButton", t, 6, 1, "Cut image").onClick.AddListener(imageGenTest.AssignImage);

        GameObject dragTest = SceneUi.Node("DragTestItem", t, SceneUi.BottomLeft, new Vector2(40, 160), new Vector2(60, 60));
        SceneUi.AddImage(dragTest, "UI/finger", true);
        // A draggable finger image with three components for dragging and measuring its speed;
        // smoothing is 3.
        dragTest.AddComponent<DragHandelerBasic>();
        dragTest.AddComponent<CanDragImageAlfa>();
        dragTest.AddComponent<MeasureUISpeed>().smoothing = 3;

        GameObject showHide = DebugCell("ShowHideObjectsButton", t, 7, 1);
        SceneUi.AddImage(showHide, "UI/button", true);
        SceneUi.AddText(SceneUi.Fill("Label", showHide.transform), 20).text = "Show / hide";
        ShowHideObjects showHideObjects = showHide.AddComponent<ShowHideObjects>();
        showHideObjects.showObjects = true;
        // This button switches the image test and the drag test objects.
        showHideObjects.GameObjectsToOnOff = new GameObject[] { imageGen, dragTest };
        // Clicks arrive through MyClickEventHandler's m_OnClick, with a click sound, not through a
        // MyTweenButton.
        MyClickEventHandler clickHandler = showHide.AddComponent<MyClickEventHandler>();
        clickHandler.clickSound = SceneUi.Clip("UISounds/click");
        clickHandler.m_OnClick.AddListener(showHideObjects.OnOffObjects);

        // Hidden until the editor logo shows it; the components under it wake only then.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// A cell of the debug panel's two rows along the top of the screen.
    /// </summary>
    static GameObject DebugCell(string name, Transform parent, int column, int row)
    {
        // Cells are 160 apart across and 46 apart down, from (80, -25). For example, column 7, row
        // 1 gives (80 + 1120, -25 - 46) = (1200, -71). The 154 by 40 size leaves 6 pixels across
        // and 6 down between cells.
        return SceneUi.Node(name, parent, SceneUi.TopLeft, new Vector2(80 + 160 * column, -25 - 46 * row), new Vector2(154, 40));
    }

    static MyTweenButton DebugButton(string name, Transform parent, int column, int row, string label)
    {
        // A cell with a button image and a 20-point label; AddButton then returns the
        // MyTweenButton that the callers hook up.
        GameObject go = DebugCell(name, parent, column, row);
        SceneUi.AddImage(go, "UI/button", true);
        SceneUi.AddText(SceneUi.Fill("Label", go.transform), 20).text = label;
        return SceneUi.AddButton(go);
    }
}
