/*
 * Runs in-app purchases through Unity IAP as the store listener. Start registers nine products and
 * begins asynchronous initialization, and OnInitialized keeps the controller and extension
 * provider in static fields that every buy or restore checks first. Each Buy_* method passes one
 * product ID to BuyProductID, whose result arrives later in ProcessPurchase or OnPurchaseFailed.
 * Results reach the UI only by SendMessage to scene objects found by name: Popup_Shop_Object
 * first, then Popup_NoAdsShop_Object. Those objects must be active for GameObject.Find to see
 * them.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using COMMON;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These are static, so the store connection is not tied to one instance; they are set only in
    /// OnInitialized and cleared in OnDestroy.
    /// </summary>
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;


	private static IAPManager instance;

	/// <summary>
	/// Returns the instance registered in Awake, or searches the scene if none is set. If no
	/// IAPManager exists, it logs an error and returns null.
	/// </summary>
	public static IAPManager GetInstance()
	{
		if( !instance )
		{
			instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;

			if( !instance )
			{
				Debug.LogError("Singleton Error");
			}
		}

		return instance;
	}

	void OnDestroy()
	{

		// Resetting the static store references makes the next instance's Start initialize
		// purchasing again.
		m_StoreController = null;
        m_StoreExtensionProvider = null;
        PRODUCT_HINT_1 = null;
        PRODUCT_HINT_2 = null;
        PRODUCT_HINT_3 = null;
        PRODUCT_HINT_INFINITE = null;
        PRODUCT_MAGNETIC_1 = null;
        PRODUCT_MAGNETIC_2 = null;
        PRODUCT_MAGNETIC_3 = null;
        PRODUCT_MAGNETIC_INFINITE = null;
        PRODUCT_NOADS = null;
		instance = null;
	}

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Registered eagerly, so GetInstance returns this object as soon as it has woken, without
        // a scene search.
        instance = this;
    }

    // Use this for initialization
    void Start()
        {
            // Skips initialization when an earlier instance already connected the static
            // controller.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        /// <summary>
        /// Product IDs handed to the configuration builder and matched ordinally against
        /// definition.id in ProcessPurchase. They must equal the IDs configured in the store.
        /// </summary>
        public static string PRODUCT_HINT_1 = "android_iap_hint_1";
        public static string PRODUCT_HINT_2 = "android_iap_hint_2";
        public static string PRODUCT_HINT_3 = "android_iap_hint_3";
        public static string PRODUCT_HINT_INFINITE = "android_iap_hint_infinite";
        public static string PRODUCT_MAGNETIC_1 = "android_iap_magnetic_1";
        public static string PRODUCT_MAGNETIC_2 = "android_iap_magnetic_2";
        public static string PRODUCT_MAGNETIC_3 = "android_iap_magnetic_3";
        public static string PRODUCT_MAGNETIC_INFINITE = "android_iap_magnetic_infinite";

        public static string PRODUCT_NOADS = "android_iap_noads";

        public void InitializePurchasing()
        {

            // Prevents registering the products a second time once the store has connected.
            if (IsInitialized())
            {
                return;
            }
            Debug.Log("InitializePurchasing");
            // The three-count packs are consumables that can be bought again and again. The
            // infinite packs and ad removal are non-consumables, owned once and eligible for
            // restoration.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // add your products...
            builder.AddProduct(PRODUCT_HINT_1, ProductType.Consumable);
            builder.AddProduct(PRODUCT_HINT_2, ProductType.Consumable);
            builder.AddProduct(PRODUCT_HINT_3, ProductType.Consumable);
            builder.AddProduct(PRODUCT_MAGNETIC_1, ProductType.Consumable);
            builder.AddProduct(PRODUCT_MAGNETIC_2, ProductType.Consumable);
            builder.AddProduct(PRODUCT_MAGNETIC_3, ProductType.Consumable);
            builder.AddProduct(PRODUCT_HINT_INFINITE, ProductType.NonConsumable);
            builder.AddProduct(PRODUCT_MAGNETIC_INFINITE, ProductType.NonConsumable);
            builder.AddProduct(PRODUCT_NOADS, ProductType.NonConsumable);

            // Initialization is asynchronous: this returns at once, and the result arrives at
            // OnInitialized or OnInitializeFailed. Any buy before then takes the not-initialized
            // path.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // True only after OnInitialized has run; both references stay null while
            // initialization is pending or after it has failed.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


        /// <summary>
        /// Each Buy_* method maps one product ID onto BuyProductID.
        /// </summary>
        public void Buy_Hint_1()
        {
            BuyProductID(PRODUCT_HINT_1);
        }
        public void Buy_Hint_2()
        {
            BuyProductID(PRODUCT_HINT_2);
        }
        public void Buy_Hint_3()
        {
            BuyProductID(PRODUCT_HINT_3);
        }
        public void Buy_Hint_Infinite()
        {
            BuyProductID(PRODUCT_HINT_INFINITE);
        }
        public void Buy_Magnetic_1()
        {
            BuyProductID(PRODUCT_MAGNETIC_1);
        }
        public void Buy_Magnetic_2()
        {
            BuyProductID(PRODUCT_MAGNETIC_2);
        }
        public void Buy_Magnetic_3()
        {
            BuyProductID(PRODUCT_MAGNETIC_3);
        }
        public void Buy_Magnetic_Infinite()
        {
            BuyProductID(PRODUCT_MAGNETIC_INFINITE);
        }

    public void Buy_NoAds()
    {
        BuyProductID(PRODUCT_NOADS);
    }
        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing
                // system’s products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // From here the purchase is in flight, and the UI waits for ProcessPurchase or
                    // OnPurchaseFailed to clear its loading state.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                // The product is missing or cannot be bought. Whichever shop popup is found is
                // told to hide its loading indicator and show the failure; if neither popup is
                // found, nothing is shown.
                GameObject obj = GameObject.Find("Popup_Shop_Object");
                if (obj != null)
                {
                    // SendMessage calls the named method on the object's components by exact
                    // string, so these names must match the receiving methods' spelling.
                    obj.SendMessage("Hide_BuyLoding");
                    obj.SendMessage("Show_BuyFailed");
                }
                else
                {
                    GameObject obj2 = GameObject.Find("Popup_NoAdsShop_Object");
                    if (obj2 != null)
                    {
                        obj2.SendMessage("Hide_BuyLoding");
                        obj2.SendMessage("Show_BuyFailed");
                    }
                }
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            // Gives the same failure notice as above, here for a store that has not finished
            // initializing.
            GameObject obj = GameObject.Find("Popup_Shop_Object");
            if (obj != null)
            {
                obj.SendMessage("Hide_BuyLoding");
                obj.SendMessage("Show_BuyFailed");
            }
            else
            {
                GameObject obj2 = GameObject.Find("Popup_NoAdsShop_Object");
                if (obj2 != null)
                {
                    obj2.SendMessage("Hide_BuyLoding");
                    obj2.SendMessage("Show_BuyFailed");
                }
            }
        }
        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.

        public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Restore feedback goes to the Button_Restore object, not to a shop popup.
            GameObject obj = GameObject.Find("Button_Restore");
            if (obj != null)
            {
                obj.SendMessage("Hide_BuyLoding");
                obj.SendMessage("Show_BuyFailed");
            }
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // This callback runs once when the restore pass ends and messages Button_Restore
                // the same way whatever the result. Each restored product is delivered separately
                // through ProcessPurchase.
                GameObject obj = GameObject.Find("Button_Restore");
                if (obj != null)
                {
                    obj.SendMessage("Hide_BuyLoding");
                    obj.SendMessage("Show_BuyFailed");
                }
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

            });
        }
        // Otherwise ...
        else
        {
            // On platforms other than Apple, the restore button gets the failure notice
            // immediately.
            GameObject obj2 = GameObject.Find("Button_Restore");
            if (obj2 != null)
            {
                obj2.SendMessage("Hide_BuyLoding");
                obj2.SendMessage("Show_BuyFailed");
            }
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

        }
}


//  
// --- IStoreListener
//

public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        
    }


/// <summary>
/// The static store references stay null, so later buys and restores take their not-initialized
/// paths. Nothing here retries.
/// </summary>
public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharvesting logs. 
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
{
    // Every purchase delivered here, whether bought now or restored, first clears the loading
    // indicator on whichever shop popup is found.
    GameObject obj2 = GameObject.Find("Popup_Shop_Object");
    if (obj2 != null)
    {
        obj2.SendMessage("Hide_BuyLoding");
    }else
    {
        GameObject obj3 = GameObject.Find("Popup_NoAdsShop_Object");
        if(obj3 != null)
        {
            obj3.SendMessage("Hide_BuyLoding");
        }
    }

    // Dispatches on the product ID with an exact, case-sensitive comparison. The consumable
    // branches only forward a completion message to the shop popup, so when that popup is not
    // found nothing is granted for them here.
    if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_HINT_1, StringComparison.Ordinal))
    {
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Hint_1_Complete");
        }
        Debug.Log("Buy_Hint_1");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_HINT_2, StringComparison.Ordinal))
    {
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Hint_2_Complete");
           
        }
        Debug.Log("Buy_Hint_2");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_HINT_3, StringComparison.Ordinal))
    {
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Hint_3_Complete");
           
        }
        Debug.Log("Buy_Hint_3");
    }

     else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_HINT_INFINITE, StringComparison.Ordinal))
     {
        // If the shop popup is open, granting is left to its Shop_Buy_Hint_infinity_Complete
        // handler.
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Hint_infinity_Complete");

        }
        else
        {
            // With no shop popup open, the infinite-hint grant is written straight to saved data.
            // It also turns ads off and hides the no-ads button.
            DataManager.Shard.Save_Data("HintCount", "infinite");
            DataManager.Shard.Save_Data("NoAds", "true");
            GameObject buy = GameObject.Find("Button_NoAds");
            if (buy != null)
            {
                buy.SetActive(false);
            }
            
        }
        Debug.Log("Buy_Hint_Infinite");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MAGNETIC_1, StringComparison.Ordinal))
    {
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Magnetic_1_Complete");
           
        }       
        Debug.Log("Buy_Magnetic_1");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MAGNETIC_2, StringComparison.Ordinal))
    {
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Magnetic_2_Complete");
          
        }
        Debug.Log("Buy_Magnetic_2");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MAGNETIC_3, StringComparison.Ordinal))
    {
        GameObject obj = GameObject.Find("Popup_Shop_Object");
        if (obj != null)
        {
            obj.SendMessage("Shop_Buy_Magnetic_3_Complete");
               
            }       
        Debug.Log("Buy_Magnetic_3");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MAGNETIC_INFINITE, StringComparison.Ordinal))
    {

        GameObject obj = GameObject.Find("Popup_Shop_Object");
            if (obj != null)
            {
            obj.SendMessage("Shop_Buy_Magnetic_infinity_Complete");
        }
            else
            {
            // Uses the same direct fallback as the infinite-hint case, here for the magnetic
            // count, and also sets NoAds.
            DataManager.Shard.Save_Data("MagneticCount", "infinite");
            DataManager.Shard.Save_Data("NoAds", "true");
            GameObject buy = GameObject.Find("Button_NoAds");
            if (buy != null)
            {
                buy.SetActive(false);
            }
            
            }       
        Debug.Log("Buy_Magnetic_Infinite");
    }

    else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NOADS, StringComparison.Ordinal))
    {
            // Ad removal reports to the no-ads popup, not the main shop. Without that popup, NoAds
            // is saved and the no-ads button hidden directly.
            GameObject obj = GameObject.Find("Popup_NoAdsShop_Object");
            if (obj != null)
            {
                obj.SendMessage("Shop_Buy_NoAds_Complete");
            }
            else
            {
                DataManager.Shard.Save_Data("NoAds", "true");
                GameObject buy = GameObject.Find("Button_NoAds");
                if (buy != null)
                {
                    buy.SetActive(false);
                }
            }
                Debug.Log("Buy_NoAds");
    }

   else{
        //인식되지 않은 프로덕트
        Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
    }

    // Complete tells Unity IAP the purchase is finished, so consumables are consumed and the
    // transaction is not delivered again. Unrecognized IDs are completed as well.
    return PurchaseProcessingResult.Complete;
}


public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
{
    // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
    // this reason with the user to guide their troubleshooting actions.
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
    // Uses the same failure notice as BuyProductID: the main shop popup first, then the no-ads
    // popup.
    GameObject obj = GameObject.Find("Popup_Shop_Object");
    if (obj != null)
    {
        obj.SendMessage("Hide_BuyLoding");
        obj.SendMessage("Show_BuyFailed");
    }else
    {
        GameObject obj2 = GameObject.Find("Popup_NoAdsShop_Object");
        if(obj2 != null)
        {
            obj2.SendMessage("Hide_BuyLoding");
            obj2.SendMessage("Show_BuyFailed");
        }
    }
}
}
