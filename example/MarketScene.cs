// The Market scene: the market (class tabs, browse arrows, buy, equip and back buttons, item and
// price labels, the rider and yak drawn in their skin), the class detail text, the purse, and the
// bank (BankController with its IAPService, the coin pack list and its modal, parked off screen
// until the bank button brings it in), as the saved scene would hold them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The classes the market sells that have a switch: those with items in the catalogue and a detail text.</summary>
	private static readonly YakSkinItemClass[] MarketSwitches = {
		YakSkinItemClass.PlayerHead, YakSkinItemClass.PlayerEyes, YakSkinItemClass.PlayerNose, YakSkinItemClass.PlayerFaceDetail,
		YakSkinItemClass.PlayerTop, YakSkinItemClass.PlayerBottom, YakSkinItemClass.PlayerGear,
		YakSkinItemClass.YakHorns, YakSkinItemClass.YakEyes, YakSkinItemClass.YakSaddle, YakSkinItemClass.YakJewell };

	public static void Market()
	{
		SceneKit kit = new SceneKit();
		kit.Root("Market", "MarketController");

		// ClassSwitches: one switch a class, in a row above the rest, named after its class ("PlayerEyesSwitch").
		GameObject switches = kit.Root("ClassSwitches");
		for (int i = 0; i < MarketSwitches.Length; i++)
		{
			GameObject sw = kit.Root(MarketSwitches[i] + "Switch", "MarketSwitchItem");
			sw.transform.SetParent(switches.transform, false);
			sw.transform.position = new Vector3(-300 + 60 * i, 300, 0);
			sw.GetComponent<MarketSwitchItem>().ID = MarketSwitches[i];
		}

		kit.Root("BrowseController", "MarketItemBrowseController");
		kit.Root("SpineSkin", "SpineSkinController", "SkeletonAnimation");
		kit.Root("ItemDetail", "ItemDetailController");
		kit.Root("Purse", "PurseController");

		// The bank: the coin packs are spawned into ContentContainer, inside the modal.
		kit.Root("Bank", "BankController", "IAPService");
		kit.Root("CoinItems", "CoinItemsController");
		GameObject modal = kit.Root("BankModal");
		modal.transform.position = new Vector3(0, 100000, 0);
		kit.Root("ContentContainer").transform.SetParent(modal.transform, false);
		kit.Finish();
	}
}
