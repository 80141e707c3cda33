// Stand-in for Unity IAP (a billing service): the store knows the products the game adds and
// answers every purchase unpaid (OnPurchaseFailed). Only a test's own call sets it to pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class ProductDefinition { public string id; public ProductType type; }

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase;
		public override string ToString() { return definition.id; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs { public Product purchasedProduct; }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Set by a test's own call only; the engine's reset clears it.</summary>
		public static bool storePaysForTests;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products);
			// OnInitialized runs before Initialize returns, with the store as both controller and
			// extensions; Unity IAP reports initialization later, asynchronously.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }

			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				// The value ProcessPurchase returns is ignored, so Pending acts like Complete
				// here; Unity IAP delivers a pending purchase again until it is confirmed.
				if (storePaysForTests) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
