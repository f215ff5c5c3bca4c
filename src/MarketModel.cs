using UnityEngine;
using System;

/// <summary>
/// Made once at boot by BootSequence. Fills MarketConstants with the product catalogue (item, class,
/// label and price of each item for sale), which lives in data as MarketConstants' notes expect:
/// Resources/market/products. The first product of a class is its free default.
/// </summary>
public class MarketModel
{
	public MarketModel()
	{
		// AddProduct goes through the MarketConstants instance, so one must exist first.
		new MarketConstants();
		MarketConstants.ClearProducts();
		TextAsset catalogue = (TextAsset)Resources.Load("market/products");
		foreach (JSONObject p in new JSONObject(catalogue.text).list)
		{
			MarketConstants.AddProduct(new Product(
				(YakSkinItem)Enum.Parse(typeof(YakSkinItem), p.GetField("item").str),
				(YakSkinItemClass)Enum.Parse(typeof(YakSkinItemClass), p.GetField("class").str),
				p.GetField("label").str,
				int.Parse(p.GetField("price").str)));
		}
	}
}
