using System.Collections.Generic;

public class ProgressData
{
	List<WorldData> data = new List<WorldData>();
	
	public ProgressData()
	{
	}


	void Awake()
	{
		UnlockWorld(0);
	}
	void UnlockWorld(int id)
	{
		WorldData world = new WorldData();
		world.id = id;
		world.unlocked = 1;
		world.Name = "Mountain";
		// Pads with null entries so data[id] stays in range; skipped ids remain null.
		while (data.Count <= id)
			data.Add(null);
		data[id] = world;
	}
}
