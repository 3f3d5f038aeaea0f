// Stand-in for Unity's player loop: the object registry, lifecycle calls, the frame (Start, FixedUpdate, Update,
// Invoke, coroutines, LateUpdate, OnGUI, end of frame, Destroy queue, scene load). Driven by UnityHost.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<Transform> rootTransforms = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double time)> destroyQueue = new List<(Object, double)>();
        class Invocation { public MonoBehaviour target; public string method; public double time; }
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static double time, unscaledTime, fixedTime;
        internal static int frameCount;

        internal static void Reset()
        {
            foreach (Transform t in rootTransforms.ToArray()) DestroyNow(t.gameObject);
            rootTransforms.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            Canvas.canvases.Clear();
            time = unscaledTime = fixedTime = 0;
            frameCount = 0;
        }

        internal static IEnumerable<GameObject> Roots() { return rootTransforms.Select(t => t.gameObject).ToArray(); }
        internal static IEnumerable<GameObject> AllGameObjects() { return Roots().SelectMany(r => r.Descendants(true)).ToArray(); }

        // ---- lifecycle ----

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        // The nearest declaration of a parameterless instance method of any visibility, base classes included.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methodCache.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methodCache[(type, name)] = m;
            return m;
        }

        // A method for SendMessage / StartCoroutine(name): with no parameter, or one that takes the value.
        internal static MethodInfo FindMessageMethod(Type type, string name, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && value == null) return m;
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            return null;
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) {
                LogException(e.InnerException ?? e);
            }
        }

        internal static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            Call(mb, m, null);
        }

        internal static void LogException(Exception e) { Debug.LogError(e.ToString()); }

        // Awake (once) and OnEnable for a component that becomes active in the hierarchy.
        static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) Activate(mb);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive) {
                foreach (GameObject g in go.Descendants(false))
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                        Activate(mb);
            }
            else Deactivate(go);
        }

        // OnDisable and coroutine stop for the subtree of an object that was active and no longer is.
        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
                if (mb.destroyed) continue;
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add((obj, time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null) {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (GameObject g in go.Descendants(true).ToArray())
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c, false);
                foreach (GameObject g in go.Descendants(true).ToArray()) g.destroyed = true;
                go.transform.SiblingList().Remove(go.transform);
                return;
            }
            var comp = obj as Component;
            if (comp is Transform) {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (comp != null) {
                DestroyComponent(comp, true);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool disable)
        {
            if (c.destroyed) return;
            var mb = c as MonoBehaviour;
            if (mb != null) {
                if (disable && mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.target == mb);
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            var canvas = c as Canvas;
            if (canvas != null) Canvas.canvases.Remove(canvas);
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new Invocation { target = mb, method = method, time = time + delay });
        }

        // ---- layout notifications ----

        // Sends OnRectTransformDimensionsChange where a rect's size really changed, down the tree.
        internal static void CheckDimensions(Transform t)
        {
            Vector2 size = t.Size;
            if (size.x == t.lastSize.x && size.y == t.lastSize.y) return;
            t.lastSize = size;
            if (t.gameObject.activeInHierarchy)
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.destroyed) Call(mb, "OnRectTransformDimensionsChange");
            foreach (Transform child in t.children.ToArray()) CheckDimensions(child);
        }

        // ---- the frame ----

        internal static void Step(Action input)
        {
            // Every frame advances game time by exactly 1/60 s times Time.timeScale, whatever real
            // time has passed; Unity measures the real elapsed time instead.
            const float dt = 1f / 60f;
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += dt;

            while (fixedTime + Time.fixedDeltaTime <= time) {
                fixedTime += Time.fixedDeltaTime;
                ForEachStarted("FixedUpdate");
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled) {
                    mb.started = true;
                    Call(mb, "Start");
                }
            if (input != null) input();
            ForEachStarted("Update");
            foreach (Invocation inv in invokes.ToArray()) {
                if (inv.time > time || !invokes.Remove(inv)) continue;
                MethodInfo m = FindMethod(inv.target.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.target, m, null);
            }
            RunCoroutines(false);
            ForEachStarted("LateUpdate");
            // OnGUI is called once a frame here, with no GUI event; Unity calls it several times a
            // frame, at least once for layout and once for repaint.
            ForEachStarted("OnGUI");
            RunCoroutines(true);
            DestroyDue();
            // What the new scene's Awake destroys (duplicate singletons) goes before it gets a frame, as in Unity.
            if (SceneManagement.SceneManager.LoadPendingScene()) DestroyDue();
            Input.EndFrame();
        }

        static void DestroyDue()
        {
            foreach (var d in destroyQueue.ToArray())
                if (d.time <= time) {
                    destroyQueue.Remove(d);
                    if (!d.obj.destroyed) DestroyNow(d.obj);
                }
        }

        static void ForEachStarted(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(endOfFrame)) co.Resume();
        }
    }
}
