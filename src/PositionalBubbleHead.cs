/*
 * Sets up a leaderboard position bubble for one id. A player id gets that player's head skin,
 * while -1, -2 and -3 hide the head and show gold, silver and bronze medals. The local player's
 * bubble is tinted green, and the animation is frozen with blinking off.
 */
using UnityEngine;

public class PositionalBubbleHead : MonoBehaviour {

	[SerializeField]
	private SpineSkinController SpineHead;


	[SerializeField]
	private PositionalBubbleMedal MedalController;

	private int _id;

	public void Init(int id){
		// Tinting is checked apart from the skin branch, so any id equal to PlayerModel.id is
		// tinted.
		if(id == PlayerModel.id){
			tk2dSprite spr = GetComponent<tk2dSprite>();
			spr.color = new Color(0.4f, 0.8f, 0.25f);
		}
		_id = id;		

		if(id != -1 && id != -2 &&  id != -3){
			SpineHead.ApplySkin(PlayerService.GetSkin(id), PlayerService.GetHairColor(id), PlayerService.GetSkinColor(id), PlayerService.GetFurColor(id), PlayerService.GetBoneColor(id), SpineSkinController.SkinType.Head);
		}else{
			SpineHead.renderer.enabled = false;
			SpineHead.enabled = false;
			if(id == -3){
				MedalController.SetMedal = Medal.Bronze;
			}
			if(id == -2){
				MedalController.SetMedal = Medal.Silver;
			}
			if(id == -1){
				MedalController.SetMedal = Medal.Gold;
			}
		}		
		
		// Assumes a SkeletonAnimation child exists; freezing holds the head still.
		SkeletonAnimation spineAnimation = GetComponentInChildren<SkeletonAnimation>();
		spineAnimation.freeze = true;
		SpineHead.blinkEnabled = false;
	}

	public int id{
		get {return _id;}
	}
}
