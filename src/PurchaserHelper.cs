/*
 * Routes buy and restore buttons through an optional parental gate before calling Purchaser.
 * BuyLevel and BuyFullVersion record the request in _state, then open the gate popup when
 * AdMan.ParentalGatePurchase is set or accept at once when it is not; RestorePurchase always opens
 * the gate. ParentalGateAccept acts on the recorded state, clears it, starts the purchase or
 * restore, and closes this object's popup after closeDialogDelay; ParentalGateCancel only clears
 * the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaserHelper : MonoBehaviour
{
    public GameObject parentalGatePrefab;
    public Canvas canvas;

    enum PurchaseState { none, purchaseLevel, purchaseFullVersion, restore }
    PurchaseState _state = PurchaseState.none;
    public float openUrlDelay = 0.5f;
    public float closeDialogDelay = 0.4f;

    // Use this for initialization
    protected void Start()
    {
        // Without an assigned canvas, the first object tagged "Main Canvas" supplies it; popups
        // are parented to it.
        if (!canvas)
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Main Canvas");
            if (objs.Length > 0)
                canvas = objs[0].GetComponent<Canvas>();
            else
                Debug.LogError("Main Canvas tag not found!");
        }
    }

    static float purchaseTime = -1000;
    bool IsTimeoutRiched()
    {
        if (Time.realtimeSinceStartup - purchaseTime > 5)
        {
            purchaseTime = Time.realtimeSinceStartup;
            return true;
        }
        return false;
    }

    public void BuyLevel()
    {
        _state = PurchaseState.purchaseLevel;
        if (AdMan.ParentalGatePurchase)
        {
            // Set on the prefab before it is instantiated, so the gate copy inherits this object
            // as its message receiver.
            parentalGatePrefab.GetComponent<ParentalGate>().messageReceiver = gameObject;
            OpenPopup(parentalGatePrefab);
        }
        else {
            ParentalGateAccept();
        }
    }

    public void BuyFullVersion()
    {
        _state = PurchaseState.purchaseFullVersion;
        if (AdMan.ParentalGatePurchase)
        {
            parentalGatePrefab.GetComponent<ParentalGate>().messageReceiver = gameObject;
            OpenPopup(parentalGatePrefab);
        }
        else
        {
            ParentalGateAccept();
        }
    }

    public void RestorePurchase()
    {
        _state = PurchaseState.restore;
        parentalGatePrefab.GetComponent<ParentalGate>().messageReceiver = gameObject;
        OpenPopup(parentalGatePrefab);
    }

    public void OpenPopup(GameObject popupPrefab)
    {
            // The copy is activated and zero-scaled, parented without keeping its world position,
            // and given the canvas before Open is called with an empty message.
            GameObject popupObject = Instantiate(popupPrefab);
			popupObject.SetActive(true);
			popupObject.transform.localScale = Vector3.zero;
			popupObject.transform.SetParent(canvas.transform, false);

			MyPopup myPopup = popupObject.GetComponent<MyPopup>();
			myPopup.canvas = canvas;
			myPopup.Open(string.Empty);
    }

    private void ParentalGateAccept()
    {
        // Each branch resets _state before acting, so the purchaseLevel case does not also match
        // the full-version check below, and a repeated accept does nothing.
        if (_state == PurchaseState.purchaseLevel)
        {
            _state = PurchaseState.none;
            Purchaser.BuyCategory(PuzzleLevels.currentCategory.Name);
            Invoke("CloseDialog", closeDialogDelay);
        }
        if (_state == PurchaseState.purchaseFullVersion)
        {
            _state = PurchaseState.none;
            Purchaser.BuyFullVersion();
            Invoke("CloseDialog", closeDialogDelay);
        }
        else if (_state == PurchaseState.restore)
        {
            _state = PurchaseState.none;
            Purchaser.purchaser.RestorePurchases();
            Invoke("CloseDialog", closeDialogDelay);
        }
    }

    private void ParentalGateCancel()
    {
        _state = PurchaseState.none;
    }

    void CloseDialog()
    {
        MyPopup myPopup = GetComponent<MyPopup>();
        if (myPopup)
        {
            myPopup.Close();
        }
    }
}
