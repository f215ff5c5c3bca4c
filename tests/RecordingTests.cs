/*
 * Plays Eagle as a new player, pauses and resumes once, runs past the finish and presses replay,
 * then checks that the log holds each recording event in order; the finally block stops recording
 * even if an assertion fails.
 */
using UnityEngine;
using Xunit;

public class RecordingTests
{
	[Fact]
	public void RecordingStartsWithTheRacePausesWithPauseStopsAfterTheFinishAndTheReplayOpensSharing()
	{
		Harness.Fresh();
		Harness.NewPlayer();
		try
		{
			ProgressModel.CurrentMountain = Mountain.Eagle;
			SceneManager.ChangeScene("Play");
			string log = Harness.Run("frames 300", "click PauseButton", "click PauseButton", "frames 1500", "click ReplayButton");
			string[] order = { "Everyplay: recording started", "Everyplay: recording paused", "Everyplay: recording resumed",
				"/ MountainFinished /", "Everyplay: recording stopped", "Everyplay: sharing mountain=Eagle" };
			int at = 0;
			foreach (string line in order)
			{
				// Searching from the last match enforces the order, since a missing line, or one
				// that only appears earlier, returns -1.
				at = log.IndexOf(line, at);
				Assert.True(at >= 0, line + ", in that order, in:\n" + log);
			}
		}
		finally { Everyplay.StopRecording(); }
	}
}
