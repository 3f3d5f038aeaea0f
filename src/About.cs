/*
 * Drives an About dialog: Start fills the version label, and each click handler passes an event to
 * AM.LogEvent and then sends its link through OpenURL. OpenURL either opens the link at once and
 * closes the dialog, or hands it to the ParentalGateOpenURL on the same object when the parental
 * gate setting is on. That component registers this game object as the gate's messageReceiver, and
 * the ParentalGateAccept and ParentalGateCancel handlers here share its method names. The
 * openRateUrl flag carries the choice of the rate link across that round trip, so
 * RateNowSign.OnReviewLinkVisited runs only once the link is opened or accepted.
 */
using UnityEngine;
using UnityEngine.UI;
using JALMENIA.GoogleDoc;
using System;

public class About : MonoBehaviour {

    public Text labelVersion;
    public bool useParentalGate;
    private bool openRateUrl;
    public float closeDialogDelay = 0.4f;

    void Start () {
        // Start overwrites any Inspector value with the app-wide setting, so the serialized field
        // has no effect at runtime.
        useParentalGate = AppSettings.UseParentalGate;
        if(labelVersion) {
            // The status word is the localized FULL text once every category is purchased,
            // otherwise FREE. A store-specific suffix may be appended, and the version and the
            // status fill the two placeholders of the VERSION_NO format.
            string versionStatus = PuzzleLevels.IsAllCategoriesPurchased() ? MyLang.Get("FULL") : MyLang.Get("FREE");
            if(AppInfo.IsAmazonBuild) {
                versionStatus += " (Amazon)";
            }
            labelVersion.text = String.Format(MyLang.Get("VERSION_NO"), AppVersion.Version, versionStatus);
        }
    }

    public void OnWebsiteClick() {
        AM.LogEvent("About", "OnWebsiteClick", AppInfo.CurrentAppInfo.websiteLink);
        OpenURL(AppInfo.CurrentAppInfo.websiteLink);
    }
    public void OnAllApplicationsClick() {
        AM.LogEvent("About", "OnAllApplicationsClick", AppInfo.AllAppsUrl);
        OpenURL(AppInfo.AllAppsUrl);
    }
    public void OnVKontakteClick() {
        AM.LogEvent("About", "OnVKontakteClick", "https://vk.com/torvotor");
        OpenURL("https://vk.com/torvotor");
    }
    public void OnEmailClick() {
        AM.LogEvent("About", "OnEmailClick", String.Empty);
        OpenURL("mailto:support@torvotor.example?subject=[" + AppInfo.LongAppNameStr + "]");
    }
    public void OnRateClick() {
        // Set before OpenURL so the review callback can fire either at once or after the gate
        // accepts.
        openRateUrl = true;
        AM.LogEvent("About", "OnRateClick", AppInfo.AppRateURL);
        OpenURL(AppInfo.AppRateURL);
    }
    public void OnPurchaseClick() {
        AM.LogEvent("About", "OnPurchaseClick", String.Empty);
        // Without in-app purchase support, the full version is a separate app: it is started if
        // installed, otherwise its purchase page opens. With support, buying goes through
        // Purchaser only when Purchaser.purchaser is set; otherwise the click only logs.
        if(!AppInfo.IsInAppPurchaseSupported) {
            AppInfo fullVersionAppInfo = AppInfo.CurrentAppInfo.fullVersionAppInfo;
            if(fullVersionAppInfo != null && fullVersionAppInfo.isAppInstalled) {
                fullVersionAppInfo.StartAppIfInstalled();
            } else {
                OpenURL(AppInfo.AppPurchaseURL);
            }
        } else {
            if (Purchaser.purchaser) {
                Purchaser.BuyFullVersion();
            }
        }
    }

    //open url
    public void OpenURL(string url) {
        // Direct path: open the link, report a pending rate visit, then close. Gate path: the
        // dialog stays open and openRateUrl stays set until the gate answers.
        if(!useParentalGate) {
            Application.OpenURL(url);
            if(openRateUrl) {
                openRateUrl = false;
                RateNowSign.OnReviewLinkVisited();
            }
            CloseDialog();
        } else {
            GetComponent<ParentalGateOpenURL>().OpenParentalGateURL(url);
        }
    }

    //Parental Gate
    void ParentalGateAccept() {
        // Closing waits closeDialogDelay (0.4 s by default), but the pending review visit is
        // reported at once.
        Invoke("CloseDialog", closeDialogDelay); //Delay close dialog if ads are showing to be easer for parent to close ads
        if(openRateUrl) {
            openRateUrl = false;
            RateNowSign.OnReviewLinkVisited();
        }
    }
    void ParentalGateCancel() {
        // Clearing the pending flag keeps a later non-rate link from counting as a review visit.
        openRateUrl = false;
        AM.LogEvent("ParentalGate", "CANCEL", "About");
    }

    void CloseDialog() {
        // Does nothing when this object has no MyPopup.
        MyPopup myPopup = GetComponent<MyPopup>();
        if(myPopup) {
            myPopup.Close();
        }
    }
}
