// Stand-in for Unity IAP: a store that lists the products it was given, answers every purchase unpaid (failed) and restores nothing; only a test's own UnityPurchasing.TestStore call makes it answer paid or give prices.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IStoreExtension { }
	public interface IStoreConfiguration { }
	public interface IPurchasingModule { }
	public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public abstract class AbstractPurchasingModule : IPurchasingModule { }

	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return _instance; }
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		internal ProductDefinition(string id) { this.id = id; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public ProductMetadata(string price, string currencyCode) { localizedPriceString = price; isoCurrencyCode = currencyCode; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public string receipt { get; internal set; }
		internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
	}

	public class ProductCollection
	{
		public Product[] all { get; private set; }
		internal ProductCollection(Product[] all) { this.all = all; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal readonly List<ProductDefinition> _products = new List<ProductDefinition>();

		/// <summary>
		/// The modules are ignored here, unlike Unity IAP, which builds its store from them.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		/// <summary>
		/// type is dropped: products in this stub carry no ProductType, unlike Unity IAP's
		/// ProductDefinition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (!_products.Any(p => p.id == id)) _products.Add(new ProductDefinition(id));
			return this;
		}

		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)this; }

		public void SetPublicKey(string key) { }
	}

	public abstract class UnityPurchasing
	{
		internal static bool _paid;
		private static string _price = string.Empty, _currencyCode = string.Empty;

		static UnityPurchasing() { Engine.WorldReset += delegate { TestStore(false, string.Empty, string.Empty); }; }

		// A test's own switch (Engine.Reset sets it back to unpaid, no prices).
		public static void TestStore(bool answersPaid, string localizedPriceString, string isoCurrencyCode)
		{
			_paid = answersPaid;
			_price = localizedPriceString;
			_currencyCode = isoCurrencyCode;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder._products.Select(d => new Product(d, new ProductMetadata(_price, _currencyCode))).ToArray());
			// OnInitialized runs at once inside Initialize, while Unity IAP answers asynchronously
			// once the store replies; products get the price and currency last set by TestStore.
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener _listener;

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, Product[] all) { _listener = listener; products = new ProductCollection(all); }

			public void InitiatePurchase(string productId)
			{
				Product product = products.all.FirstOrDefault(p => p.definition.id == productId);
				if (product == null) Debug.LogWarning("Unable to purchase unknown product with id: " + productId);
				else if (!_paid) _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				else
				{
					product.receipt = CrossPlatformValidator.MakeReceipt(productId, Application.bundleIdentifier, GooglePlayTangle.Data());
					_listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			/// <summary>
			/// Reports success at once and replays no purchases, where Unity IAP's Apple restore
			/// calls ProcessPurchase again for each restored product.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
