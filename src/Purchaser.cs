/*
 * Wraps Unity IAP as a static singleton store listener for two products: a non-consumable that
 * removes ads and a consumable skip. Initialize creates the instance and starts store setup. The
 * store later calls OnInitialized, and only after that do buying and restoring proceed. Completed
 * purchases go out through OnPurchase and failures through OnFailed for scene scripts to handle,
 * and every OnPurchase listener is dropped whenever a scene loads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Purchaser : IStoreListener
{
    [System.Serializable]
    public class OnPurchaseEvent : UnityEvent<PurchaseEventArgs> { }
    [System.Serializable]
    public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

    public static string PRODUCT_REMOVE_ADS = "com.torbeto.bvsb.removeads";
    public static string PRODUCT_SKIP = "com.torbeto.bvsb.skip2";

    /// <summary>
    /// These are static so they outlive scenes, and a non-null pair is what IsInitialized treats as
    /// ready.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public OnPurchaseEvent OnPurchase;
    public OnPurchaseFailedEvent OnFailed;

    public static Purchaser Instance { get; set; }

    public static void Initialize()
    {
        // The check uses the store controller, not Instance, so until OnInitialized runs, each
        // call replaces Instance with a fresh object and starts store initialization again.
        if (m_StoreController == null)
        {
            Instance = new Purchaser();
            Instance.OnPurchase = new OnPurchaseEvent();
            Instance.OnFailed = new OnPurchaseFailedEvent();
            Instance.InitializePurchasing();
        }
    }

    void InitializePurchasing()
    {
        // This handler is added each time this method runs. It clears the previous scene's
        // subscribers; Start in the new scene runs after sceneLoaded, so subscriptions made there
        // survive.
        SceneManager.sceneLoaded += delegate { OnPurchase.RemoveAllListeners(); };
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_SKIP, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyRemoveAds()
    {
        BuyProductID(PRODUCT_REMOVE_ADS);
    }

    public void BuySkip()
    {
        BuyProductID(PRODUCT_SKIP);
    }

    void BuyProductID(string productId)
    {
        if (string.IsNullOrEmpty(productId))
        {
            return;
        }
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID gives null for an id the store does not know, so this also covers products
            // missing from the configuration.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only on Apple platforms; on other platforms it only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only reports the outcome. Restored items arrive through
            // ProcessPurchase, which fires OnPurchase as for a new purchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returns Complete right after the listeners run, so the store finishes the transaction even
    /// when no listener is subscribed to grant the item.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: Product: '{0}'", args.purchasedProduct.definition.id));

        OnPurchase.Invoke(args);

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        OnFailed.Invoke(product, failureReason);

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
