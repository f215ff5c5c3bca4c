/*
 * Walks a first-run player from the title through the rider and yak steps to the naming panel,
 * then checks what naming creates. Online the server gives id 1, which a restart reads back as
 * selected. With the server down the player is kept locally at -4, and empty names create nothing.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	/// <summary>From a first-run title through the rider and yak steps to naming.</summary>
	private static void ToNaming()
	{
		Harness.Boot();
		Harness.Run("click ChallengeModeButton", "frames 100", "click DoneButton", "click DoneButton");
		Assert.NotNull(Program.Named("StartAdventureButton"));
	}

	[Fact]
	public void CreatingOnlineMakesServerPlayerOneSelectedAndSaved()
	{
		Harness.Fresh();
		Process server = Harness.StartServer();
		ToNaming();
		Assert.Contains("Player created: 1", Harness.Run("type PlayerName Ann", "type YakName Bo", "click StartAdventureButton", "frames 150"));
		Assert.Equal("Stable", Application.loadedLevelName);
		Assert.Equal(1, PlayerModel.id);

		// Restart reuses the same PlayerPrefs file, so these values come from what was saved.
		Harness.Restart();
		Assert.Equal(1, PlayerService.LastSelectedPlayer);
		Assert.Equal("Bo", PlayerService.GetYakName(1));
		Assert.Contains("0% Complete", Harness.Run("text PercentageComplete"));
		server.Kill();
	}

	[Fact]
	public void CreatingWithTheServerDownKeepsALocalPlayerBelowThePaceSetterIds()
	{
		Harness.Fresh();
		ToNaming();
		Harness.Run("type PlayerName Ann", "type YakName Bo", "click StartAdventureButton", "frames 150");
		Assert.Equal("Stable", Application.loadedLevelName);
		// The pace-setters hold -1 to -3, so a local player starts at -4.
		Assert.Equal(-4, PlayerModel.id);
		Assert.Equal(-4, PlayerService.LastSelectedPlayer);
	}

	[Fact]
	public void StartingWithAnEmptyNameDoesNothing()
	{
		Harness.Fresh();
		ToNaming();
		// Each of the three tries lacks a name: both empty, no yak name, then a player name typed
		// empty with a yak name.
		Harness.Run("click StartAdventureButton", "frames 30", "type PlayerName Ann", "click StartAdventureButton", "frames 30",
			"type PlayerName", "type YakName Bo", "click StartAdventureButton", "frames 30");
		Assert.Equal("Profile", Application.loadedLevelName);
		Assert.Empty(PlayerService.GetLocalPlayerObjects());
		// Back a step and on again: the panel's new keyboard can be dismissed.
		Harness.Run("click BackButton", "click DoneButton", "frames 2");
		Assert.NotNull(Program.Named("DismissButton"));
	}
}
