/*
 * Invokes backKeyEvent on Escape, but only for the most recently started instance unless
 * ignoreKeyLevel is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackKeyEvent : MonoBehaviour {

    public UnityEvent backKeyEvent;
    public bool ignoreKeyLevel;
    static public int backKeyLevel = 0;
    private int myKeyLevel;

    void Start () {
        // With two instances started they hold 1 and 2, and while backKeyLevel is 2 only the
        // second passes the check.
        myKeyLevel = ++backKeyLevel;
	}

    void LateUpdate() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(myKeyLevel >= backKeyLevel || ignoreKeyLevel) {
                backKeyEvent.Invoke();
            }
        }
    }

    void OnDestroy() {
        // Lowering the shared counter lets the previous instance reach the top again.
        --backKeyLevel;
    }
}
