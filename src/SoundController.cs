/*
 * Plays sound effects through one shared AudioSource and controls the music sources, winding their
 * pitch down toward zero while play is stopped. Music handlers start, stop and re-pitch the loops,
 * and effect handlers pick a clip and a volume.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	const float PITCH_SHIFT_RATE = 0.01f;

	[SerializeField] AudioClip[] gallops;
	[SerializeField] AudioSource OneShotPlayer;
	[SerializeField] AudioSource GallopPlayer;
	[SerializeField] AudioClip fart_1;
	[SerializeField] AudioClip dash;
	[SerializeField] AudioClip CollectableSound;
	[SerializeField] AudioClip jumpGrunt;
	[SerializeField] AudioClip landGrunt;
	[SerializeField] AudioClip SuccessSound;
	[SerializeField] AudioClip FailureSound;
	[SerializeField] AudioClip FinishGong;
	[SerializeField] AudioSource MusicOpeningLoop;
	[SerializeField] AudioSource MusicTransition;
	[SerializeField] AudioSource MusicWind;
	[SerializeField] AudioSource MusicClosingLoop;
	[SerializeField] AudioClip JumpSound;
	[SerializeField] AudioClip LandSound;
	[SerializeField] AudioClip HornSound;
	[SerializeField] AudioClip CheckPointSound;
	[SerializeField] AudioClip CountInSound;
	[SerializeField] AudioClip ExplosionSound;
	[SerializeField] AudioClip WhipRightSound;
	[SerializeField] AudioClip WhipLeftSound;
	[SerializeField] AudioClip GongThing;
	[SerializeField] AudioClip BalloonPop;
	[SerializeField] AudioClip CoinCollect;



	float _gallopCounter;
	float _gallopRate = 1;

	/// <summary>
	/// Once an explosion sets it, only UnlockExplosions clears it, so later explosions stay silent
	/// until then.
	/// </summary>
	bool _explosionsLocked;

	float _globalPitch = 1;

	// Use this for initialization
	void Awake () {
		MusicWind.Play();
	}


	void UnlockExplosions() {
		_explosionsLocked = false;
	}

	void OnBoxExplode() {
		if (_explosionsLocked == false) {
			_explosionsLocked = true;
			PlayOneShot(ExplosionSound, 1f);
		}
	}

	void OnRaceCompleted2() {
		PlayOneShot(GongThing, 1f);
	}

	void OnNewRecordSet(bool success) {
		print("ON NEW RECORD SET: " + success);
		if (success == true) {
			PlayOneShot(SuccessSound, 1f);
		} else {
			PlayOneShot(FailureSound, 1f);
		}
	}
	void OnChargeFailed() {
		PlayOneShot(landGrunt, 1f);
	}

	void OnDashed(bool status) {
		if (status == true) {
			PlayOneShot(dash, 1f);
		}
	}

	void OnFlipped() {
		PlayOneShot(GongThing, 0.5f);
	}

	void OnCollectableCollected(CollectableType type) {
		if (type == CollectableType.Coin) {
			PlayOneShot(CoinCollect, 0.4f);
		} else {
			PlayOneShot(CollectableSound, 1f);	
		}
	}

	void OnPlayerFinish(float time) {
		StopAllMusic();
	}

	void OnPause(bool status) {
		// Pitch 0 holds the music in place while paused. Only the three music loops are changed,
		// not the wind.
		_globalPitch = status ? 0 : 1;
		MusicOpeningLoop.pitch = _globalPitch;
		MusicClosingLoop.pitch = _globalPitch;
		MusicTransition.pitch = _globalPitch;
	}

	void OnPlayerRespawn() {
		_globalPitch = 1;
	}
	void OnCountInStart() {
		PlayOneShot(CountInSound, 1);
	}

	void OnCountInComplete() {
		Play(MusicOpeningLoop);
	}

	void OnCheckPointReached () {
		PlayOneShot(HornSound, 1);
		PlayOneShot(CheckPointSound, 1);
	}

	void Update () {
		if (GameController.IsPlaying == false) {
			// Drops 0.01 per frame, so from 1 the music slows to a stop in about 100 frames.
			if (_globalPitch > 0) {
				_globalPitch -= PITCH_SHIFT_RATE;
			}
			MusicOpeningLoop.pitch = _globalPitch;
			MusicClosingLoop.pitch = _globalPitch;
			MusicTransition.pitch = _globalPitch;
		}
	}

	void FixedUpdate () {

	}

	void Play(AudioSource source, bool restart = false) {
		// Pitch is reset first so that a source slowed by pause or the wind-down plays at normal
		// speed.
		source.pitch = 1;
		if (source.isPlaying == false) {
			source.Play();
		} else {
			// A source that is already playing restarts only when asked. Otherwise it keeps
			// running.
			if (restart == true) {
				source.Play();
			}
		}
	}

	void StopAllMusic() {
		MusicOpeningLoop.Stop();
		MusicTransition.Stop();
		MusicClosingLoop.Stop();
	}

	void OnAirDrift(int direction) {
		// 1 plays the left whip and -1 the right; any other value plays nothing.
		if (direction == 1) {
			PlayOneShot(WhipLeftSound, 0.3f);
		} 
		if (direction == -1) {
			PlayOneShot(WhipRightSound, 0.3f);
		}
	}

	void OnYakLanded() {
		PlayOneShot(landGrunt, 1f);
		PlayOneShot(LandSound, 1f);
	}

	void PlayOneShot(AudioClip clip, float volume = 1) {
		// All effects share OneShotPlayer, and PlayOneShot lets clips overlap, as the two
		// checkpoint sounds do.
		OneShotPlayer.PlayOneShot(clip, volume);
	}

	void PlayRandomGallop() {
		// The int overload of Random.Range excludes its upper bound, so every index can be picked.
		// gallops must not be empty.
		GallopPlayer.PlayOneShot(gallops[Random.Range(0, gallops.Length)]);
	}

}
