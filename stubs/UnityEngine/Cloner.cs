// Stand-in for Unity's serialization where scripts see it: Instantiate clones a GameObject tree (or an asset),
// copies every field and points references into the cloned tree at the clones, as Unity does for prefabs;
// AddComponent fills null serialized fields (strings, arrays, lists, [Serializable] classes such as UnityEvent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject) };

        internal static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null) {
                var copy = (Object)CopyObject(original, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            // A root with the original's local values (anchoredPosition etc.), as Unity places a prefab's root.
            clone.active = false;
            Canvas.DriveRootCanvases();
            foreach (GameObject g in clone.Descendants(true)) g.transform.lastSize = g.transform.Size;
            clone.SetActive(source.activeSelf);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            Transform st = src.transform;
            var t = new RectTransform {
                m_AnchorMin = st.m_AnchorMin, m_AnchorMax = st.m_AnchorMax, m_Pivot = st.m_Pivot, m_SizeDelta = st.m_SizeDelta,
                m_AnchoredPosition = st.m_AnchoredPosition, m_LocalZ = st.m_LocalZ, m_LocalScale = st.m_LocalScale, m_LocalRotation = st.m_LocalRotation
            };
            var go = new GameObject(src.name, t, parent);
            go.active = src.activeSelf;
            go.tag = src.tag;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.components) {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(go);
                var b = c as Behaviour;
                if (b != null) ((Behaviour)cc).SetEnabledSilently(b.enabled);
                map[c] = cc;
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        // Copies the fields that the component's own classes declare (the engine's bookkeeping stays fresh).
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Type type = v.GetType();
            if (v is Object || v is string || type.IsPrimitive || type.IsEnum || v is MemberInfo) return v;
            var d = v as Delegate;
            if (d != null) {
                Delegate[] parts = d.GetInvocationList();
                return Delegate.Combine(parts.Select(p => {
                    object target;
                    if (p.Target != null && map.TryGetValue(p.Target, out target)) return Delegate.CreateDelegate(p.GetType(), target, p.Method);
                    return p;
                }).ToArray());
            }
            if (type.IsValueType) return HasReferences(type) ? CopyObject(v, map) : v;
            var array = v as Array;
            if (array != null) {
                Array copy = (Array)array.Clone();
                map[v] = copy;
                if (type.GetElementType().IsPrimitive) return copy;
                for (int n = 0; n < array.Length; n++)
                    copy.SetValue(Remap(array.GetValue(n), map), n);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (object item in (IList)v) list.Add(Remap(item, map));
                return list;
            }
            if (Attribute.IsDefined(type, typeof(SerializableAttribute)) && !(type.Namespace ?? "").StartsWith("System") || IsUnityEvent(type)) return CopyObject(v, map);
            return v;
        }

        // A field-by-field copy of a class instance (or a boxed struct), its references remapped.
        static object CopyObject(object v, Dictionary<object, object> map)
        {
            Type type = v.GetType();
            object copy = RuntimeHelpers.GetUninitializedObject(type);
            if (!type.IsValueType) map[v] = copy;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    f.SetValue(copy, Remap(f.GetValue(v), map));
            var o = copy as Object;
            if (o != null) o.NewInstanceId();
            return copy;
        }

        // As Unity's serializer leaves a new component: serialized fields (public or [SerializeField]) are never null.
        internal static void InitSerializedFields(object o, int depth = 0)
        {
            Type type = o.GetType();
            for (Type t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields)) {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(o) != null) continue;
                    // Every field is copied, private and [NonSerialized] ones too. Unity's
                    // Instantiate copies only serialized fields and leaves the others at their
                    // initial values.
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (depth < 7 && ft.IsClass && !ft.IsAbstract && Attribute.IsDefined(ft, typeof(SerializableAttribute), false)
                             && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && !(ft.Namespace ?? "").StartsWith("System")) {
                        // Without a parameterless constructor Unity makes the object without running one.
                        bool hasDefault = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                        // Nested [Serializable] objects are filled only to seven levels below the
                        // component. Unity's serializer goes to ten.
                        object value = hasDefault ? Activator.CreateInstance(ft, true) : RuntimeHelpers.GetUninitializedObject(ft);
                        InitSerializedFields(value, depth + 1);
                        f.SetValue(o, value);
                    }
                }
        }

        static bool IsUnityEvent(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.Namespace == "UnityEngine.Events") return true;
            return false;
        }

        static readonly Dictionary<Type, bool> hasRefs = new Dictionary<Type, bool>();
        static bool HasReferences(Type type)
        {
            bool r;
            if (hasRefs.TryGetValue(type, out r)) return r;
            hasRefs[type] = false;
            r = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Any(f => !f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasReferences(f.FieldType)));
            return hasRefs[type] = r;
        }
    }
}
