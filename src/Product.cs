using UnityEngine;

/// <summary>
/// A market item for sale: the item, the class it belongs to, its label and its price in coins.
/// </summary>
public class Product
{
	public YakSkinItem item;
	public YakSkinItemClass iClass;
	public string label;
	public int price;

	public Product(YakSkinItem Item, YakSkinItemClass IClass, string Label, int Price)
	{
		item = Item;
		iClass = IClass;
		label = Label;
		price = Price;
	}
}
