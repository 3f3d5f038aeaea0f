/*
 * Counts clicks on this element within a time window. Reaching requiredClickCount turns debug mode
 * on, flips AppInfo.IsProfilerOn, sets the listed objects to match and asks StartProfiler to
 * create or remove its canvas. Start syncs the objects with the current flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// по 5 кликам включаем/выключаем профайлер и связанные с ним объекты
public class ProfilerOnOffClick5Times : MonoBehaviour, IPointerClickHandler {
    int clickCount;
    float startTime;
    public int requiredClickCount = 5;
    public float clickTimeout = 5;
    public GameObject[] GameObjectsToOnOff;

    void Start() {
        OnOffObjects();
    }

    public void OnPointerClick(PointerEventData eventData) {
        Debug.Log("ProfilerOnOffClick5Times.OnPointerClick()");
        // The window starts at the first click of a series.
        if (clickCount == 0) {
            startTime = Time.realtimeSinceStartup;
        }
        // Once the timeout is reached the count restarts at zero, and that click is not counted.
        if (MyUtils.IsTimeoutReached(ref startTime, clickTimeout)) {
            clickCount = 0;
        }
        else {
            clickCount++;
        }

        if (clickCount >= requiredClickCount) {
            clickCount = 0;
            On5TimesClicked();
        }
    }

    private void On5TimesClicked() {
        // Debug mode is switched on here, not toggled, while the profiler flag flips.
        AppInfo.IsDebugMode = true;
        AppInfo.IsProfilerOn = !AppInfo.IsProfilerOn;
        Debug.Log("On5TimesClicked: " + AppInfo.IsProfilerOn);

        OnOffObjects();
        StartProfiler.ProfilerOnOff();
    }

    void OnOffObjects() {
        foreach (var go in GameObjectsToOnOff) {
            if (go) {
                go.SetActive(AppInfo.IsProfilerOn);
            }
        }
    }

}
