/*
 * Holds a fixed registry of per-app settings for a set of apps and exposes the settings of one
 * selected app through static properties. The static constructor builds one AppInfo for every enum
 * value except NOT_DEFINED. It stores each in an array indexed by the enum's integer value, links
 * several free entries to their full-version entries, and then picks the current app. Static
 * getters such as IsFullVersion, BundleId and AppPurchaseURL read from that current entry, while
 * instance members derive short names, URL schemes and store links from the bundle id. On Android,
 * installation checks and app launches go through the activity's package manager via Unity's JNI
 * wrappers, and each entry caches its installed flag.
 */
using System;
using System.IO;
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Each instance is one registry entry held by reference in appInfoArray, so changing a field on an
/// object returned by Get changes it for every caller.
/// </summary>
public class AppInfo
{
    /// <summary>
    /// Also the entry's slot index: the static constructor stores each entry at (int)id, and Get
    /// reads it back the same way.
    /// </summary>
    public ID id;
    public string appName;
    /// <summary>
    /// Feeds appNameExt, every store link and the package lookups in the install and launch checks;
    /// the segment after the last dot becomes the entry's short name.
    /// </summary>
    public string bundleId;
    public string appleId;
    public string wp8AppId;
    public string wp10AppId;
	/// <summary>
	/// Every instance starts from this default, and each registry block appends its own query with
	/// +=, so the stored link is the default followed by that app's suffix.
	/// </summary>
	public string websiteLink = "http://torvotor.example";

    public SocialNetworkInfo vkInfo;
     public SocialNetworkInfo facebookInfo;
     public AppodealInfo appodealInfo;
     /// <summary>
     /// A struct field: an entry whose block never assigns it keeps the default value, whose AppId
     /// and AdUnitId are null. Only the SafariPuzzles and PuzzlesForKids blocks assign it.
     /// </summary>
     public AdmobInfo admobInfo;

    public string googleLVL;

    /// <summary>
    /// Set on free entries to the registry object of their paid counterpart and left null
    /// otherwise; purchase links, install checks and app launching fall back to or prefer this
    /// entry.
    /// </summary>
    public AppInfo fullVersionAppInfo;

    public string googleAnalyticsTrackingCode;
    public string appMetricaApiKey;

    public enum ID
    {
        LearnAnimalsFree,
        LearnAnimalsEx,
        Nature,
        VegeFruits,
        HumanWorld,
        Transport,
        LearnAnimalsExBetaTest,
        SaveAnimalsFree,
        SaveAnimalsFull,
        LearnToRead,
        PuzzlesForKids,
        PuzzlesForKidsFull,
        SafariPuzzles,
        SafariPuzzlesFull,
		Microcosm,
        DinoPuzzles,
        DinoPuzzlesFull,
        AnimalJigsaw,
        NOT_DEFINED
    }

    /// <summary>
    /// One slot per enum name, 19 in all. NOT_DEFINED never gets an entry, so its slot stays null
    /// and Get(ID.NOT_DEFINED) returns null.
    /// </summary>
    static AppInfo [] appInfoArray = new AppInfo[Enum.GetNames(typeof(ID)).Length];

    /// <summary>
    /// Assigned once, at the end of the static constructor; every static getter that goes through
    /// CurrentAppInfo reads this entry.
    /// </summary>
    static AppInfo currentAppInfo;

    static bool _isDebugMode = false;

    static bool isProfilerOn = false;

    /// <summary>
    /// Last result of the package-manager check in isAppInstalled, true if this bundle or its full
    /// version's bundle was found.
    /// </summary>
    bool appInstalled = false;

    /// <summary>
    /// Time stamp of the last check, passed by reference to MyUtils.IsTimeoutReached, which decides
    /// whether isAppInstalled queries again.
    /// </summary>
    float lastAppCheckTime = -9999;

