// Stand-in for Unity IAP's set-up and store (UnityEngine.Purchasing UnityPurchasing, ConfigurationBuilder, StandardPurchasingModule): a store that answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product> ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module)
		{
			return new ConfigurationBuilder ();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.Add (new Product (id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static Store store;

		/// <summary>
		/// Answers at once with OnInitialized: the added products, available, with no receipt and no price.
		/// </summary>
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			store = new Store (listener, builder.products);
			listener.OnInitialized (store, store);
		}

		/// <summary>
		/// Stand-in only, for tests: the product gets a receipt and the listener its ProcessPurchase.
		/// </summary>
		public static void GiveReceiptForTest (string productId)
		{
			Product product = store.products.WithID (productId);
			product.hasReceipt = true;
			store.listener.ProcessPurchase (new PurchaseEventArgs (product));
		}

		/// <summary>
		/// Stand-in only, for tests: the product loses its receipt; the listener is not told.
		/// </summary>
		public static void DropReceiptForTest (string productId)
		{
			store.products.WithID (productId).hasReceipt = false;
		}

		/// <summary>
		/// Every purchase is declined; Apple's restore finds nothing.
		/// </summary>
		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;

			public ProductCollection products { get; private set; }

			public Store (IStoreListener listener, List<Product> products)
			{
				this.listener = listener;
				this.products = new ProductCollection (products);
			}

			public void InitiatePurchase (Product product)
			{
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T> () where T : IStoreExtension
			{
				return (T)(IStoreExtension)this;
			}

			public void RestoreTransactions (Action<bool> callback)
			{
				callback (true);
			}
		}
	}
}
