/*
 * Checks once at startup whether the device can make StoreKit payments and publishes the answer in
 * the static CanMakePayments. If it can, it requests product data for the single listed product
 * id, and the list that StoreKit later reports is kept in _products.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPController : MonoBehaviour
{
    public static bool CanMakePayments = false;

    private string[] _productids = { "com.lorranor.yak.coins100" };
    private List<StoreKitProduct> _products;

    private void Awake()
    {
        StoreKitManager.productListReceivedEvent += (allProducts) =>
        {
            Debug.Log("received total products: " + allProducts.Count );
            _products = allProducts;
            foreach (StoreKitProduct s in _products)
            {
                Debug.Log("Product : " + s.title);
            }
        };

    }

    void Start()
    {
        CanMakePayments = StoreKitBinding.canMakePayments();
        Debug.Log("IAP Enabled ? " + CanMakePayments);
        
        if (CanMakePayments)
        {
            StoreKitBinding.requestProductData(_productids);
        }
    }

    public void PurchaseProduct()
    {

    }
}
