/*
 * Sets a group of objects active or inactive together, starting from showObjects. The overload
 * without a parameter flips the current state.
 */
using UnityEngine;

public class ShowHideObjects : MonoBehaviour {
    public KeyCode hotKey;
    public bool showObjects;
    public GameObject[] GameObjectsToOnOff;

    void Start() {
        OnOffObjects(showObjects);
    }

    public void OnOffObjects() {
        OnOffObjects(!showObjects);
    }

    public void OnOffObjects(bool mShowObjects) {
        // The state is stored first so that the next toggle inverts the state just applied.
        showObjects = mShowObjects;
        Debug.Log("OnOffObjects: " + mShowObjects);
        foreach (var go in GameObjectsToOnOff) {
            if (go) {
                go.SetActive(mShowObjects);
            }
        }
    }
}
