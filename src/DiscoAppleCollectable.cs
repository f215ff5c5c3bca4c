/*
 * Runs the golden apple pickup, which triggers a timed disco effect. Collecting it plays a collect
 * clip and starts a coroutine. The coroutine dispatches ON_COLLECTED, waits about seven seconds,
 * then dispatches ON_DEACTIVATE. A death stops that coroutine, dispatches ON_DEACTIVATE, and shows
 * the apple again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(tk2dSpriteAnimator))]
[RequireComponent(typeof(Collectable))]
public class DiscoAppleCollectable : MonoBehaviour {

	private const float ACTIVE_TIME = 7f;
	public static Signal ON_COLLECTED = new Signal();
	public static Signal ON_DEACTIVATE = new Signal();

	private tk2dSpriteAnimator _animator;

	void Awake() {
		_animator = GetComponent<tk2dSpriteAnimator>();
		_animator.AnimationCompleted = OnCollectedAnimationComplete;

		Collectable c = GetComponent<Collectable>();
		c.OnCollected.Add(gameObject, "OnCollected");

		GameController.ON_DEATH_SIGNAL.Add(gameObject, "Reset");
	}

	void Start() {
		_animator.Play("GoldenAppleLoop");
	}

	public void OnCollected() {
		_animator.Play("GoldenAppleCollect");
		StartCoroutine("DiscoTime");
	}

	private void Reset(Death d) {
		// A death ends the disco and its timer, so a new collection starts a fresh one.
		StopCoroutine("DiscoTime");
		ON_DEACTIVATE.Dispatch();
		gameObject.renderer.enabled = true;
		_animator.Play("GoldenAppleLoop");
	}

	private void OnCollectedAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		if (clip.name == "GoldenAppleCollect") {
			_animator.StopAndResetFrame();
			gameObject.renderer.enabled = false;
		}
	}

	private IEnumerator DiscoTime() {
		ON_COLLECTED.Dispatch();
		float timer = ACTIVE_TIME;
		// The loop keeps going while timer >= 0, so it ends on the first frame after the full 7
		// seconds of frame time have passed.
		while (timer >= 0f) {
			yield return 0;
			timer -= Time.deltaTime;
		}
		ON_DEACTIVATE.Dispatch();
	}

}
