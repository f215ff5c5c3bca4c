/*
 * Ties Everyplay recording to game events. Recording starts with the game and pauses and resumes
 * with the pause toggle. It stops on a scene change, when the replay button opens the sharing
 * modal, or two seconds after the timer finishes. The timer finish first sets the mountain and
 * time metadata. Recordings are capped at five minutes.
 */
using UnityEngine;
using System.Collections;
using Model;

public class EveryplayController: MonoBehaviour {

	// Use this for initialization
	void Awake () {
		PauseButton.ON_PAUSE_TOGGLE.Add(gameObject, "OnPauseToggle");
		GameController.ON_GAME_START_SIGNAL.Add(gameObject, "OnStart");
		Timer.OnTimerFinishSignal.Add(gameObject, "OnFinish");
		SceneManager.ON_ASYNC_SCENE_SELECT.Add(gameObject, "OnSceneChange");

		ReplayButton.ON_CLICK.Add(gameObject, "OnReplay");

		Everyplay.SetMaxRecordingMinutesLength(5);
	}

	private void OnStart() {
		Everyplay.StartRecording();
	}

	private void OnFinish(float time) {
		Everyplay.SetMetadata("mountain", ProgressModel.CurrentMountain.ToString());
		Everyplay.SetMetadata("time", Helpers.FormatTimeStamp(time));

		StartCoroutine("DelayedFinish");
	}

	/// <summary>
	/// Adds up frame deltas until two seconds have passed, then stops the recording.
	/// </summary>
	private IEnumerator DelayedFinish () {
		float timer = 0f;
		while (timer < 2f) {
			yield return 0;
			timer += Time.deltaTime;
		}
		Everyplay.StopRecording();
	}

	private void OnReplay() {
		if (Everyplay.IsRecording()) {
			Everyplay.StopRecording();
		}
		Everyplay.ShowSharingModal();
	}

	private void OnPauseToggle(bool status) {
		if (status && Everyplay.IsRecording()) {
			Everyplay.PauseRecording();
		} else if (!status && Everyplay.IsPaused()) {
		    Everyplay.ResumeRecording();
		}	
	}

	private void OnSceneChange(bool status) {
		if (Everyplay.IsRecording()) {
			Everyplay.StopRecording();
		}
	}

	[SerializeField]
	private ClickButton ReplayButton;
}
