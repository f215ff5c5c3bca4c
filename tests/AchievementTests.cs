/*
 * Drives medal signals through a booted game and checks what reaches Game Center and the console.
 * The first test counts achievement submissions around AchievementService.ShowAchievements and
 * reads the saved Rookie flag. The second captures console output to find the analytics event
 * lines.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void AMedalSubmitsRookieOnceAfterSigningInAndSavesIt()
	{
		Harness.Fresh();
		SignOut();
		Harness.Boot();
		int submitted = 0;
		try
		{
			KTGameCenter.SharedCenter().GCAchievementSubmitted += (id, error) => submitted++;
			FinishPanelController.NEW_MEDAL_ACHEIVED.Dispatch(Medal.Bronze);
			Assert.Equal(0, submitted);
			AchievementService.ShowAchievements();
			// Bronze then silver after ShowAchievements yield a single submission, so Rookie is
			// sent once however many medals follow.
			FinishPanelController.NEW_MEDAL_ACHEIVED.Dispatch(Medal.Bronze);
			FinishPanelController.NEW_MEDAL_ACHEIVED.Dispatch(Medal.Silver);
			Assert.Equal(1, submitted);
			Assert.Equal(1, PlayerPrefs.GetInt(Achievement.Rookie.ToString()));
		}
		finally { SignOut(); }
	}

	[Fact]
	public void TheFinishAndTheMedalAreSentAsAnalyticsHits()
	{
		Harness.Fresh();
		Harness.Boot();
		string log = Log(() =>
		{
			GameController.ON_PLAYER_FINISH_SIGNAL.Dispatch();
			FinishPanelController.NEW_MEDAL_ACHEIVED.Dispatch(Medal.Gold);
		});
		Assert.Contains("GoogleAnalytics: event GameBehaviour / MountainFinished / ", log);
		Assert.Contains("GoogleAnalytics: event GameBehaviour / MedalAchieved / ", log);
	}

	/// <summary>Game Center back to a new process's: signed out, no listeners.</summary>
	internal static void SignOut()
	{
		typeof(KTGameCenter).GetField("_shared", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	private static string Log(Action action)
	{
		StringWriter log = new StringWriter();
		TextWriter old = Console.Out;
		// Console output is restored in finally even when the action throws, so later output is
		// not swallowed.
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}
}
