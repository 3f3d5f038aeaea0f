/*
 * Hides the rate button while the like prompt is enabled and the user has either not been asked
 * yet or said no.
 */
using UnityEngine;

public class HideRateButtonIfDisliked : MonoBehaviour {

	void Start () {
        // Past run day 10 a dislike is dropped, so the check below leaves the button shown for a
        // user who was already asked.
        if(DoYouLikeThisApp.UserDislikeTheApp && DaysFromInstall.GetRunDayCount() > 10) { //reset after 10 days
            DoYouLikeThisApp.UserDislikeTheApp = false;
            RateNowSign.IsReviewLinkVisited = true;
        }
        if(DoYouLikeThisApp.DoYouLikeThisGameRundays > 0) {
            if(!DoYouLikeThisApp.IsUserAskedForRating || DoYouLikeThisApp.UserDislikeTheApp) {
                gameObject.SetActive(false);
            }
        }
    }
}
