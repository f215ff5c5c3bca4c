/*
 * Runs a coin pickup. It announces itself through a static signal at Start, idles, and sparkles
 * now and then. When collected it dispatches the coin signal and plays a collect clip, then hides
 * itself and disables its collider. While the Magnet powerup is active and the coin is on camera,
 * it moves toward the player's body each physics step.
 */
using UnityEngine;
using System;
using Model;

[RequireComponent(typeof(Collectable))]
[RequireComponent(typeof(tk2dSpriteAnimator))]
public class CoinCollectable: MonoBehaviour {

	public static Signal ON_COIN_COLLECTED = new Signal();
	public static Signal ON_COIN_INITIATED = new Signal();

	private tk2dSpriteAnimator _animator;

	private float _sparkleTime;
	private float _sparkleCounter;

	private Collectable collectable;

	private bool _isOnCamera = false;

	void Awake() {
		_animator = GetComponent<tk2dSpriteAnimator>();
		_animator.AnimationCompleted = OnCollectedAnimationComplete;

		collectable = GetComponent<Collectable>();
		collectable.OnCollected.Add(gameObject, "OnCollected");

		// Each coin draws its own sparkle interval between 0.6 and 1 second.
		_sparkleTime = UnityEngine.Random.Range(0.6f, 1f);

		if(Application.loadedLevelName == "Play") {
			isActive = true;
		}

	}

	void Start() {
		ON_COIN_INITIATED.Dispatch();
		_animator.Play("CoinIdle");
	}

	bool _isActive = true;
	public float id = -1;

	void Update() {

		// The counter only advances while the idle clip plays, so time spent in the sparkle or
		// collect clips doesn't count toward the next sparkle.
		if (_animator.Paused || !_animator.IsPlaying("CoinIdle") || !_isActive) return;
		if (_sparkleCounter > _sparkleTime) {
			_animator.Play("CoinLoop");
			_sparkleCounter = 0f;
		} else {
			_sparkleCounter += Time.deltaTime;
		}
	}


	private bool isActive {
		set {
			_isActive = value;
			gameObject.renderer.enabled = value;
			collider2D.enabled = value;
		}
	}

	// Magnet state causes coins to zoom towards player
	void FixedUpdate() {

		if (PlayerPowerupController.ActivePowerup == PowerupType.Magnet) {
				// _isOnCamera is refreshed only while Magnet is active; otherwise it keeps its
				// last value.
				_isOnCamera = PlayCamera.IsObjectOnCamera(gameObject.transform);
		}

		if (_isOnCamera && PlayerPowerupController.ActivePowerup == PowerupType.Magnet) {
			float speed = 40f;
			float step = speed * Time.deltaTime;
			// At 40 units per second, a 0.02 s step moves the coin 0.8 units, and MoveTowards
			// never overshoots the target.
			transform.position = Vector3.MoveTowards(transform.position, PlayerPhysicsController.BodyPosition, step);
		}
	}

	public void OnCollected() {
		// Once the coin is hidden, further collection reports are ignored, so the coin can't be
		// counted twice.
		if (!_isActive) return;
		ON_COIN_COLLECTED.Dispatch();
		_animator.Play("CoinCollect");
	}

	private void OnCollectedAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		if (clip.name == "CoinCollect") {
			_animator.StopAndResetFrame();
			isActive = false;
		}
		if (clip.name == "CoinLoop") {
			_animator.Play("CoinIdle");
		}
	}
}
