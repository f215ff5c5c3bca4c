using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trailer scene: hides the UI and gives the shown rider and yak a random outfit and colours every
/// shuffleRefreshTime seconds.
/// </summary>
public class TrailerController : MonoBehaviour {

	[SerializeField] private GameObject UIObjects;
	[SerializeField] private PlayCamera cam;
	[SerializeField] private SpineSkinController skinController;
	
	/// <summary>
	/// Seconds between reshuffles. FixedUpdate compares the sum of fixedDeltaTime, so the real
	/// interval rounds up to the next fixed step.
	/// </summary>
	public float shuffleRefreshTime = 0.5f;
	
	private float _shuffleElapsed = 0f;
	
	private List<YakSkinItem> items;
	
	private UnityEngine.Color[] hornColors;
	private UnityEngine.Color[] furColors;
	private UnityEngine.Color[] skinColors;
	private UnityEngine.Color[] hairColors;
	
	private void Start(){
		this.UIObjects.SetActive(false);
		// Sets max to 18 and min to 50 as given. Which value is the close zoom depends on how
		// PlayCamera reads them.
		this.cam.maxZoom = 18f;
		this.cam.minZoom = 50f;
		
		this.items = new List<YakSkinItem>();
		
		// Fixed palettes to pick from at random. Any length works, because Shuffle picks an index
		// from the array's own Length.
		this.hornColors = new UnityEngine.Color[] {
			new UnityEngine.Color((float)1,(float)0.8308824,(float)0.6617647,(float)1),
			new UnityEngine.Color((float)0.9044118,(float)0.5258495,(float)0.1995026,(float)1),
			new UnityEngine.Color((float)0.9882353,(float)0.7215686,(float)0.4235294,(float)1),
			new UnityEngine.Color((float)0.8627451,(float)0.5529412,(float)0.2509804,(float)1),
			new UnityEngine.Color((float)0.8078431,(float)0.4588235,(float)0.2156863,(float)1),
			new UnityEngine.Color((float)0.7372549,(float)0.345098,(float)0.1176471,(float)1),
			new UnityEngine.Color((float)0.6509804,(float)0.3019608,(float)0.1411765,(float)1),
			new UnityEngine.Color((float)0.5333334,(float)0.3529412,(float)0.2784314,(float)1),
			new UnityEngine.Color((float)0.3823529,(float)0.1953287,(float)0.1180796,(float)1),
			new UnityEngine.Color((float)0.6544118,(float)0.6441959,(float)0.6399763,(float)1),
			new UnityEngine.Color((float)0.4264706,(float)0.4264706,(float)0.4264706,(float)1),
			new UnityEngine.Color((float)0.1838235,(float)0.1819104,(float)0.1811202,(float)1)
		};
		
		this.furColors = new UnityEngine.Color[] {
			new UnityEngine.Color(
				(float)0.854902,
				(float)0.345098,
				(float)0.1960784,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.6745098,
				(float)0.2196078,
				(float)0.1254902,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.5254902,
				(float)0.06666667,
				(float)0.03137255,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.5401708,
				(float)0.6584976,
				(float)0.7573529,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.3860294,
				(float)0.4245436,
				(float)0.5,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.2928723,
				(float)0.2894139,
				(float)0.3897059,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.5411765,
				(float)0.3098039,
				(float)0.1647059,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.7568628,
				(float)0.4235294,
				(float)0.1372549,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.5058824,
				(float)0.3607843,
				(float)0.1254902,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.6375433,
				(float)0.6418089,
				(float)0.6470588,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.1910683,
				(float)0.2038525,
				(float)0.4558824,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.2627451,
				(float)0.1254902,
				(float)0.1019608,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.625,
				(float)0.3630515,
				(float)0.6177739,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.7279412,
				(float)0.1712803,
				(float)0.2519,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.1019608,
				(float)0.2627451,
				(float)0.1429885,
				(float)1
			)
		};
		
		this.skinColors = new UnityEngine.Color[] {
			new UnityEngine.Color(
				(float)0.9686275,
				(float)0.7764706,
				(float)0.5843138,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.9215686,
				(float)0.6941177,
				(float)0.4980392,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.9882353,
				(float)0.7215686,
				(float)0.4235294,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.8627451,
				(float)0.5529412,
				(float)0.2509804,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.8078431,
				(float)0.4588235,
				(float)0.2156863,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.7372549,
				(float)0.345098,
				(float)0.1176471,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.6509804,
				(float)0.3019608,
				(float)0.1411765,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.5333334,
				(float)0.3529412,
				(float)0.2784314,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.4588235,
				(float)0.2784314,
				(float)0.2039216,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.9705882,
				(float)0.839031,
				(float)0.7279412,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.8529412,
				(float)0.5456747,
				(float)0.1567906,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.9338235,
				(float)0.5650295,
				(float)0.4806445,
				(float)1
			)
		};
		
		this.hairColors = new UnityEngine.Color[] {
			new UnityEngine.Color(
				(float)1,
				(float)0.3855042,
				(float)0.2058824,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.6745098,
				(float)0.2196078,
				(float)0.1254902,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.5254902,
				(float)0.06666667,
				(float)0.03137255,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.4485294,
				(float)0.2191244,
				(float)0.04287412,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.9852941,
				(float)0.7834054,
				(float)0.5071367,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.9485294,
				(float)0.6559482,
				(float)0.08369379,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.2138021,
				(float)0.4485294,
				(float)0.05276816,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.7568628,
				(float)0.4235294,
				(float)0.1372549,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.1920415,
				(float)0.301897,
				(float)0.7058823,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.7882353,
				(float)0.8392157,
				(float)0.9019608,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.4067906,
				(float)0.4538927,
				(float)0.4852941,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.2627451,
				(float)0.1254902,
				(float)0.1019608,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.7426471,
				(float)0.08737024,
				(float)0.1551573,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.8308824,
				(float)0.5681769,
				(float)0.8127648,
				(float)1
			),
			new UnityEngine.Color(
				(float)0.319252,
				(float)0.1371648,
				(float)0.4338235,
				(float)1
			)
		};
	}
	
	private void FixedUpdate(){
		this._shuffleElapsed += UnityEngine.Time.fixedDeltaTime;
		
		// Resets to zero and not by subtracting, so any time past the limit is dropped and steps
		// never run together.
		if (this._shuffleElapsed > this.shuffleRefreshTime){
			this.Shuffle();
			this._shuffleElapsed = 0;
		}
	}
	
	private void Shuffle(){
		// 9999 is passed to GetAllItemsInClass for every class. Each list must not be empty, or
		// Random.Range(0, 0) gives 0 and indexing throws.
		this.items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerTop, 9999);
		// Random.Range with ints excludes the upper bound, so the index is always in range. The
		// false argument is passed to SwapItem for every class.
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
		
		// Uses PlayerModel.skin only after every SwapItem above, so the skin carries this round's
		// items. The horn palette goes in the bone colour slot.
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
