// The example player: it does the Unity player's part and no more. It points the engine stand-in at the game's
// resources folder and a PlayerPrefs file, registers the scenes (built in code by the game's start, src/Start/) in
// build order, loads MainMenu and runs frames at 60 per second of game time (simulated, not waiting for the clock),
// reading typed commands one a line from standard input (so a session can come from a file):
//   show | click NAME | drag NAME X Y | select NAME INDEX | type NAME TEXT | key KEY | wait SECONDS | resize W H | quit
// NAME picks the first active object of that name, else the first whose name begins with it; NAME#N picks the N-th
// (clones share a name: click MainMenuItem#4). Lines starting with # are skipped; input from a file is echoed.
// After each command it runs half a second of game time. Application.OpenURL and sounds print a line to standard
// output, Debug.Log goes to standard error.
// Options: --resources PATH (default: src/Resources found walking up from the current directory, then from the
// executable's), --prefs PATH (default: ~/.local/share/AnimalJigsaw/PlayerPrefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const float CommandTime = 0.5f;

    static int Main(string[] args)
    {
        string resources = null;
        string prefs = null;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--resources" && i + 1 < args.Length) resources = args[++i];
            else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else {
                Console.Error.WriteLine("usage: Player [--resources PATH] [--prefs PATH] < commands");
                return 2;
            }
        }
        resources = resources ?? FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory);
        if (resources == null || !Directory.Exists(resources)) {
            Console.Error.WriteLine("resources folder not found (give --resources PATH)");
            return 2;
        }
        prefs = prefs ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "AnimalJigsaw", "PlayerPrefs.txt");
        UnityHost.ResourcesPath = resources;
        UnityHost.PlayerPrefsPath = prefs;

        UnityHost.RegisterScene("MainMenu", GameScenes.BuildMainMenu);
        UnityHost.RegisterScene("LevelMenu", GameScenes.BuildLevelMenu);
        UnityHost.RegisterScene("PuzzlePlay", GameScenes.BuildPuzzlePlay);
        SceneManager.LoadScene("MainMenu");
        UnityHost.Run(CommandTime);

        bool echo = Console.IsInputRedirected;
        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (echo) Console.WriteLine("> " + line);
            if (line == "quit") break;
            try {
                Execute(line);
            } catch (CommandException e) {
                Console.WriteLine("(" + e.Message + ")");
            } catch (Exception e) {
                Console.Error.WriteLine(e);
            }
            UnityHost.Run(CommandTime);
        }
        return 0;
    }

    static string FindResources(string dir)
    {
        for (var d = new DirectoryInfo(dir); d != null; d = d.Parent) {
            string p = Path.Combine(d.FullName, "src", "Resources");
            if (Directory.Exists(p)) return p;
        }
        return null;
    }

    static void Execute(string line)
    {
        string verb = line.Split(' ')[0];
        List<string> words = Split(line.Substring(verb.Length));
        switch (verb) {
            case "show":
                foreach (GameObject root in UnityHost.RootObjects()) Show(root, 0);
                break;
            case "click":
                Need(words, 1);
                Report(UnityHost.Click(Find(string.Join(" ", words))), line);
                break;
            case "drag":
                Need(words, 3);
                Report(UnityHost.Drag(Find(string.Join(" ", words.Take(words.Count - 2))),
                    new Vector2(Number(words[words.Count - 2]), Number(words[words.Count - 1]))), line);
                break;
            case "select":
                Need(words, 2);
                Find(string.Join(" ", words.Take(words.Count - 1)), typeof(Dropdown)).GetComponent<Dropdown>().value = (int)Number(words[words.Count - 1]);
                break;
            case "type":
                Need(words, 1);
                Find(words[0], typeof(InputField)).GetComponent<InputField>().text = string.Join(" ", words.Skip(1));
                break;
            case "key":
                Need(words, 1);
                Key(words[0]);
                break;
            case "wait":
                Need(words, 1);
                UnityHost.Run(Number(words[0]));
                break;
            case "resize":
                Need(words, 2);
                UnityHost.Resize((int)Number(words[0]), (int)Number(words[1]));
                break;
            default:
                throw new CommandException("unknown command: " + verb);
        }
    }

    // Words of the arguments; "a name with spaces" in double quotes is one word.
    static List<string> Split(string s)
    {
        var words = new List<string>();
        s = s.Trim();
        while (s.Length > 0) {
            int end = s[0] == '"' ? s.IndexOf('"', 1) : s.IndexOf(' ');
            if (end < 0) end = s.Length;
            words.Add(s[0] == '"' ? s.Substring(1, end - 1) : s.Substring(0, end));
            s = s.Substring(Math.Min(end + 1, s.Length)).Trim();
        }
        return words;
    }

    static void Need(List<string> words, int count)
    {
        if (words.Count < count) throw new CommandException("missing argument");
    }

    static float Number(string s)
    {
        float f;
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new CommandException("not a number: " + s);
        return f;
    }

    static void Report(bool handled, string line)
    {
        if (!handled) Console.WriteLine("(nothing handled: " + line + ")");
    }

    // The N-th (default first) active object of that name, else of those whose name begins with it (depth first,
    // roots in order).
    static GameObject Find(string name, Type component = null)
    {
        string what = name;
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        else n = 1;
        var all = new List<GameObject>();
        foreach (GameObject root in UnityHost.RootObjects()) Collect(root, all);
        all = all.Where(go => component == null || go.GetComponent(component) != null).ToList();
        var matches = all.Where(go => go.name == name).ToList();
        if (matches.Count == 0) matches = all.Where(go => go.name.StartsWith(name, StringComparison.Ordinal)).ToList();
        if (n < 1 || n > matches.Count) throw new CommandException("no active object: " + what);
        return matches[n - 1];
    }

    static void Collect(GameObject go, List<GameObject> all)
    {
        if (!go.activeInHierarchy) return;
        all.Add(go);
        foreach (Transform child in go.transform) Collect(child.gameObject, all);
    }

    // A KeyCode name, or one character (also given as Input.inputString).
    static void Key(string key)
    {
        // KeyCode values of the characters are their ASCII codes, lower case ('a' is A, '5' is Alpha5), as in Unity.
        if (key.Length == 1) UnityHost.PressKey((KeyCode)char.ToLowerInvariant(key[0]), key);
        else {
            KeyCode code;
            if (!Enum.TryParse(key, true, out code)) throw new CommandException("no such key: " + key);
            UnityHost.PressKey(code);
        }
    }

    // The object and its active children as an indented tree, with what a person sees of each; objects with
    // nothing visible in their whole subtree are left out.
    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf || !Visible(go)) return;
        Vector2 p = UnityHost.ScreenPosition(go);
        var sb = new StringBuilder(new string(' ', depth * 2)).Append(go.name)
            .Append(string.Format(CultureInfo.InvariantCulture, " ({0:0},{1:0})", p.x, p.y));
        var text = go.GetComponent<Text>();
        if (text && text.enabled) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        var toggle = go.GetComponent<Toggle>();
        if (toggle) sb.Append(toggle.isOn ? " [on]" : " [off]");
        var dropdown = go.GetComponent<Dropdown>();
        if (dropdown && dropdown.value < dropdown.options.Count) sb.Append(" [option: ").Append(dropdown.options[dropdown.value].text).Append(']');
        var input = go.GetComponent<InputField>();
        if (input) sb.Append(" [input: \"").Append(input.text).Append("\"]");
        var image = go.GetComponent<Image>();
        if (image && image.enabled) sb.Append(" image:").Append(image.sprite ? Named(image.sprite) : "-");
        var raw = go.GetComponent<RawImage>();
        if (raw && raw.enabled) sb.Append(" texture:").Append(raw.texture ? Named(raw.texture) : "-");
        var group = go.GetComponent<CanvasGroup>();
        if (group && group.alpha < 1) sb.Append(string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", group.alpha));
        Console.WriteLine(sb);
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    class CommandException : Exception
    {
        public CommandException(string message) : base(message) { }
    }

    static string Named(UnityEngine.Object asset) { return asset.name.Length > 0 ? asset.name : "(unnamed)"; }

    static bool Visible(GameObject go)
    {
        if (!go.activeSelf) return false;
        if (go.GetComponent<Graphic>() || go.GetComponent<Toggle>() || go.GetComponent<Dropdown>() || go.GetComponent<InputField>())
            return true;
        foreach (Transform child in go.transform)
            if (Visible(child.gameObject)) return true;
        return false;
    }
}
