/*
 * Lets a drag start only over visible pixels: the screen point is mapped into the rect, normalized
 * to 0..1 and used to sample the sprite's texture, and the sampled colour is kept in the public
 * color field.
 */
using UnityEngine;

public class CanDragImageAlfa : MonoBehaviour, ICanDrag
{
    RectTransform rt;
    Canvas canvas;
    UnityEngine.UI.Image image;
    public Color color;
    public bool en = true;

    void Start()
    {
        rt = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        image = GetComponent<UnityEngine.UI.Image>();
    }

    public bool CanDrag(Vector2 screenPoint, Camera camera)
    {
        bool ret = true;
        if (rt)
        {
            Vector2 v = GetLocalNormalizedPoint(screenPoint, camera);
            if (image && image.sprite)
            {
                color = image.sprite.texture.GetPixelBilinear(v.x, v.y);
                // Alpha above 0.05 counts as opaque; without a RectTransform the answer stays
                // true.
                ret = (color.a > 0.05);
            }
            else
                color = Color.black;
        }
        return ret;
    }

    private bool IsAlfaPoint(Vector2 uv)
    {
        color = image.sprite.texture.GetPixelBilinear(uv.x, uv.y);
        return false;
    }

    Vector2 GetLocalNormalizedPoint(Vector2 screenPoint, Camera camera)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, screenPoint, camera, out localPoint);
        Rect r = RectTransformUtility.PixelAdjustRect(rt, canvas);
        // Normalizes against the pixel-adjusted rect, e.g. rect x = -50, width 100 and local x 0
        // give 0.5.
        return new Vector2((localPoint.x - r.x) / r.width, (localPoint.y - r.y) / r.height);
    }
}
