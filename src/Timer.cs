/*
 * Shows elapsed race time as minutes, seconds and hundredths, counting in fixed steps between
 * start and finish, and dispatches the total at finish. A checkpoint saves the time, which a
 * restart restores only under the Cat powerup.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public static Signal OnTimerFinishSignal = new Signal(typeof(float));

	tk2dTextMesh _textField;

	float _checkpointTime;
	float _timer;

	void Awake() {
		_textField = GetComponent<tk2dTextMesh>();
		GameController.ON_GAME_START_SIGNAL.Add( gameObject, "Reset" );
		GameController.ON_PLAYER_FINISH_SIGNAL.Add(gameObject, "Finish");
		CheckPoint.OnCheckPointCollisionSignal.Add(gameObject, "OnCheckpointReached");
		GameController.ON_GAME_RESTART_SIGNAL.Add(gameObject, "OnRestart");
	}

	void OnCheckpointReached(Vector3 cp) {
		_checkpointTime = _timer;
	}

	void OnRestart() {
		if (PlayerPowerupController.ActivePowerup == PowerupType.Cat) {
			// Without Cat, a restart keeps the running total.
			_timer = _checkpointTime;
		}
	}

	// Use this for initialization
	void Start () {
		Reset();
	}

	void Reset() {
		_timer = 0;

	}


	void FixedUpdate () {
		if (GameController.HasFinished == false && GameController.HasStarted == true) {
			_timer += Time.fixedDeltaTime;	
			int minutes = Mathf.FloorToInt(_timer/60);
			int seconds = Mathf.FloorToInt(_timer%60);
			if (seconds == 60) {
				seconds = 0;
			}
			// At 75.234 s this shows 01:15:23, since 7523.4 mod 100 floors to 23.
			int ms = Mathf.FloorToInt((_timer*100)%100);
			if (ms == 100) {
				ms = 0;
			}
			_textField.text = minutes.ToString("D2") + ":" + seconds.ToString("D2") + ":" + ms.ToString("D2");
		}
	}

	void Finish() {
		OnTimerFinishSignal.Dispatch(_timer);
	}
}
