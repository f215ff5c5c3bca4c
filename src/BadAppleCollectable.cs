/*
 * Plays a bad apple pickup's sprite animations. It loops, and when its Collectable reports a
 * pickup it dispatches a shared static signal and plays a collect clip. It hides when that clip
 * ends. A death signal shows it again and restarts the loop, so it returns on each attempt.
 */
using UnityEngine;

[RequireComponent(typeof(Collectable))]
[RequireComponent(typeof(tk2dSpriteAnimator))]
public class BadAppleCollectable: MonoBehaviour {

	public static Signal ON_COLLECTED = new Signal();

	private tk2dSpriteAnimator _animator;

	void Awake() {
		_animator = GetComponent<tk2dSpriteAnimator>();
		_animator.AnimationCompleted = OnCollectedAnimationComplete;

		Collectable c = GetComponent<Collectable>();
		c.OnCollected.Add(gameObject, "OnCollected");

		GameController.ON_DEATH_SIGNAL.Add(gameObject, "Reset");
	}

	void Start() {
		_animator.Play("BadAppleLoop");
	}

	public void OnCollected() {
		ON_COLLECTED.Dispatch();
		_animator.Play("BadAppleCollect");
	}

	private void Reset(Death d) {
		gameObject.renderer.enabled = true;
		_animator.Play("BadAppleLoop");
	}

	private void OnCollectedAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		// Only the collect clip's completion hides the sprite; any other clip finishing leaves it
		// shown.
		if (clip.name == "BadAppleCollect") {
			_animator.StopAndResetFrame();
			gameObject.renderer.enabled = false;
		}
	}
}
