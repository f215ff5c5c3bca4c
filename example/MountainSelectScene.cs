// Mountain select: MountainSelectController and one MountainClickable per mountain (the trailer
// aside), each root named after its mountain and standing apart, with its mountain and world set
// as the saved scene holds them.
using System;
using UnityEngine;
using static RaceParts;

public static partial class Scenes
{
	public static void MountainSelect()
	{
		SceneKit kit = new SceneKit();
		// First, so its Start locks the clickables before theirs shows the medals.
		kit.Root("MountainSelectController", "MountainSelectController");
		kit.Counts["Medals"] = 3;
		int i = 0;
		foreach (Mountain m in Enum.GetValues(typeof(Mountain)))
		{
			if (m == Mountain.Trailer) continue;
			GameObject go = kit.Root(m.ToString(), "MountainClickable");
			go.transform.position = new Vector3(-40 + 5 * i++, 0, 0);
			Component clickable = C(go, "MountainClickable");
			Set(clickable, "mountain", m);
			// The tens digit is the world, counted from 1.
			Set(clickable, "world", (World)((int)m / 10 - 1));
		}
		TrailerButton(kit);
		kit.Finish();
	}
}
