// Stand-in for Unity's EventSystem with a touch input module and graphic raycaster, reduced to what UnityHost.Click
// and UnityHost.Drag need: events go to the hit object or its nearest parent handling them (ExecuteEvents semantics).
using System;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Pointer
    {
        // The object a raycast at go would hit: go or its nearest parent with an active raycast-target Graphic,
        // unless a CanvasGroup on it or above blocks raycasts.
        internal static GameObject RaycastHit(GameObject go)
        {
            // No screen-position or draw-order test is made, so a graphic drawn over go does not
            // take the hit, as it would under Unity's GraphicRaycaster.
            if (go == null || !go.activeInHierarchy) return null;
            GameObject hit = null;
            for (Transform t = go.transform; t != null && hit == null; t = t.parent)
                if (t.gameObject.GetComponents<Graphic>().Any(g => g.isActiveAndEnabled && g.raycastTarget)) hit = t.gameObject;
            if (hit == null) return null;
            // Every enabled group up to the root counts here; Unity stops looking upward at a
            // group that has ignoreParentGroups set.
            for (Transform t = hit.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<CanvasGroup>().Any(g => g.enabled && !g.blocksRaycasts)) return null;
            return hit;
        }

        static bool ShouldSend(Component c)
        {
            var b = c as Behaviour;
            return !c.destroyed && c.gameObject.activeInHierarchy && (b == null || b.isActiveAndEnabled);
        }

        internal static GameObject GetEventHandler<T>(GameObject go) where T : IEventSystemHandler
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                if (t.gameObject.components.Any(c => c is T && ShouldSend(c))) return t.gameObject;
            return null;
        }

        internal static bool Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            if (go == null || go.destroyed) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
                if (c is T && ShouldSend(c)) {
                    any = true;
                    try { call((T)(object)c); }
                    catch (Exception e) { Engine.LogException(e); }
                }
            return any;
        }

        internal static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(go);
            Execute(handler, call);
            return handler;
        }

        static void Exit(GameObject hit, PointerEventData ev)
        {
            for (Transform t = hit.transform; t != null; t = t.parent)
                Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(ev));
        }

        static PointerEventData Press(GameObject hit, Vector2 pos)
        {
            var ev = new PointerEventData(EventSystem.current) { position = pos, pressPosition = pos, button = PointerEventData.InputButton.Left, eligibleForClick = true };
            Input.mousePosition = pos;
            // No enter event is sent before the down here, whereas Unity's touch input module
            // sends OnPointerEnter on press.
            GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(hit, h => h.OnPointerDown(ev));
            ev.pointerPress = pressed ?? GetEventHandler<IPointerClickHandler>(hit);
            ev.pointerDrag = GetEventHandler<IDragHandler>(hit);
            return ev;
        }

        static void Release(GameObject go, GameObject hit, PointerEventData ev)
        {
            Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
            GameObject clickHandler = GetEventHandler<IPointerClickHandler>(RaycastHit(go));
            if (ev.pointerPress != null && ev.pointerPress == clickHandler && ev.eligibleForClick)
                Execute<IPointerClickHandler>(ev.pointerPress, h => h.OnPointerClick(ev));
            if (ev.pointerDrag != null && ev.dragging)
                Execute<IEndDragHandler>(ev.pointerDrag, h => h.OnEndDrag(ev));
            ev.pointerPress = null;
            Exit(hit, ev);
        }

        static bool HasAnyHandler(GameObject hit)
        {
            return GetEventHandler<IPointerDownHandler>(hit) != null || GetEventHandler<IPointerUpHandler>(hit) != null
                || GetEventHandler<IPointerClickHandler>(hit) != null || GetEventHandler<IDragHandler>(hit) != null;
        }

        // Down in one frame; up, click and exit in the next.
        internal static bool Click(GameObject go)
        {
            GameObject hit = RaycastHit(go);
            if (hit == null || !HasAnyHandler(hit)) return false;
            Vector2 pos = UnityHost.ScreenPosition(go);
            PointerEventData ev = null;
            Engine.Step(() => ev = Press(hit, pos));
            Engine.Step(() => Release(go, hit, ev));
            return true;
        }

        const int dragSteps = 10;
        const float dragThreshold = 10f;

        // Down; then one move per frame towards the target (begin drag past the threshold, drag); then up and end drag.
        internal static bool Drag(GameObject go, Vector2 to)
        {
            GameObject hit = RaycastHit(go);
            if (hit == null || !HasAnyHandler(hit)) return false;
            Vector2 from = UnityHost.ScreenPosition(go);
            PointerEventData ev = null;
            Engine.Step(() => ev = Press(hit, from));
            for (int i = 1; i <= dragSteps; i++) {
                Vector2 pos = Vector2.Lerp(from, to, (float)i / dragSteps);
                Engine.Step(() => Move(ev, pos));
            }
            Engine.Step(() => Release(go, hit, ev));
            return ev.pointerDrag != null;
        }

        static void Move(PointerEventData ev, Vector2 pos)
        {
            ev.position = pos;
            Input.mousePosition = pos;
            if (ev.pointerDrag == null) return;
            if (!ev.dragging && (pos - ev.pressPosition).magnitude >= dragThreshold) {
                Execute<IBeginDragHandler>(ev.pointerDrag, h => h.OnBeginDrag(ev));
                ev.dragging = true;
                if (ev.pointerPress != ev.pointerDrag) {
                    Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
                    ev.pointerPress = null;
                }
                ev.eligibleForClick = false;
            }
            if (ev.dragging) Execute<IDragHandler>(ev.pointerDrag, h => h.OnDrag(ev));
        }
    }
}
