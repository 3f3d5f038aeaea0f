/*
 * Relays a parental gate's answer to another object. OpenParentalGate shows the gate with this
 * object as its messageReceiver, and the answer sends msgAccept or msgCancel to targetObject with
 * SendMessage. The active flag lets only the first answer after each OpenParentalGate through, and
 * a missing target or empty message name sends nothing.
 */
using System;
using UnityEngine;

public class ParentalGateSendMessage : MonoBehaviour {

    public GameObject parentalGatePrefab;

    public Canvas canvas;
    public GameObject targetObject;
    /// <summary>
    /// Method names looked up on targetObject; SendMessage with default options logs an error when
    /// no component there has the method.
    /// </summary>
    public string msgAccept = "OnParentalGateAccept";    
    public string msgCancel = "OnParentalGateCancel";
    private bool active;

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
        active = true;
        parentalGatePrefab.GetComponent<ParentalGate>().messageReceiver = gameObject;
        OpenPopup(parentalGatePrefab);
    }

    public void OpenPopup(GameObject popupPrefab) {
        GameObject newPopup = Instantiate(popupPrefab);
        newPopup.SetActive(true);
        newPopup.transform.localScale = Vector3.zero;
        newPopup.transform.SetParent(canvas.transform, false);

        MyPopup myPopup = newPopup.GetComponent<MyPopup>();
        myPopup.canvas = canvas;
        myPopup.Open();
    }

    //Parental Gate
    void ParentalGateAccept() {
        if(active) {
            active = false;
            if(targetObject && !String.IsNullOrEmpty(msgAccept)) {
                targetObject.SendMessage(msgAccept);
            }
        }
    }

    void ParentalGateCancel() {
        if(active) {
            active = false;
            if(targetObject && !String.IsNullOrEmpty(msgCancel)) {
                targetObject.SendMessage(msgCancel);
            }
        }
    }
}
