/*
 * At Start, reads the full-version AppInfo of the current app and shows the sprite named after its
 * id from the AdIcons resources folder on the required Image.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LoadFullGameImage : MonoBehaviour {
    void Start() {
        AppInfo fullVersionAppInfo = AppInfo.CurrentAppInfo.fullVersionAppInfo;
        if (fullVersionAppInfo == null) {
            Debug.LogError("AppInfo.CurrentAppInfo.fullVersionAppInfo != null");
            return;
        }

        // Concatenating with an empty string gives the id's string form, which is the sprite's
        // name.
        string imgName = string.Empty + fullVersionAppInfo.id;
        LoadImage(imgName);
    }

    /// <summary>
    /// A sprite that cannot be loaded only logs an error and leaves the Image unchanged.
    /// </summary>
    public void LoadImage (string imgName) {
        string path = "AdIcons/" + imgName;
        Sprite sprite = Resources.Load<Sprite> (path);
        if (sprite != null) {
            Image imgComponent = GetComponent<Image> ();
            imgComponent.sprite = sprite;
        } else {
            Debug.LogError("* Sprite not found: " + path );
        }
    }
}
