/*
 * One row of a player list. Init fills it from PlayerService for a player ID, with the rider and
 * yak names, the nationality and the rider's head skin. It also marks the row as the local
 * player's or another player's. Clicking another player's row dispatches ON_SELECTED with that ID.
 */
using UnityEngine;
using System.Collections.Generic;

//
//	Demo profile select items
//
public class DemoPlayerSelectView : MonoBehaviour 
{
	//
	//	Signals
	//
	public Signal ON_SELECTED = new Signal(typeof(int));
	
	public enum State {You, Them, Selected};
	
	private ClickButton _button;
	
	//
	//	Init
	//
	private void Awake()
	{
		// Init and SetState use these components, so Awake has to run before either.
		_backgroundSprite = GetComponent<tk2dSprite>();
		_button = GetComponent<ClickButton>();
		
		_button.ON_CLICK.Add(gameObject, "OnClick");
	}
	
	//
	//	Component
	//
	[SerializeField] private tk2dTextMesh NameField;
	[SerializeField] private CountryIndicatorView CountryView;
	[SerializeField] private SpineSkinController SpineSkin;
	
	private tk2dSprite _backgroundSprite;
	
	private int _id;
	
	private List<YakSkinItem> _skin = new List<YakSkinItem>();
	
	//
	//	Init with data
	//
	public void Init(int ID)
	{
		
		// Only the local player's own row, with ID equal to PlayerModel.id, is made unclickable,
		// so selection is offered just for other players.
		if(ID == PlayerModel.id)
		{
			SetState(State.You);
			_button.isClickable = false;
		}
		else
		{
			SetState(State.Them);
			_button.isClickable = true;
		}
		
		_id = ID;
		
		// The text reads as the rider name, then " + ", then the yak name.
		NameField.text = PlayerService.GetRiderName(ID) + " + " + PlayerService.GetYakName(ID);
		CountryView.SetCountry(PlayerService.GetNationality(ID));
		
		SpineSkin.ApplySkin(PlayerService.GetSkin(ID), 
			PlayerService.GetHairColor(ID), PlayerService.GetSkinColor(ID), 
			PlayerService.GetFurColor(ID), PlayerService.GetBoneColor(ID), 
			SpineSkinController.SkinType.Head);
	}
	
	//
	//	Set the state
	//
	public void SetState(State state)
	{
		if(state == State.You)
			_backgroundSprite.SetSprite("leaderboard_plaque_you");
		
		if(state == State.Selected)
			_backgroundSprite.SetSprite("leaderboard_plaque_selected");
		
		if(state == State.Them)
			_backgroundSprite.SetSprite("leaderboard_plaque_them");
		
	}
	
	//
	//	OnClick
	//
	private void OnClick()
	{
		ON_SELECTED.Dispatch(_id);
	}
	
}
