// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders registered by the host (UnityHost.RegisterScene),
// in build-settings order; LoadScene takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static int pending = -1;

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            else pending = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count) Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
            else pending = sceneBuildIndex;
        }

        // End of frame: every root not kept by DontDestroyOnLoad goes, then the scene's builder runs.
        internal static bool LoadPendingScene()
        {
            if (pending < 0) return false;
            int index = pending;
            pending = -1;
            foreach (GameObject root in Engine.Roots().Where(r => !r.dontDestroyOnLoad)) Engine.DestroyNow(root);
            scenes[index].Value();
            return true;
        }

        internal static void Reset()
        {
            pending = -1;
        }
    }
}
