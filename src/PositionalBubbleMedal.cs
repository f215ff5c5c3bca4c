/*
 * Shows a medal and a matching flag sprite; both stay hidden from Awake until a medal is assigned.
 */
using UnityEngine;

public class PositionalBubbleMedal : MonoBehaviour {

	[SerializeField]
	private tk2dSprite MedalSpr;
	[SerializeField]
	private tk2dSprite StaffSpr;

	private void Awake(){
		MedalSpr.renderer.enabled = false;
		StaffSpr.renderer.enabled = false;
	}

	/// <summary>
	/// Bronze, Silver and Gold pick their sprite pair. Every assignment shows both renderers, even
	/// for another value, which then keeps the old sprites.
	/// </summary>
	public Medal SetMedal{
		set{
			if(value == Medal.Bronze){
				MedalSpr.SetSprite("LS_bronze");
				StaffSpr.SetSprite("miniflag_bronze");
			}
			if(value == Medal.Silver){
				MedalSpr.SetSprite("LS_silver");
				StaffSpr.SetSprite("miniflag_silver");
			}
			if(value == Medal.Gold){
				MedalSpr.SetSprite("LS_gold");
				StaffSpr.SetSprite("miniflag_gold");
			}
			MedalSpr.renderer.enabled = true;
			StaffSpr.renderer.enabled = true;
		}
	}
}
