/*
 * Opens a URL only after a parental gate. OpenParentalGateURL stores the URL, makes this object
 * the gate prefab's messageReceiver and shows the gate in a MyPopup on the canvas. On accept the
 * stored URL opens after openUrlDelay seconds and is passed to AM.LogEvent. Cancel clears it, so a
 * later accept without a new request opens nothing.
 */
using System;
using UnityEngine;

public class ParentalGateOpenURL : MonoBehaviour {

    public GameObject parentalGatePrefab;

    public Canvas canvas;
    public float openUrlDelay = 0.5f;
    /// <summary>
    /// Empty means no pending request, and accept checks for it.
    /// </summary>
    private string _url = String.Empty;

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

    public void OpenParentalGateURL(string url) {
        _url = url;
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
        if(!String.IsNullOrEmpty(_url)) {
            Invoke("OpenUrlDelayed", openUrlDelay);
        }
    }

    void ParentalGateCancel() {
        _url = String.Empty;
    }

    void OpenUrlDelayed() {
        // Reads _url when the timer fires, so a new request made before then replaces the URL that
        // opens.
        Application.OpenURL(_url);
        AM.LogEvent("ParentalGate", "OpenUrl", _url);
    }
}
