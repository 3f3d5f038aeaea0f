/*
 * Shows one of two objects and hides the other, depending on the Toggle's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyToggle : MonoBehaviour {
    public GameObject isOnGameObject;
    public GameObject isOffGameObject;
    private Toggle toggle;

    void Start () {
        toggle = GetComponent<Toggle> ();    
        // Applies the starting state first, because the listener fires only on later changes.
        OnValueChanged (toggle.isOn);
        toggle.onValueChanged.AddListener (OnValueChanged);
    }

    public void OnValueChanged(bool isOn) {
        isOnGameObject.SetActive (isOn);
        isOffGameObject.SetActive (!isOn);
    }
}
