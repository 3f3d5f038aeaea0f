// Stand-in for Unity's Transform and RectTransform: hierarchy, siblings, anchors/pivot/sizeDelta layout maths,
// TransformPoint through the parent chain (translation and scale; rotation is only stored).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_AnchoredPosition;
        internal float m_LocalZ;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector2 lastSize;

        internal Transform() { }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            lastSize = Size;
        }

        /// <summary>
        /// Unity's parent can also be set; here only SetParent changes it.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
        }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        /// <summary>
        /// Public in Unity, internal here; as in Unity it is true for the transform itself as well
        /// as for any ancestor.
        /// </summary>
        internal bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (t == parent) return true;
            return false;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTransform) return;
            if (parent != null && parent.IsChildOf(this)) {
                Debug.LogError("Cannot make a transform the parent of itself or of its parent.");
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            SiblingList().Remove(this);
            parentTransform = parent;
            SiblingList().Add(this);
            if (worldPositionStays) {
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                position = worldPos;
                rotation = worldRot;
            }
            Canvas.DriveRootCanvases();
            Engine.CheckDimensions(this);
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.HierarchyActiveChanged(gameObject, nowActive);
        }

        internal List<Transform> SiblingList() { return parentTransform == null ? Engine.rootTransforms : parentTransform.children; }
        public int GetSiblingIndex() { return SiblingList().IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            List<Transform> list = SiblingList();
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // The parent's rect, in the parent's local space (zero for a root).
        internal Rect ParentRect { get { return parentTransform == null ? new Rect(0f, 0f, 0f, 0f) : parentTransform.LocalRect; } }
        internal Vector2 Size
        {
            get {
                Rect pr = ParentRect;
                return new Vector2(m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * pr.width,
                                   m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * pr.height);
            }
        }
        internal Rect LocalRect
        {
            get { Vector2 s = Size; return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y); }
        }
        // The point of the parent's rect that anchoredPosition is measured from.
        Vector2 AnchorReference
        {
            get {
                Rect pr = ParentRect;
                return new Vector2(pr.x + pr.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                                   pr.y + pr.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
            }
        }

        /// <summary>
        /// Unlike Unity, where a plain Transform stores its local position, every transform here
        /// derives it from the anchor reference point of the parent's rect plus anchoredPosition,
        /// so resizing the parent or changing anchors moves it; e.g. parent 200 wide, anchors and
        /// pivot 0.5 and anchoredPosition (10, 0) give local x 0 + 10 = 10.
        /// </summary>
        public Vector3 localPosition
        {
            get { Vector2 r = AnchorReference; return new Vector3(r.x + m_AnchoredPosition.x, r.y + m_AnchoredPosition.y, m_LocalZ); }
            set { Vector2 r = AnchorReference; m_AnchoredPosition = new Vector2(value.x - r.x, value.y - r.y); m_LocalZ = value.z; }
        }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// Public in Unity, internal here.
        /// </summary>
        internal Vector3 lossyScale
        {
            get {
                Vector3 s = m_LocalScale;
                for (Transform t = parentTransform; t != null; t = t.parentTransform)
                    s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                return s;
            }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 lp = localPosition;
            Vector3 q = new Vector3(lp.x + p.x * m_LocalScale.x, lp.y + p.y * m_LocalScale.y, lp.z + p.z * m_LocalScale.z);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 lp = localPosition;
            return new Vector3(Div(q.x - lp.x, m_LocalScale.x), Div(q.y - lp.y, m_LocalScale.y), Div(q.z - lp.z, m_LocalScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }

    public sealed class RectTransform : Transform
    {
        public Rect rect { get { return LocalRect; } }
        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; Engine.CheckDimensions(this); } }
        // As in Unity, anchoredPosition stays when anchors or pivot change (the object moves with them).
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; Engine.CheckDimensions(this); } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; Engine.CheckDimensions(this); } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
    }
}
