/*
 * Fills the level menu with one MenuItemBevel per puzzle of the current category, and falls back
 * to defaultCategoryName when no category is set. It labels the category and then scrolls so the
 * current puzzle sits near the middle of the viewport. Items only receive their puzzleInfo here
 * and render themselves in their own Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuItemLoader : MonoBehaviour {
    public MenuItemBevel menuItemPrefab;
    public Text categoryLabel;
    private List<PuzzleInfo> level;
    private static float scrollPosition = 0;

    public string defaultCategoryName = "pets";


    public RectTransform rt {
        get { return transform as RectTransform; }
    }

    void Start() {
        // Frees assets that are no longer referenced before this menu loads its textures.
        Resources.UnloadUnusedAssets();

        if (PuzzleLevels.currentCategory.Name == string.Empty) {
            PuzzleLevels.SetCurrentCategory(defaultCategoryName);
        }

        level = PuzzleLevels.GetCurrentLevel();

        if (categoryLabel) {
            categoryLabel.text = MyLang.Get(PuzzleLevels.currentCategory.Name, JALMENIA.GoogleDoc.LangSection.Animals);
        }

        LoadMenuItems();

        StartCoroutine(SetMenuPosition());
    }

    IEnumerator SetMenuPosition() {
        // Waiting one frame lets the new cells be laid out before the sizes are read.
        yield return 0;

        int idx = PuzzleLevels.GetCurrentPuzzleIdx();
        if (idx >= 0) {

            float width = (transform.parent.transform as RectTransform).rect.width;   // get rect width
            GridLayoutGroup grid = this.GetComponent<GridLayoutGroup>();    // get GridLayoutGroup attached

            float itemWidth = grid.cellSize.x + grid.spacing.x; // get width of one cell + distance between cells horisontally
            // Example: cell 200, spacing 20, idx 3 and viewport 600 give pos = 220 * 3.5 - 300 =
            // 470, which puts the item's center at the viewport center.
            float pos = itemWidth * (idx + 0.5f) - width / 2;// get position of selected item (we calculate "center" of item, that's why + 0.5f)
            // The lower bound of 0 stops the first items from being pulled right of the start. The
            // upper bound is the content's sizeDelta.x.
            pos = Mathf.Clamp( pos, 0, rt.sizeDelta.x ); // clamp values to be in Scroll rect

            Debug.Log("Pos = "+pos+"   idx = "+idx);
            // Content moves left to show later items, hence the negative x.
            rt.anchoredPosition = new Vector2(-pos, 0); // set new position to our scroll view
        }
    }

    IEnumerator SetMenuPosition2() {
        yield return new WaitForEndOfFrame();

        float posPercent = PuzzleLevels.GetCurrentPuzzlePosPercent();
        if (posPercent >= 0) {
            rt.anchoredPosition = new Vector2(-rt.sizeDelta.x * posPercent, 0);
        }

    }

    void LoadMenuItems() {
        ClearMenuItems();
        for (int i = 0; i < level.Count; i++) {
            PuzzleInfo puzzleInfo = level[i];
            CreateMenuItem(puzzleInfo);
        }
    }

    public void ClearMenuItems() {
        MenuItemBevel[] menuItems = GetComponentsInChildren<MenuItemBevel>();
        foreach (MenuItemBevel menuItem in menuItems) {
            Destroy(menuItem.gameObject);
        }
    }

    MenuItemBevel CreateMenuItem(PuzzleInfo puzzleInfo) {
        MenuItemBevel menuItem = Instantiate<MenuItemBevel>(menuItemPrefab);
        // SetParent keeps the world transform, so the scale is reset here too.
        menuItem.transform.SetParent(rt);
        menuItem.transform.localScale = new Vector3(1, 1, 1);
        // This must be assigned before the item's Start runs, because Start builds the image from
        // puzzleInfo.
        menuItem.puzzleInfo = puzzleInfo;
        return menuItem;
    }

    public void SaveScrollPosition() {
        scrollPosition = rt.anchoredPosition.x;
    }

    public void ResetScrollPosition() {
        scrollPosition = 0;
    }

}
