/*
 * Keeps one static reference to the scene's main Canvas. Awake registers this object's Canvas and
 * throws MainCanvasException when it has none or another MainCanvas already registered. GetCanvas
 * returns the reference, logging an error if it is unset, and OnDestroy clears it only when this
 * object owns it.
 */
using UnityEngine;

public class MainCanvasException : System.Exception
{
    public MainCanvasException(string message) : base(message) { }
}

public class MainCanvas : MonoBehaviour {

    static Canvas instance = null;

    void Awake () {
        if(instance == null) {
            instance = GetComponent<Canvas>();
            if(instance == null) {
                throw new MainCanvasException("MainCanvas: Canvas script not found");
            }
        } else {
            throw new MainCanvasException("MainCanvas: Duplicate");
        }
    }
	
    public static Canvas GetCanvas() {
        if(instance == null) {
            Debug.LogError("MainCanvas.GetCanvas() == null");
        }
        return instance;
    }

    void OnDestroy() {
        if(instance == GetComponent<Canvas>()) {
            instance = null;
        }
    }
}
