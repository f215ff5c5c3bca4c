// Stand-in for the StoreKit in-app purchase plug-in (billing): it answers unpaid. Product data comes
// back at once, one product per identifier asked; payments cannot be made and a purchase fails.
// Only a test's own code may set StoreKitBinding.paid, after which payments can be made and a
// purchase succeeds; nothing in the program sets it.
using System;
using System.Collections.Generic;

public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string formattedPrice;
}

public class StoreKitTransaction
{
	public string productIdentifier;
}

public class StoreKitManager
{
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;

	internal static void ProductListReceived(List<StoreKitProduct> products)
	{
		if (productListReceivedEvent != null) productListReceivedEvent(products);
	}

	internal static void PurchaseSuccessful(StoreKitTransaction transaction)
	{
		if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(transaction);
	}

	internal static void PurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}

public class StoreKitBinding
{
	/// <summary>For tests only: false (the default) answers unpaid.</summary>
	public static bool paid;

	public static bool canMakePayments() { return paid; }

	public static void requestProductData(string[] productIdentifiers)
	{
		List<StoreKitProduct> products = new List<StoreKitProduct>();
		foreach (string id in productIdentifiers)
			products.Add(new StoreKitProduct { productIdentifier = id, title = id, formattedPrice = "$0.99" });
		StoreKitManager.ProductListReceived(products);
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		if (paid) StoreKitManager.PurchaseSuccessful(new StoreKitTransaction { productIdentifier = productIdentifier });
		else StoreKitManager.PurchaseFailed("Payments are not available");
	}
}
