/*
 * Shows one coin pack (price, coin count and image) and reports a press of its buy button through
 * a static signal carrying the pack's store identifier.
 */
using UnityEngine;

public class CoinItemView : MonoBehaviour {

	[SerializeField]
	private tk2dTextMesh PriceField;
	
	[SerializeField]
	private tk2dTextMesh CoinsField;
	
	[SerializeField]
	private tk2dSprite ItemImage;
	
	
	[SerializeField]
	private ClickButton BuyButton;

	private string _identifier;
	
	/// <summary>
	/// Shared by every instance, so one listener, such as BankController, hears clicks from all
	/// packs.
	/// </summary>
	public static Signal ON_CLICK = new Signal(typeof(string));

	private void Awake(){
		BuyButton.ON_CLICK.Add(gameObject, "OnBuy");

	}
	
	private void OnBuy(){	
		ON_CLICK.Dispatch(_identifier);
	}
	
	public void Init(int id, string identifier, string label, string coins){
		PriceField.text = label;
		CoinsField.text = "= " + coins;
		_identifier = identifier;
		// The sprite name is built from the id, e.g. id 3 selects "bank_item3".
		ItemImage.SetSprite("bank_item" + id.ToString());
	}
}
