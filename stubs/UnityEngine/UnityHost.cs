// Stand-in only (no Unity counterpart): the host entry that the example player and the tests drive the engine
// stand-in with, doing the Unity player's part: frames, simulated time, screen size, key and pointer input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>Folder that Resources.Load reads (Unity's Assets/Resources).</summary>
        public static string ResourcesPath { get; set; }

        /// <summary>File that PlayerPrefs keeps its values in.</summary>
        public static string PlayerPrefsPath { get; set; }

        /// <summary>Where the player's visible output goes (Application.OpenURL, AudioSource.Play).</summary>
        public static Action<string> Output { get; set; } = Console.WriteLine;

        /// <summary>Adds a scene to the build list (build index = order of registration; a known name keeps its index).</summary>
        public static void RegisterScene(string name, Action build)
        {
            var scenes = SceneManagement.SceneManager.scenes;
            int index = scenes.FindIndex(s => s.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (index < 0) scenes.Add(entry); else scenes[index] = entry;
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too) and resets time, input, screen and static engine state; keeps the scene list.</summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManagement.SceneManager.Reset();
            Input.Reset();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = 0f;
            Screen.w = 1280;
            Screen.h = 720;
            Cursor.visible = true;
            EventSystems.EventSystem.current = null;
            PlayerPrefs.Forget();
            RemoteSettings.Forget();
            Resources.Forget();
        }

        /// <summary>Runs one frame of 1/60 s of game time.</summary>
        public static void Step() { Engine.Step(null); }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds * 60f);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Sets the screen size; root canvases follow and get OnRectTransformDimensionsChange.</summary>
        public static void Resize(int width, int height)
        {
            Screen.w = width;
            Screen.h = height;
            Canvas.DriveRootCanvases();
        }

        /// <summary>Holds the key for one frame (GetKey/GetKeyDown/anyKeyDown, and inputString) and runs that frame.</summary>
        public static void PressKey(KeyCode key, string inputString = "")
        {
            Input.keysDown.Add(key);
            Input.inputString = inputString ?? "";
            Step();
        }

        /// <summary>Pointer down (one frame), then up and click (next frame) at the object's screen position, as Unity's
        /// EventSystem delivers them. False when the object is no raycast target or nothing handles the pointer there.</summary>
        public static bool Click(GameObject go) { return Pointer.Click(go); }

        /// <summary>Pointer down at the object, moves over 10 frames to screenTo (begin drag, drag), then up and end drag.
        /// False when the object is no raycast target or nothing handles the pointer or the drag there.</summary>
        public static bool Drag(GameObject go, Vector2 screenTo) { return Pointer.Drag(go, screenTo); }

        /// <summary>The screen point of the centre of the object's rect.</summary>
        public static Vector2 ScreenPosition(GameObject go)
        {
            RectTransform rt = (RectTransform)go.transform;
            Vector3 p = rt.TransformPoint(rt.rect.center);
            return new Vector2(p.x, p.y);
        }

        /// <summary>The root objects of the active scene and of DontDestroyOnLoad, in creation order.</summary>
        public static List<GameObject> RootObjects() { return Engine.Roots().ToList(); }
    }
}
