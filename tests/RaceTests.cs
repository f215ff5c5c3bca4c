using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>Boot, a player made through PlayerService (on the server when it runs, else offline) and selected, then the Eagle race loads (the Tutorial's tips would stop it); gives the player's id.</summary>
	private static int ToTheRace()
	{
		int id = Harness.NewPlayer();
		ProgressModel.CurrentMountain = Mountain.Eagle;
		SceneManager.ChangeScene("Play");
		return id;
	}

	private static Vector3 Yak() { return Program.Named("PlayerBody").transform.position; }

	private static PlayerPhysicsController Physics() { return Program.Named("PlayerBody").GetComponent<PlayerPhysicsController>(); }

	private static string Text(string name) { return Program.Text(name); }

	[Fact]
	public void TheRaceRunsFromTheCountInToTheFinishAndKeepsTheRecordAndMedal()
	{
		Harness.Fresh();
		Harness.StartServer();
		ToTheRace();
		Harness.Run("frames 150");
		Assert.Equal(0f, Yak().x);
		Harness.Run("frames 300");
		Assert.True(Yak().x > 0);
		Harness.Run("click PauseButton");
		string time = Text("Timer");
		Harness.Run("frames 60");
		Assert.Equal(time, Text("Timer"));
		Harness.Run("click PauseButton", "frames 30");
		// A jump leaves the ground and lands again; a dash speeds the yak up.
		Harness.Run("click JumpButton", "frames 10");
		Assert.False(Physics().IsGrounded);
		Harness.Run("frames 150");
		Assert.True(Physics().IsGrounded);
		float speed = Physics().body.velocity.x;
		Harness.Run("click DashButton", "frames 20");
		Assert.True(Physics().body.velocity.x > speed + 1);
		Harness.Run("frames 900");
		Harness.RunUntil(() => Text("RankValue") == "1");

		float record = PlayerModel.GetRecord(Mountain.Eagle);
		Assert.InRange(record, 13f, 15f);
		Assert.Equal(Helpers.FormatTimeStamp(record), Text("ThisRaceTimeValue"));
		Assert.EndsWith("Gold", Program.Named("ThisMedal").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal("1", Text("RankValue"));
		// First past the line: the pace-setters' recordings reach it at their medal times.
		Assert.Equal("1", Program.Named("PosText").GetComponent<SkeletonAnimation>().skeleton.FindSlot("character1").attachment.Name);
		Assert.True(Program.Named("NextMountainButton").GetComponent<ClickButton>().isEnabled);
		// One gold is not every gold: the race stays, no ending.
		Assert.Equal(0, PlayerModel.HasSeenEnding);
		Assert.Equal("Play", Application.loadedLevelName);

		Harness.Restart();
		Assert.Equal(record, PlayerModel.GetRecord(Mountain.Eagle));
	}

	[Fact]
	public void AnOfflinePlayerGetsAServerIdAtTheFinishBeforeTheGhostUploads()
	{
		Harness.Fresh();
		int offline = ToTheRace();
		Assert.True(offline < 0);
		Harness.StartServer();
		// The ghost is compressed on a worker thread, which takes wall time, not frames.
		string log = Harness.Run("frames 1300");
		for (int i = 0; i < 300 && !log.Contains("Upload status"); i++) log += Harness.Run("frames 10");

		Assert.True(PlayerModel.id > 0);
		string ghost = Environment.GetEnvironmentVariable("WWW_SERVER") + "/getghosttph.php?world=" + (int)ProgressModel.CurrentWorld + "&mountain=" + (int)Mountain.Eagle + "&id=";
		using (HttpClient http = new HttpClient())
		{
			Assert.NotEmpty(http.GetByteArrayAsync(ghost + PlayerModel.id).Result);
			Assert.Empty(http.GetByteArrayAsync(ghost + offline).Result);
		}
	}

	[Fact]
	public void AHitHeadDeathRespawnsTheYakBehindTheCheckpoint()
	{
		Harness.Fresh();
		ToTheRace();
		while (Program.Named("PlayerBody") == null || Yak().x < Scenes.CheckPointX + 100) Engine.Run(10);
		Harness.Run("click JumpButton", "frames 120");
		Assert.Equal(1f, PlayerModel.PlayerDeaths(Death.HitHead));

		Harness.Run("click JumpButton");
		Assert.Equal(Scenes.CheckPointX - 14f, Yak().x, 1);
		// Back on the ground, the yak runs under the ledge to the finish, the music at its speed; the jump counted.
		Assert.Contains("JUMPS: 1", Harness.Run("frames 600"));
		Assert.Equal(1f, Sound.MusicPitch);
		Assert.Equal(Helpers.FormatTimeStamp(PlayerModel.GetRecord(Mountain.Eagle)), Text("ThisRaceTimeValue"));
		Assert.True(PlayerModel.GetRecord(Mountain.Eagle) > 0);
	}

	[Fact]
	public void LeavingTheRaceFromThePauseMenuKeepsItsDeaths()
	{
		Harness.Fresh();
		ToTheRace();
		while (Program.Named("PlayerBody") == null || Yak().x < Scenes.CheckPointX + 100) Engine.Run(10);
		Harness.Run("click JumpButton", "frames 120", "click PauseButton", "click LevelSelectButton", "frames 120");
		Assert.Equal("MountainSelect", Application.loadedLevelName);

		Harness.Restart();
		Assert.Equal(1f, PlayerModel.PlayerDeaths(Death.HitHead));
	}

	[Fact]
	public void AShieldFromTheWheelLastsFifteenSeconds()
	{
		Harness.Fresh();
		ToTheRace();
		Harness.Run("frames 200");
		// What the wheel does when it stops on the shield; the powerup button then plays it in.
		PowerupWheelController.ON_POWERUP_SELECTED_SIGNAL.Dispatch(PowerupType.Shield);
		Harness.Run("frames 60", "click PowerupButton/Button");
		Harness.RunUntil(() => PlayerPowerupController.ActivePowerup == PowerupType.Shield);
		Harness.Run("frames 880");
		Assert.Equal(PowerupType.Shield, PlayerPowerupController.ActivePowerup);
		Harness.Run("frames 30");
		Assert.Equal(PowerupType.Empty, PlayerPowerupController.ActivePowerup);
	}

	[Fact]
	public void TheGameCompleteSignalFadesToTheCreditsAndSkipLeadsToMountainSelect()
	{
		Harness.Fresh();
		ToTheRace();
		Harness.Run("frames 100");
		// What the finish panel does when every mountain has a gold.
		PlayerModel.OnGameComplete(2);
		FinishPanelController.ON_GAME_COMPLETE.Dispatch(2);
		Harness.Run("frames 200");
		Assert.Equal("GameComplete", Application.loadedLevelName);
		Assert.NotNull(Program.Named("Congrats_2"));
		Assert.Null(Program.Named("Congrats_1"));

		Harness.Run("frames 500");
		Assert.True(Program.Named("MainCam").transform.position.y <= 0);
		Assert.True(Program.Named("Credits").transform.position.y > -50);
		Harness.Run("click SkipButton", "frames 120");
		Assert.Equal("MountainSelect", Application.loadedLevelName);
	}
}
