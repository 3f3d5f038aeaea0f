/*
 * Opens popups under the main canvas and runs a flow of parental gate first, then the action.
 * ShowRewardedVideo records the pending action in _state and opens the gate. ParentalGateAccept
 * performs whichever action is pending and clears it, and ParentalGateCancel just clears it.
 * Purchase and restore actions also close this object's popup after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoHelper : MonoBehaviour {

	[Header("Popup Dialog Prefabs")]
    public GameObject unlockLevelDialogPrefab;
    public GameObject parentalGatePrefab;
    public GameObject messageDialogPrefab;
    public Canvas canvas;

    private PurchaseState _state = PurchaseState.none;

    public float openUrlDelay = 0.5f;
    public float closeDialogDelay = 0.4f;
    /// <summary>
    /// Static, so all helpers share one window. Starting at -1000 lets the first check pass.
    /// </summary>
    private static float purchaseTime = -1000f;

    private enum PurchaseState
    {
        none = 0,
        purchaseLevel = 1,
        purchaseFullVersion = 2,
        restore = 3,
        rewardedVideo = 4
    }

    // Use this for initialization
    protected void Start()
    {
        // najdi a pripadne nahrad canvas
        if (!canvas)
        {
            GameObject[] rootCanvases = GameObject.FindGameObjectsWithTag("Main Canvas");
            if (rootCanvases.Length > 0)
            {
                canvas = rootCanvases[0].GetComponent<Canvas>();
            }
            else
            {
                Debug.LogError("Main Canvas tag not found!");
            }
        }
    }

    /// <summary>
    /// Returns true and restarts the window only after more than 5 s. Example: true at 10 s, false
    /// at 13 s, true at 15.1 s.
    /// </summary>
    private bool IsTimeoutRiched()
    {
        if (Time.realtimeSinceStartup - purchaseTime > 5f)
        {
            purchaseTime = Time.realtimeSinceStartup;
            return true;
        }
        return false;
    }

    public void ShowRewardedVideo() {
		if (AdMan.CanShowRewardedVideo()) {
			// ukaz parental gate
			_state = PurchaseState.rewardedVideo;
			// Set on the prefab so the gate created from it reports back to this object.
			parentalGatePrefab.GetComponent<ParentalGate>().messageReceiver = this.gameObject;

            OpenPopup(parentalGatePrefab);
		}
		else {
        }
	}

    

    public void OpenPopup(GameObject popupPrefab)
    {
        GameObject go = Instantiate(popupPrefab);
        go.SetActive(true);
        go.transform.localScale = Vector3.zero;
        // Passing false keeps the local values, so the zero scale stays as set relative to the
        // canvas.
        go.transform.SetParent(canvas.transform, false);
        var popup = go.GetComponent<MyPopup>();
        popup.canvas = canvas;
        popup.Open();
    }

    void ParentalGateAccept()
    {
        // _state is cleared before each action, so a repeated accept does nothing.
        if (_state == PurchaseState.purchaseLevel) {
            _state = PurchaseState.none;
            Purchaser.BuyCategory(PuzzleLevels.currentCategory.Name);

			// Closing waits closeDialogDelay seconds and goes by method name through Invoke.
			Invoke("CloseDialog", this.closeDialogDelay);
        }

        if (_state == PurchaseState.purchaseFullVersion) {
            _state = PurchaseState.none;
            Purchaser.BuyFullVersion();

			Invoke("CloseDialog", this.closeDialogDelay);
        } else if (_state == PurchaseState.restore) {
            _state = PurchaseState.none;
            Purchaser.purchaser.RestorePurchases();

			Invoke("CloseDialog", this.closeDialogDelay);
        } else if (_state == PurchaseState.rewardedVideo) {
            _state = PurchaseState.none;
            // The rewarded-video path leaves the dialog open.
            AdMan.ShowRewardedVideo();
        }
    }

    void ParentalGateCancel()
    {
        this._state = PurchaseState.none;
    }

    void CloseDialog()
    {
		// zatvor dialog
		MyPopup popup = GetComponent<MyPopup>();
		// Only a MyPopup on this same object is closed; if there is none, nothing closes.
		if (popup) {
			popup.Close();
		}
	}

}
