/*
 * Alternates a coin between its CoinIdle and CoinLoop clips: the counter only advances while
 * CoinIdle plays unpaused, and once it passes a random 0.6 to 1 s threshold CoinLoop starts, whose
 * completion callback restores CoinIdle.
 */
using UnityEngine;

[RequireComponent (typeof (tk2dSpriteAnimator))]
public class CoinAnimation : MonoBehaviour {

	private tk2dSpriteAnimator _animator;
	private float _sparkleTime;
	private float _sparkleCounter;

	void Awake()
	{
		_animator = GetComponent<tk2dSpriteAnimator>();
		_animator.AnimationCompleted = OnAnimationComplete;
		_sparkleTime = Random.Range(0.6f, 1f);
	}

	void Start()
	{
		_animator.Play("CoinIdle");
	}

	void Update()
	{
		if(_animator.Paused || !_animator.IsPlaying("CoinIdle"))
			return;
		
		if(_sparkleCounter > _sparkleTime)
		{
			_animator.Play("CoinLoop");
			_sparkleCounter = 0f;
		}
		else
		{
			_sparkleCounter += Time.deltaTime;
		}
	}

	void OnAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		if(clip.name == "CoinLoop")
			_animator.Play("CoinIdle");
	}

}
