// The leaderboard: LeaderboardController with the views it names (the rank tabs, the notches of the
// racers picked, the profile card, the scroller, the mountain icon, the ghost loading modal) and the
// pooled row template, a prefab, as the saved scene would hold them. SceneKit fills the other
// fields; the parts that need a companion component (a skin controller beside its skeleton, an
// icon beside its sprite, a tab beside its collider) and the row's flag, which sits in its own
// holder, are made and wired here.
using System.Collections.Generic;
using UnityEngine;
using static RaceParts;

public static partial class Scenes
{
	public static void Leaderboard()
	{
		SceneKit kit = new SceneKit();
		GameObject board = kit.Root("LeaderboardController", "LeaderboardController");
		Set(C(board, "LeaderboardController"), "LeaderboardItem", C(LeaderboardItemPrefab(), "LeaderboardItemView"));
		// The rows sit under the scrollable area, which measures them.
		kit.Root("ContentContainer").transform.SetParent(kit.Root("ScrollArea", "tk2dUIScrollableArea").transform, false);
		kit.Root("ScrollerController", "ScrollerController");
		kit.Root("MountainIcon", "IconSelector", "tk2dSprite");
		kit.Root("GhostLoadingModal", "GhostLoadingModalController");

		// The racers' heads: the player's, then one for each of up to four rivals.
		GameObject notches = kit.Root("PlayerNotchController", "PlayerNotchController");
		List<PlayerNotchView> views = new List<PlayerNotchView>();
		for (int i = 0; i < 5; i++)
		{
			GameObject notch = Placed(Child(notches, "Notch" + i, Vector3.zero, "PlayerNotchView"));
			GameObject head = Placed(Child(notch, "Head", Vector3.zero, "SkeletonAnimation", "SpineSkinController"));
			Set(C(notch, "PlayerNotchView"), "SpineAnimation", C(head, "SkeletonAnimation"));
			Set(C(notch, "PlayerNotchView"), "SpineSkin", C(head, "SpineSkinController"));
			views.Add(notch.GetComponent<PlayerNotchView>());
		}
		Set(C(notches, "PlayerNotchController"), "notches", views);

		// The profile card, closed by LeaderboardController's Start.
		GameObject modal = kit.Root("LeaderboardModal", "LeaderboardModalController", "BoxCollider2D");
		modal.transform.position = new Vector3(0, 100, 0);
		Field(C(modal, "LeaderboardModalController"), "SpineSkin", "SkeletonAnimation", "SpineSkinController");

		// The global, friends and offline tabs.
		GameObject tabs = kit.Root("RankSwitchController", "RankSwitchController");
		string[] names = { "GlobalRankButton", "FriendsRankButton", "OfflineRankButton" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject tab = kit.Root(names[i], "SwitchButton", "BoxCollider2D");
			tab.transform.position = new Vector3(-10 + 10 * i, 50, 0);
			kit.Wire(tabs, "RankSwitchController", names[i], tab);
		}
		kit.Finish();
	}

	/// <summary>The row template that LeaderboardController pools: its flag sprite sits in a holder that a medal row hides.</summary>
	private static GameObject LeaderboardItemPrefab()
	{
		SceneKit prefab = new SceneKit(true);
		GameObject item = prefab.Root("LeaderboardItem", "LeaderboardItemView");
		Component view = C(item, "LeaderboardItemView");
		Set(view, "MainButton", Add(Placed(Engine.NewPrefab("MainButton", item.transform)), "ClickButton", "tk2dSprite"));
		Set(view, "SpineSkin", Add(Placed(Engine.NewPrefab("Head", item.transform)), "SpineSkinController", "SkeletonAnimation"));
		GameObject flag = Placed(Engine.NewPrefab("Flag", item.transform));
		Set(view, "FlagSprite", Add(Placed(Engine.NewPrefab("FlagSprite", flag.transform)), "tk2dSprite"));
		prefab.Finish();
		// Each drawn part stands level with its row, so the scrollable area measures the rows alone.
		foreach (Renderer part in item.GetComponentsInChildren<Renderer>(true)) part.transform.position = new Vector3(part.transform.position.x, 0, 0);
		return item;
	}
}
