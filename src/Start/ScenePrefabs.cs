/*
 * Creates, once per run, the inactive template objects that GameScenes hands to its components,
 * exposing each through a static field. BuildOnce fills those fields in dependency order, because
 * several dialogs store templates built before them: the gate, the message popup, and the buy and
 * rate dialogs. Popup gives every dialog the same panel, open and close tween, sounds and Escape
 * component. Each dialog builder then adds its text, buttons and listeners under that panel and
 * hooks Escape to its close steps. Smaller builders make the menu items, the puzzle part, the
 * balloon and the profiler canvas the same way, under the shared root.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's prefab files held: the dialogs, the parental gate, the menu items,
/// the puzzle part, its dock column, the balloon and the profiler canvas. They are templates under
/// one inactive root kept across scenes and built once: a child of an inactive object does not
/// run, and Instantiate of it gives a live copy. Listeners inside a template are methods of its own
/// components, so that a copy calls its own components.
/// </summary>
internal static class ScenePrefabs
{
    /// <summary>
    /// The parent of every template. It is null until BuildOnce runs, and Unity's bool test on it
    /// is also false once it has been destroyed.
    /// </summary>
    static GameObject root;

    /// <summary>
    /// Each template field stays null until BuildOnce, then refers to the template's object or to
    /// the main component on it.
    /// </summary>
    public static GameObject parentalGate;
    public static GameObject messagePopup;
    public static GameObject rateDialog;
    public static GameObject buyDialog;
    public static GameObject aboutDialog;
    public static GameObject settingsDialog;
    public static GameObject rewardDialog;
    public static GameObject doYouLikeDialog;
    public static MainMenuItem mainMenuItem;
    public static MenuItemBevel menuItemBevel;
    public static JigsawPuzzlePart puzzlePart;
    public static PuzzlePartDockControl dockControl;
    public static Balloon balloon;
    public static Canvas profilerCanvas;
    public static Material menuItemMaterial;

    /// <summary>
    /// Builds the root and then the templates, in an order where each one exists before a later one
    /// stores it.
    /// </summary>
    public static void BuildOnce()
    {
        // After the first call the root, and with it every template, is still there, so nothing is
        // built twice.
        if (root) {
            return;
        }
        root = SceneUi.Root("Prefabs");
        // Kept across scene loads, so the templates outlive the scene that first built them.
        Object.DontDestroyOnLoad(root);
        // Used by the puzzle-piece buttons in GameScenes, not by any template here.
        menuItemMaterial = SceneUi.NewMaterial("JigsawMenuItem");

        // The gate comes first: the rate, buy, about and reward dialogs all store it.
        parentalGate = BuildParentalGate();
        // Built before the reward dialog, which stores it.
        messagePopup = BuildMessagePopup();
        // Built before the do-you-like dialog, whose Yes button opens it.
        rateDialog = BuildRateDialog();
        // Built before the reward dialog, which stores it both on its helper and on its buy
        // opener.
        buyDialog = BuildBuyDialog();
        aboutDialog = BuildAboutDialog();
        settingsDialog = BuildSettingsDialog();
        rewardDialog = BuildRewardDialog();
        doYouLikeDialog = BuildDoYouLikeDialog();
        mainMenuItem = BuildMainMenuItem();
        menuItemBevel = BuildMenuItemBevel();
        puzzlePart = BuildPuzzlePart();
        // Only a zero-size node carrying the component.
        dockControl = SceneUi.Node("PuzzlePartDockControl", root.transform, SceneUi.Center, Vector2.zero, Vector2.zero).AddComponent<PuzzlePartDockControl>();
        balloon = BuildBalloon();
        profilerCanvas = BuildProfilerCanvas();
    }

    /// <summary>
    /// A dialog panel: TweenOnEnableDelay grows it from nothing when it opens, MyPopup shrinks it
    /// away on Close, and Escape reaches its BackKeyEvent while it is the top-most one.
    /// </summary>
    static MyPopup Popup(string name, Vector2 size, string titleKey, out BackKeyEvent backKey)
    {
        // Parented to the inactive root, so the panel's components stay asleep in the template.
        GameObject go = SceneUi.Node(name, root.transform, SceneUi.Center, Vector2.zero, size);
        SceneUi.AddImage(go, "UI/panel", true);
        MyPopup popup = go.AddComponent<MyPopup>();
        popup.openSound = SceneUi.Clip("UISounds/popup");
        // One clip serves both for opening and for closing.
        popup.closeSound = SceneUi.Clip("UISounds/popup");
        EasyTween tween = go.AddComponent<EasyTween>();
        tween.rectTransform = (RectTransform)go.transform;
        // The closed state is zero scale, which is what Close shrinks the panel to.
        tween.closeScale = Vector3.zero;
        TweenOnEnableDelay tweenOnEnable = go.AddComponent<TweenOnEnableDelay>();
        tweenOnEnable.EasyTweenStart = tween;
        tweenOnEnable.zeroScaleOnEnable = true;
        // Returned to the caller, which adds the listeners Escape should run.
        backKey = go.AddComponent<BackKeyEvent>();
        if (titleKey != null) {
            // The title is 160 narrower than the panel. For a 640-wide dialog it is 480 wide,
            // leaving 80 on each side, while the 64-pixel close button at (-40, -40) from the
            // top-right corner spans 8 to 72 pixels from the right edge.
            SceneUi.Label("Title", go.transform, titleKey, SceneUi.Top, new Vector2(0, -45), new Vector2(size.x - 160, 60), 36);
        }
        return popup;
    }

    static MyTweenButton CloseButton(string name, MyPopup popup)
    {
        MyTweenButton button = SceneUi.Button(name, popup.transform, SceneUi.TopRight, new Vector2(-40, -40), new Vector2(64, 64), "UI/close", null);
        // Calls Close on this dialog's own MyPopup.
        button.onClick.AddListener(popup.Close);
        return button;
    }

    static GameObject BuildParentalGate()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("ParentalGate", new Vector2(640, 560), "ParentalGateTitle", out backKey);
        Transform t = popup.transform;
        ParentalGate gate = popup.gameObject.AddComponent<ParentalGate>();
        // Two Texts: the digits to enter above, in 34 points, and the digits entered below, in 40.
        gate.digitsToEnter = SceneUi.AddText(SceneUi.Node("DigitsToEnter", t, SceneUi.Top, new Vector2(0, -110), new Vector2(560, 50)), 34);
        gate.digitsEntered = SceneUi.AddText(SceneUi.Node("DigitsEntered", t, SceneUi.Top, new Vector2(0, -165), new Vector2(300, 50)), 40);
        gate.errorSound = SceneUi.Clip("UISounds/error");
        // The particle system sits on a 300 by 100 node at the center of the gate.
        gate.particleSystem = SceneUi.Node("ErrorParticles", t, SceneUi.Center, Vector2.zero, new Vector2(300, 100)).AddComponent<ParticleSystem>();

        // 1 to 5 in the upper row, 6 to 9 and 0 in the lower one.
        for (int i = 0; i < 10; i++) {
            // i runs 0 to 9 and (i + 1) % 10 gives the digits 1 to 9, then 0 for i = 9.
            string digit = ((i + 1) % 10).ToString();
            // Column i % 5 gives x from -220 to 220 in steps of 110; for example, i = 9 lands at
            // (220, -130), the right end of the lower row.
            Vector2 pos = new Vector2(-220 + 110 * (i % 5), i < 5 ? -20 : -130);
            MyTweenButton button = SceneUi.Button("Digit" + digit, t, SceneUi.Center, pos, new Vector2(90, 90), "UI/button", null);
            ParentalGateDigit gateDigit = button.gameObject.AddComponent<ParentalGateDigit>();
            gateDigit.digit = digit;
            gateDigit.numberText = SceneUi.AddText(SceneUi.Fill("Number", button.transform), 40);
            gateDigit.numberText.text = digit;
            gateDigit.parentalGate = gate;
            // Each digit's handler is the ParentalGateDigit on that button, which holds both the
            // digit and the gate.
            button.onClick.AddListener(gateDigit.OnButtonPressed);
        }

        MyTweenButton cancel = SceneUi.Button("GateCancelButton", t, SceneUi.Bottom, new Vector2(0, 60), new Vector2(240, 70), "UI/button", "Cancel");
        // The gate's Cancel runs before the popup closes, for the button and for Escape alike.
        cancel.onClick.AddListener(gate.Cancel);
        cancel.onClick.AddListener(popup.Close);
        backKey.backKeyEvent.AddListener(gate.Cancel);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static GameObject BuildMessagePopup()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("MessagePopup", new Vector2(640, 400), null, out backKey);
        // The message area sits 40 pixels above the center and is 560 by 200.
        GameObject messageObj = SceneUi.Node("MessageText", popup.transform, SceneUi.Center, new Vector2(0, 40), new Vector2(560, 200));
        SceneUi.AddText(messageObj, 30);
        // MyPopupMessage holds the popup it sits in.
        messageObj.AddComponent<MyPopupMessage>().myPopup = popup;
        MyTweenButton close = SceneUi.Button("MessageCloseButton", popup.transform, SceneUi.Bottom, new Vector2(0, 70), new Vector2(200, 70), "UI/button", "OK");
        close.onClick.AddListener(popup.Close);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    /// <summary>
    /// The rate prompt: About opens the store's rate link through the gate and marks the review
    /// visited.
    /// </summary>
    static GameObject BuildRateDialog()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("RateDialog", new Vector2(640, 420), null, out backKey);
        Transform t = popup.transform;
        // About and ParentalGateOpenURL share the dialog's object, so the rate handler and the
        // gate template are in one place.
        About about = popup.gameObject.AddComponent<About>();
        popup.gameObject.AddComponent<ParentalGateOpenURL>().parentalGatePrefab = parentalGate;
        SceneUi.Label("RateText", t, "RateDialogText", SceneUi.Center, new Vector2(0, 70), new Vector2(560, 140), 32);
        MyTweenButton rate = SceneUi.Button("RateNowButton", t, SceneUi.Bottom, new Vector2(-140, 80), new Vector2(240, 80), "UI/button", "RateNow");
        // Rate now goes to About; Later only closes.
        rate.onClick.AddListener(about.OnRateClick);
        MyTweenButton later = SceneUi.Button("RateLaterButton", t, SceneUi.Bottom, new Vector2(140, 80), new Vector2(240, 80), "UI/button", "Later");
        later.onClick.AddListener(popup.Close);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static GameObject BuildBuyDialog()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("BuyDialog", new Vector2(800, 600), "BuyDialogTitle", out backKey);
        Transform t = popup.transform;
        // The helper holds the gate template; all three purchase buttons call methods of this
        // helper.
        PurchaserHelper helper = popup.gameObject.AddComponent<PurchaserHelper>();
        helper.parentalGatePrefab = parentalGate;

        GameObject buyImage = SceneUi.Node("BuyImage", t, SceneUi.Center, new Vector2(-210, 20), new Vector2(300, 300));
        SceneUi.AddImage(buyImage, null, false);
        // Both images start empty; their own components load the pictures.
        buyImage.AddComponent<LoadBuyDialogImage>();
        GameObject fullGameImage = SceneUi.Node("FullGameImage", t, SceneUi.Center, new Vector2(-210, -220), new Vector2(100, 100));
        SceneUi.AddImage(fullGameImage, null, false);
        fullGameImage.AddComponent<LoadFullGameImage>();

        MyTweenButton buyCategory = SceneUi.Button("BuyCategoryButton", t, SceneUi.Center, new Vector2(170, 110), new Vector2(380, 90), "UI/button", null);
        // The two buy buttons differ only in key and in which price their label shows.
        PriceLabel(buyCategory, "BuyCategory", LocalizeTextAndAddPrice.PriceToDisplay.CurrentCategory);
        buyCategory.onClick.AddListener(helper.BuyLevel);
        MyTweenButton buyFull = SceneUi.Button("BuyFullVersionButton", t, SceneUi.Center, new Vector2(170, 0), new Vector2(380, 90), "UI/button", null);
        PriceLabel(buyFull, "BuyFullVersion", LocalizeTextAndAddPrice.PriceToDisplay.FullVersion);
        buyFull.onClick.AddListener(helper.BuyFullVersion);
        MyTweenButton restore = SceneUi.Button("RestoreButton", t, SceneUi.Center, new Vector2(170, -110), new Vector2(380, 90), "UI/button", "RestorePurchases");
        // Restore has a fixed label key and no price.
        restore.onClick.AddListener(helper.RestorePurchase);

        CloseButton("BuyCloseButton", popup);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static void PriceLabel(MyTweenButton button, string key, LocalizeTextAndAddPrice.PriceToDisplay price)
    {
        // The label fills the button, so it is centered on it.
        GameObject labelObj = SceneUi.Fill("Label", button.transform);
        SceneUi.AddText(labelObj, 28);
        LocalizeTextAndAddPrice label = labelObj.AddComponent<LocalizeTextAndAddPrice>();
        label.key = key;
        label.priceToDisplay = price;
    }

    /// <summary>
    /// The about screen: every link goes through About.OpenURL, so the gate guards them all; the
    /// tiles of the cross-promotion open the other apps' store pages through their own gate.
    /// </summary>
    static GameObject BuildAboutDialog()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("AboutDialog", new Vector2(900, 680), "About", out backKey);
        Transform t = popup.transform;
        // About and the gate template share the dialog's object.
        About about = popup.gameObject.AddComponent<About>();
        popup.gameObject.AddComponent<ParentalGateOpenURL>().parentalGatePrefab = parentalGate;

        // About gets the version Text; the credits Text is filled by its own SetCreditsText.
        about.labelVersion = SceneUi.AddText(SceneUi.Node("VersionLabel", t, SceneUi.Center, new Vector2(-220, 210), new Vector2(400, 50)), 28);
        SceneUi.AddText(SceneUi.Node("CreditsText", t, SceneUi.Center, new Vector2(-220, 110), new Vector2(400, 120)), 18).gameObject.AddComponent<SetCreditsText>();
        GameObject translation = SceneUi.Node("TranslationCredits", t, SceneUi.Center, new Vector2(-220, 20), new Vector2(400, 50));
        SceneUi.AddText(translation, 22);
        translation.AddComponent<LocalizeText>().key = "TranslationCredits";
        // Two components on one object: LocalizeText gets the key TranslationCredits, and
        // LocalizeShowHideObj gets ShowTranslationCredits.
        translation.AddComponent<LocalizeShowHideObj>().key = "ShowTranslationCredits";

        // The links stand in one column at x 220, 65 apart from y 210 down to -115; being 58 tall,
        // they leave 7 pixels between them.
        AboutLink("WebsiteButton", t, 210, "Website", about.OnWebsiteClick);
        AboutLink("AllAppsButton", t, 145, "AllApps", about.OnAllApplicationsClick);
        AboutLink("VKButton", t, 80, "VKontakte", about.OnVKontakteClick).gameObject.AddComponent<DisableIfNotRussian>();
        AboutLink("EmailButton", t, 15, "Email", about.OnEmailClick);
        AboutLink("RateButton", t, -50, "RateApp", about.OnRateClick).gameObject.AddComponent<HideRateButtonIfDisliked>();
        MyTweenButton purchase = AboutLink("PurchaseButton", t, -115, "BuyFullVersion", about.OnPurchaseClick);
        // The component is given its own button object as the one to show or hide.
        purchase.gameObject.AddComponent<ShowObjIfFullVersion>().obj = purchase.gameObject;

        SceneUi.Label("OurApps", t, "OurApps", SceneUi.Center, new Vector2(0, -170), new Vector2(600, 40), 26);
        // Four tiles, one per app ID.
        AppInfo.ID[] tiles = { AppInfo.ID.AnimalJigsaw, AppInfo.ID.PuzzlesForKids, AppInfo.ID.SafariPuzzles, AppInfo.ID.DinoPuzzles };
        for (int i = 0; i < tiles.Length; i++) {
            // x = -315 + 210 * i gives -315, -105, 105 and 315. The 190-wide tiles have 20 pixels
            // between them and are centered on the dialog.
            AdBlockTile(t, tiles[i], new Vector2(-315 + 210 * i, -255));
        }

        CloseButton("AboutCloseButton", popup);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static MyTweenButton AboutLink(string name, Transform parent, float y, string key, UnityAction onClick)
    {
        // Every link is a 340 by 58 button with a localized label key.
        MyTweenButton button = SceneUi.Button(name, parent, SceneUi.Center, new Vector2(220, y), new Vector2(340, 58), "UI/button", key);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A cross-promotion tile; AdBlock hides the one of the running app.
    /// </summary>
    static void AdBlockTile(Transform parent, AppInfo.ID appId, Vector2 pos)
    {
        // The object's name is AdBlock- followed by the app ID.
        MyTweenButton button = SceneUi.Button("AdBlock-" + appId, parent, SceneUi.Center, pos, new Vector2(190, 100), "UI/button", null);
        GameObject go = button.gameObject;
        AdBlock adBlock = go.AddComponent<AdBlock>();
        adBlock.appId = appId;
        // The icon path is AdIcons/ followed by the app ID.
        adBlock.appIcon = SceneUi.AddImage(SceneUi.Node("AppIcon", go.transform, SceneUi.Left, new Vector2(40, 10), new Vector2(64, 64)), "AdIcons/" + appId, false);
        adBlock.freeImage = SceneUi.AddImage(SceneUi.Node("Free", go.transform, SceneUi.TopLeft, new Vector2(20, -15), new Vector2(40, 24)), "UI/free", false);
        adBlock.appLabel = SceneUi.AddText(SceneUi.Node("AppName", go.transform, SceneUi.Bottom, new Vector2(0, 18), new Vector2(180, 30)), 18);
        // Each tile has its own gate template, so its click goes through its own
        // ParentalGateOpenURL.
        go.AddComponent<ParentalGateOpenURL>().parentalGatePrefab = parentalGate;
        button.onClick.AddListener(adBlock.OpenAppUrl);
    }

    static GameObject BuildSettingsDialog()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("SettingsDialog", new Vector2(820, 600), "Settings", out backKey);
        Transform t = popup.transform;
        AudioClip toggleSound = SceneUi.Clip("UISounds/toggle");

        SceneUi.Label("ComplexityLabel", t, "Complexity", SceneUi.Center, new Vector2(-220, 190), new Vector2(340, 50), 30);
        // A zero-size holder for the ToggleGroup; the toggles passed this group switch off one
        // another when one is turned on.
        ToggleGroup group = SceneUi.Node("ComplexityGroup", t, SceneUi.Center, Vector2.zero, Vector2.zero).AddComponent<ToggleGroup>();
        string[] complexityKeys = { "Puzzle3x3", "Puzzle4x4", "Puzzle5x5" };
        for (int i = 0; i < complexityKeys.Length; i++) {
            // Object names run Complexity3x3 to Complexity5x5, and the toggles stand at y 120, 50
            // and -20.
            Toggle toggle = SceneUi.ToggleBox("Complexity" + (i + 3) + "x" + (i + 3), t, SceneUi.Center, new Vector2(-330, 120 - 70 * i), complexityKeys[i], group);
            SetPuzzleComplexity setComplexity = toggle.gameObject.AddComponent<SetPuzzleComplexity>();
            // The i-th key pairs with the enum value i, so the enum's first three values must
            // follow the 3x3, 4x4, 5x5 order.
            setComplexity.complecity = (AppSettings.PuzzleComplexities)i;
            setComplexity.toggleSound = toggleSound;
        }

        // The hint toggle has its own component, SetImageHintOnOff, while music and keep-assembled
        // share SettingsDialogToggle.
        SceneUi.ToggleBox("HintImageToggle", t, SceneUi.Center, new Vector2(60, 120), "HintImage", null).gameObject.AddComponent<SetImageHintOnOff>().toggleSound = toggleSound;
        SettingsToggle("MusicToggle", t, new Vector2(60, 50), "Music", SettingsDialogToggle.SettingsValues.Music, toggleSound);
        SettingsToggle("KeepAssembledToggle", t, new Vector2(60, -20), "KeepPuzzlesAssembled", SettingsDialogToggle.SettingsValues.KeepPuzzlesAssembled, toggleSound);

        SceneUi.Label("LanguageLabel", t, "Language", SceneUi.Center, new Vector2(-220, -130), new Vector2(300, 50), 30);
        GameObject dropdownObj = SceneUi.Node("LanguageDropdown", t, SceneUi.Center, new Vector2(120, -130), new Vector2(320, 64));
        SceneUi.AddImage(dropdownObj, "UI/button", true);
        Dropdown dropdown = dropdownObj.AddComponent<Dropdown>();
        // The caption is a 28-point Text filling the dropdown.
        dropdown.captionText = SceneUi.AddText(SceneUi.Fill("Label", dropdownObj.transform), 28);
        LanguageDropdownHandler languageHandler = dropdownObj.AddComponent<LanguageDropdownHandler>();
        CallWithoutArgument onLanguageChosen = dropdownObj.AddComponent<CallWithoutArgument>();
        onLanguageChosen.call.AddListener(languageHandler.OnDropdownValueChanged);
        // Dropdown.onValueChanged passes an int. It goes to CallWithoutArgument, whose call event
        // the language handler listens to with a method that takes no argument.
        dropdown.onValueChanged.AddListener(onLanguageChosen.OnValueChanged);

        CloseButton("SettingsCloseButton", popup);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static void SettingsToggle(string name, Transform parent, Vector2 pos, string key, SettingsDialogToggle.SettingsValues value, AudioClip toggleSound)
    {
        // The key is the toggle's label key; the enum value picks the setting.
        SettingsDialogToggle settingsToggle = SceneUi.ToggleBox(name, parent, SceneUi.Center, pos, key, null).gameObject.AddComponent<SettingsDialogToggle>();
        settingsToggle.settingsValue = value;
        settingsToggle.toggleSound = toggleSound;
    }

    /// <summary>
    /// The dialog for a locked category: a reward video unlocks it for a while (RewardLevelUnlocker
    /// opens the gate), or, through the gate, the buy dialog opens.
    /// </summary>
    static GameObject BuildRewardDialog()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("RewardDialog", new Vector2(760, 480), "RewardDialogTitle", out backKey);
        Transform t = popup.transform;
        // The helper holds three templates, so the reward dialog is built after the buy dialog,
        // the gate and the message popup.
        RewardVideoHelper helper = popup.gameObject.AddComponent<RewardVideoHelper>();
        helper.unlockLevelDialogPrefab = buyDialog;
        helper.parentalGatePrefab = parentalGate;
        helper.messageDialogPrefab = messagePopup;
        SceneUi.Label("RewardText", t, "RewardDialogText", SceneUi.Center, new Vector2(0, 50), new Vector2(660, 140), 28);

        MyTweenButton watch = SceneUi.Button("WatchVideoButton", t, SceneUi.Bottom, new Vector2(-170, 90), new Vector2(320, 90), "UI/button", null);
        GameObject watchLabel = SceneUi.Fill("Label", watch.transform);
        SceneUi.AddText(watchLabel, 28);
        // RewardVideoButton sits on the label child, not on the button, and the button's click
        // calls it there.
        RewardVideoButton rewardVideoButton = watchLabel.AddComponent<RewardVideoButton>();
        watch.onClick.AddListener(rewardVideoButton.PlayRewardVideoAndUnlockLevel);

        // A zero-size holder with an opener for the buy dialog; the gate component below targets
        // this object.
        GameObject buyOpener = SceneUi.Node("BuyDialogOpener", t, SceneUi.Center, Vector2.zero, Vector2.zero);
        buyOpener.AddComponent<MyPopupOpener>().popupPrefab = buyDialog;
        MyTweenButton buy = SceneUi.Button("RewardBuyButton", t, SceneUi.Bottom, new Vector2(170, 90), new Vector2(320, 90), "UI/button", "Buy");
        ParentalGateSendMessage gateMessage = buy.gameObject.AddComponent<ParentalGateSendMessage>();
        gateMessage.parentalGatePrefab = parentalGate;
        gateMessage.targetObject = buyOpener;
        // OpenPopup is the name of the method of the MyPopupOpener on targetObject.
        gateMessage.msgAccept = "OpenPopup";
        gateMessage.msgCancel = string.Empty;
        // The click opens the gate first, not the buy dialog.
        buy.onClick.AddListener(gateMessage.OpenParentalGate);

        CloseButton("RewardCloseButton", popup);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static GameObject BuildDoYouLikeDialog()
    {
        BackKeyEvent backKey;
        MyPopup popup = Popup("DoYouLikeDialog", new Vector2(640, 400), null, out backKey);
        Transform t = popup.transform;
        DoYouLikeThisAppDialog dialog = popup.gameObject.AddComponent<DoYouLikeThisAppDialog>();
        SceneUi.Label("Question", t, "DoYouLikeThisApp", SceneUi.Center, new Vector2(0, 60), new Vector2(560, 120), 34);

        MyTweenButton yes = SceneUi.Button("LikeYesButton", t, SceneUi.Bottom, new Vector2(-140, 80), new Vector2(220, 80), "UI/button", "Yes");
        // The Yes button carries its own opener for the rate dialog.
        MyPopupOpener rateOpener = yes.gameObject.AddComponent<MyPopupOpener>();
        rateOpener.popupPrefab = rateDialog;
        // Listeners run in the order added: the dialog records Yes, the rate dialog opens, then
        // this popup closes.
        yes.onClick.AddListener(dialog.YesPressed);
        yes.onClick.AddListener(rateOpener.OpenPopup);
        yes.onClick.AddListener(popup.Close);
        MyTweenButton no = SceneUi.Button("LikeNoButton", t, SceneUi.Bottom, new Vector2(140, 80), new Vector2(220, 80), "UI/button", "No");
        no.onClick.AddListener(dialog.NoPressed);
        no.onClick.AddListener(popup.Close);
        // CloseButton has already added popup.Close, so the close button closes before
        // ClosePressed runs; Escape, hooked up below, calls ClosePressed first.
        MyTweenButton close = CloseButton("LikeCloseButton", popup);
        close.onClick.AddListener(dialog.ClosePressed);
        backKey.backKeyEvent.AddListener(dialog.ClosePressed);
        backKey.backKeyEvent.AddListener(popup.Close);
        return popup.gameObject;
    }

    static MainMenuItem BuildMainMenuItem()
    {
        GameObject go = SceneUi.Node("MainMenuItem", root.transform, SceneUi.Center, Vector2.zero, new Vector2(260, 260));
        MainMenuItem item = go.AddComponent<MainMenuItem>();
        // The item's RawImage is on its own object and takes the clicks for the button added
        // below.
        item.rawImage = SceneUi.AddRawImage(go, true);
        item.label = SceneUi.AddText(SceneUi.Node("Label", go.transform, SceneUi.Bottom, new Vector2(0, 25), new Vector2(250, 44)), 30);
        // The lock image sits in the top-right corner, 35 pixels in from each edge.
        item.lockImage = SceneUi.AddImage(SceneUi.Node("Lock", go.transform, SceneUi.TopRight, new Vector2(-35, -35), new Vector2(56, 56)), "UI/lock", false);
        SceneUi.AddButton(go).onClick.AddListener(item.OnMenuItemClicked);
        return item;
    }

    static MenuItemBevel BuildMenuItemBevel()
    {
        GameObject go = SceneUi.Node("MenuItemBevel", root.transform, SceneUi.Center, Vector2.zero, new Vector2(240, 240));
        MenuItemBevel item = go.AddComponent<MenuItemBevel>();
        item.menuItemImage = SceneUi.AddRawImage(go, true);
        item.bevelMaterial = SceneUi.NewMaterial("MenuItemBevel");
        // A 60% gray with full alpha.
        item.inactiveColor = new Color(0.6f, 0.6f, 0.6f, 1);
        GameObject starsObj = SceneUi.Node("Stars", go.transform, SceneUi.Bottom, new Vector2(0, 30), new Vector2(180, 56));
        item.stars = starsObj.AddComponent<Stars>();
        // Stars of 56 pixels with centers 61.6 apart fit within the 180-wide node: the outer edges
        // sit at ±89.6.
        item.stars.stars = StarImages(starsObj.transform, 56);
        MyTweenButton button = SceneUi.AddButton(go);
        // The scroll position is saved before the puzzle starts.
        button.onClick.AddListener(item.SaveScrollPosition);
        button.onClick.AddListener(item.PlayPuzzle);
        return item;
    }

    /// <summary>
    /// Three star images side by side, each with the Animation that Stars plays when it appears.
    /// </summary>
    public static Image[] StarImages(Transform parent, float size)
    {
        // Public, because GameScenes also builds the play field's stars with it.
        Image[] stars = new Image[3];
        for (int i = 0; i < stars.Length; i++) {
            // x = (i - 1) * size * 1.1 puts the stars at -1.1, 0 and 1.1 times the size; for a
            // size of 120 that is -132, 0 and 132, a 12-pixel gap.
            GameObject star = SceneUi.Node("Star" + (i + 1), parent, SceneUi.Center, new Vector2((i - 1) * size * 1.1f, 0), new Vector2(size, size));
            stars[i] = SceneUi.AddImage(star, "UI/star", false);
            // An Animation is added with no clip set here.
            star.AddComponent<Animation>();
        }
        return stars;
    }

    /// <summary>
    /// A part drawn by its child image (1.64 times the cell, for the tabs) and hit through its own
    /// transparent Image, which JigsawPuzzlePart switches on while the part is docked or dragged.
    /// </summary>
    static JigsawPuzzlePart BuildPuzzlePart()
    {
        GameObject go = SceneUi.Node("PuzzlePart", root.transform, SceneUi.Center, Vector2.zero, new Vector2(200, 200));
        // Alpha 0 and created with the last flag off; JigsawPuzzlePart receives it as
        // raycastImage.
        Image raycastImage = SceneUi.AddImage(go, null, false);
        raycastImage.color = new Color(1, 1, 1, 0);
        JigsawPuzzlePart part = go.AddComponent<JigsawPuzzlePart>();
        part.raycastImage = raycastImage;
        part.puzzlePartMaterial = SceneUi.NewMaterial("JigsawPuzzlePart");
        // useRenderTexture is set on the template, so every copy starts with it on.
        part.useRenderTexture = true;
        GameObject imageObj = SceneUi.Node("PartImage", go.transform, SceneUi.Center, Vector2.zero, new Vector2(200, 200) * JigsawPuzzlePart.PuzzleScaleK);
        part.puzzlePartImage = SceneUi.AddRawImage(imageObj, false);
        // A Shadow with zero offset on the part image.
        imageObj.AddComponent<Shadow>().effectDistance = Vector2.zero;
        go.AddComponent<PuzzlePartDragHandler>();
        // The drag handler and CanDragPuzzlePart sit on the part itself, beside the raycast image.
        go.AddComponent<CanDragPuzzlePart>();
        return part;
    }

    static Balloon BuildBalloon()
    {
        GameObject go = SceneUi.Node("Balloon", root.transform, SceneUi.Center, Vector2.zero, new Vector2(100, 140));
        // The balloon's Image has no sprite path here.
        SceneUi.AddImage(go, null, true);
        Balloon balloon = go.AddComponent<Balloon>();
        GameObject particles = SceneUi.Node("PopParticles", go.transform, SceneUi.Center, Vector2.zero, new Vector2(140, 140));
        balloon.balloonPopParticle = particles.AddComponent<ParticleSystem>();
        // The pop particles start inactive under the balloon.
        particles.SetActive(false);
        // A one-clip list of pop sounds.
        balloon.popSounds = new AudioClip[] { SceneUi.Clip("UISounds/pop") };
        return balloon;
    }

    static Canvas BuildProfilerCanvas()
    {
        GameObject go = SceneUi.Node("ProfilerCanvas", root.transform, SceneUi.Center, Vector2.zero, Vector2.zero);
        // A Canvas of its own, apart from the scenes' main canvas, given to StartProfiler as
        // profilerCanvas.
        Canvas canvas = go.AddComponent<Canvas>();
        GameObject fps = SceneUi.Node("FPS", go.transform, SceneUi.TopRight, new Vector2(-70, -20), new Vector2(120, 36));
        SceneUi.AddText(fps, 24);
        // MyFPS sits on a 24-point Text in the top-right corner.
        fps.AddComponent<MyFPS>();
        // In PuzzlePlay it finishes the puzzle.
        MyTweenButton debugPlayButton = SceneUi.Button("DebugPlayButton", go.transform, SceneUi.BottomLeft, new Vector2(30, 30), new Vector2(40, 40), "UI/button", null);
        // The handler is the DebugPlay added to the button's own object.
        debugPlayButton.onClick.AddListener(debugPlayButton.gameObject.AddComponent<DebugPlay>().DebugPlayNow);
        return canvas;
    }
}
