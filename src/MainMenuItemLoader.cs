/*
 * Builds one MainMenuItem per entry of PuzzleLevels.categories under its own rect, then restores
 * the horizontal scroll offset. The offset sits in a static field, so it outlives the loader when
 * the scene is reloaded.
 */
using System.Collections;
using UnityEngine;

public class MainMenuItemLoader : MonoBehaviour {
    public MainMenuItem mainMenuItemPrefab;
    private static float scrollPosition = 0;

    public RectTransform rt {
        get { return transform as RectTransform; }
    }

    void Start() {
        LoadMenuItems();
        // The saved x is applied after the items are created, and y is set to 0.
        rt.anchoredPosition = new Vector2(scrollPosition, 0);
    }

    IEnumerator SetMenuPosition2() {
        yield return new WaitForEndOfFrame();

        float posPercent = PuzzleLevels.GetCurrentPuzzlePosPercent();
        if (posPercent >= 0) {
            // A fraction of 0.25 with a content width of 2000 scrolls to x = -500. Negative
            // fractions leave the position unchanged.
            rt.anchoredPosition = new Vector2(-rt.sizeDelta.x * posPercent, 0);
        }

    }

    void LoadMenuItems() {
        // Old items are removed first. Destroy takes effect at the end of the frame, so they still
        // exist during this call.
        ClearMenuItems();
        for (int i = 0; i < PuzzleLevels.categories.Count; i++) {
            PuzzleCategory category = PuzzleLevels.categories[i];
            CreateMenuItem(category);
        }
    }

    public void ClearMenuItems() {
        MainMenuItem[] menuItems = GetComponentsInChildren<MainMenuItem>();
        foreach (MainMenuItem menuItem in menuItems) {
            Destroy(menuItem.gameObject);
        }
    }

    MainMenuItem CreateMenuItem(PuzzleCategory category) {
        MainMenuItem menuItem = Instantiate<MainMenuItem>(mainMenuItemPrefab);
        // SetParent keeps the world transform by default, so the scale is reset to 1 afterwards.
        menuItem.transform.SetParent(rt);
        menuItem.transform.localScale = new Vector3(1, 1, 1);
        menuItem.Init(category);
        return menuItem;
    }

    public void SaveScrollPosition() {
        scrollPosition = rt.anchoredPosition.x;
    }

    public void ResetScrollPosition() {
        scrollPosition = 0;
    }
}
