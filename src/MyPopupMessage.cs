/*
 * Copies the linked MyPopup's message into this object's Text once at Start; later changes are not
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPopupMessage : MonoBehaviour {

    public MyPopup myPopup;

    void Start () {
        UpdateMessage();
	}

    void UpdateMessage() {
        Text text = GetComponent<Text>();
        text.text = myPopup.message;
    }
}
