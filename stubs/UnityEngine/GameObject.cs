// Stand-in for Unity's GameObject: components, activation, tags, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dontDestroyOnLoad;
        readonly RectTransform rectTransform;

        /// <summary>
        /// Every object made here gets a RectTransform; Unity gives a new GameObject a plain
        /// Transform unless a UI component needs a RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] components) : this(name, new RectTransform(), null)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // Also used by Instantiate: the clone's transform is made by the cloner, and hung under the parent clone.
        internal GameObject(string name, RectTransform transform, Transform parent)
        {
            this.name = name;
            rectTransform = transform;
            rectTransform.Attach(this);
            if (parent == null) Engine.rootTransforms.Add(transform);
            else {
                transform.parentTransform = parent;
                parent.children.Add(transform);
            }
        }

        public Transform transform { get { return rectTransform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (rectTransform.parent == null || rectTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.HierarchyActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (typeof(Transform).IsAssignableFrom(componentType)) return rectTransform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.InitSerializedFields(c);
            c.Attach(this);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        // Self included; inactive objects (and what is below them) skipped unless asked for.
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return default(T);
        }

        // Self first, then the children depth first.
        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in rectTransform.children.ToArray())
                foreach (GameObject g in child.gameObject.Descendants(includeInactive))
                    yield return g;
        }

        // Active objects only, as in Unity.
        public static GameObject Find(string name)
        {
            // A name containing '/' is matched as a whole name here; Unity reads it as a path down
            // the hierarchy.
            return Engine.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted here and an unknown tag gives an empty array; Unity
            // throws for a tag that is not defined.
            return Engine.AllGameObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!Deliver(methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null); }
        public void SendMessageUpwards(string methodName, object value)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= t.gameObject.Deliver(methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Calls the named method (any visibility, no parameter or one that takes the value) on every MonoBehaviour here.
        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray()) {
                if (mb.destroyed) continue;
                MethodInfo m = Engine.FindMessageMethod(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return received;
        }
    }
}
