/*
 * Instantiates popupPrefab at zero scale under the canvas from MainCanvas.GetCanvas and opens its
 * MyPopup with an optional message and close callback; the prefab must carry a MyPopup.
 */
using UnityEngine;

public class MyPopupOpener : MonoBehaviour {

    public GameObject popupPrefab;

    /// <summary>
    /// Parameterless form, used by AskForReviewAfterPurchase and DoYouLikeThisApp.
    /// </summary>
    public virtual void OpenPopup() {
        OpenPopup(string.Empty, null);
    }

    public virtual void OpenPopup(string message = "", MyPopup.OnDialogClosed onDialogClosed = null) {
         GameObject newPopup = Instantiate(popupPrefab);
         newPopup.SetActive(true);
         newPopup.transform.localScale = Vector3.zero;
         // worldPositionStays false keeps the zero local scale set above.
         newPopup.transform.SetParent(MainCanvas.GetCanvas().transform, false);
 
         MyPopup myPopup = newPopup.GetComponent<MyPopup>();
         myPopup.canvas = MainCanvas.GetCanvas();
         myPopup.Open(message, onDialogClosed);
    }
}
