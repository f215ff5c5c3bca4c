using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Market scene: switch item class, browse the class's items (each browsed item is tried on,
/// not saved), buy the shown item with coins, or equip it when already owned. Prices, classes and
/// ownership are MarketConstants' and PlayerModel's rules; this joins them to the scene's buttons.
/// </summary>
public class MarketController : MonoBehaviour {

	public static Signal ON_ITEM_CLASS_SWITCHED = new Signal(typeof(YakSkinItemClass));
	public static Signal ON_PRODUCT_EQUIPT = new Signal(typeof(YakSkinItem));
	public static Signal ON_PRODUCT_PURCHASED = new Signal(typeof(Product));
	public static Signal ON_SKIN_UPDATED = new Signal(typeof(List<YakSkinItem>));
	/// <summary>
	/// The coins a purchase took.
	/// </summary>
	public static Signal ON_TRANSACTION_COMPLETE = new Signal(typeof(int));

	[SerializeField]
	private GameObject ClassSwitches;

	[SerializeField]
	private MarketItemBrowseController BrowseController;

	[SerializeField]
	private ClickButton BuyItemButton;

	[SerializeField]
	private ClickButton EquipItemButton;

	[SerializeField]
	private ClickButton BackButton;

	[SerializeField]
	private tk2dTextMesh ItemLabel;

	[SerializeField]
	private tk2dTextMesh PriceLabel;

	[SerializeField]
	private SpineSkinController SpineSkin;

	[SerializeField]
	private YakSkinItemClass DefaultClass;

	private List<MarketSwitchItem> _switches = new List<MarketSwitchItem>();

	// The skin as saved; a tried-on item is taken off again by putting these back.
	private List<YakSkinItem> _wornSkin;

	private List<YakSkinItem> _items;
	private int _itemIndex;
	private YakSkinItem _currentItem;

	private void Awake(){
		BrowseController.ON_ITEM_BROWSE.Add(gameObject, "OnItemBrowse");
		BuyItemButton.ON_CLICK.Add(gameObject, "OnBuy");
		EquipItemButton.ON_CLICK.Add(gameObject, "OnEquip");
		BackButton.ON_CLICK.Add(gameObject, "OnBack");
	}

	/// <summary>
	/// The class tabs are collected here rather than in Awake, so every tab under ClassSwitches is
	/// awake and active by then.
	/// </summary>
	private void Start(){
		_wornSkin = new List<YakSkinItem>(PlayerModel.skin);

		foreach(MarketSwitchItem ms in ClassSwitches.GetComponentsInChildren<MarketSwitchItem>()){
			_switches.Add(ms);
			ms.ON_ITEM_SWITCHED.Add(gameObject, "OnClassSwitched");
		}

		// Switching the tab on sends its class through ON_ITEM_SWITCHED; without a tab for the
		// default class, the class is switched directly.
		foreach(MarketSwitchItem ms in _switches){
			if(ms.ID == DefaultClass){
				ms.gameObject.GetComponent<SwitchButton>().SwitchOn();
				return;
			}
		}
		OnClassSwitched(DefaultClass);
	}

	/// <summary>
	/// Leaving the market takes off whatever is being tried on, so only bought or equipped items stay.
	/// </summary>
	private void OnDestroy(){
		if(_wornSkin != null){
			PlayerModel.UpdateSkin(_wornSkin, 0, false);
		}
	}

	/// <summary>
	/// Takes off a tried-on item and shows the item of this class the player wears.
	/// </summary>
	private void OnClassSwitched(YakSkinItemClass iClass){
		PlayerModel.UpdateSkin(_wornSkin, 0, false);

		_items = MarketConstants.GetAllItemsInClass(iClass);
		_itemIndex = 0;
		for(int i = 0; i < _items.Count; i++){
			if(_wornSkin.Contains(_items[i])){
				_itemIndex = i;
			}
		}

		ON_ITEM_CLASS_SWITCHED.Dispatch(iClass);
		ShowItem();
	}

	/// <summary>
	/// Steps through the class's items, wrapping at either end, and tries the new one on.
	/// </summary>
	private void OnItemBrowse(int direction){
		_itemIndex += direction;
		if(_itemIndex > _items.Count - 1){
			_itemIndex = 0;
		}
		if(_itemIndex < 0){
			_itemIndex = _items.Count - 1;
		}

		PlayerModel.UpdateSkin(new List<YakSkinItem>{ _items[_itemIndex] }, 0, false);
		ShowItem();
	}

	/// <summary>
	/// Sells the shown item when it is not owned and the player has enough coins: through
	/// PlayerModel.UpdateSkin the price is taken and the item kept and worn; the coins are saved there,
	/// the skin and inventory with the player's profile.
	/// </summary>
	private void OnBuy(){
		YakSkinItem item = _currentItem;
		if(PlayerModel.OwnsItem(item)){
			return;
		}

		int price = MarketConstants.GetProductPrice(item);
		if(PlayerModel.coins < price){
			Debug.Log("Not enough coins for " + MarketConstants.GetProductLabel(item) + ": " + price + " needed, " + PlayerModel.coins + " held");
			return;
		}

		PlayerModel.UpdateSkin(new List<YakSkinItem>{ item }, price, true);
		PlayerService.SaveSelectedPlayer();
		_wornSkin = new List<YakSkinItem>(PlayerModel.skin);
		ShowItem();

		Debug.Log("Bought " + MarketConstants.GetProductLabel(item) + " for " + price);
		ON_PRODUCT_PURCHASED.Dispatch(MarketConstants.GetProduct(item));
		ON_TRANSACTION_COMPLETE.Dispatch(price);
		ON_SKIN_UPDATED.Dispatch(new List<YakSkinItem>(_wornSkin));
	}

	/// <summary>
	/// Wears the shown item and saves it, when the player owns it and does not already wear it.
	/// </summary>
	private void OnEquip(){
		YakSkinItem item = _currentItem;
		if(!PlayerModel.OwnsItem(item) || _wornSkin.Contains(item)){
			return;
		}

		PlayerModel.SwapItem(item, true);
		PlayerService.SaveSelectedPlayer();
		_wornSkin = new List<YakSkinItem>(PlayerModel.skin);
		ShowItem();

		Debug.Log("Equipped " + MarketConstants.GetProductLabel(item));
		ON_PRODUCT_EQUIPT.Dispatch(item);
		ON_SKIN_UPDATED.Dispatch(new List<YakSkinItem>(_wornSkin));
	}

	private void OnBack(){
		SceneManager.ChangeScene("Stable");
	}

	/// <summary>
	/// Label and price of the browsed item ("Equipped" or "Owned" instead of a price), and the
	/// rider and yak drawn as the skin stands now.
	/// </summary>
	private void ShowItem(){
		_currentItem = _items[_itemIndex];

		ItemLabel.text = MarketConstants.GetProductLabel(_currentItem);
		if(_wornSkin.Contains(_currentItem)){
			PriceLabel.text = "Equipped";
		}
		else if(PlayerModel.OwnsItem(_currentItem)){
			PriceLabel.text = "Owned";
		}
		else{
			PriceLabel.text = MarketConstants.GetProductPrice(_currentItem).ToString();
		}

		SpineSkin.ApplySkin(PlayerModel.skin, PlayerModel.hairColor, PlayerModel.skinColor, PlayerModel.furColor, PlayerModel.boneColor, SpineSkinController.SkinType.Full);
	}
}
