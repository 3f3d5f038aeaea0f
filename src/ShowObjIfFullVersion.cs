/*
 * Keeps obj active while not every category is purchased, and rechecks on each OnPurchasedChanged
 * event from Start until the object is destroyed.
 */
using UnityEngine;

public class ShowObjIfFullVersion : MonoBehaviour
{
    public GameObject obj;
	// Use this for initialization
	void Start ()
    {
        AppSettings.OnPurchasedChanged.AddListener(UpdateVisibility);
        UpdateVisibility();
    }
	
    public void UpdateVisibility()
    {
        obj.SetActive(!PuzzleLevels.IsAllCategoriesPurchased());
    }

    void OnDestroy()
    {
        AppSettings.OnPurchasedChanged.RemoveListener(UpdateVisibility);
    }
}
