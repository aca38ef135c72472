// Stand-in for the in-app billing plugin: no store is reached; every purchase is declined unless a test sets UnityPurchasing.AnswerPaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
		public ProductType type;

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;

		public Product(string id, ProductType type)
		{
			definition = new ProductDefinition(id, id, type);
		}
	}

	public class ProductCollection
	{
		public List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			foreach (Product p in all)
				if (p.definition.id == id) return p;
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		public List<Product> m_Products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_Products.Add(new Product(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Only a test's own call sets this; the example never does. When false, every purchase is declined.
		public static bool AnswerPaid = false;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			store.products.all.AddRange(builder.m_Products);
			Debug.Log("[IAP] Initialize: " + builder.m_Products.Count + " products");
			// Initialization always succeeds on a later call; OnInitializeFailed is never called,
			// unlike the real plugin, which reports failures.
			Engine.Later(() => listener.OnInitialized(store, store));
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			IStoreListener m_Listener;
			ProductCollection m_Products = new ProductCollection();

			public Store(IStoreListener listener) { m_Listener = listener; }

			public ProductCollection products { get { return m_Products; } }

			public void InitiatePurchase(Product product)
			{
				bool paid = AnswerPaid;
				Debug.Log("[IAP] InitiatePurchase " + product.definition.id + (paid ? ": paid" : ": declined"));
				Engine.Later(() =>
				{
					// The Complete or Pending result is ignored, so no purchase is ever held
					// pending here.
					if (paid) m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
					else m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				});
			}

			public T GetExtension<T>()
			{
				if (this is T) return (T)(object)this;
				return default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				// Nothing is restored, yet success is always reported.
				Debug.Log("[IAP] RestoreTransactions: nothing to restore");
				Engine.Later(() => { if (callback != null) callback(true); });
			}
		}
	}
}
