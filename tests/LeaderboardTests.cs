using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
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

	/// <summary>A rival's record on the Tutorial posted to the server as it is stored, with no ghost.</summary>
	internal static void PostRecord(int id, string time)
	{
		Dictionary<string, string> fields = new Dictionary<string, string> { { "id", id.ToString() }, { "data", "" }, { "world", ((int)World.Grass).ToString() }, { "mountain", ((int)Mountain.Tutorial).ToString() }, { "time", time } };
		new HttpClient().PostAsync(System.Environment.GetEnvironmentVariable("WWW_SERVER") + "/saveghosttph.php", new FormUrlEncodedContent(fields)).Wait();
	}

	/// <summary>How many of a signal's targets are on that object.</summary>
	private static int Targets(Signal signal, GameObject target)
	{
		return ((List<SignalTarget>)typeof(Signal).GetField("signalTargets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(signal)).Count(t => ReferenceEquals(t.obj, target));
	}

	/// <summary>The rows shown, top down, as id:rank.</summary>
	internal static string Rows()
	{
		return string.Join(" ", Object.FindObjectsOfType(typeof(LeaderboardItemView)).Cast<LeaderboardItemView>()
			.OrderByDescending(v => v.transform.position.y).Select(v => v.id + ":" + v.position));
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

		// Leaving the board takes its handlers off the service's signals.
		GameObject board = Object.FindObjectOfType<LeaderboardController>().gameObject;
		Harness.Run("click BackButton", "frames 120");
		Assert.Equal("MountainSelect", Application.loadedLevelName);
		Assert.All(new[] { LeaderboardService.ON_RANK_FETCHED, LeaderboardService.ON_RANK_FETCH_FAIL, LeaderboardService.ON_RECORDS_FETCHED, LeaderboardService.ON_RECORDS_FETCH_FAIL },
			s => Assert.Equal(0, Targets(s, board)));
		server.Kill();
	}

	[Fact]
	public void OnACommaDecimalDeviceLargeIdsAndDottedTimesRankAsOnTheServer()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Harness.Fresh();
			Process server = Harness.StartServer();
			MountainTests.ReturningPlayer(200.5f);
			UploadRivals(100.25f, 300.5f);
			PostRecord(40000, "150.75");

			Harness.Run("click ChallengeModeButton", "frames 120", "click Tutorial", "frames 120");
			Assert.Equal("2:1 40000:2 1:3 3:4", Rows());
			Assert.Equal(3, ProgressModel.GetRank(Mountain.Tutorial));
			server.Kill();
		}
		finally { CultureInfo.CurrentCulture = culture; }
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

		// A server that ranks no one (-1) falls back the same way.
		int port = Harness.FreePort();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		new Thread(() =>
		{
			try { while (true) { HttpListenerContext c = server.GetContext(); c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("-1")); c.Response.Close(); } }
			catch (HttpListenerException) { }
		}) { IsBackground = true }.Start();
		System.Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
		Harness.Run("click BackButton", "frames 120", "click Tutorial", "frames 120");
		Assert.Equal("-1:1 -2:2 -3:3 " + PlayerModel.id + ":4", Rows());
		Assert.False(Loading.isShowing);
		server.Stop();
	}
}
