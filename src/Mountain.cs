/*
 * Numbers each mountain by group and place, with the tens digit as the group and the units digit
 * as the place; for example, Wolf is 23, third in the twenties.
 */
using UnityEngine;

public enum Mountain 
{
	Trailer = 10,
	Tutorial = 11,
	Eagle = 12, 
	Elk = 13, 
	Tiger = 14, 
	Dragon = 15, 

	Fox = 21, 
	Owl = 22,
	Wolf = 23, 
	Bear = 24, 

	Scarab = 31, 
	Scorpion = 32, 
	Spider = 33, 
	Jackal = 34, 

	Gecko = 41, 
	Snake = 42, 
	Raptor = 43, 
	Rex = 44
}
