/*
 * Plays an explosion animation on spawn and destroys its object when the clip completes, with a
 * static flag limiting overlapping explosions to one sound.
 */
using UnityEngine;

public class BoxExplosion : MonoBehaviour
{
	// keeps track of playback
	private tk2dSpriteAnimator _animation;
	/// <summary>
	/// Shared by every instance: set when a sound starts and cleared when any explosion finishes.
	/// </summary>
	private static bool LockSounds = false;

	void Awake ()
	{
		// get the animator
		_animation = GetComponent<tk2dSpriteAnimator>();
		_animation.AnimationCompleted = OnExplosionComplete;
	}

	void Start ()
	{
		_animation.Play();

		if(!BoxExplosion.LockSounds)
		{
			Sound.PlayFX(FX.Explosion_1, 1, false);
			BoxExplosion.LockSounds = true;
		}
	}

	void OnExplosionComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		BoxExplosion.LockSounds = false;
		Destroy(gameObject);
	}
}
