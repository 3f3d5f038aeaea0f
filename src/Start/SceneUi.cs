using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers for the scene builders: UI objects placed by anchor, position and size for a 1280x720
/// landscape screen, and the art they take from Resources.
/// </summary>
internal static class SceneUi
{
    public static readonly Vector2 Center = new Vector2(0.5f, 0.5f);
    public static readonly Vector2 Top = new Vector2(0.5f, 1);
    public static readonly Vector2 Bottom = new Vector2(0.5f, 0);
    public static readonly Vector2 Left = new Vector2(0, 0.5f);
    public static readonly Vector2 Right = new Vector2(1, 0.5f);
    public static readonly Vector2 TopLeft = new Vector2(0, 1);
    public static readonly Vector2 TopRight = new Vector2(1, 1);
    public static readonly Vector2 BottomLeft = new Vector2(0, 0);
    public static readonly Vector2 BottomRight = new Vector2(1, 0);

    /// <summary>
    /// A root object, inactive until its builder has set every field.
    /// </summary>
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        return go;
    }

    public static GameObject Node(string name, Transform parent, Vector2 anchor, Vector2 pos, Vector2 size)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        RectTransform rt = (RectTransform)go.transform;
        rt.SetParent(parent, false);
        rt.anchorMin = anchor;
        rt.anchorMax = anchor;
        rt.anchoredPosition = pos;
        rt.sizeDelta = size;
        return go;
    }

    /// <summary>
    /// Spans the parent's rect from min to max (fractions of its size).
    /// </summary>
    public static GameObject Stretch(string name, Transform parent, Vector2 min, Vector2 max)
    {
        GameObject go = Node(name, parent, min, Vector2.zero, Vector2.zero);
        ((RectTransform)go.transform).anchorMax = max;
        return go;
    }

    public static GameObject Fill(string name, Transform parent)
    {
        return Stretch(name, parent, Vector2.zero, Vector2.one);
    }

    public static Image AddImage(GameObject go, string sprite, bool raycastTarget)
    {
        Image image = go.AddComponent<Image>();
        if (sprite != null) {
            image.sprite = Resources.Load<Sprite>(sprite);
        }
        image.raycastTarget = raycastTarget;
        return image;
    }

    public static RawImage AddRawImage(GameObject go, bool raycastTarget)
    {
        RawImage image = go.AddComponent<RawImage>();
        image.raycastTarget = raycastTarget;
        return image;
    }

    public static Text AddText(GameObject go, int fontSize)
    {
        Text text = go.AddComponent<Text>();
        text.fontSize = fontSize;
        text.raycastTarget = false;
        return text;
    }

    /// <summary>
    /// A text that LocalizeText fills from the UI sheet's row key.
    /// </summary>
    public static Text Label(string name, Transform parent, string key, Vector2 anchor, Vector2 pos, Vector2 size, int fontSize)
    {
        GameObject go = Node(name, parent, anchor, pos, size);
        Text text = AddText(go, fontSize);
        go.AddComponent<LocalizeText>().key = key;
        return text;
    }

    /// <summary>
    /// A button that shrinks a little while pressed; with a label key, a localized label fills it.
    /// </summary>
    public static MyTweenButton Button(string name, Transform parent, Vector2 anchor, Vector2 pos, Vector2 size, string sprite, string labelKey)
    {
        GameObject go = Node(name, parent, anchor, pos, size);
        AddImage(go, sprite, true);
        MyTweenButton button = AddButton(go);
        if (labelKey != null) {
            Text label = AddText(Fill("Label", go.transform), 28);
            label.gameObject.AddComponent<LocalizeText>().key = labelKey;
        }
        return button;
    }

    /// <summary>
    /// MyTweenButton on an object that has its Graphic; its EasyTween is the press animation.
    /// </summary>
    public static MyTweenButton AddButton(GameObject go)
    {
        MyTweenButton button = go.AddComponent<MyTweenButton>();
        button.clickSound = Clip("UISounds/click");
        EasyTween pressTween = go.GetComponent<EasyTween>();
        pressTween.rectTransform = (RectTransform)go.transform;
        pressTween.openScale = new Vector3(0.9f, 0.9f, 1);
        pressTween.duration = 0.1f;
        return button;
    }

    /// <summary>
    /// A toggle with a localized label on its right; MyToggle shows the "On" or the "Off" mark.
    /// </summary>
    public static Toggle ToggleBox(string name, Transform parent, Vector2 anchor, Vector2 pos, string labelKey, ToggleGroup group)
    {
        GameObject go = Node(name, parent, anchor, pos, new Vector2(64, 64));
        AddImage(go, "UI/button", true);
        Toggle toggle = go.AddComponent<Toggle>();
        toggle.group = group;
        MyToggle myToggle = go.AddComponent<MyToggle>();
        myToggle.isOnGameObject = Node("On", go.transform, Center, Vector2.zero, new Vector2(48, 48));
        AddImage(myToggle.isOnGameObject, "UI/check", false);
        myToggle.isOffGameObject = Node("Off", go.transform, Center, Vector2.zero, new Vector2(48, 48));
        AddImage(myToggle.isOffGameObject, "UI/uncheck", false);
        Label("Label", go.transform, labelKey, Right, new Vector2(130, 0), new Vector2(240, 60), 26);
        return toggle;
    }

    public static AudioClip Clip(string path)
    {
        return Resources.Load<AudioClip>(path);
    }

    /// <summary>
    /// A material for the menu and puzzle part shaders; the shader itself is not part of this build.
    /// </summary>
    public static Material NewMaterial(string name)
    {
        Material material = new Material(Shader.Find("UI/Default"));
        material.name = name;
        return material;
    }
}
