// Stand-in for Unity's Canvas (screen-space overlay: one canvas unit is one screen pixel, a root canvas's rect is
// the screen), CanvasGroup, Camera, Screen and RectTransformUtility.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        internal static readonly List<Canvas> canvases = new List<Canvas>();

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            canvases.Add(this);
            DriveRootCanvases();
        }

        internal bool isRootCanvas
        {
            get {
                for (Transform t = transform.parent; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }

        // As Unity does for an overlay root canvas: its rect is the screen, centred on it.
        internal static void DriveRootCanvases()
        {
            foreach (Canvas c in canvases.ToArray()) {
                if (c.destroyed || !c.isRootCanvas) continue;
                Transform t = c.transform;
                t.m_AnchorMin = t.m_AnchorMax = Vector2.zero;
                t.m_Pivot = new Vector2(0.5f, 0.5f);
                t.m_SizeDelta = new Vector2(Screen.width, Screen.height);
                t.m_LocalScale = Vector3.one;
                t.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                Engine.CheckDimensions(t);
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Camera : Behaviour
    {
    }

    public static class Screen
    {
        internal static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public static class RectTransformUtility
    {
        // Overlay canvases: a screen point is the world point in the rectangle's plane.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(p.x, p.y);
            return true;
        }

        // No pixel snapping here: the rect as it is.
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) { return rectTransform.rect; }
    }
}
