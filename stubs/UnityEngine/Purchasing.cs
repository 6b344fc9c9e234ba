// Billing stand-in for Unity IAP: no store can be reached, so it answers every purchase unpaid (PaymentDeclined) unless a test's own call sets UnityPurchasing.TestAnswersPaid.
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
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		public string localizedTitle { get; }
		public string localizedDescription { get; }
		public string isoCurrencyCode { get; }
		public decimal localizedPrice { get; }

		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
			localizedDescription = description;
			isoCurrencyCode = currencyCode;
			this.localizedPrice = localizedPrice;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }

		public Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}
	}

	public class ProductCollection
	{
		Product[] _all;

		public ProductCollection(Product[] all) { _all = all; }

		public Product WithID(string id) { return Array.Find(_all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return _instance; }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> _products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			_products.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Only a test's own call may set this.
		public static bool TestAnswersPaid;

		static Dictionary<string, string> _prices = new Dictionary<string, string>();

		// Host only: the price string of a product in the store's catalogue.
		public static void SetPrice(string productId, string priceString) { _prices[productId] = priceString; }

		// Titles are the ids; prices are the catalogue's strings (empty for an unlisted product) and 0.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var products = builder._products.ConvertAll(d => new Product(d, new ProductMetadata(_prices.GetValueOrDefault(d.id, ""), d.id, "", "", 0m)));
			var store = new Store(listener, new ProductCollection(products.ToArray()));
			// OnInitialized runs before Initialize returns, unlike Unity IAP, which answers later
			// once the store replies.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			IStoreListener _listener;

			public ProductCollection products { get; }

			public Store(IStoreListener listener, ProductCollection products)
			{
				_listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(Product product)
			{
				// The listener is answered before InitiatePurchase returns and ProcessPurchase's
				// result is ignored; Unity IAP answers later and holds a Pending purchase until it
				// is confirmed.
				if (TestAnswersPaid)
					_listener.ProcessPurchase(new PurchaseEventArgs(product));
				else
					_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }
		}
	}
}
