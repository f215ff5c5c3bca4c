using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The coin packs the bank lists, keyed by store identifier, in the order they were added.
/// BankController fills it from the store's product list and CoinItemsController shows it.
/// </summary>
public class BankModel {

	private static Dictionary<string, BankItem> _items = new Dictionary<string, BankItem>();

	public static Dictionary<string, BankItem> items{
		get{ return _items; }
	}

	/// <summary>
	/// A second item with the same identifier replaces the first.
	/// </summary>
	public static void AddProduct(BankItem item){
		_items[item.identifier] = item;
	}

	public static void ClearItems(){
		_items.Clear();
	}
}
