/*
 * Keeps a static reference to the first StartProfiler that starts. It uses that instance's
 * profilerCanvas prefab to create one canvas that persists across scenes while
 * AppInfo.IsProfilerOn is set, and destroys the canvas when the flag is off.
 */
using UnityEngine;

public class StartProfiler : MonoBehaviour {
    public Canvas profilerCanvas;
    static Canvas currentProfilerCanvas;
    static StartProfiler startProfiler;

    void Start() {
        // Later instances do not replace the first. Once the first is destroyed, Unity's null
        // comparison lets the next instance that starts take over.
        if (startProfiler == null) {
            startProfiler = this;
        }
    }

    public static void ProfilerOnOff() {
        if (AppInfo.IsProfilerOn && startProfiler.profilerCanvas) {
            if (!currentProfilerCanvas) {
                currentProfilerCanvas = Instantiate(startProfiler.profilerCanvas);
                // The canvas survives scene loads, so only this static field tracks it.
                DontDestroyOnLoad(currentProfilerCanvas);
                Debug.Log("Create ProfilerCanvas:" + currentProfilerCanvas);
            }
            else {
                Debug.Log("currentProfilerCanvas already exists:" + currentProfilerCanvas);
            }
        }
        else if (currentProfilerCanvas) {
            Debug.Log("DestroyObject(currentProfilerCanvas);");
            Destroy(currentProfilerCanvas.gameObject);
        }
    }

    public void ProfilerOff() {
        AppInfo.IsProfilerOn = false;
        ProfilerOnOff();
    }

}
