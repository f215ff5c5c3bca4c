/*
 * Plays a count-in animation when the game-start signal fires, announcing the start by signal and
 * sound. It dispatches a completion signal once playback passes frame 47, and when the clip ends
 * the sprite is hidden and reset.
 */
using UnityEngine;

public class CountIn : MonoBehaviour
{
	public static Signal OnCountInCompleteSignal = new Signal();
	public static Signal OnCountInStartSignal = new Signal();

	tk2dSpriteAnimator _animation;
	/// <summary>
	/// Set after the completion signal fires, so that signal is sent at most once per instance.
	/// </summary>
	bool _hasCompleted;

	void Awake ()
	{
		_animation = GetComponent<tk2dSpriteAnimator>();
		_animation.AnimationCompleted = OnCountInComplete;

		GameController.ON_GAME_START_SIGNAL.Add(gameObject, "StartCountIn");
	}

	void OnCountInComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// hide the countin sprite
		GetComponent<Renderer>().enabled = false;
		_animation.StopAndResetFrame();
	}

	void Update()
	{
		if(!_hasCompleted && _animation.Playing && _animation.CurrentFrame > 47)
		{
			OnCountInCompleteSignal.Dispatch();
			_hasCompleted = true;
		}

	}

	void OnPlayerDeath()
	{
		StartCountIn();
	}

	void StartCountIn()
	{
		OnCountInStartSignal.Dispatch();
		GetComponent<Renderer>().enabled = true;
		_animation.Play();
		Sound.PlayFX(FX.CountInStart, 1, false);
	}
}
