/*
 * Bridges the StoreKit plugin to the game's Signal events so other code can fetch products and buy
 * them without touching the plugin. Requests go out through StoreKitBinding, and results come back
 * asynchronously as StoreKitManager events that this component turns into static Signal
 * dispatches. Every purchase outcome (success, failure or cancel) dispatches ON_PURCHASE_ENDED, so
 * a listener to ON_PURCHASE_STARTED can rely on a matching end.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IAPService : MonoBehaviour
{

	public static bool CanMakePayments = false;

	public static Signal ON_PURCHASE_SUCCESS_SIGNAL = new Signal (typeof(string));
	public static Signal ON_PURCHASE_STARTED = new Signal ();
	public static Signal ON_PURCHASE_ENDED = new Signal ();
    public static Signal ON_PRODUCTS_FETCHED = new Signal(typeof(List<StoreKitProduct>));

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed component from
	/// receiving plugin callbacks.
	/// </summary>
	void OnEnable ()
	{
		StoreKitManager.productListReceivedEvent += ProductListReceivedEvent;
		StoreKitManager.purchaseSuccessfulEvent += PurchaseSuccessfulEvent;
		StoreKitManager.purchaseFailedEvent += PurchaseFailedEvent;
        StoreKitManager.purchaseCancelledEvent += PurchaseCancelledEvent;
	}

	void OnDisable ()
	{
		StoreKitManager.productListReceivedEvent -= ProductListReceivedEvent;
		StoreKitManager.purchaseSuccessfulEvent -= PurchaseSuccessfulEvent;
		StoreKitManager.purchaseFailedEvent -= PurchaseFailedEvent;
        StoreKitManager.purchaseCancelledEvent -= PurchaseCancelledEvent;
	}

    void Start ()
	{
	    // Only read once at startup, so the static flag is false until Start runs.
	    CanMakePayments = StoreKitBinding.canMakePayments ();
		Debug.Log("IAP Enabled ? " + CanMakePayments);
    }

	public void FetchProducts (String[] identifiers)
	{
		StoreKitBinding.requestProductData(identifiers);
	}

	public void PurchaseItem (String identifier)
	{
		ON_PURCHASE_STARTED.Dispatch ();
        // Always requests a quantity of one.
        StoreKitBinding.purchaseProduct(identifier, 1);
    }

    void ProductListReceivedEvent (List<StoreKitProduct> allProducts)
    {
		Debug.Log( "received total products: " + allProducts.Count );
        ON_PRODUCTS_FETCHED.Dispatch(allProducts);
    }

    void PurchaseSuccessfulEvent(StoreKitTransaction transaction)
    {
		// The end signal goes out before the success signal, so success listeners see the purchase
		// as already finished.
		ON_PURCHASE_ENDED.Dispatch ();
		Debug.Log("purchaseSuccessfulEvent: " + transaction.productIdentifier);
		ON_PURCHASE_SUCCESS_SIGNAL.Dispatch (transaction.productIdentifier);
    }

    void PurchaseFailedEvent (string error)
    {
		ON_PURCHASE_ENDED.Dispatch();
		Debug.Log("PurchaseFailedEvent: " + error);
    }

    void PurchaseCancelledEvent (string error)
    {
		ON_PURCHASE_ENDED.Dispatch();
		Debug.Log("PurchaseCancelledEvent: " + error);
    }

}
