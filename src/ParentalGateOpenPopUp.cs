/*
 * Puts a parental gate in front of opening a popup. OpenParentalGate makes this object the gate
 * prefab's messageReceiver and shows the gate. On accept it waits openPopupDelay seconds, opens
 * popupPrefab and closes popupToClose if set; on cancel nothing opens. isActive allows one
 * accepted popup per OpenParentalGate.
 */
using UnityEngine;

public class ParentalGateOpenPopUp : MonoBehaviour {
    public GameObject popupParentalGate;

    [Tooltip("This popup opens on ParentalGate Accept")]
    public GameObject popupPrefab;
    [Tooltip("This popup will be closed on ParentalGate Accept")]
    public MyPopup popupToClose;
    public Canvas canvas;
    public float openPopupDelay = 0.5f;
    private bool isActive;

    /// <summary>
    /// Without an assigned canvas, takes the first object tagged Main Canvas; if there is none,
    /// canvas stays unset while OpenPopup needs it.
    /// </summary>
    protected void Start() {
        if(!canvas) {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Main Canvas");
            if(gos.Length > 0) {
                canvas = gos[0].GetComponent<Canvas>();
            } else {
                Debug.LogError("Main Canvas tag not found!");
            }
        }
    }

    public void OpenParentalGate() {
        isActive = true;
        // Set on the prefab before instantiating, so the new copy carries the receiver.
        popupParentalGate.GetComponent<ParentalGate>().messageReceiver = gameObject;
        OpenPopup(popupParentalGate);
    }

    /// <summary>
    /// The parameter hides the field. Here it is the prefab; newPopup is its new instance.
    /// </summary>
    public void OpenPopup(GameObject popupPrefab) {
        GameObject newPopup = Instantiate(popupPrefab);
        newPopup.SetActive(true);
        newPopup.transform.localScale = Vector3.zero;
        newPopup.transform.SetParent(canvas.transform, false);

        MyPopup myPopup = newPopup.GetComponent<MyPopup>();
        myPopup.canvas = canvas;
        myPopup.Open();
    }

    void ParentalGateAccept() {
        if(isActive) {
            isActive = false;
            Invoke("OpenPopupDelayed", openPopupDelay);
        }
    }

    void ParentalGateCancel() {
        isActive = false;
    }

    void OpenPopupDelayed() {
        // The new popup opens before popupToClose starts closing.
        OpenPopup(popupPrefab);
        if(popupToClose) {
            popupToClose.Close();
        }
    }
}
