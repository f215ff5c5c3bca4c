/*
 * Repeatedly re-dresses the character at random. Start hides the UI, sets camera zoom limits and
 * fills four colour palettes. FixedUpdate then counts fixed time and calls Shuffle whenever that
 * time passes shuffleRefreshTime. Shuffle equips a random item from each of ten item classes onto
 * PlayerModel, then reapplies the full skin with a random colour from each palette.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TrailerController : MonoBehaviour {

	[SerializeField] private GameObject UIObjects;
	[SerializeField] private PlayCamera cam;
	[SerializeField] private SpineSkinController skinController;
	
	/// <summary>
	/// Seconds between shuffles. The counter is compared with &gt;, so a shuffle needs strictly
	/// more time than this.
	/// </summary>
	public float shuffleRefreshTime = 0.5f;
	
	/// <summary>
	/// Fixed time since the last shuffle. It is reset to 0 rather than reduced, so any overshoot is
	/// dropped.
	/// </summary>
	private float _shuffleElapsed = 0f;
	
	/// <summary>
	/// Scratch list reassigned for each class in Shuffle, so only the last class's items remain in
	/// it.
	/// </summary>
	private List<YakSkinItem> items;
	
	/// <summary>
	/// Palettes indexed at random in Shuffle. Their lengths only bound Random.Range, so entries can
	/// be added or removed without other changes here.
	/// </summary>
	private UnityEngine.Color[] hornColors;
	private UnityEngine.Color[] furColors;
	private UnityEngine.Color[] skinColors;
	private UnityEngine.Color[] hairColors;
	
	private void Start(){
		this.UIObjects.SetActive(false);
		this.cam.maxZoom = 18f;
		this.cam.minZoom = 50f;
		
		// Starts empty; Shuffle reassigns it from MarketConstants for each class.
		this.items = new List<YakSkinItem>();
		
		// Horn palette. In Shuffle it fills ApplySkin's fifth colour slot, the one
		// StableController feeds with GetBoneColor.
		this.hornColors = new UnityEngine.Color[] {
			new UnityEngine.Color(1f,0.8308824f,0.6617647f,1f),
			new UnityEngine.Color(0.9044118f,0.5258495f,0.1995026f,1f),
			new UnityEngine.Color(0.9882353f,0.7215686f,0.4235294f,1f),
			new UnityEngine.Color(0.8627451f,0.5529412f,0.2509804f,1f),
			new UnityEngine.Color(0.8078431f,0.4588235f,0.2156863f,1f),
			new UnityEngine.Color(0.7372549f,0.345098f,0.1176471f,1f),
			new UnityEngine.Color(0.6509804f,0.3019608f,0.1411765f,1f),
			new UnityEngine.Color(0.5333334f,0.3529412f,0.2784314f,1f),
			new UnityEngine.Color(0.3823529f,0.1953287f,0.1180796f,1f),
			new UnityEngine.Color(0.6544118f,0.6441959f,0.6399763f,1f),
			new UnityEngine.Color(0.4264706f,0.4264706f,0.4264706f,1f),
			new UnityEngine.Color(0.1838235f,0.1819104f,0.1811202f,1f)
		};
		
		// Fur palette, passed in ApplySkin's fourth colour slot.
		this.furColors = new UnityEngine.Color[] {
			new UnityEngine.Color(
				0.854902f,
				0.345098f,
				0.1960784f,
				1f
			),
			new UnityEngine.Color(
				0.6745098f,
				0.2196078f,
				0.1254902f,
				1f
			),
			new UnityEngine.Color(
				0.5254902f,
				0.06666667f,
				0.03137255f,
				1f
			),
			new UnityEngine.Color(
				0.5401708f,
				0.6584976f,
				0.7573529f,
				1f
			),
			new UnityEngine.Color(
				0.3860294f,
				0.4245436f,
				0.5f,
				1f
			),
			new UnityEngine.Color(
				0.2928723f,
				0.2894139f,
				0.3897059f,
				1f
			),
			new UnityEngine.Color(
				0.5411765f,
				0.3098039f,
				0.1647059f,
				1f
			),
			new UnityEngine.Color(
				0.7568628f,
				0.4235294f,
				0.1372549f,
				1f
			),
			new UnityEngine.Color(
				0.5058824f,
				0.3607843f,
				0.1254902f,
				1f
			),
			new UnityEngine.Color(
				0.6375433f,
				0.6418089f,
				0.6470588f,
				1f
			),
			new UnityEngine.Color(
				0.1910683f,
				0.2038525f,
				0.4558824f,
				1f
			),
			new UnityEngine.Color(
				0.2627451f,
				0.1254902f,
				0.1019608f,
				1f
			),
			new UnityEngine.Color(
				0.625f,
				0.3630515f,
				0.6177739f,
				1f
			),
			new UnityEngine.Color(
				0.7279412f,
				0.1712803f,
				0.2519f,
				1f
			),
			new UnityEngine.Color(
				0.1019608f,
				0.2627451f,
				0.1429885f,
				1f
			)
		};
		
		// Skin palette, passed in ApplySkin's third colour slot.
		this.skinColors = new UnityEngine.Color[] {
			new UnityEngine.Color(
				0.9686275f,
				0.7764706f,
				0.5843138f,
				1f
			),
			new UnityEngine.Color(
				0.9215686f,
				0.6941177f,
				0.4980392f,
				1f
			),
			new UnityEngine.Color(
				0.9882353f,
				0.7215686f,
				0.4235294f,
				1f
			),
			new UnityEngine.Color(
				0.8627451f,
				0.5529412f,
				0.2509804f,
				1f
			),
			new UnityEngine.Color(
				0.8078431f,
				0.4588235f,
				0.2156863f,
				1f
			),
			new UnityEngine.Color(
				0.7372549f,
				0.345098f,
				0.1176471f,
				1f
			),
			new UnityEngine.Color(
				0.6509804f,
				0.3019608f,
				0.1411765f,
				1f
			),
			new UnityEngine.Color(
				0.5333334f,
				0.3529412f,
				0.2784314f,
				1f
			),
			new UnityEngine.Color(
				0.4588235f,
				0.2784314f,
				0.2039216f,
				1f
			),
			new UnityEngine.Color(
				0.9705882f,
				0.839031f,
				0.7279412f,
				1f
			),
			new UnityEngine.Color(
				0.8529412f,
				0.5456747f,
				0.1567906f,
				1f
			),
			new UnityEngine.Color(
				0.9338235f,
				0.5650295f,
				0.4806445f,
				1f
			)
		};
		
		// Hair palette, passed in ApplySkin's second colour slot.
		this.hairColors = new UnityEngine.Color[] {
			new UnityEngine.Color(
				1f,
				0.3855042f,
				0.2058824f,
				1f
			),
			new UnityEngine.Color(
				0.6745098f,
				0.2196078f,
				0.1254902f,
				1f
			),
			new UnityEngine.Color(
				0.5254902f,
				0.06666667f,
				0.03137255f,
				1f
			),
			new UnityEngine.Color(
				0.4485294f,
				0.2191244f,
				0.04287412f,
				1f
			),
			new UnityEngine.Color(
				0.9852941f,
				0.7834054f,
				0.5071367f,
				1f
			),
			new UnityEngine.Color(
				0.9485294f,
				0.6559482f,
				0.08369379f,
				1f
			),
			new UnityEngine.Color(
				0.2138021f,
				0.4485294f,
				0.05276816f,
				1f
			),
			new UnityEngine.Color(
				0.7568628f,
				0.4235294f,
				0.1372549f,
				1f
			),
			new UnityEngine.Color(
				0.1920415f,
				0.301897f,
				0.7058823f,
				1f
			),
			new UnityEngine.Color(
				0.7882353f,
				0.8392157f,
				0.9019608f,
				1f
			),
			new UnityEngine.Color(
				0.4067906f,
				0.4538927f,
				0.4852941f,
				1f
			),
			new UnityEngine.Color(
				0.2627451f,
				0.1254902f,
				0.1019608f,
				1f
			),
			new UnityEngine.Color(
				0.7426471f,
				0.08737024f,
				0.1551573f,
				1f
			),
			new UnityEngine.Color(
				0.8308824f,
				0.5681769f,
				0.8127648f,
				1f
			),
			new UnityEngine.Color(
				0.319252f,
				0.1371648f,
				0.4338235f,
				1f
			)
		};
	}
	
	/// <summary>
	/// Accumulates fixed step time. Once elapsed exceeds the refresh time, for example 0.52 against
	/// 0.5, Shuffle runs and the 0.02 past the threshold is discarded by the reset.
	/// </summary>
	private void FixedUpdate(){
		this._shuffleElapsed += UnityEngine.Time.fixedDeltaTime;
		
		if (this._shuffleElapsed > this.shuffleRefreshTime){
			this.Shuffle();
			this._shuffleElapsed = 0;
		}
	}
	
	/// <summary>
	/// Each pick is uniform: Random.Range with int bounds excludes the upper bound, so a class of
	/// 12 items yields an index from 0 to 11. Classes are swapped in a fixed order, player top
	/// through yak breed, and ApplySkin runs last, so it reads PlayerModel.skin only after all ten
	/// swaps.
	/// </summary>
	private void Shuffle(){
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerTop, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerBottom, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerGear, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerHead, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerEyes, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerFaceDetail, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerNose, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.YakHorns, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.YakEyes, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.YakBreed, 9999);
		PlayerModel.SwapItem(this.items[UnityEngine.Random.Range(0, this.items.Count)], false);
		
		// Colours are drawn independently of the items and of each other, so any item set can
		// appear with any palette combination.
		this.skinController.ApplySkin(
			PlayerModel.skin, 
			this.hairColors[UnityEngine.Random.Range(0, this.hairColors.Length)], 
			this.skinColors[UnityEngine.Random.Range(0, this.skinColors.Length)], 
			this.furColors[UnityEngine.Random.Range(0, this.furColors.Length)], 
			this.hornColors[UnityEngine.Random.Range(0, this.hornColors.Length)],
			SpineSkinController.SkinType.Full
		);
	}
}
