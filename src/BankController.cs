/*
 * Runs the in-app coin store screen. On Awake it subscribes to the close and open buttons, to
 * every coin item's static click signal and to the store service's fetch and purchase signals.
 * Start then asks for the products listed in MarketConstants. When they arrive it rebuilds
 * BankModel and has the items controller lay out the views. A click on an item starts a purchase,
 * and a successful purchase credits that item's coins to PlayerModel.
 */
using UnityEngine;
using System.Collections.Generic;

public class BankController : MonoBehaviour {

	private IAPService _iapService;

	[SerializeField]
	private CoinItemsController _coinItems;

	[SerializeField]
	private ClickButton BankButton;

	[SerializeField]
	private ClickButton BankCloseButton;

	[SerializeField]
	private GameObject BankModal;

	[SerializeField]
	private tk2dTextMesh LoadingMessage;

	private void Awake(){
		// IAPService must sit on this same GameObject, because Start calls it without a null
		// check.
		_iapService = GetComponent<IAPService>() as IAPService;

		BankCloseButton.ON_CLICK.Add(gameObject, "OnBankClosed");
		BankButton.ON_CLICK.Add (gameObject, "OnBankClicked");

		CoinItemView.ON_CLICK.Add(gameObject, "OnItemClicked");

		// IAPService.ON_PRODUCTS_FETCHED and ON_PURCHASE_SUCCESS_SIGNAL are static signals, so
		// this handler receives every fetch and every purchase, not only those this object
		// started.
		IAPService.ON_PRODUCTS_FETCHED.Add (gameObject, "OnProductsFetchedFromItunes");

		IAPService.ON_PURCHASE_SUCCESS_SIGNAL.Add(gameObject, "OnPurchaseComplete");
	}

	private void Start(){
		_iapService.FetchProducts(MarketConstants.GetCurrencyIdentifiers());
	}

	private void OnProductsFetchedFromItunes(List<StoreKitProduct> products){
		LoadingMessage.gameObject.SetActive(false);
		// The model is cleared first, so a second fetch replaces the items instead of adding
		// duplicates.
		BankModel.ClearItems();
		for(int i = 0; i < products.Count; i++){
			// Each product is looked up in the currency table by its product identifier, which
			// must exist there. The store's formatted price string becomes the label.
			BankModel.AddProduct(new BankItem(MarketConstants.GetCurrencies()[products[i].productIdentifier].id, MarketConstants.GetCurrencies()[products[i].productIdentifier].identifier, products[i].formattedPrice, MarketConstants.GetCurrencies()[products[i].productIdentifier].coins));
		}
		_coinItems.AddItems();
	}
	
	private void OnPurchaseComplete(string identifier){
		PlayerModel.AddCoins(MarketConstants.GetCurrencies()[identifier].coins);

	}

	private void OnItemClicked(string identifier){

		_iapService.PurchaseItem(identifier);
	}
	
	private void OnBankClosed(){
		// Hides the modal by moving it far up on y rather than deactivating it.
		BankModal.transform.position = new Vector3(0, 100000, 0);
	}

	private void OnBankClicked(){
		BankModal.transform.position = new Vector3(0, 0, -5);
	}
}
