// Stand-in for the KTGameCenter plug-in (Game Center sign-in and achievements): plain. Signed out
// until Authenticate(), which signs in a local stand-in player and raises GCUserAuthenticated; while
// signed in, a submitted achievement comes back through GCAchievementSubmitted with no error and a
// reset through GCAchievementsReset.
using System;
using UnityEngine;

public class KTGameCenter
{
	private static KTGameCenter _shared;

	public event Action<string> GCUserAuthenticated;
	public event Action<string, string> GCScoreSubmitted;
	public event Action<string, string> GCAchievementSubmitted;
	public event Action<string> GCAchievementsReset;

	private bool _authenticated;

	public string PlayerAlias;
	public string PlayerName;
	public string PlayerId;

	public static KTGameCenter SharedCenter() { return _shared ?? (_shared = new KTGameCenter()); }

	public bool IsGameCenterAuthenticated() { return _authenticated; }

	public void Authenticate()
	{
		if (_authenticated) return;
		_authenticated = true;
		PlayerAlias = "LocalPlayer";
		PlayerName = "Local Player";
		PlayerId = "G:0";
		if (GCUserAuthenticated != null) GCUserAuthenticated("true");
	}

	public void SubmitAchievement(float percent, string achievementId, bool showBanner)
	{
		if (!_authenticated) return;
		if (GCAchievementSubmitted != null) GCAchievementSubmitted(achievementId, "");
	}

	public void ResetAchievements()
	{
		if (!_authenticated) return;
		if (GCAchievementsReset != null) GCAchievementsReset("");
	}

	public void ShowAchievements()
	{
		Debug.Log("GameCenter: achievements shown");
	}
}
