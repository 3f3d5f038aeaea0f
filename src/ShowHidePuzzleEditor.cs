/*
 * After requiredClickCount clicks within clickTimeout, toggles the listed objects, which start
 * hidden. A series begins at its first click, and a reached timeout resets the count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 7 кликов - показать/скрыть некоторые скрытые панели (для отладки)
public class ShowHidePuzzleEditor : MonoBehaviour, IPointerClickHandler {
    int clickCount;
    float startTime;
    bool isActive;
    public int requiredClickCount = 7;
    public float clickTimeout = 5;
    public GameObject[] GameObjectsToOnOff;

    void Start() {
        OnOffObjects(false);
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (clickCount == 0) {
            startTime = Time.realtimeSinceStartup;
        }
        if (MyUtils.IsTimeoutReached(ref startTime, clickTimeout)) {
            clickCount = 0;
        }
        else {
            clickCount++;
        }

        // isActive holds the last applied state, so each completed series flips it regardless of
        // what else changed the objects.
        if (clickCount >= requiredClickCount) {
            OnOffObjects(!isActive);
            clickCount = 0;
        }
    }

    public void OnOffObjects(bool isActive) {
        this.isActive = isActive;
        Debug.Log("OnOffObjects: " + isActive);
        foreach (var go in GameObjectsToOnOff) {
            if (go) {
                go.SetActive(isActive);
            }
        }
    }
}
