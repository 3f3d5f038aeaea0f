/*
 * Opens a review popup after a successful purchase. It does so through a MyPopupOpener on the same
 * object, only when MyRS.UpdateValue turns AskForReviewAfterPurchase true and
 * IsAskedForReviewAfterPurchase is still false. That flag is set first, so repeated purchases open
 * the popup once.
 */
using UnityEngine;

public class AskForReviewAfterPurchase : MonoBehaviour {

    static bool? isAskedForReviewAfterPurchase;

    public static bool IsAskedForReviewAfterPurchase {
        get { return MyPP.GetBoolValue("IsAskedForReviewAfterPurchase", ref isAskedForReviewAfterPurchase, false); }
        set { MyPP.SetBoolValue("IsAskedForReviewAfterPurchase", ref isAskedForReviewAfterPurchase, value); }
    }

    void Start () {
	
	}
	
    public void OnPurchaseSuccesful() {
        // Starts false, so the popup stays closed unless the call changes it to true.
        bool askForReview = false;
        MyRS.UpdateValue("AskForReviewAfterPurchase", ref askForReview);
        if(!IsAskedForReviewAfterPurchase && askForReview) {
            IsAskedForReviewAfterPurchase = true;
            RateNowSign.IsSignOnStatus = "After Purchase";
            MyPopupOpener popupOpener = GetComponent<MyPopupOpener>();
            if(popupOpener) {
                popupOpener.OpenPopup();
            }
        }
    }
}
