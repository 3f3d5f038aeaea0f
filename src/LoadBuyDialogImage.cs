/*
 * Picks a Resources sprite path from AppInfo.Id at Start and puts it on the required Image,
 * logging an error if no sprite loads.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LoadBuyDialogImage : MonoBehaviour {
    void Start() {
        string imgName = "Puzzles/fox/image";
        switch (AppInfo.Id) {
            case AppInfo.ID.PuzzlesForKids:
                imgName = "Puzzles/fox/image";
                break;
            case AppInfo.ID.SafariPuzzles:
                imgName = "Puzzles/panda/image";
                break;
            case AppInfo.ID.DinoPuzzles:
                imgName = "Dino-Full-512";
                break;
            // Unknown app ids fall back to the fox image and log the id.
            default:
                imgName = "Puzzles/fox/image";
                Debug.LogError("* LoadBuyDialogImage: Unknown App: " + AppInfo.Id);
                break;
        }

        // Resources.Load returns null when no sprite is at that path; the Image then keeps its
        // current sprite.
        Sprite sprite = Resources.Load<Sprite>(imgName);

        if (sprite != null) {
            Image imgComponent = GetComponent<Image>();
            imgComponent.sprite = sprite;
        } else {
            Debug.LogError("* Sprite not found: " + imgName);
        }
    }
}
