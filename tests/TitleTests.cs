/*
 * Checks the title screen on two paths: a first run, where the challenge button rises to its
 * first-run place, market and racers clicks do nothing and challenge opens the Profile scene, and
 * a returning player, whose saved records set the percentage text, whose buttons slide in from
 * parked spots and whose rider wears the saved skin colour.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstRunKeepsMarketAndRacersOffAndChallengeLeadsToProfile()
	{
		Harness.Fresh();
		Harness.Boot();
		// The title music plays past 2 s, so the challenge button comes up from below to its first-run place.
		Harness.Run("frames 90");
		Assert.Equal(Program.Named("PlayButtonPosition1").transform.position, Program.Named("ChallengeButtonContainer").transform.position);
		// Neither click plays a button sound, and the asserts below check that the scene stays
		// Stable and no racer panel opens.
		Assert.DoesNotContain("Button_1", Harness.Run("click MarketButton", "click RacersButton", "frames 60"));
		Assert.Equal("Stable", Application.loadedLevelName);
		Assert.Null(Program.Named("RacerSelectPanel"));
		Harness.Run("click ChallengeModeButton", "frames 100");
		Assert.Equal("Profile", Application.loadedLevelName);
	}

	[Fact]
	public void AReturningPlayerIsSelectedSkinnedAndShownThePercentageOfItsSavedRecords()
	{
		Harness.Fresh();
		Harness.NewPlayer(new Dictionary<YakSkinItemClass, Color> { { YakSkinItemClass.PlayerSkin, new Color(0.5f, 0.25f, 0.125f) } });
		PlayerModel.HasSetNewRecord(Mountain.Eagle, 80f);
		PlayerModel.HasSetNewRecord(Mountain.Elk, 200f);

		Harness.Restart(0);
		Assert.Contains("PercentageComplete: 10% Complete", Harness.Run("text PercentageComplete"));
		// Parked off screen, the buttons slide back by the same offsets once the title music has played 2 s.
		string[] buttons = { "ChallengeButtonContainer", "GameCenterButton", "Purse", "AboutButton", "SettingsButton", "MarketButton", "RacersButton" };
		// Positions are read before the slide, so each expected end is its parked spot plus the
		// matching offset in back.
		Vector3[] parked = buttons.Select(b => Program.Named(b).transform.position).ToArray();
		Vector3[] back = { new Vector3(-900, 0, 0), new Vector3(-900, 0, 0), new Vector3(0, 350, 0), new Vector3(0, -217, 0), new Vector3(0, -217, 0), new Vector3(900, 0, 0), new Vector3(900, 0, 0) };
		Harness.Run("frames 240");
		for (int i = 0; i < buttons.Length; i++) Assert.Equal(parked[i] + back[i], Program.Named(buttons[i]).transform.position);
		string slot = MarketConstants.GetClassSlots(YakSkinItemClass.PlayerSkin)[0].slotName;
		// The saved skin colour had green 0.25, so this value on the first PlayerSkin slot shows
		// the skin reached the rider.
		Assert.Equal(0.25f, Program.Named("Rider").GetComponent<SkeletonAnimation>().skeleton.FindSlot(slot).G);
	}
}
