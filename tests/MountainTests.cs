using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class MountainTests
{
	/// <summary>A returning player made by the code's own PlayerService (on the server stand-in when one runs, else
	/// kept offline), with that record on the Tutorial (0: none), then a new start on the title screen.</summary>
	internal static void ReturningPlayer(float tutorialRecord)
	{
		Harness.NewPlayer();
		PlayerModel.HasSetNewRecord(Mountain.Tutorial, tutorialRecord);
		PlayerModel.SaveLocalData();
		Harness.Restart();
	}

	private static MountainClickable Clickable(Mountain m)
	{
		return Program.Named(m.ToString()).GetComponent<MountainClickable>();
	}

	[Fact]
	public void MountainsAfterOneWithoutAMedalAreLockedAndAChoiceOpensItsLeaderboard()
	{
		Harness.Fresh();
		ReturningPlayer(200f);
		Harness.Run("click ChallengeModeButton", "frames 120");
		Assert.Equal("MountainSelect", Application.loadedLevelName);

		// A bronze on the Tutorial opens Eagle; Eagle has no medal, so Elk and every later mountain stay locked.
		Assert.False(Clickable(Mountain.Tutorial).locked);
		Assert.False(Clickable(Mountain.Eagle).locked);
		Assert.All(new[] { Mountain.Elk, Mountain.Dragon, Mountain.Fox, Mountain.Rex }, m => Assert.True(Clickable(m).locked));
		MedalController medals = Clickable(Mountain.Tutorial).GetComponentsInChildren<MedalController>()[0];
		Assert.Equal(1, medals.GetComponentsInChildren<tk2dSprite>().Count(s => s.renderer.enabled));

		Harness.Run("click Elk", "frames 120");
		Assert.Equal("MountainSelect", Application.loadedLevelName);
		Harness.Run("click Eagle", "frames 120");
		Assert.Equal("Leaderboard", Application.loadedLevelName);
		Assert.Equal(Mountain.Eagle, ProgressModel.CurrentMountain);
		Assert.Contains("MountainText: Eagle Mountain", Harness.Run("text MountainText"));
	}
}
