// Stand-in for the app store's billing (UnityEngine.Purchasing), which is not rebuilt here. It knows
// the products that it is given and answers unpaid: a purchase fails and no product has a receipt.
// Only a test's own call to approvePurchases makes it pay. Only the members that the game calls.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, Unknown }

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
		public bool hasReceipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product> ();

		public Product WithID (string id) => all.Find (p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider { }
	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance () => new StandardPurchasingModule ();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder ();

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.all.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>False: the store answers unpaid. Only a test sets it.</summary>
		public static bool approvePurchases;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = builder.products };
			listener.OnInitialized (store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (Product product)
			{
				if (approvePurchases)
					listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				else
					listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
