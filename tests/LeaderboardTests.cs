using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	/// <summary>Other players (ids 2, 3, ... on the server, with the local player's profile) and their runs on the Tutorial
	/// with these times, uploaded through GhostService as a race's finish does; returns when the uploads are done.</summary>
	internal static void UploadRivals(params float[] times)
	{
		HttpClient http = new HttpClient();
		for (int i = 0; i < times.Length; i++)
		{
			FormUrlEncodedContent profile = new FormUrlEncodedContent(new Dictionary<string, string> { { "data", PlayerPrefs.GetString("player_" + PlayerModel.id) } });
			int id = int.Parse(http.PostAsync(System.Environment.GetEnvironmentVariable("WWW_SERVER") + "/createplayer.php", profile).Result.Content.ReadAsStringAsync().Result);
			Dictionary<float, Snapshot> recording = new Dictionary<float, Snapshot>();
			for (int t = 0; t < 3; t++) recording[t] = new Snapshot { time = t, posX = id * 10 + t, posY = 1, spineAnimation = "run" };
			GhostService.SaveGhost(id, World.Grass, Mountain.Tutorial, recording, times[i]);
		}
		Harness.RunUntil(() => Object.FindObjectsOfType(typeof(CoroutinerInstance)).Length == 0);
	}

	/// <summary>The rows shown, top down, as id:rank.</summary>
	internal static string Rows()
	{
		return string.Join(" ", Object.FindObjectsOfType(typeof(LeaderboardItemView)).Cast<LeaderboardItemView>()
			.OrderBy(v => v.position).Select(v => v.id + ":" + v.position));
	}

	[Fact]
	public void OnlineRowsRankTheServerRecordsAroundThePlayerPickRivalsAndOfflineShowsTheMedals()
	{
		Harness.Fresh();
		Process server = Harness.StartServer();
		MountainTests.ReturningPlayer(200f);
		UploadRivals(100f, 150f, 300f);

		Harness.Run("click ChallengeModeButton", "frames 120", "click Tutorial", "frames 120");
		Assert.Equal("Leaderboard", Application.loadedLevelName);
		// Player 1 (200 s) is third of the four; the rivals are the rows ranked above, up to four.
		Assert.Equal("2:1 3:2 1:3 4:4", Rows());
		Assert.Equal(new[] { 2, 3 }, GhostService.GetRacePlayers);
		Assert.Equal(3, ProgressModel.GetRank(Mountain.Tutorial));

		// Offline: the player's bronze time stands between the silver and bronze pace-setters (-2, -3).
		Harness.Run("click OfflineRankButton", "frames 10");
		Assert.Equal("-1:1 -2:2 1:3 -3:4", Rows());
		Assert.Empty(GhostService.GetRacePlayers);
		server.Kill();
	}

	[Fact]
	public void APlayerWithNoTimeGoesBelowEveryServerRecordAndRacesTheFourAbove()
	{
		Harness.Fresh();
		Process server = Harness.StartServer();
		MountainTests.ReturningPlayer(0f);
		UploadRivals(102f, 103f, 104f, 105f, 106f);

		Harness.Run("click ChallengeModeButton", "frames 120", "click Tutorial", "frames 120");
		Assert.Equal("2:1 3:2 4:3 5:4 6:5 1:6", Rows());
		Assert.Equal(new[] { 3, 4, 5, 6 }, GhostService.GetRacePlayers);
		// Each head shows once its player is fetched, though the notches before it leave the signal as they show.
		Harness.Run("frames 60");
		for (int i = 0; i < 5; i++) Assert.True(Program.Named("Notch" + i + "/Head").renderer.enabled);
		server.Kill();
	}

	[Fact]
	public void ALongBoardScrollsToThePlayersRowInItsMiddle()
	{
		Harness.Fresh();
		Process server = Harness.StartServer();
		MountainTests.ReturningPlayer(200f);
		UploadRivals(Enumerable.Range(0, 19).Select(i => 100f + 10 * i + (i < 10 ? 0 : 100)).ToArray());

		Harness.Run("click ChallengeModeButton", "frames 120", "click Tutorial", "frames 120");
		// Player 1 is 11th of 20 rows, half way down.
		Assert.Equal("1:11", Rows().Split(' ')[10]);
		Assert.InRange(Object.FindObjectOfType<tk2dUIScrollableArea>().Value, 0.45f, 0.55f);
		server.Kill();
	}

	[Fact]
	public void AFailedFetchFallsBackToTheMedalRowsWithTheUnracedPlayerLast()
	{
		Harness.Fresh();
		MountainTests.ReturningPlayer(0f);
		Harness.Run("click ChallengeModeButton", "frames 120", "click Tutorial", "frames 120");
		Assert.Equal("Leaderboard", Application.loadedLevelName);
		Assert.Equal("-1:1 -2:2 -3:3 " + PlayerModel.id + ":4", Rows());
		Assert.True(Object.FindObjectOfType<RankSwitchController>().IsOffline);
		Assert.True(Program.Named("OfflineRankButton/OnGraphic").renderer.enabled);
	}
}
