/*
 * Names the game's effect cues; no values are given, so each member's integer is its position
 * counted from 0, and inserting a member shifts every later value.
 */
using UnityEngine;

public enum FX
{ 
	Button_1, 
	Button_2,
	Button_3, 
	CountInStart, 
	Checkpoint, 

	/// <summary>
	/// Numbered variants such as WheelClick_1 to WheelClick_5 sit together, so they take
	/// consecutive integers.
	/// </summary>
	WheelClick_1, 
	WheelClick_2,
	WheelClick_3, 
	WheelClick_4,
	WheelClick_5, 
	EagleEye_Powerup, 
	Skull_Powerup, 
	Sloth_Powerup, 
	Cat_Powerup,
	Magnet_Powerup,
	Explosion_1,
	Jump, 
	Grunt_1,
	Grunt_2,
	WhipLeft,
	WhipRight,
	
	Gallop_1,
	Gallop_2,
	Gallop_3,
	Gallop_4,
	
	Dash,
	Land,
	
	GongThing,
	FinishSuccess,
	FinishFailure,
	Gong,
	BalloonPop,
	Horn,
	Chime,
	AppleMunch,
	Coin,
	CashRegister,
	ChangeAppearance,

	BalloonPopAlt,
	
	Yak_Ravine,
	Yak_Impact_Stone
}
