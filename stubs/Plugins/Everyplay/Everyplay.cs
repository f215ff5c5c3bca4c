// Stand-in for the Everyplay replay recorder (a device): plain. It keeps the recording and paused
// state and the metadata, and logs what it does; the sharing modal is a log line with the metadata.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Everyplay
{
	private static bool _recording;
	private static bool _paused;
	private static int _maxMinutes;
	private static readonly Dictionary<string, object> _metadata = new Dictionary<string, object>();

	public static void SetMaxRecordingMinutesLength(int minutes) { _maxMinutes = minutes; }

	public static void StartRecording()
	{
		_recording = true;
		_paused = false;
		_metadata.Clear();
		Debug.Log("Everyplay: recording started");
	}

	public static void StopRecording()
	{
		_recording = false;
		_paused = false;
		Debug.Log("Everyplay: recording stopped");
	}

	public static void PauseRecording()
	{
		if (!_recording) return;
		_paused = true;
		Debug.Log("Everyplay: recording paused");
	}

	public static void ResumeRecording()
	{
		if (!_paused) return;
		_paused = false;
		Debug.Log("Everyplay: recording resumed");
	}

	/// <summary>True from StartRecording to StopRecording, paused or not.</summary>
	public static bool IsRecording() { return _recording; }

	public static bool IsPaused() { return _paused; }

	public static void SetMetadata(string key, object value) { _metadata[key] = value; }

	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay: sharing " + string.Join(", ", _metadata.Select(m => m.Key + "=" + m.Value)));
	}
}
