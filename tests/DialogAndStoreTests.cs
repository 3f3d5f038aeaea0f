// The gate, purchases, reward video, interstitials, about, rate prompt and cross-promo,
// then the lock assignment and run-day counting rules.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace DialogAndStore
{
    /// <summary>
    /// Shared steps for the test classes below; clicks go through Game, which runs half a second
    /// after each.
    /// </summary>
    static class Steps
    {
        /// <summary>
        /// Each word's index is its digit, so Code maps a shown word back with IndexOf; a word not
        /// in the list gives -1, which becomes the two characters '-' and '1'.
        /// </summary>
        static readonly string[] Names = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

        /// <summary>Game.Start/Restart, English chosen.</summary>
        public static void Start(Action prepare = null) { Game.Start(Game.English(prepare)); }
        /// <summary>
        /// Restart keeps the PlayerPrefs file of the last Start, so a prepare step writes over
        /// values the earlier runs saved.
        /// </summary>
        public static void Restart(Action prepare = null) { Game.Restart(Game.English(prepare)); }

        /// <summary>Prepare: today is run day n (n - 1 days counted, the last one yesterday).</summary>
        public static Action RunDay(int n)
        {
            // The lambda runs inside Game.Restart after the statics are reset and before the main
            // menu loads, so the first scene already reads these values; RunDay(3) stores a count
            // of 2 and yesterday's date.
            return () => {
                PlayerPrefs.SetInt("RunDayCount", n - 1);
                PlayerPrefs.SetString("LastRunDay", Day(-1));
            };
        }

        public static string Day(int offset)
        {
            // Invariant culture keeps the Gregorian calendar and ASCII digits whatever the
            // machine's culture; offset -1 is yesterday, -2 the day before.
            return DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// All Text components under the named object, joined with "|"; Get fails the test if no
        /// active object has that name.
        /// </summary>
        public static string Text(string name) { return Game.Texts(Game.Get(name)); }

        /// <summary>The code the gate shows by name ("four, seven" gives "47").</summary>
        public static string Code()
        {
            // Relies on the English two-word form ", " separated, which the gate test checks with
            // a pattern; Steps.Start and Restart always choose English.
            return string.Concat(Text("DigitsToEnter").Split(", ").Select(n => Array.IndexOf(Names, n).ToString()));
        }

        /// <summary>Types the shown code and waits for the gate to close and its receiver to act.</summary>
        public static void PassGate()
        {
            // Each digit clicks an object such as "Digit4", with half a second after it; the extra
            // 1.5 s gives the gate time to close and hand on its result before the check.
            foreach (char d in Code()) Game.Click("Digit" + d);
            Game.Run(1.5f);
            Assert.Null(Game.Find("ParentalGate(Clone)"));
        }

        static MainMenuItem Sea()
        {
            // The fourth active item in tree order, so this only works while the main menu shows
            // all four categories in the order pets, farm, forest, sea; ElementAt throws if fewer
            // are active.
            return Game.All().Where(go => go.name == "MainMenuItem(Clone)").ElementAt(3).GetComponent<MainMenuItem>();
        }

        public static bool SeaLocked()
        {
            // Lets frames run so that a lock change made just before the call, such as a receipt
            // given or dropped, reaches the lock image before it is read.
            Game.Run(0.1f);
            return Sea().lockImage.gameObject.activeSelf;
        }

        public static void ClickSea()
        {
            // Clicks the object itself, since the four menu items share one name and Game.Click by
            // name would take the first.
            Assert.True(UnityHost.Click(Sea().gameObject));
            Game.Run(0.5f);
        }

        /// <summary>
        /// The host writes "open &lt;url&gt;" to Output when a link is opened; Output is cleared by
        /// each Restart.
        /// </summary>
        public static bool Opened(string url) { return Game.Output.Contains("open " + url); }

        /// <summary>
        /// Query suffix expected on every store-page link, in AboutTests and CrossPromoTests alike.
        /// </summary>
        public const string Utm = "&referrer=utm_source%3Dtorvotor-app%26utm_medium%3DAnimalJigsaw%26utm_term%3D0";
    }

    public class ParentalGateTests
    {
        [Fact]
        public void ShowsDigitsByName_AcceptsThem_ClearsWrongOnes_Cancels()
        {
            Steps.Start();
            Game.Click("BuyButton");
            string shown = Steps.Text("DigitsToEnter");
            // Two lowercase words, so Code always yields two digits.
            Assert.Matches("^[a-z]+, [a-z]+$", shown);
            string code = Steps.Code();
            // Enters the second digit first; the entered field then shows just that digit,
            // code.Substring(1).
            Game.Click("Digit" + code[1]);
            Assert.Equal(code.Substring(1), Steps.Text("DigitsEntered"));
            Game.Click("Digit" + code[0]);   // the code's digits differ, so this order is wrong
            // After a wrong pair and a second, the entry is cleared, the same code stays shown,
            // and nothing behind the gate opened.
            Game.Run(1);
            Assert.Equal("", Steps.Text("DigitsEntered"));
            Assert.Equal(shown, Steps.Text("DigitsToEnter"));
            Assert.Null(Game.Find("BuyDialog(Clone)"));

            Steps.PassGate();   // BuyButton's ParentalGateOpenPopUp gets ParentalGateAccept and opens the buy dialog
            // Closed twice within its half second: one close sound.
            Game.Get("BuyDialog(Clone)").GetComponent<MyPopup>().Close();
            // Cleared after the first Close, so the one "play click" left comes from the button; a
            // second close sound would add another line.
            Game.Output.Clear();
            Game.Click("BuyCloseButton");
            Game.Run(1);
            Assert.Equal(new[] { "play click" }, Game.Output);

            // Cancel closes the gate and opens nothing behind it.
            Game.Click("BuyButton");
            Game.Click("GateCancelButton");
            Game.Run(1.5f);
            Assert.Null(Game.Find("ParentalGate(Clone)"));
            Assert.Null(Game.Find("BuyDialog(Clone)"));
        }
    }

    public class PurchaseTests
    {
        [Fact]
        public void BuyingFails_ReceiptsTurnFullVersionAndCategory_LostReceiptTurnsBack()
        {
            Steps.Start();
            Game.Click("BuyButton");
            Steps.PassGate();
            // Buying from the buy dialog needs its own pass through the gate.
            Game.Click("BuyFullVersionButton");
            Assert.Null(Game.Find("MessagePopup(Clone)"));   // the gate comes first
            Steps.PassGate();
            // The failure message puts the store's reason in parentheses on a second line.
            Assert.Equal("Purchase failed.\n(PaymentDeclined)", Steps.Text("MessageText"));
            Assert.False(AppInfo.IsFullVersion);
            Game.Click("MessageCloseButton");
            Game.Run(1);
            Assert.True(Steps.SeaLocked());

            // A receipt given while the game runs turns the full version on at once; a dropped one
            // only counts after UpdatePurchases is called.
            UnityPurchasing.GiveReceiptForTest("animaljigsaw.full_version");
            Assert.True(AppInfo.IsFullVersion);
            Assert.False(Steps.SeaLocked());
            UnityPurchasing.DropReceiptForTest("animaljigsaw.full_version");
            Purchaser.purchaser.UpdatePurchases();
            Assert.False(AppInfo.IsFullVersion);
            Assert.True(Steps.SeaLocked());

            // A category receipt unlocks just that category and leaves the full version off.
            UnityPurchasing.GiveReceiptForTest("animaljigsaw.sea");
            Assert.True(PuzzleLevels.FindCategoryByName("sea").IsPurchased);
            Assert.False(AppInfo.IsFullVersion);
            Assert.False(Steps.SeaLocked());
            UnityPurchasing.DropReceiptForTest("animaljigsaw.sea");
            Purchaser.purchaser.UpdatePurchases();
            Assert.True(Steps.SeaLocked());
        }
    }

    public class RewardVideoTests
    {
        [Fact]
        public void NoVideoBeforeTheAdsStart_WatchedVideoUnlocksCategoryForAWhile()
        {
            Steps.Start();
            Steps.ClickSea();
            Game.Get("RewardDialog(Clone)");
            // Before the ads start the button reads "No video now", and clicking it shows the
            // localized not-available message.
            Assert.Equal("No video now", Steps.Text("WatchVideoButton"));
            Game.Click("WatchVideoButton");
            Assert.Equal(MyLang.Get("RewardedVideoNotAvailableMessage"), Steps.Text("MessageText"));
            Game.Click("MessageCloseButton");

            Game.Run(15);   // Appodeal starts 15 s after launch
            Assert.Equal("Watch a video", Steps.Text("WatchVideoButton"));
            Game.Click("WatchVideoButton");
            Assert.DoesNotContain("ad rewarded video", Game.Output);   // the gate comes first
            Steps.PassGate();
            Assert.Contains("ad rewarded video", Game.Output);
            Assert.Equal("Sea", Steps.Text("CategoryLabel"));
            // The level menu for the sea opened: one tile per puzzle of the category.
            Assert.Equal(PuzzleLevels.GetPuzzleList("sea").Count, Game.All().Count(go => go.name == "MenuItemBevel(Clone)"));
            // Minutes to seconds; with 10 minutes, for example, the time left must lie in 595 to
            // 600 s, the 5 s covering the gate and clicks since the unlock.
            float unlock = Game.Get<AdMan>().RewardVideoUnlockMinutes * 60;
            Assert.InRange(PuzzleLevels.FindCategoryByName("sea").GetTimeToLock(), unlock - 5, unlock);
            Game.Click("BackButton");
            Assert.False(Steps.SeaLocked());

            // The dialog's RewardVideoHelper shows the video too once the gate is passed.
            RewardLevelUnlocker.ShowUnlockLevelDialog();
            Game.Run(0.5f);
            // Cleared so the check below sees only the video of this second path.
            Game.Output.Clear();
            Game.Get<RewardVideoHelper>().ShowRewardedVideo();
            Game.Run(0.5f);
            Steps.PassGate();
            Assert.Contains("ad rewarded video", Game.Output);
        }
    }

    public class InterstitialTests
    {
        /// <summary>With the profiler on, for its DebugPlayButton, the first pets puzzle.</summary>
        static void EnterPuzzle()
        {
            SystemTests.Play.ProfilerOn();
            SystemTests.Play.EnterPuzzle();
        }

        /// <summary>Finishes puzzles one after another and presses Next after each; true if an interstitial shows as the
        /// last next one starts.</summary>
        static bool AdAfter(int puzzles)
        {
            // Per puzzle: up to 20 half-second waits (10 s) for all parts to dock, the debug play,
            // up to 60 waits (30 s) for Next, then Next with Output cleared, so only what follows
            // the last Next plus one second is checked.
            for (int i = 0; i < puzzles; i++) {
                for (int j = 0; j < 20 && SystemTests.Play.Parts().Any(p => p.state != JigsawPuzzlePart.State.Docked); j++) Game.Run(0.5f);
                Game.Click("DebugPlayButton");
                for (int j = 0; j < 60 && Game.Find("NextButton") == null; j++) Game.Run(0.5f);
                Game.Output.Clear();
                Game.Click("NextButton");
            }
            Game.Run(1);
            return Game.Output.Contains("ad interstitial");
        }

        [Fact]
        public void ShownAtTheNextPuzzleAfterEnoughPuzzlesAndTime()
        {
            Steps.Start(Steps.RunDay(3));
            EnterPuzzle();
            // Run day 3 but no time since launch: three puzzles give no ad.
            Assert.False(AdAfter(3));   // too soon
            Steps.Restart(Steps.RunDay(3));
            // Same prefs, then the full interval waited, so only the puzzle count can still hold
            // the ad back.
            Game.Run(Game.Get<AdMan>().SecondsBetweenInterstitials);
            EnterPuzzle();
            Assert.False(AdAfter(2));
            // The puzzle count carries over between AdAfter calls in one run: no ad after two, one
            // at the third.
            Assert.True(AdAfter(1));
        }

        [Fact]
        public void NeverBeforeFirstRundayNorOnceACategoryIsPurchased()
        {
            Steps.Start(Steps.RunDay(2));
            Game.Run(Game.Get<AdMan>().SecondsBetweenInterstitials);
            EnterPuzzle();
            // Run day 2 gives no ad even with the interval waited and three puzzles done.
            Assert.False(AdAfter(3));

            Steps.Restart(Steps.RunDay(3));
            // A single category receipt is enough to stop interstitials on run day 3.
            UnityPurchasing.GiveReceiptForTest("animaljigsaw.sea");
            Game.Run(Game.Get<AdMan>().SecondsBetweenInterstitials);
            EnterPuzzle();
            Assert.False(AdAfter(3));
        }
    }

    public class AboutTests
    {
        static void OpenLink(string button, string url)
        {
            // About is opened each time, since passing the gate closes it, as checked below.
            Game.Click("AboutButton");
            Game.Click(button);
            Assert.False(Steps.Opened(url));   // the gate comes first
            Steps.PassGate();
            Assert.True(Steps.Opened(url), url + " not in " + string.Join(" ", Game.Output));
            Assert.Null(Game.Find("AboutDialog(Clone)"));
        }

        [Fact]
        public void VersionLabel_LinksOpenThroughGate_RateLinkMarksReviewVisited()
        {
            Steps.Start(() => DoYouLikeThisApp.IsUserAskedForRating = true);   // so the rate button shows
            Game.Click("AboutButton");
            // The free build labels itself "(Free)".
            Assert.Equal("Version 0.7 (Free)", Steps.Text("VersionLabel"));
            Assert.Null(Game.Find("VKButton"));   // Russian only
            Game.Click("AboutCloseButton");
            Game.Run(1);

            OpenLink("WebsiteButton", "http://torvotor.example/?app=aj");
            OpenLink("AllAppsButton", "https://play.google.com/store/apps/developer?id=TORVOTOR");
            OpenLink("EmailButton", "mailto:support@torvotor.example?subject=[Android-AnimalJigsaw-en]");
            Assert.False(RateNowSign.IsReviewLinkVisited);
            // The review link counts as visited only once the gate is passed and the link opens.
            OpenLink("RateButton", "market://details?id=net.torvotor.AnimalJigsaw" + Steps.Utm);
            Assert.True(RateNowSign.IsReviewLinkVisited);
        }
    }

    public class RatePromptTests
    {
        static bool Prompted()
        {
            // Waits 1.5 s after launch or restart for the prompt to appear.
            Game.Run(1.5f);
            return Game.Find("DoYouLikeDialog(Clone)") != null;
        }

        static bool RateButtonShown()
        {
            // Opens About and leaves it open; the rate button is looked up there.
            Game.Click("AboutButton");
            return Game.Find("RateButton") != null;
        }

        [Fact]
        public void OpensOnceFromRunDay_AnswersRecorded_RateButtonHiddenAfterNo()
        {
            Steps.Start(Steps.RunDay(2));
            // Run day 2 gives no prompt; the restart on run day 3 does, and marks the user as
            // asked.
            Assert.False(Prompted());
            Steps.Restart(Steps.RunDay(3));
            Assert.True(Prompted());
            Assert.True(DoYouLikeThisApp.IsUserAskedForRating);
            // Answering no records the dislike, and About then hides the rate button.
            Game.Click("LikeNoButton");
            Assert.True(DoYouLikeThisApp.UserDislikeTheApp);
            Assert.False(RateButtonShown());

            Steps.Restart();
            // A restart with no prepare keeps the saved asked flag, so the prompt stays away.
            Assert.False(Prompted());   // asked once already

            Steps.Restart(() => DoYouLikeThisApp.IsUserAskedForRating = false);
            Assert.True(Prompted());
            // Answering yes clears the dislike and goes on to the rate dialog.
            Game.Click("LikeYesButton");
            Assert.False(DoYouLikeThisApp.UserDislikeTheApp);
            Game.Get("RateDialog(Clone)");

            Steps.Restart(() => { DoYouLikeThisApp.IsUserAskedForRating = false; DoYouLikeThisApp.UserDislikeTheApp = true; });
            Assert.True(Prompted());
            // Closing without an answer also clears a saved dislike, and the rate button comes
            // back.
            Game.Click("LikeCloseButton");
            Assert.False(DoYouLikeThisApp.UserDislikeTheApp);
            Game.Run(1);
            Assert.True(RateButtonShown());
        }
    }

    public class CrossPromoTests
    {
        [Fact]
        public void TilesHideCurrentApp_ShowOthersNames_OpenStorePagesThroughGate()
        {
            Steps.Start();
            Game.Click("AboutButton");
            // No tile for the running app; the other apps' tiles show their names.
            Assert.Null(Game.Find("AdBlock-AnimalJigsaw"));
            Assert.Equal("Puzzles for Kids", Steps.Text("AdBlock-PuzzlesForKids"));
            Assert.Equal("Safari Puzzles", Steps.Text("AdBlock-SafariPuzzles"));
            Assert.Equal("Dino Puzzles", Steps.Text("AdBlock-DinoPuzzles"));
            Game.Click("AdBlock-SafariPuzzles");
            string url = "market://details?id=net.torvotor.SafariPuzzles" + Steps.Utm;
            // A tile opens its store page only after the gate is passed.
            Assert.False(Steps.Opened(url));
            Steps.PassGate();
            Assert.True(Steps.Opened(url), string.Join(" ", Game.Output));
        }
    }

    public class LockAssignmentTests
    {
        [Fact]
        public void FirstThreeCategoriesFree_PaidOneUnlocksForTheRewardTimeOnly()
        {
            Steps.Start();
            Assert.Equal(new[] { "pets", "farm", "forest", "sea" }, PuzzleLevels.categories.Select(c => c.Name));
            // Only the fourth category is paid.
            Assert.Equal(new[] { true, true, true, false }, PuzzleLevels.categories.Select(c => c.IsFree));
            PuzzleCategory sea = PuzzleLevels.FindCategoryByName("sea");
            Assert.False(sea.IsCategoryUnlocked());
            // The time is in seconds: after 10.5 s of game time the category locks again and the
            // menu shows the lock.
            sea.UnlockTemporary(10);
            Assert.True(sea.IsCategoryUnlocked());
            Assert.False(Steps.SeaLocked());
            Game.Run(10.5f);
            Assert.False(sea.IsCategoryUnlocked());
            Assert.True(Steps.SeaLocked());
            // An unknown category name gives false rather than an error.
            Assert.False(PuzzleLevels.IsCategoryUnlocked("unknown"));
        }
    }

    public class RunDayCountingTests
    {
        [Fact]
        public void CountsDaysNotLaunches_DaysFromInstall()
        {
            Steps.Start();
            // A first run counts run day 1 and "0" days since install.
            Assert.Equal(1, DaysFromInstall.GetRunDayCount());
            Assert.Equal("0", DaysFromInstall.GetDaysStr());
            Steps.Restart();
            // A second launch on the same day does not add a run day.
            Assert.Equal(1, DaysFromInstall.GetRunDayCount());   // same day

            Steps.Restart(() => { PlayerPrefs.SetString("LastRunDay", Steps.Day(-2)); PlayerPrefs.SetString("InstallDay", Steps.Day(-5)); });
            // A last run two days ago adds one run day, not two, so days with a launch are
            // counted, not calendar days.
            Assert.Equal(2, DaysFromInstall.GetRunDayCount());
            Assert.Equal(5, DaysFromInstall.GetDays("InstallDay"));
            // A key never set gives 0 days.
            Assert.Equal(0, DaysFromInstall.GetDays("NeverSet"));
            Steps.Restart();
            Assert.Equal(2, DaysFromInstall.GetRunDayCount());
        }
    }
}
