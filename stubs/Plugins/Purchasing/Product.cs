// Stand-in for Unity IAP's products (UnityEngine.Purchasing Product, ProductDefinition, ProductMetadata, ProductCollection, PurchaseEventArgs).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		public ProductDefinition (string id)
		{
			this.id = id;
			storeSpecificId = id;
		}
	}

	/// <summary>
	/// No price, title or description.
	/// </summary>
	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; }

		internal ProductMetadata ()
		{
			localizedPriceString = string.Empty;
			localizedTitle = string.Empty;
			localizedDescription = string.Empty;
			isoCurrencyCode = string.Empty;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public bool hasReceipt { get; internal set; }

		internal Product (string id)
		{
			definition = new ProductDefinition (id);
			metadata = new ProductMetadata ();
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		List<Product> products;

		internal ProductCollection (List<Product> products)
		{
			this.products = products;
		}

		public Product[] all
		{
			get { return products.ToArray (); }
		}

		public Product WithID (string id)
		{
			return products.Find (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs (Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}
}
