/*
 * Plain data for one world: an id, an unlocked count defaulting to 3, and a name defaulting to
 * "Mountain".
 */
using UnityEngine;

public class WorldData
{
	public int id;
	public int unlocked = 3;
	public string Name = "Mountain";

}
