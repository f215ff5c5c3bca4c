/*
 * Runs the finish line: the first Player or Ghost to enter starts the lantern animation and
 * emitters. A Player entering stops the music, plays a gong and dispatches the finish signal once.
 * A static reference to the last awakened instance exposes its position, and Boom replays the
 * popping sound and emitters on demand.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour
{
	public static Signal OnPlayerFinishSignal = new Signal();

	private bool _animated;
	
	private AudioSource _audioPlayer;

	[SerializeField]
	private AudioClip SuccessSound;

	[SerializeField]
	private AudioClip FailureSound;

	[SerializeField]
	private AudioClip BalloonPoppingSound;

	[SerializeField]
	private ParticleSystem[] lanternEmitters;

	private tk2dSpriteAnimator[] _lanterns;

	/// <summary>
	/// Overwritten by each Awake, so position reflects the most recently created instance.
	/// </summary>
	private static FinishLine instance;

	private bool _playerFinished;

	void Awake()
	{
		instance = this;

		_audioPlayer = GetComponent<AudioSource>();

		_lanterns = GetComponentsInChildren<tk2dSpriteAnimator>();
	}

	public void Boom()
	{
		_audioPlayer.PlayOneShot(BalloonPoppingSound);
		foreach(var emitter in lanternEmitters)
		{
			emitter.Play();
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Handles a Player arriving after a Ghost has already started the animation;
		// _playerFinished keeps the finish from repeating.
		if(col.gameObject.tag == "Player" && !_playerFinished && _animated)
		{
			OnPlayerFinishSignal.Dispatch();
			_playerFinished = true;
			Sound.StopAllMusic();
			Sound.PlayFX(FX.Gong, 1, false);
		}

		if(col.gameObject.tag == "Player" || col.gameObject.tag == "Ghost")
		{
			// When a Player arrives first, the animation and the finish both happen here, because
			// the first block saw _animated still false.
			if(!_animated)
			{
				AnimateFinishLine();
			
				if(col.gameObject.tag == "Player")
				{
					_playerFinished = true;
					Sound.StopAllMusic();
					Sound.PlayFX(FX.Gong, 1, false);
						
					OnPlayerFinishSignal.Dispatch();
				}
			}
		}
	}

	void AnimateFinishLine()
	{
		Sound.PlayFX(FX.BalloonPop, 1, false);
		foreach(var lantern in _lanterns)
		{
			lantern.AnimationCompleted = OnLanternAnimationComplete;
			lantern.Play();
		}

		foreach(var em in lanternEmitters)
		{
			em.Play();
		}

		_animated = true;
	}

	public static Vector3 position
	{
		get
		{ return instance.gameObject.transform.position; }
	}

	void OnLanternAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		foreach(var lantern in _lanterns)
		{
			// Any one lantern completing its animation hides all of the lanterns.
			lantern.GetComponent<Renderer>().enabled = false;
		}
	}
}
