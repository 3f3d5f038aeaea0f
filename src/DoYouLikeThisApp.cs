using UnityEngine;

public class DoYouLikeThisApp : MonoBehaviour {
    public static int DoYouLikeThisGameRundays = 3;
    public float openDialogDelay = 1;

    /// <summary>
    /// Static, so the prompt is considered only once per app run, even if the scene loads again.
    /// </summary>
    static bool isFirstStart = true;

    public static bool IsUserAskedForRating {
        get { return PlayerPrefs.GetInt("IsAskedForRating", default(int)) != 0; }
        set { PlayerPrefs.SetInt("IsAskedForRating", (value ? 1 : 0)); }
    }

    public static bool UserDislikeTheApp {
        get { return PlayerPrefs.GetInt("UserDislikeTheApp", default(int)) != 0; }
        set { PlayerPrefs.SetInt("UserDislikeTheApp", (value ? 1 : 0)); }
    }

    void Start () {
        if(!isFirstStart) {
            return;
        }
        isFirstStart = false;
        // Read before the check so a remote day count replaces the default of 3.
        RemoteSettingsUpdated();
        // A value of 0 or less disables the prompt. With 3, it opens from the third run day on,
        // and never again once the dialog has been shown.
        if(DoYouLikeThisGameRundays > 0
            && !IsUserAskedForRating
            && DaysFromInstall.GetRunDayCount() >= DoYouLikeThisGameRundays) {
            Invoke("OpenDialog", openDialogDelay);
        }
    }

    void OnDestroy() {
    }

    private void RemoteSettingsUpdated() {
        DoYouLikeThisGameRundays = MyRS.GetInt("DoYouLikeThisGameRundays", DoYouLikeThisGameRundays);
    }

    void OpenDialog() {
        GetComponent<MyPopupOpener>().OpenPopup();
    }
}
