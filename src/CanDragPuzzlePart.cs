/*
 * Maps a screen point to 0..1 coordinates within this part's rect and asks the JigsawPuzzlePart on
 * the same object about that point; with no RectTransform or no part, dragging is allowed.
 */
using UnityEngine;

public class CanDragPuzzlePart : MonoBehaviour, ICanDrag
{
    RectTransform rt;
    Canvas canvas;
    JigsawPuzzlePart puzzlePart;
    public bool en = true;

    void Start()
    {
        rt = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        puzzlePart = GetComponent<JigsawPuzzlePart>();
    }

    public bool CanDrag(Vector2 screenPoint, Camera camera)
    {
        bool ret = true;
        if (rt)
        {
            Vector2 v = GetLocalNormalizedPoint(screenPoint, camera);
            if (puzzlePart)
            {
                // The part's CanDragMe answer is negated, so a true result from it blocks the
                // drag.
                ret = !puzzlePart.CanDragMe(v);
            }
        }
        return ret;
    }

    Vector2 GetLocalNormalizedPoint(Vector2 screenPoint, Camera camera)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, screenPoint, camera, out localPoint);
        Rect r = RectTransformUtility.PixelAdjustRect(rt, canvas);
        return new Vector2((localPoint.x - r.x) / r.width, (localPoint.y - r.y) / r.height);
    }
}
