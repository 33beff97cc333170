// Stand-in for the engine's in-app purchasing and the app store, which can't be had here. The store
// knows the products that the builder added and answers every purchase as unpaid (OnPurchaseFailed);
// nothing here completes a purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Initialize builds the store from the builder's product ids and calls OnInitialized at once,
	/// where Unity answers later, after reaching the app store; InitiatePurchase always reports
	/// failure here.
	/// </summary>
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PurchasingUnavailable }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId => id;

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public bool availableToPurchase => true;

		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			store.products.all.AddRange(builder.products.Select(d => new Product(d)));
			listener.OnInitialized(store, store);
		}

		/// <summary>The desktop store: no payment can be made here, so every purchase fails.</summary>
		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;

			public Store(IStoreListener listener) { this.listener = listener; }

			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);

			/// <summary>
			/// Gives null for every extension type, where Unity returns an extension object.
			/// </summary>
			public T GetExtension<T>() where T : IStoreExtension => default;
		}
	}
}
