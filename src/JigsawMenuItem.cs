/*
 * Draws a single jigsaw piece preview into a square RenderTexture and shows it in a RawImage.
 * UpdateMenuImage recreates the texture when textureSize changes and passes the lock vector and
 * image scale to the material. It then clears the target with a transparent blit and blits
 * menuItemTexture through the material. It runs on Start, when updateNow is set and on every rect
 * size change, and ExecuteInEditMode makes this happen in the editor too. OnDestroy releases the
 * texture.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ExecuteInEditMode]
public class JigsawMenuItem : MonoBehaviour
{
    public
    Material menuItemMaterial;

    public
    Texture menuItemTexture;

    public
    RawImage menuItemImage;

    RenderTexture
    rTex;

    public
    int textureSize = 512;

    public
    bool updateNow;

    [Tooltip("Left, Top, Right, Bottom), 0 = пусто, 1 = выступ, -1 = ямка")]
    public
    Vector4 puzzlePartLocks = Vector4.zero;


    [Tooltip("Масштабируем изображение по осям X, Y")]
    public
    Vector2 ImageScale = new Vector2(1, 1);

    public RectTransform rt
    {
        get
        {
            return transform as RectTransform;
        }
    }

    void Start()
    {
        UpdateMenuImage();
    }

    void Update()
    {
        if (updateNow)
        {
            updateNow = false;
            UpdateMenuImage();
        }
    }

    public static
    float PuzzleScaleK
    {
        get
        {
            return 1.6410257f;
        }
    }

    /// <summary>
    /// One 1x1 transparent texture shared by all instances and created on first use; the Unity null
    /// check recreates it if it was destroyed.
    /// </summary>
    static Texture2D
    _transparentTexture = null;

    static Texture GetTransparentTexture()
    {
        if (!_transparentTexture)
        {
            _transparentTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            _transparentTexture.SetPixel(0, 0, Color.clear);
            _transparentTexture.Apply();
        }
        return _transparentTexture;
    }

    public
    void UpdateMenuImage()
    {

        // A size change needs a new texture, so the old one is released and destroyed first.
        if (rTex != null && textureSize != rTex.width)
        {
            rTex.Release();
            DestroyImmediate(rTex);
            rTex = null;
        }

        if (rTex == null)
        {
            rTex = new RenderTexture(textureSize, textureSize, 0, RenderTextureFormat.ARGB32);
        }

        rTex.DiscardContents();

        menuItemMaterial.SetVector("Locks", puzzlePartLocks);
        menuItemMaterial.SetFloat("ImageScaleX", ImageScale.x);
        menuItemMaterial.SetFloat("ImageScaleY", ImageScale.y);
        menuItemMaterial.SetInt("PosX", 0);
        menuItemMaterial.SetInt("PosY", 0);
        // Passes a 1x1 grid at cell 0,0 to the material.
        menuItemMaterial.SetInt("ColumnCount", 1);
        menuItemMaterial.SetInt("RowCount", 1);

        // Clears the target to transparent before drawing the piece.
        Graphics.Blit(GetTransparentTexture(), rTex);
        Graphics.Blit(menuItemTexture, rTex, menuItemMaterial);
        menuItemImage.texture = rTex;
        // Example: a 100x100 rect gives an image about 164x164.
        menuItemImage.rectTransform.sizeDelta = rt.sizeDelta*PuzzleScaleK;
    }

    void OnDestroy()
    {
        if (rTex)
        {
            rTex.Release();
            DestroyImmediate(rTex);
            rTex = null;
        }
    }

    void OnRectTransformDimensionsChange()
    {
        UpdateMenuImage();
    }
}
