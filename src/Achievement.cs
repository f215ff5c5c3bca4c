/*
 * Names each achievement the game tracks, numbered explicitly and without gaps from 1 to 31, so
 * the stored integers stay fixed even if members are reordered.
 */
using UnityEngine;

public enum Achievement
{
	LPlates = 1,		
	Rookie = 2,
	FrontRunner = 3,
	MountainMaster = 4,
	GoldRush = 5,
	
	SnowUnlocked = 6,
	SandUnlocked = 7,
	MagmaUnlocked = 8,
	
	BaseJumper = 9,
	HeadBanger = 10,
	CruiseControl = 11,
	DashAHolic = 12,
	Unbreakable = 13,
	
	HornsOfGlory = 14,
	HangTime = 15,
	PancakeDay = 16,
	Kamakazi = 17,
	WildBill = 18,
	Shinobi = 19,
	
	SuitYourself = 20,
	LittlePrincess = 21,
	RobotSquad = 22,
	PussInBoots = 23,
	GoldDigger = 24,
	
	ImpulseBuy = 25,
	DoubleBagIt = 26,
	JumpingYaks = 27,
	
	/// <summary>
	/// The flip achievements are consecutive, so a count of one to four flips maps to 27 plus that
	/// count.
	/// </summary>
	OneFlip = 28,
	TwoFlip = 29,
	ThreeFlip = 30,
	FourFlip = 31,
}
