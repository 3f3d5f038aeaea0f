using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update also run in the editor, so setting updateNow in the inspector rebuilds the
/// image there.
/// </summary>
[ExecuteInEditMode]
public class MenuItemBevel : MonoBehaviour {
    /// <summary>
    /// Масштабируем изображение
    /// </summary>
    [Tooltip("Масштабируем изображение")]
    public float ImageScale = 1;
    public PuzzleInfo puzzleInfo;
    public bool isPuzzleCompleted = true;    // собрана?
    /// <summary>
    /// На этот цвет умножаем (затемняем) картинку если пазл еще не собран
    /// </summary>
    [Tooltip("На этот цвет умножаем (затемняем) картинку если пазл еще не собран")]
    public Color inactiveColor = Color.white;
    public bool inactiveGreyscale = true;
    public int textureSize = 512;
    public Texture menuItemTexture;
    public RawImage menuItemImage;
    public Material bevelMaterial;
    public Material oilPaintMaterial;
    public Stars stars;
    private RenderTexture rTex;
    private static Texture2D _transparentTexture = null;
    public bool updateNow;

    public RectTransform rt {
        get { return transform as RectTransform; }
    }

    void Start() {
        UpdateMenuImage();
        // Completion depends on the complexity setting, so the image is rendered again whenever it
        // changes.
        AppSettings.OnComplexityChanged.AddListener(UpdateMenuImage);
    }

    public void PlayPuzzle() {
        PuzzleLevels.currentPuzzleInfo = puzzleInfo;
        SceneLoader.LoadScene(SceneLoader.Scenes.PuzzlePlay);
    }

    void Update() {
        if (updateNow) {
            updateNow = false;
            UpdateMenuImage();
        }
    }

    /// <summary>
    /// Магический коэффициент масштабирования фона для создания маски вокруг пазла
    /// </summary>
    /// <value>1.6410257</value>
    public static float PuzzleScaleK {
        get { return 1.6410257f; }
    }

    /// <summary>
    /// Creates a single shared 1x1 fully transparent texture on first use; every item reuses it.
    /// </summary>
    static Texture GetTransparentTexture() {
        if (!_transparentTexture) {
            _transparentTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            _transparentTexture.SetPixel(0, 0, Color.clear);
            _transparentTexture.Apply();
        }
        return _transparentTexture;
    }

    public void UpdateMenuImage() {
        // Для повышения производительности во всем приложении используем только
        // текстуры разрешением 512 x 512
        menuItemTexture = puzzleInfo.LoadTextureFromRes();

        // Если текстура последний раз создавалась с разрешением, отличным от textureSize, то уничтожается.
        // textureSize можно легко менять в редакторе.
        if (rTex != null && textureSize != rTex.width) {
            // Release frees the GPU memory and the object is destroyed; the texture is recreated
            // below at the new size.
            rTex.Release();
            DestroyImmediate(rTex);
            rTex = null;
        }

        //	Заново создается или берется из прошлого раза.
        if (rTex == null) {
            rTex = new RenderTexture(textureSize, textureSize, 0, RenderTextureFormat.ARGB32);
            rTex.Create();
        }

        // Both blits below overwrite the target completely, so its previous contents need not be
        // kept.
        rTex.DiscardContents();

        bevelMaterial.SetFloat("ImageScaleX", ImageScale);
        bevelMaterial.SetFloat("ImageScaleY", ImageScale);

        // Completed only when the star count is greater than the complexity taken as an integer;
        // e.g. with complexity 1, two stars are needed.
        isPuzzleCompleted = puzzleInfo.StarCount > (int)AppSettings.PuzzleComplexity;
        if (isPuzzleCompleted) {
            bevelMaterial.SetInt("Greyscale", 0);
            menuItemImage.color = Color.white;
            stars.ShowStars(puzzleInfo.StarCount);
        } else {
            bevelMaterial.SetInt("Greyscale", inactiveGreyscale ? 1 : 0);
            menuItemImage.color = inactiveColor;
            stars.HideStars();
        }

        // Отсутствует вторая часть функции Graphics.Blit(), которая использует предыдущий вариант.
        // Такой подход нас не устраивает из-за наличия белой маски, которую иначе не убрать.
        // Поэтому до применения материала, Graphics.Blit() вызывается с прозрачной текстурой, обнуляя тот самый слой.
        Graphics.Blit(GetTransparentTexture(), rTex);
        // Second pass draws the puzzle image through the bevel material onto the cleared target.
        Graphics.Blit(menuItemTexture, rTex, bevelMaterial);

        menuItemImage.texture = rTex;
    }

    void OnDestroy() {
        // Releases the GPU memory together with the item; the listener is removed so later
        // complexity changes do not reach a destroyed item.
        if (rTex) {
            rTex.Release();
            DestroyImmediate(rTex);
            rTex = null;
        }

        AppSettings.OnComplexityChanged.RemoveListener(UpdateMenuImage);
    }

    // вызывается при изменении размера объекта
    void OnRectTransformDimensionsChange() {
        // Runs on every size change, including layout passes, and each run is a full re-render.
        UpdateMenuImage();
    }

    public void SaveScrollPosition() {
        // Requires the direct parent to carry a MenuItemLoader, which CreateMenuItem arranges by
        // parenting items to its own transform.
        var menuItemLoader = rt.parent.GetComponent<MenuItemLoader>();
        menuItemLoader.SaveScrollPosition();
    }

}
