// The scene builders: each makes its scene's root objects as a saved scene would hold them.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		foreach (string name in new[] { "Stable", "Profile", "MountainSelect", "Leaderboard", "PreRace", "Play", "Market", "GameComplete" })
		{
			string scene = name;
			System.Reflection.MethodInfo m = typeof(Scenes).GetMethod(scene);
			Engine.RegisterScene(scene, () => { if (m != null) m.Invoke(null, null); });
		}
	}

	/// <summary>The first scene: BootSequence, whose sm is the kept prefab with SceneManager, the camera and the services that live across scenes.</summary>
	public static void Boot()
	{
		SceneKit prefab = new SceneKit(true);
		GameObject sm = prefab.Root("SceneManager", "SceneManager", "Camera", "Sound", "Loading", "LeaderboardService", "CurrencyService",
			"AchievementService", "AnalyticsService", "InputManager");
		sm.tag = "MainCamera";
		prefab.Finish();

		SceneKit scene = new SceneKit();
		GameObject boot = scene.Root("BootSequence", "BootSequence");
		Component bootSequence = boot.GetComponent(SceneKit.Find("BootSequence"));
		bootSequence.GetType().GetField("sm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(bootSequence, sm.GetComponent(SceneKit.Find("SceneManager")));
		scene.Finish();
	}
}

public static partial class Scenes
{
	/// <summary>The title screen.</summary>
	public static void Stable()
	{
		SceneKit kit = new SceneKit();
		GameObject stable = kit.Root("StableController", "StableController");
		GameObject rider = kit.Root("Rider", "SkeletonAnimation", "SpineSkinController", "SpineAnimationController");
		kit.Wire(stable, "StableController", "SpineAnimation", rider);
		kit.Wire(stable, "StableController", "SpineSkin", rider);
		kit.Hidden(kit.Root("AboutModal", "AboutModalController"));
		kit.Hidden(kit.Root("SettingsModal", "SettingsModalController"));
		SettingsToggles(kit);
		kit.Hidden(kit.Root("RacerSelectPanel"));
		kit.Root("GameCenterButton", "GameCenterButton", "ClickButton");
		kit.Root("Purse", "PurseController");
		kit.Finish();
	}
}
