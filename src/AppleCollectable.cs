/*
 * Plays an apple pickup's sprite animations. It idles, and when its Collectable reports a pickup
 * it dispatches a shared static signal and plays a collect clip. It hides once a clip completes. A
 * death signal shows it again and restarts the idle clip, so the same apple can be collected on
 * each attempt.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
[RequireComponent(typeof(Collectable))]
public class AppleCollectable: MonoBehaviour {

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
		_animator.Play("AppleIdle");
	}

	public void OnCollected() {
		ON_COLLECTED.Dispatch();
		_animator.Play("AppleCollect");
	}

	private void Reset(Death d) {
		_animator.Play("AppleIdle");
		gameObject.renderer.enabled = true;
	}

	/// <summary>
	/// No clip name is checked here, so the sprite is stopped and hidden whenever any clip
	/// completes.
	/// </summary>
	private void OnCollectedAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		_animator.StopAndResetFrame();
		gameObject.renderer.enabled = false;
	}
}
