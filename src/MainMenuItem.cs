/*
 * Shows one category tile. Init loads the category picture from Resources, sets the localized name
 * and follows language changes, and the lock icon tracks the unlock state every frame. A click
 * saves the parent loader's scroll offset, selects the category, and then opens the level menu or
 * the unlock dialog.
 */
using JALMENIA.GoogleDoc;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuItem : MonoBehaviour {
    public RawImage rawImage;
    public Text label;
    public Image lockImage;
    private PuzzleCategory category;


    public void Init(PuzzleCategory category) {
        this.category = category;

        string path = "Images/" + category.Name + "/category";
        Texture2D tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
        // A missing picture is only logged, and rawImage is given the null texture.
        if (!tex) {
            Debug.LogError("MainMenuItem.Init(), not found: " + path);
        }
        rawImage.texture = tex;

        LocalizeLabel();
        // The handler is removed in OnDestroy so a destroyed tile is not called on a later
        // language change.
        Localization.OnLanguageChanged += LocalizeLabel;

        UpdateLockVisibility();
    }

    void LateUpdate() {
        UpdateLockVisibility();
    }

    public void UpdateLockVisibility() {
        lockImage.gameObject.SetActive(!category.IsCategoryUnlocked());
    }

    void OnDestroy() {
        Localization.OnLanguageChanged -= LocalizeLabel;
    }

    void LocalizeLabel() {
        label.text = MyLang.Get(category.Name, LangSection.Animals);
    }

    public void OnMenuItemClicked() {
        // Saving first lets MainMenuItemLoader restore this scroll offset in its Start when the
        // menu is loaded again.
        GetComponentInParent<MainMenuItemLoader>().SaveScrollPosition();
        PuzzleLevels.SetCurrentCategory(category.Name);

        if (PuzzleLevels.currentCategory.IsCategoryUnlocked()) {
            SceneLoader.LoadScene(SceneLoader.Scenes.LevelMenu);
        } else {
            RewardLevelUnlocker.ShowUnlockLevelDialog();
        }
        
    }
}
