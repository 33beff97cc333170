/*
 * Unity IAP store listener. Start registers two non-consumable products and begins asynchronous
 * initialization. Once OnInitialized stores the controller and extension provider, the buy methods
 * can start purchases. Completed purchases arrive in ProcessPurchase, which turns them into
 * PlayerData flags. The controller and provider are static, so they survive across instances and
 * scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager:MonoBehaviour, IStoreListener
{

	/// <summary>
	/// Awake assigns this on every instance, so it points to the most recently woken one.
	/// </summary>
	public static IAPManager instance {get;set;}
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string prenium_game = "unlock_all";
    public static string no_ads = "disable_ads";

    public static string kProductIDSubscription = "subscription";


    void Awake()
    {
        instance = this;
    }

    // Start() is called before the first frame update
    void Start()
    {
        // A later instance skips initialization once the static controller already exists.
        if (m_StoreController == null)
		{
			InitializePurchasing();
		}
    }

	public void InitializePurchasing() {
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(prenium_game, ProductType.NonConsumable);
		builder.AddProduct(no_ads, ProductType.NonConsumable);

		// Initialize returns at once. The outcome arrives later through OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// Both fields are set together in OnInitialized. Until then, buying and restoring only log
		// a failure.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void BuyPreniumGame()
	{
        BuyProductID(prenium_game);
	}

    public void BuyNoAds()
    {
        BuyProductID(no_ads);
    }

	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			// WithID gives null for an id that is not registered with the builder.
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// The result comes back asynchronously, through ProcessPurchase or
				// OnPurchaseFailed.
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

		// Restoring is attempted only on the iOS and macOS players. Other platforms only log.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// The callback only reports the restore's success flag. Restored products are
			// delivered through ProcessPurchase like new purchases.
			apple.RestoreTransactions((result) => 
			{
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


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Ordinal, case-sensitive comparison, so ids must match the registered strings exactly.
		if(String.Equals(args.purchasedProduct.definition.id, prenium_game, StringComparison.Ordinal))
		{
			PlayerData.changeToAllSkins();

			Debug.Log("You just bought prenium game");
		}
		else if(String.Equals(args.purchasedProduct.definition.id, no_ads, StringComparison.Ordinal))
		{
			PlayerData.changeToNoAds();
			Debug.Log("You are free of ads");
		}
		else 
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

        // Complete is returned for recognized and unrecognized products alike, so no purchase is
        // left pending with the store.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
	    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

}
