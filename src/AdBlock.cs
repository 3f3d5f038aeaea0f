/*
 * Shows a tile promoting another app chosen by appId. In play mode, Awake hides the tile when
 * appId is the running app or when the target's full version is the running app, then localizes
 * the label and subscribes to language changes, which OnDestroy undoes. Localize remembers the
 * language it last applied, so calls from Awake, OnEnable and the change event touch the label
 * only when the language differs. OpenAppUrl starts the app if it is installed, otherwise opens
 * its download URL directly or through the parental gate.
 */
using UnityEngine;
using UnityEngine.UI;
using JALMENIA.GoogleDoc;

/// <summary>
/// Runs in the editor too, so the label localizes outside play mode; Application.isPlaying limits
/// the hiding check to play mode.
/// </summary>
[ExecuteInEditMode]
public class AdBlock : MonoBehaviour {

    public AppInfo.ID appId;

    public Text appLabel;
    public Image appIcon;
    public Image freeImage;

    /// <summary>
    /// Null until the first Localize; afterwards holds the language the label was last set for.
    /// </summary>
    private LangCode? mLanguage = null;
    private static bool isLogged = false;

    public void Awake() {
        if(Application.isPlaying) {
            AppInfo info = AppInfo.Get(appId).fullVersionAppInfo;
            if(appId == AppInfo.CurrentAppInfo.id || (info != null && info.id == AppInfo.CurrentAppInfo.id)) {
                gameObject.SetActive(false);
            }
        }
        Localize();
        Localization.OnLanguageChanged += Localization_OnLanguageChanged;
    }

    public void Start() {
        isLogged = true;
    }

    public void OpenAppUrl() {
        if (AppInfo.Get(appId).isAppInstalled)
            AppInfo.Get(appId).StartAppIfInstalled();
        else {
            if(!AppSettings.UseParentalGate) {
                Application.OpenURL(AppInfo.Get(appId).appDownloadURL);
            } else {
                GetComponent<ParentalGateOpenURL>().OpenParentalGateURL(AppInfo.Get(appId).appDownloadURL);
            }
        }
    }

    public void Localize() {
        // Returns early only when a language was recorded and still equals the current one.
        if (mLanguage == MyLang.CurrentLanguage() && mLanguage != null) {
            return;
        }
        mLanguage = MyLang.CurrentLanguage();
        // The enum name of appId doubles as the localization key for the app's name.
        string appNameKey = appId.ToString();
        string appName = MyLang.Get(appNameKey);
        if (appLabel) {
            appLabel.text = appName;
        } else {
            Debug.LogError("AppLabel == null, appId:" + appId.ToString());
        }
    }

    void Localization_OnLanguageChanged() {
        Debug.Log("Localization Chnaged: " + Localization.CurrentLanguage);
        Localize();
    }

    void OnEnable() {
        Localize();
    }

    /// <summary>
    /// Unsubscribing keeps the static event from calling into a destroyed tile.
    /// </summary>
    void OnDestroy() {
        Localization.OnLanguageChanged -= Localization_OnLanguageChanged;
    }
}
