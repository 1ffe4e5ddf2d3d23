/*
 * Sells three consumable cash packs through Unity IAP and stores the balance in PlayerPrefs under
 * "Cash". Start begins store initialization when no controller exists yet. OnInitialized stores
 * the controller and extensions in static fields, so later instances skip initialization. BuyCash
 * maps a pack number to a product ID and starts the purchase. ProcessPurchase credits the matching
 * amount and refreshes cashText.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;
public class Purchaser :MonoBehaviour, IStoreListener
{
	public static string cash1Key = "com.fg.coins10k";
	public static string cash2Key = "com.fg.coins50k";
	public static string cash3Key = "com.fg.coins110k";

	public Text cashText;

	/// <summary>
	/// Order matters: checkProductPurchase credits amounts by index, in the order 10000, 50000 and
	/// 110000.
	/// </summary>
	private string[] keysList = { cash1Key, cash2Key, cash3Key};	
	
	public GameObject ShowAdPanel;


	// Use this for initialization
	void Start () {
		// Checks the static controller, so a second menu instance reuses the store set up by the
		// first.
		if (m_StoreController == null ) {
			InitializePurchasing();
			checkProductPurchase();
		}
	}
	public void ShowAdbtn(){		
		AdManager.showAdMob ();
		ShowAdPanel.SetActive (false);
	}
	
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	
	public void InitializePurchasing() {
		if (IsInitialized()) {
			return;
		}
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string key in keysList) {
			builder.AddProduct(key, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}
	
	private bool IsInitialized() {
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	/// <summary>
	/// Pack numbers other than 1, 2 or 3 do nothing.
	/// </summary>
	public void BuyCash(int pack) {
		if (pack == 1) {
			BuyProductID(cash1Key);
		}
		if (pack == 2) {
			BuyProductID(cash2Key);
		}
		if (pack == 3) {
			BuyProductID(cash3Key);
		}		
	}
	
	/// <summary>
	/// Credits a pack for each product with a receipt, but only if the store is already initialized
	/// when this runs.
	/// </summary>
	private void checkProductPurchase() {
		if (IsInitialized()) {
			
			for (int i = 0; i < keysList.Length; i++) {
				Product product = m_StoreController.products.WithID(keysList[i]);
				
				if (product.hasReceipt) { 
					if (i == 0) {
						PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 10000);
					}
					if (i == 1) {
						PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 50000);
					}
					if (i == 2) {
						PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 110000);
					}
				}
			}
		}
	}


	/// <summary>
	/// Purchases are asynchronous: this call only starts one, and any credit happens later in
	/// ProcessPurchase.
	/// </summary>
	private void BuyProductID(string productId) {
		if (IsInitialized()) {
			
			Product product = m_StoreController.products.WithID(productId);
			// If the product this store is available and to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else {
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ... 
		else {
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	
	/// <summary>
	/// Both fields must be set before IsInitialized returns true and purchases become possible.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		// The store controller has been initialized
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller; 
		m_StoreExtensionProvider = extensions;
	}
	
	public void OnInitializeFailed(InitializationFailureReason error) {
		// Something went wrong initializing
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	/// <summary>
	/// Example: with a balance of 500, buying the second pack stores 50500. An unknown ID adds
	/// nothing but still refreshes the text and completes.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// Purchase was maded
		if (String.Equals(args.purchasedProduct.definition.id, cash1Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 10000);
		} 
		if (String.Equals (args.purchasedProduct.definition.id, cash2Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 50000);
		}
		if (String.Equals (args.purchasedProduct.definition.id, cash3Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 110000);
		}
		
		// cashText must be assigned, or the update fails after the cash is already saved.
		cashText.text = PlayerPrefs.GetInt ("Cash", 0).ToString();
		// Returning Complete tells the store that the consumable has been delivered.
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
