using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstRunKeepsMarketAndRacersOffAndChallengeLeadsToProfile()
	{
		Harness.Fresh();
		Harness.Boot();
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

		Harness.Restart();
		Assert.Contains("PercentageComplete: 10% Complete", Harness.Run("text PercentageComplete"));
		string slot = MarketConstants.GetClassSlots(YakSkinItemClass.PlayerSkin)[0].slotName;
		Assert.Equal(0.25f, Program.Named("Rider").GetComponent<SkeletonAnimation>().skeleton.FindSlot(slot).G);
	}
}
