using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class GhostTests
{
	[Fact]
	public void PreRaceDownloadsThePickedRivalsGhostsThenLoadsTheRace()
	{
		Harness.Fresh();
		Process server = Harness.StartServer();
		MountainTests.ReturningPlayer(200f);
		LeaderboardTests.UploadRivals(100f, 150f);
		// A rival whose ghost is empty: the download waits for the others all the same.
		LeaderboardTests.PostRecord(4, "120");

		Harness.Run("click ChallengeModeButton", "frames 120", "click Tutorial", "frames 120", "click RaceButton");
		Harness.RunUntil(() => Program.Text("LoadingMessage") == "Herding Yaks...");
		// Ids 2, 3 and 4 all rank above the player's 200 s, but 4 posted no ghost, so only two
		// recordings load.
		Assert.Equal(2, GhostService.LoadedGhosts.Count);
		Harness.RunUntil(() => Application.loadedLevelName == "Play");
		Assert.Equal("Play", Application.loadedLevelName);
		// Each rival's recording, as uploaded: ticks 0 to 2, x from id * 10.
		Assert.Equal(new[] { "2:20,21,22", "3:30,31,32" },
			GhostService.LoadedGhosts.OrderBy(g => g.id).Select(g => g.id + ":" + string.Join(",", g.data.Values.Select(s => s.posX))));
		server.Kill();
	}

	[Fact]
	public void ARecordingSurvivesCompressionAndDecompressionWithLeftOutFieldsRestored()
	{
		Harness.Fresh();
		// As GhostService writes it: a field equal to the tick before's is left out.
		string recording = "[{\"t\":0,\"x\":1.5,\"y\":2,\"r\":10,\"s\":\"idle\",\"a\":1},{\"t\":1,\"x\":2.5,\"s\":\"run\"},{\"t\":2,\"y\":3,\"r\":-20,\"a\":0.5}]";
		GhostCompressor compressor = new GhostCompressor();
		compressor.data = new JSONObject(recording);
		compressor.Start();
		// SpinUntil gives false after 5000 ms, so the test fails instead of hanging.
		Assert.True(SpinWait.SpinUntil(() => compressor.IsDone, 5000));
		Assert.NotEqual(Encoding.UTF8.GetBytes(recording), compressor.compressedData);

		GhostDecompressor decompressor = new GhostDecompressor();
		decompressor.compressedData = compressor.compressedData;
		decompressor.Start();
		Assert.True(SpinWait.SpinUntil(() => decompressor.IsDone, 5000));

		Dictionary<float, Snapshot> ticks = GhostService.ProcessUncompressedData(decompressor.uncompressedData);
		// Left-out fields come from the tick before: tick 1 takes y 2, r 10 and a 1 from tick 0,
		// and tick 2 takes x 2.5 and run from tick 1. Invariant formatting keeps the dots whatever
		// the culture.
		Assert.Equal(new[] { "0: 1.5 2 10 idle 1", "1: 2.5 2 10 run 1", "2: 2.5 3 -20 run 0.5" },
			ticks.Values.Select(s => FormattableString.Invariant($"{s.time}: {s.posX} {s.posY} {s.rotation} {s.spineAnimation} {s.timeScale}")));
	}
}