    /// <summary>
    /// Runs once, before first use of AppInfo. Static field initializers, including appInfoArray,
    /// have already run, so all slots exist and start null. Full-version entries are registered
    /// before their free counterparts because each free block reads its link with Get, which
    /// returns whatever the slot holds at that moment.
    /// </summary>
    static AppInfo()
    {
        if (currentAppInfo == null)
        {
            {
                AppInfo ai = new AppInfo(ID.DinoPuzzlesFull, "net.torvotor.DinoPuzzlesFull");
                ai.appName = "Dino Puzzles (FULL)";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "???";
                ai.wp10AppId = "???"; 

                ai.fullVersionAppInfo = null;
                // Appends to this instance's default link rather than to a shared value, so each
                // entry gets its own suffix exactly once.
                ai.websiteLink += "/?app=dino";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "???";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                // Stores the entry at its enum index; a second block with the same id would
                // overwrite this one.
                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.DinoPuzzles, "net.torvotor.DinoPuzzles");
                ai.appName = "Dino Puzzles";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "???";
                ai.wp10AppId = "???"; 

                // Reads the DinoPuzzlesFull slot filled by the block above. If that block moved
                // below this one, Get would return null and DinoPuzzles would lose its
                // purchase-link target and its full-version install check.
                ai.fullVersionAppInfo = Get(ID.DinoPuzzlesFull);
                ai.websiteLink += "/?app=dino";

                ai.appodealInfo = new AppodealInfo(
                    "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                    "YOUR_APPODEAL_AMAZON_KEY",
                    "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "???";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.SafariPuzzlesFull, "net.torvotor.SafariPuzzlesFull");
                ai.appName = "Kids Puzzles (FULL)";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";

                ai.fullVersionAppInfo = null;
                ai.websiteLink += "/?app=safari";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "???";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.SafariPuzzles, "net.torvotor.SafariPuzzles");
                ai.appName = "Kids Puzzles";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID"; 

                ai.fullVersionAppInfo = Get(ID.SafariPuzzlesFull);
                ai.websiteLink += "/?app=safari";

                ai.appodealInfo = new AppodealInfo(
                    "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                    "YOUR_APPODEAL_AMAZON_KEY",
                    "YOUR_APPODEAL_IOS_KEY");

                ai.admobInfo = new AdmobInfo(
                    "YOUR_ADMOB_APP_ID",
                    "YOUR_ADMOB_AD_UNIT_ID");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "???";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.PuzzlesForKidsFull, "net.torvotor.PuzzlesForKidsFull");
                ai.appName = "Puzzles for Kids (FULL)";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";

                ai.fullVersionAppInfo = null;
                ai.websiteLink += "/?app=puzzles";

                ai.appodealInfo = new AppodealInfo("Android", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "???";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.PuzzlesForKids, "net.torvotor.PuzzlesForKids");
                ai.appName = "Puzzles for Kids";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID"; 

                ai.fullVersionAppInfo = Get(ID.PuzzlesForKidsFull);
                ai.websiteLink += "/?app=puzzles";

                ai.appodealInfo = new AppodealInfo(
                    "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                    "YOUR_APPODEAL_AMAZON_KEY",
                    "YOUR_APPODEAL_IOS_KEY");

                ai.admobInfo = new AdmobInfo(
                    "YOUR_ADMOB_APP_ID",
                    "YOUR_ADMOB_AD_UNIT_ID"); 

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "???";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.SaveAnimalsFull, "net.torvotor.SaveAnimalsFull");
                ai.appName = "Учись читать (полная)";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";

                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=sa";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");

                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.SaveAnimalsFree, "net.torvotor.SaveAnimalsFree");
                ai.appName = "Учись читать, спасай зверей";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                ai.fullVersionAppInfo = Get(ID.SaveAnimalsFull);
                ai.websiteLink += "/?app=sa";

                ai.appodealInfo = new AppodealInfo("YOUR_APPODEAL_GOOGLEPLAY_KEY", "Amazon", "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.LearnToRead, "net.torvotor.LearnToRead");
                ai.appName = "Learn to Read & Save the Animals";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=lr";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = string.Empty;
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
                ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.LearnAnimalsEx, "net.torvotor.LearnAnimalsEx");
                ai.appName = "Animals";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=a";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.LearnAnimalsExBetaTest, "net.torvotor.LearnAnimalsExBetaTest");
                ai.appName = "Animals Test";
                ai.appleId = "?????";
                ai.wp8AppId = "?????";
                ai.wp10AppId = "???"; 
                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=a";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "???";
				ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.LearnAnimalsFree, "net.torvotor.LearnAnimals");
                ai.appName = "Animals";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                // LearnAnimalsEx is registered above, so this Get returns that entry and not null.
                ai.fullVersionAppInfo = Get(ID.LearnAnimalsEx);
				ai.websiteLink += "/?app=a";

                ai.appodealInfo = new AppodealInfo(
                    "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                    "YOUR_APPODEAL_AMAZON_KEY",
                    "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.Nature, "net.torvotor.Nature");
                ai.appName = "Nature";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=nature";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "YOUR_APPMETRICA_API_KEY";

                appInfoArray[(int)ai.id] = ai;
            }

            {
                AppInfo ai = new AppInfo(ID.VegeFruits, "net.torvotor.VegeFruits");
                ai.appName = "VegeFruits";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                // Nature, registered just above, serves as VegeFruits' full version, so
                // VegeFruits' purchase link and launch preference point at Nature's bundle.
                ai.fullVersionAppInfo = Get(ID.Nature);
				ai.websiteLink += "/?app=vf";

                ai.appodealInfo = new AppodealInfo(
                "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                "YOUR_APPODEAL_AMAZON_KEY",
                "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.HumanWorld, "net.torvotor.HumanWorld");
                ai.appName = "Human World";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=hw";

                ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }
            {
                AppInfo ai = new AppInfo(ID.Transport, "net.torvotor.Transport");
                ai.appName = "Cars";
                ai.appleId = "YOUR_APPLE_ID";
                ai.wp8AppId = "YOUR_WP8_APP_ID";
                ai.wp10AppId = "YOUR_WP10_APP_ID";
                // HumanWorld, registered just above, serves as the full version for Transport.
                ai.fullVersionAppInfo = Get(ID.HumanWorld);
				ai.websiteLink += "/?app=cars";

                ai.appodealInfo = new AppodealInfo(
                "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                "YOUR_APPODEAL_AMAZON_KEY",
                "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("YOUR_VK_APP_ID");
                ai.facebookInfo = new SocialNetworkInfo("YOUR_FACEBOOK_APP_ID");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "?????";

                appInfoArray[(int)ai.id] = ai;
            }

			{
				AppInfo ai = new AppInfo(ID.Microcosm, "net.torvotor.Microcosm");
				ai.appName = "Microcosm Secrets";
                ai.appleId = "???";
                ai.wp8AppId = "YOUR_WP8_APP_ID"; 
                ai.wp10AppId = "YOUR_WP10_APP_ID";
				ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=mc";

				ai.appodealInfo = new AppodealInfo("GooglePlay", "Amazon", "IOS");

				ai.vkInfo = new SocialNetworkInfo("???");
				ai.facebookInfo = new SocialNetworkInfo("???");
				ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "YOUR_GA_TRACKING_ID";
				ai.appMetricaApiKey = "?????";

				appInfoArray[(int)ai.id] = ai;
			}

            {
                AppInfo ai = new AppInfo(ID.AnimalJigsaw, "net.torvotor.AnimalJigsaw");
                ai.appName = "Animal Puzzles";
                ai.appleId = "???";
                ai.wp8AppId = "???";
                ai.wp10AppId = "???"; 
                ai.fullVersionAppInfo = null;
				ai.websiteLink += "/?app=aj";

				ai.appodealInfo = new AppodealInfo(
                    "YOUR_APPODEAL_GOOGLEPLAY_KEY",
                    "YOUR_APPODEAL_AMAZON_KEY",
                    "YOUR_APPODEAL_IOS_KEY");

                ai.vkInfo = new SocialNetworkInfo("???");
                ai.facebookInfo = new SocialNetworkInfo("???");
                ai.googleLVL = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
                ai.googleAnalyticsTrackingCode = "???";
				ai.appMetricaApiKey = "YOUR_APPMETRICA_API_KEY";

                appInfoArray[(int)ai.id] = ai;
            }

            // The one entry that every static property reads; changing this ID switches the bundle
            // id, purchase logic, store links and tracking medium for the whole build.
            currentAppInfo = Get(ID.AnimalJigsaw);
        }
    }

    /// <summary>
    /// Sets only id and bundleId; every other field keeps its default, and websiteLink keeps its
    /// initializer value, until the registry block assigns it.
    /// </summary>
    public AppInfo(ID id, string bundleId)
    {
        this.id = id;
        this.bundleId = bundleId;
    }

    public static AppInfo CurrentAppInfo {
        get {	return currentAppInfo;}
    }

    /// <summary>
    /// A plain array lookup by (int)id with no check: NOT_DEFINED yields null, and an ID cast from
    /// an integer outside 0 to 18 throws IndexOutOfRangeException.
    /// </summary>
    public static AppInfo Get(ID id)
    {
        return _get (id);
    }    

    static AppInfo _get(ID id)
    {
        return appInfoArray[(int)id];
    }

    /// <summary>
    /// Fixed to false, so Platform, AllAppsUrl, GetAndroidMarketLink and AppodealInfo.AppKey all
    /// take their non-Amazon branch.
    /// </summary>
    public static bool IsAmazonBuild
    {
        get
        {return false;
        }
    }

    /// <summary>
    /// Fixed to false, so the alternate branch in appNameExt does not run.
    /// </summary>
    public static bool IsAmazonUndergroundBuild
    {
        get
        {return false;
        }
    }

    public static string Platform
    {
        get { return IsAmazonBuild ? "Amazon" : "Android"; }
    }

    /// <summary>
    /// Reads true when either flag is set. The setter changes only _isDebugMode, so setting this to
    /// false while IsProfilerOn is true still reads true.
    /// </summary>
    public static bool IsDebugMode
    {
        get { return _isDebugMode || IsProfilerOn; }
        set { _isDebugMode = value; }
    }

    public static bool IsProfilerOn
    {
        get { return isProfilerOn; }
        set { isProfilerOn = value; }
    }

    public static bool IsFullVersion
    {
        get { return CurrentAppInfo.isFullVersion; }
    }

    public static bool IsInAppPurchaseSupported
    {
        get { return CurrentAppInfo.isInAppPurchaseSupported; }
    }

    /// <summary>
    /// Entries with in-app purchase take their answer from AppSettings.IsPurchased; for the rest
    /// the answer is fixed by id. For example, AnimalJigsaw, the current app, follows the purchase
    /// flag, DinoPuzzlesFull returns true and DinoPuzzles returns false.
    /// </summary>
    public bool isFullVersion
    {
        get {
            
            if (isInAppPurchaseSupported)
            {
                return AppSettings.IsPurchased;
            }
            // The ids listed here count as full without any purchase; every other id without
            // in-app purchase is treated as a free edition.
            switch(id)
            {
            case ID.LearnAnimalsEx:
            case ID.Nature:
            case ID.HumanWorld:
            case ID.LearnAnimalsExBetaTest:
            case ID.SaveAnimalsFull:
            case ID.PuzzlesForKidsFull:
            case ID.SafariPuzzlesFull:
            case ID.DinoPuzzlesFull:
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Exactly three ids report in-app purchase support: Microcosm, AnimalJigsaw and LearnToRead.
    /// isFullVersion checks this first.
    /// </summary>
    public bool isInAppPurchaseSupported
    {
        get {
            switch(id)
            {
            case ID.Microcosm:
            case ID.AnimalJigsaw:
            case ID.LearnToRead:
                return true;
            }
            return false;
        }
    }

    public static ID Id
    {
        get {return CurrentAppInfo.id;}
    }

    public static string BundleId
    {
        get {return CurrentAppInfo.bundleId;}
    }

    public static string AppNameExt {
        get { return CurrentAppInfo.appNameExt; }
    }

    /// <summary>
    /// The bundle id's last dot-separated segment, trimmed of spaces and dots. For example,
    /// "net.torvotor.DinoPuzzles" gives ".DinoPuzzles", which becomes "DinoPuzzles". The URL
    /// scheme, the localization key and utm_medium are all built from this value.
    /// </summary>
    public string appNameExt
    {
        get
        {
            char[] charsToTrim = { ' ', '.' };

            // GetExtension returns the last dot-separated segment with its leading dot, or an
            // empty string when the bundle id has no dot.
            string s = System.IO.Path.GetExtension(bundleId);
            if (IsAmazonUndergroundBuild)
            {
                // Alternate path: ChangeExtension with an empty extension drops the last segment
                // but keeps its dot, Trim removes that dot, and GetExtension then takes the
                // segment before the app's own name.
                s = System.IO.Path.GetExtension(System.IO.Path.ChangeExtension(bundleId, string.Empty).Trim(charsToTrim));
            }
            // This fixed value replaces "LearnAnimalsEx" in this entry's URL scheme, localization
            // key and utm_medium.
            if (id == ID.LearnAnimalsEx)
            {
                s = "LearnAnimals-Full";
            }
            return s.Trim(charsToTrim);
        }
    }

    /// <summary>
    /// Joins the platform, the short name and the language with hyphens. With IsAmazonBuild false
    /// and AnimalJigsaw current, the result begins "Android-AnimalJigsaw-" followed by
    /// MyLang.CurrentLanguageStr.
    /// </summary>
    public static string LongAppNameStr {
        get { return Platform + "-" + AppNameExt +"-" + MyLang.CurrentLanguageStr;}
    }

    public string appUrlScheme
    {
        get { 
            char[] charsToTrim = { ' ', '.' };
            // For example, "torvotor-AnimalJigsaw".
            return "torvotor-" + appNameExt.Trim(charsToTrim);
        }
    }

    /// <summary>
    /// Looks up a key built from the short name, for example "APPNAME:AnimalJigsaw", so each
    /// entry's localized name comes from its own key in MyLang.
    /// </summary>
    public string getLocalizedAppName {
        get {return MyLang.Get("APPNAME:" + appNameExt);}
    }

    /// <summary>
    /// Chooses the developer page in the Amazon or Google Play store by IsAmazonBuild; with that
    /// flag false, it returns the Google Play page.
    /// </summary>
    public static string AllAppsUrl
    {
        get { return IsAmazonBuild ? "amzn://apps/android?s=TORVOTOR" : "https://play.google.com/store/apps/developer?id=TORVOTOR"; }
    }

    public static string AppPurchaseURL
    {
        get { return CurrentAppInfo.appPurchaseURL; }
    }

    public static string GetAndroidMarketLink(string bundleId, bool webLink)
    {
        if (webLink)
        {
            return !IsAmazonBuild ?
                "http://play.google.com/store/apps/details?id=" + bundleId + GetGooglePlayParamString():
                "http://www.amazon.com/gp/mas/dl/android?p="+bundleId;
        }
        return !IsAmazonBuild ?
            "market://details?id=" + bundleId + GetGooglePlayParamString():
            "amzn://apps/android?p="+bundleId;
    }

    /// <summary>
    /// Builds a referrer parameter whose value is itself a query string, percent-encoded so it
    /// stays one parameter: %3D stands for '=' and %26 for '&amp;'. utm_medium is always the
    /// current app's AppNameExt, even when the link targets another bundle. Both arguments are
    /// appended as given. With no arguments and AnimalJigsaw current, the source is followed by
    /// "%26utm_medium%3DAnimalJigsaw%26utm_term%3D" and the days string.
    /// </summary>
    public static string GetGooglePlayParamString(string content_LinkName = "", string keyword = "")
    {
        string paramStr = "&referrer=utm_source%3Dtorvotor-app";
        paramStr += "%26utm_medium%3D" + AppNameExt;
        // utm_content is left out entirely when the link name is null or empty.
        if (!string.IsNullOrEmpty(content_LinkName))
            paramStr += "%26utm_content%3D" + content_LinkName;
        // With no keyword, utm_term falls back to DaysFromInstall.GetDaysStr(), so every link
        // carries some term.
        if (!string.IsNullOrEmpty(keyword))
            paramStr += "%26utm_term%3D" + keyword;
        else
            paramStr += "%26utm_term%3D" + DaysFromInstall.GetDaysStr();
        return paramStr;
    }

    /// <summary>
    /// Deep link, not web link, to this entry's own store page.
    /// </summary>
    public string appDownloadURL
    {
        get
        {
            return GetAndroidMarketLink(bundleId, false);
        }
    }
    
    /// <summary>
    /// Sends free editions to their full version's store page and every other entry to its own. For
    /// example, DinoPuzzles yields the deep link for DinoPuzzlesFull's bundle, while AnimalJigsaw,
    /// which has no full-version entry, yields its own.
    /// </summary>
    public string appPurchaseURL
    {
        get
        {
            return (fullVersionAppInfo != null) ? 
                GetAndroidMarketLink(fullVersionAppInfo.bundleId, false):
                    GetAndroidMarketLink(bundleId, false);
        }
    }

    public static string AppRateURL
    {
        get { return CurrentAppInfo.appRateURL; }
    }

    /// <summary>
    /// Same result as appDownloadURL: the deep link to this entry's own store page.
    /// </summary>
    public string appRateURL
    {
        get
        {
            return GetAndroidMarketLink(bundleId, false);
        }
    }

    /// <summary>
    /// Asks the current Unity activity's package manager for a launch intent for the bundle id; a
    /// null intent means no launchable package has that id. Any exception, including JNI calls
    /// failing off Android, is logged and reported as not installed. This check bypasses the cache
    /// in isAppInstalled, and the using declarations release each Java reference when the method
    /// returns.
    /// </summary>
    protected static bool IsAppInstalledForced(AppInfo app)
    {
        try
        {
            using AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject cur = cls.GetStatic<AndroidJavaObject>("currentActivity");
            using AndroidJavaObject packageManager = cur.Call<AndroidJavaObject>("getPackageManager");
            using AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", app.bundleId);
            if (launchIntent == null)
            {
                UnityEngine.Debug.Log("App NOT Installed ->" + app.bundleId + "  launchIntent == null");
                return false;
            }
            else
            {
                UnityEngine.Debug.LogWarning("App Installed! ->" + app.bundleId);
                return true;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogWarning("App NOT Installed ->" + app.bundleId + "  Error: " + e.Message);   
            return false;
        }
    }

    /// <summary>
    /// Scans SystemInfo.operatingSystem for its first digit and returns true only if that digit is
    /// '8'. For example, "Windows 8.1 ..." gives true, "Windows 10 ..." stops at '1' and gives
    /// false, and a string with no digits gives false.
    /// </summary>
    public static bool IsWindows8x()
    {
        if (SystemInfo.operatingSystemFamily != OperatingSystemFamily.Windows) return false;
        string os = SystemInfo.operatingSystem;
        for (int i = 0; i < os.Length; i++)
        {
            if (os[i] == '8') return true;
            // Any other digit ends the scan, so only the first version digit counts.
            if (os[i] >= '0' && os[i] <= '9') break;
        }
        return false;
    }

    /// <summary>
    /// Applies the same first-digit test, but only when the OS string contains "Windows Phone";
    /// otherwise it returns false at once.
    /// </summary>
    public static bool IsWindowsPhone8x()
    {
        if (SystemInfo.operatingSystemFamily != OperatingSystemFamily.Windows) return false;
        string os = SystemInfo.operatingSystem;
        if (os.IndexOf("Windows Phone") < 0) return false;
        for (int i = 0; i < os.Length; i++)
        {
            if (os[i] == '8') return true;
            if (os[i] >= '0' && os[i] <= '9') break;
        }
        return false;
    }

	/// <summary>
	/// Returns true if the entry or its full version is installed, using each entry's cached
	/// isAppInstalled. The id must have a registry entry: Get(ID.NOT_DEFINED) returns null, and the
	/// next line then throws NullReferenceException.
	/// </summary>
	public static bool IsAppInstalled(ID id)
	{
		AppInfo appInfo = Get(id);

		if (appInfo.isAppInstalled) return true;
		if (appInfo.fullVersionAppInfo == null) return false;
		// Get with the full version's id returns the same registry object as fullVersionAppInfo,
		// so this reads that entry's own cache and timer.
		return Get(appInfo.fullVersionAppInfo.id).isAppInstalled;
	}

    /// <summary>
    /// Returns the cached appInstalled unless MyUtils.IsTimeoutReached, given lastAppCheckTime by
    /// reference and 30, returns true; only then does it query the package manager again. The
    /// result combines this bundle and its full version's bundle, so a free entry reads as
    /// installed when only its paid edition is present.
    /// </summary>
    public bool isAppInstalled
    {
        get
        {
            if (MyUtils.IsTimeoutReached(ref lastAppCheckTime, 30))
            {
                try
                {
                    appInstalled = IsAppInstalledForced(this);
                    // The full version is queried only when this bundle is not found, which avoids
                    // a second JNI lookup.
                    if (!appInstalled && fullVersionAppInfo != null)
                    {
                        appInstalled = IsAppInstalledForced(fullVersionAppInfo);
                    }
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("Error: " + e.Message);
                    // A failure during the check resets the cache to false instead of keeping an
                    // earlier true.
                    appInstalled = false;
                }
            }
            return appInstalled;
        }
    }

    /// <summary>
    /// Repeats the launch-intent lookup and, when an intent exists, passes it to the current
    /// activity's startActivity so the other app starts. It returns true once startActivity returns
    /// without throwing; a null intent or any exception returns false.
    /// </summary>
    static bool StartAppIfInstalled(AppInfo app)
    {
        UnityEngine.Debug.Log("StartAppIfInstalled( " + app.bundleId + " )");
        try
        {
            AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject cur = cls.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = cur.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", app.bundleId);
            if (launchIntent == null)
            {
                UnityEngine.Debug.Log("App NOT Installed ->" + app.bundleId + "  launchIntent == null");
                return false;
            }
            else
            {
                UnityEngine.Debug.Log("App Installed, starting!");

                cur.Call("startActivity", launchIntent);

                UnityEngine.Debug.Log("OK!");
                return true;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("App NOT Installed ->" + app.bundleId + "  Error: " + e.Message);
            return false;
        }

    }

    /// <summary>
    /// Prefers the full version: for DinoPuzzles with DinoPuzzlesFull installed, it launches
    /// DinoPuzzlesFull, and otherwise it tries this entry's own bundle. Both checks call the
    /// package manager directly rather than the cached isAppInstalled, so an app installed since
    /// the last check is found.
    /// </summary>
    public bool StartAppIfInstalled()
    {
        if (fullVersionAppInfo != null && IsAppInstalledForced(fullVersionAppInfo))
        {
            return StartAppIfInstalled(fullVersionAppInfo);
        }

        if (IsAppInstalledForced(this))
        {
            return StartAppIfInstalled(this);
        }
        return false;
    }

    /// <summary>
    /// Wraps a single application id string; as a struct, it is copied by value when assigned or
    /// passed.
    /// </summary>
    public struct SocialNetworkInfo
    {
        public string ApplicationId;

        public SocialNetworkInfo(string ApplicationId)
        {
            this.ApplicationId = ApplicationId;
        }
    }

    /// <summary>
    /// Holds three keys, passed in the order Google Play, Amazon, iOS, and settable only through
    /// the constructor.
    /// </summary>
    public struct AppodealInfo
    {
        string AppKeyGooglePlay;
        string AppKeyAmazon;
        string AppKeyIOS;

		/// <summary>
		/// With IsAmazonBuild fixed to false, this returns AppKeyGooglePlay, the first constructor
		/// argument.
		/// </summary>
		public string AppKey
		{
			get { return AppInfo.IsAmazonBuild ? AppKeyAmazon : AppKeyGooglePlay; }
		}

        public AppodealInfo(string AppKeyGooglePlay, string AppKeyAmazon, string AppKeyIOS)
        {
            this.AppKeyGooglePlay = AppKeyGooglePlay;
            this.AppKeyAmazon = AppKeyAmazon;
            this.AppKeyIOS = AppKeyIOS;
        }
    }

    /// <summary>
    /// A read-only pair of app id and ad unit id exposed through AppId and AdUnitId; only the
    /// constructor sets them, so a default instance returns null for both.
    /// </summary>
    public struct AdmobInfo
    {
        string AppIdGooglePlay;
        string adUnitId;

        public string AppId
        {
            get { return AppIdGooglePlay; }
        }

        public string AdUnitId
        {
            get { return adUnitId; }
        }

        public AdmobInfo(string AppIdGooglePlay, string adUnitId)
        {
            this.AppIdGooglePlay = AppIdGooglePlay;
            this.adUnitId = adUnitId;
        }
    }
}
