// Stand-in for the Google Analytics plug-in (analytics service): plain. Each hit is a log line.
using UnityEngine;

public class GoogleAnalytics
{
	private static readonly GoogleAnalytics _client = new GoogleAnalytics();

	public static GoogleAnalytics Client { get { return _client; } }

	public static void StartTracking() { Debug.Log("GoogleAnalytics: tracking started"); }

	public void SendEventHit(string category, string action, string label, int value)
	{
		Debug.Log("GoogleAnalytics: event " + category + " / " + action + " / " + label + " / " + value);
	}
}
