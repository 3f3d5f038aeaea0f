/*
 * Records the answer to the like-this-app dialog in DoYouLikeThisApp's flags: showing it marks the
 * user as asked, No sets UserDislikeTheApp, and Yes or Close clear it.
 */
using UnityEngine;
using System;

public class DoYouLikeThisAppDialog : MonoBehaviour {

	void Start () {
        // Marking the user as asked when the dialog shows, not when it is answered, stops
        // DoYouLikeThisApp from opening it again even if no button is pressed.
        DoYouLikeThisApp.IsUserAskedForRating = true;
        AM.LogEvent("DoYouLikeDialog", "Show", String.Empty);
    }

    public void YesPressed() {
        DoYouLikeThisApp.UserDislikeTheApp = false;
        AM.LogEvent("DoYouLikeDialog", "Button", "Yes");
    }

    public void NoPressed() {
        DoYouLikeThisApp.UserDislikeTheApp = true;
        AM.LogEvent("DoYouLikeDialog", "Button", "No");
    }

    public void ClosePressed() {
        DoYouLikeThisApp.UserDislikeTheApp = false;
        AM.LogEvent("DoYouLikeDialog", "Button", "Close");
    }
}
