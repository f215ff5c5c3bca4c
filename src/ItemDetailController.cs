/*
 * Shows a readable label for the item category currently chosen in the market. It registers for
 * MarketController's class-switch signal on Awake and rewrites the sibling tk2dTextMesh each time
 * the category changes.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class ItemDetailController : MonoBehaviour {

	private tk2dTextMesh DetailText;
	
	void Awake() {
		DetailText = gameObject.GetComponent<tk2dTextMesh>();
		
		MarketController.ON_ITEM_CLASS_SWITCHED.Add(gameObject, "OnItemClassSwitched");
	}
	
	private void OnItemClassSwitched(YakSkinItemClass iClass) {
		// Any category not listed below leaves the text as "No Detail". Several labels differ from
		// the enum names; for example, PlayerHead shows "Hair".
		string details = "No Detail";
		
		switch(iClass) {
			case YakSkinItemClass.PlayerBottom:
				details = "Bottoms";
				break;
			case YakSkinItemClass.PlayerEyes:
				details = "Eyes";
				break;
			case YakSkinItemClass.PlayerFaceDetail:
				details = "Facial Detail";
				break;
			case YakSkinItemClass.PlayerGear:
				details = "Gear";
				break;
			case YakSkinItemClass.PlayerHead:
				details = "Hair";
				break;
			case YakSkinItemClass.PlayerNose:
				details = "Nose";
				break;
			case YakSkinItemClass.PlayerSpecial:
				details = "Special";
				break;
			case YakSkinItemClass.PlayerTop:
				details = "Top";
				break;
			case YakSkinItemClass.YakEyes:
				details = "Yak Eyes";
				break;
			case YakSkinItemClass.YakHead:
				details = "Yak Head";
				break;
			case YakSkinItemClass.YakHooves:
				details = "Hooves";
				break;
			case YakSkinItemClass.YakHorns:
				details = "Horns";
				break;
			case YakSkinItemClass.YakJewell:
				details = "Yak Jewell";
				break;
			case YakSkinItemClass.YakSaddle:
				details = "Saddle";
				break;
		}
		
		DetailText.text = details;
	}
}
