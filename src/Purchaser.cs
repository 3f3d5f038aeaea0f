using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using UnityEngine.Analytics;

[RequireComponent(typeof(MyPopupOpener))]
public class Purchaser : MonoBehaviour, IStoreListener
{

    private static IStoreController m_StoreController = null;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider;    // The store-specific Purchasing subsystems.

    public static Purchaser purchaser = null;

    public AskForReviewAfterPurchase askForReviewAfterPurchase;

    public const string FullVersionInAppId = "full_version";
    public const string FullVersionSaleInAppId = "full_version_sale";

    static bool isPopUpEnabled = false;

    MyPopupOpener popupOpener = null;

    //***************================================***********
    // Use this for initialization
    void Start()
    {
        if (purchaser)
        {
            Destroy(gameObject);
        }
        else
        {
            // No popup may appear until the user starts a buy or a restore.
            isPopUpEnabled = false;
            popupOpener = GetComponent<MyPopupOpener>();
            Log("Start()");
            // This instance is registered and kept across scenes only while no controller exists
            // yet.
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
                purchaser = this;
                DontDestroyOnLoad(transform.gameObject);
            }
        }
    }

    void Log(string s)
    {
        Debug.Log("Purchaser: " + s);
    }

    /// <summary>
    /// The product ID is the app's name extension plus the product name, with hyphens replaced and
    /// the result lower-cased: with extension "x", "Sea-Animals" gives "x.sea_animals".
    /// </summary>
    static string MakeProductId(string productName)
    {
        string productId = (AppInfo.CurrentAppInfo.appNameExt + "." + productName).Replace('-', '_').ToLower();
        return productId;
    }

    /// <summary>
    /// Registers both full-version products plus one non-consumable per paid category; free
    /// categories have no store product. It returns early once both references are set.
    /// </summary>
    public void InitializePurchasing()
    {
        Log("InitializePurchasing()");
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(MakeProductId(FullVersionInAppId), ProductType.NonConsumable);
        builder.AddProduct(MakeProductId(FullVersionSaleInAppId), ProductType.NonConsumable);
        foreach (PuzzleCategory category in PuzzleLevels.categories)
        {
            if (!category.IsFree)
                builder.AddProduct(MakeProductId(category.Name), ProductType.NonConsumable);
        }

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Setting isPopUpEnabled marks this as a user action, so the next result may show a popup.
    /// </summary>
    void BuyProductID(string productId)
    {
        Log("BuyProductID(" + productId + ")");
        isPopUpEnabled = true;
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Log("Purchase Failed, Product " + productId + " is not available for purchase");
                AM.LogEvent("Purchase Failed", productId, "product is not available", DaysFromInstall.GetDaysStr(), string.Empty+DaysFromInstall.GetRunDayCount());
                ShowErrorPopup(MyLang.Get("PurchaseFailed") +"\nProduct " + productId + " is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet and retry initialization.
            ShowErrorPopup(MyLang.Get("PurchaseFailed") + "\n" + MyLang.Get("CheckYourInternetConnection"));
            AM.LogEvent("Purchase Failed", productId, "not initialized", DaysFromInstall.GetDaysStr(), string.Empty + DaysFromInstall.GetRunDayCount());
            InitializePurchasing();
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        Log("RestorePurchases()");
        isPopUpEnabled = true;
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring.
            ShowErrorPopup("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Log("OnInitialized: PASS");
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        UpdatePurchases();
    }

    void _UpdateLabel()
    {
        Text t = GetComponent<Text>();
    }

    /// <summary>
    /// Rebuilds ownership from store receipts. Each paid category follows its own receipt, and
    /// IsPurchased is true only if either full-version product has one. Without a controller,
    /// IsPurchased is forced to false and category flags are left unchanged.
    /// </summary>
    public void UpdatePurchases()
    {
        if (m_StoreController == null)
        {
            Debug.LogError("(m_StoreController == null");
            AppSettings.IsPurchased = false;
            return;
        }
        bool isFullVersionPurchased = false;
        foreach (Product p in m_StoreController.products.all)
        {
            Log("id:" + p.definition.id + " Available: " + p.availableToPurchase + " Price: " +
                p.metadata.localizedPriceString + " hasReceipt:" + p.hasReceipt + " Title:" +
                p.metadata.localizedTitle + " Descr:" + p.metadata.localizedDescription);
            if (p.definition.id == MakeProductId(FullVersionInAppId) ||
                p.definition.id == MakeProductId(FullVersionSaleInAppId))
            {
                if (p.hasReceipt)
                    isFullVersionPurchased = true;
            }
            else
            {
                bool isFound = false;
                foreach (PuzzleCategory category in PuzzleLevels.categories)
                {
                    if (!category.IsFree)
                    {
                        if (p.definition.id == MakeProductId(category.Name))
                        {
                            isFound = true;
                            // A category that was stored as bought but now has no receipt is
                            // logged as "Purchase Cleared" before its flag is reset.
                            if (category.IsPurchased && !p.hasReceipt)
                            {
                                AM.LogEvent("Purchase Cleared", category.Name, DaysFromInstall.GetDaysStr(), string.Empty + DaysFromInstall.GetRunDayCount());
                            }
                            category.IsPurchased = p.hasReceipt;
                            Log("UpdatePurchases(), " + category.Name + ": " + category.IsPurchased);
                            break;
                        }
                    }
                }
                // A store product that matches neither full-version ID nor a paid category is
                // reported as an error.
                if (!isFound)
                {
                    Debug.LogError("InApp product not found: " + p.definition.id);
                }
            }
        }
        if (AppSettings.IsPurchased && !isFullVersionPurchased)
        {
            AM.LogEvent("Purchase Cleared", "IsPurchased true->false", DaysFromInstall.GetDaysStr(), string.Empty + DaysFromInstall.GetRunDayCount());
        }
        else
        {
            Log("UpdatePurchases(): " + isFullVersionPurchased);
        }
        AppSettings.IsPurchased = isFullVersionPurchased;
    }

    /// <summary>
    /// Always buys the regular full-version product, never the sale one. It needs a started
    /// Purchaser, because purchaser stays null until then.
    /// </summary>
    public static void BuyFullVersion()
    {
        purchaser.BuyProductID(MakeProductId(FullVersionInAppId));
    }
    public static void BuyCategory(string categoryName)
    {
        purchaser.BuyProductID(MakeProductId(categoryName));
    }

    public static string GetFullVersionPrice(bool isSalePrice = false)
    {
        if (isSalePrice)
            return GetProductPrice(MakeProductId(FullVersionSaleInAppId));
        else
            return GetProductPrice(MakeProductId(FullVersionInAppId));
    }
    public static string GetSaleDiscount(bool isSalePrice = false)
    {
        Product pSale = FindProduct(MakeProductId(FullVersionSaleInAppId));
        Product pFullOrigin = FindProduct(MakeProductId(FullVersionInAppId));
        // Both products must be found, which means initialized and available to purchase. The sale
        // price must exceed 0.01 before it is used as a divisor. A full price of 3 and a sale
        // price of 4 give 1 - 3/4, which is 25%.
        if (pSale != null && pFullOrigin != null && pFullOrigin.availableToPurchase && pSale.metadata.localizedPrice > new decimal(0.01))
        {
            int percent = Mathf.RoundToInt((float)((new decimal(1.0) - pFullOrigin.metadata.localizedPrice / pSale.metadata.localizedPrice) * 100));
            return percent + "%";
        }
        else
            return string.Empty;
    }

    public static string GetCategoryPrice(string categoryName)
    {
        return GetProductPrice(MakeProductId(categoryName));
    }

    /// <summary>
    /// Returns null when no Purchaser exists. Returns string.Empty when the product is unknown,
    /// unavailable or the store is not initialized.
    /// </summary>
    static string GetProductPrice(string productId)
    {
        if (!purchaser)
            return null;

            purchaser.Log("GetProductPrice: " + productId);
        Product product = FindProduct(productId);
        return product == null ? string.Empty : product.metadata.localizedPriceString;
    }
    /// <summary>
    /// Returns only products that are currently available to purchase.
    /// </summary>
    static Product FindProduct(string productId)
    {
        if (!purchaser)
            return null;

        if (purchaser.IsInitialized())
        {
            foreach (Product p in m_StoreController.products.all)
            {
                purchaser.Log("id:" + p.definition.id + " Available: " + p.availableToPurchase + " Price: " +
                    p.metadata.localizedPriceString + " hasReceipt:" + p.hasReceipt + " Title:" +
                    p.metadata.localizedTitle + " Descr:" + p.metadata.localizedDescription);
                if (productId == p.definition.id && p.availableToPurchase)
                {
                    return p;
                }
            }
        }
        return null;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Log("OnInitializeFailed InitializationFailureReason:" + error);
        // With the controller still null, this resets IsPurchased to false.
        UpdatePurchases();
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        // The product is a non-consumable product. Either a) it has been purchased before 
        // and its purchase restored as the app has been reinstalled or b) the user has signed on to
        // or signed off their Apple ID.
        if (args.purchasedProduct.hasReceipt)
        {
            // The same purchase is logged both through AM and as a Unity Analytics custom event,
            // with price, currency and install-day context.
            AM.LogEvent("Purchase Success", args.purchasedProduct.definition.id, args.purchasedProduct.metadata.localizedPriceString,
                "RewardVideo: " + RewardLevelUnlocker.IsShowRewardVideoDialog() + ", KeepPuzzles:" + AppSettings.KeepPuzzlesAssembled,
                "Days:" + DaysFromInstall.GetDays("InstallDay") + " RunDays:" + DaysFromInstall.GetRunDayCount());
            {
                string eventName = "Purchase_Success";
                Dictionary<string, object> parameter = new Dictionary<string, object>();
                parameter.Add("ProductId", args.purchasedProduct.definition.id);
                parameter.Add("localizedPriceStr", args.purchasedProduct.metadata.localizedPriceString);
                parameter.Add("localizedPrice", args.purchasedProduct.metadata.localizedPrice);
                parameter.Add("isoCurrencyCode", args.purchasedProduct.metadata.isoCurrencyCode);
                parameter.Add("RewardVideoShow", RewardLevelUnlocker.IsShowRewardVideoDialog());
                parameter.Add("KeepPuzzlesAssembled", AppSettings.KeepPuzzlesAssembled);
                parameter.Add("Day", DaysFromInstall.GetDays("InstallDay"));
                parameter.Add("RunDay", DaysFromInstall.GetRunDayCount());
                AnalyticsEvent.Custom(eventName, parameter);
            }
            ShowOkPopup(MyLang.Get("ThanksForPurchase"));
            DoYouLikeThisApp.UserDislikeTheApp = false;
        }

        UpdatePurchases();
        // Complete tells Unity IAP the transaction is finished, so it is not delivered again.
        // Ownership itself comes from receipts in UpdatePurchases.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // A cancellation, or a failure the user did not start, is only logged.
        if (isPopUpEnabled && failureReason != PurchaseFailureReason.UserCancelled)
        {
            AM.LogEvent("Purchase Failed", product.definition.id, string.Empty + failureReason, DaysFromInstall.GetDaysStr(), string.Empty + DaysFromInstall.GetRunDayCount());
            ShowErrorPopup(MyLang.Get("PurchaseFailed") + "\n(" + failureReason + ")");
        }
        UpdatePurchases();
    }
    /// <summary>
    /// Each popup request clears the flag, so at most one popup follows a user action.
    /// </summary>
    public void ShowErrorPopup(string s)
    {
                if (isPopUpEnabled)
        {
            Log("popup: " + s);
            popupOpener.OpenPopup(s);
        }
        else {
            Log("no_popup: " + s);
        }
        isPopUpEnabled = false;
    }
    public void ShowOkPopup(string s)
    {
        if (isPopUpEnabled)
        {
            Log("popup: " + s);
            popupOpener.OpenPopup(s, OnOkDialogClosed);
        }
        else
        {
            Log("no_popup: " + s);
        }
        isPopUpEnabled = false;
    }

    /// <summary>
    /// Asks for a review after the thank-you popup closes, if a handler is assigned.
    /// </summary>
    private void OnOkDialogClosed(MyPopup myPopup)
    {
        if (askForReviewAfterPurchase)
        {
            askForReviewAfterPurchase.OnPurchaseSuccesful();
        }
    }
}
