/*
 * Covers two settings paths: the music and effects toggles zero the music and wind sources and
 * silence one-shot sounds, and the tutorial's hello tip freezes time until its modal is dismissed.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void TheTogglesMuteTheMusicAndTheWindAndStopTheEffects()
	{
		Harness.Fresh();
		Harness.Boot();
		// At least one of these clicks, made before effects are switched off, logs a one-shot
		// button sound.
		Assert.Contains("Audio one shot Button_1", Harness.Run("click SettingsButton", "click MusicToggle", "click FXToggle"));
		Assert.Equal(0f, Program.Named("MusicPlayer").GetComponent<AudioSource>().volume);
		Assert.Equal(0f, Program.Named("Wind").GetComponent<AudioSource>().volume);
		// With effects off, the close click logs no one-shot sound at all.
		Assert.DoesNotContain("Audio one shot", Harness.Run("click CloseButton"));
		Assert.Null(Program.Named("SettingsModal"));
	}

	[Fact]
	public void TheHelloTipOpensTheTutorialModalAndStopsTimeUntilGotIt()
	{
		Harness.Fresh();
		Harness.NewPlayer();
		try
		{
			ProgressModel.CurrentMountain = Mountain.Tutorial;
			SceneManager.ChangeScene("Play");
			Assert.Contains("PlayerName: Oh Hello, Ann + Bo!", Harness.Run("frames 500", "text PlayerName"));
			Assert.Equal(0f, Time.timeScale);
			Harness.Run("click GotItButton");
			Assert.Null(Program.Named("PlayerName"));
			Assert.Equal(1f, Time.timeScale);
		}
		finally { Everyplay.StopRecording(); }
	}
}
