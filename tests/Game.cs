// Test helper: starts the game's scenes (src/Start) in the engine stand-in, with a temporary PlayerPrefs file,
// and drives them as the example player does: frames of game time, pointer and key input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static readonly List<string> Output = new List<string>();

    static string FindResources([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "src", "Resources");
    }

    /// <summary>A first run: fresh PlayerPrefs; prepare runs before the first scene loads.</summary>
    public static void Start(Action prepare = null)
    {
        UnityHost.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "jigsaw-test-" + Guid.NewGuid().ToString("N") + ".txt");
        Restart(prepare);
    }

    /// <summary>A new run of the game on the same PlayerPrefs file: the engine and every static of the game start anew.</summary>
    public static void Restart(Action prepare = null)
    {
        UnityHost.Reset();
        UnityHost.ResourcesPath = FindResources();
        Output.Clear();
        UnityHost.Output = Output.Add;
        ResetStatics();
        if (prepare != null) prepare();
        UnityHost.RegisterScene("MainMenu", GameScenes.BuildMainMenu);
        UnityHost.RegisterScene("LevelMenu", GameScenes.BuildLevelMenu);
        UnityHost.RegisterScene("PuzzlePlay", GameScenes.BuildPuzzlePlay);
        SceneManager.LoadScene("MainMenu");
        Run(1);
    }

    /// <summary>Every static field of the game (and of the plug-in stand-ins compiled with it) back to its default, then
    /// each static initializer run again: field initializers first, then the static constructors in the order they
    /// read each other. TypeInitializer.Invoke does not run an initializer that has run; a call from IL does.</summary>
    static void ResetStatics()
    {
        string[] constructors = { "MyLang", "AppInfo", "PuzzleLevels" };
        Type[] types = typeof(GameScenes).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .OrderBy(t => Array.IndexOf(constructors, t.Name)).ToArray();
        foreach (Type t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        foreach (Type t in types)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        foreach (Type t in types.Where(t => t.TypeInitializer != null))
        {
            var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)rerun.CreateDelegate(typeof(Action)))();
        }
    }

    /// <summary>A prepare step that chooses English first, so that the texts asserted on don't depend on the machine's language.</summary>
    public static Action English(Action prepare = null)
    {
        return () => { MyLang.Language = JALMENIA.GoogleDoc.LangCode.en; if (prepare != null) prepare(); };
    }

    public static void Run(float seconds) { UnityHost.Run(seconds); }

    public static List<GameObject> All()
    {
        var all = new List<GameObject>();
        foreach (GameObject root in UnityHost.RootObjects()) Collect(root, all);
        return all;
    }

    static void Collect(GameObject go, List<GameObject> all)
    {
        if (!go.activeInHierarchy) return;
        all.Add(go);
        foreach (Transform child in go.transform) Collect(child.gameObject, all);
    }

    /// <summary>The first active object of that name, else the first whose name begins with it; null if none.</summary>
    public static GameObject Find(string name)
    {
        var all = All();
        return all.FirstOrDefault(go => go.name == name) ?? all.FirstOrDefault(go => go.name.StartsWith(name, StringComparison.Ordinal));
    }

    public static GameObject Get(string name)
    {
        GameObject go = Find(name);
        Assert.True(go != null, "no active object " + name);
        return go;
    }

    public static T Get<T>() where T : Component
    {
        T c = All().Select(go => go.GetComponent<T>()).FirstOrDefault(x => x != null);
        Assert.True(c != null, "no active " + typeof(T).Name);
        return c;
    }

    /// <summary>Clicks the object and runs half a second, as the player does after each command.</summary>
    public static void Click(string name)
    {
        Assert.True(UnityHost.Click(Get(name)), "click not handled: " + name);
        Run(0.5f);
    }

    public static void Drag(GameObject go, Vector2 to)
    {
        Assert.True(UnityHost.Drag(go, to), "drag not handled: " + go.name);
        Run(0.5f);
    }

    public static void Key(KeyCode key)
    {
        UnityHost.PressKey(key);
        Run(0.5f);
    }

    public static string Texts(GameObject root)
    {
        return string.Join("|", root.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
    }
}
