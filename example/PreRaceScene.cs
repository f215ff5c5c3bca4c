// The pre-race screen: PreRaceController with its ghost loading modal.
using UnityEngine;

public static partial class Scenes
{
	public static void PreRace()
	{
		SceneKit kit = new SceneKit();
		kit.Root("PreRaceController", "PreRaceController");
		kit.Root("GhostLoadingModal", "GhostLoadingModalController");
		kit.Finish();
	}
}
