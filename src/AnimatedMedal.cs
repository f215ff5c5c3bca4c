/*
 * Cycles a medal sprite between an idle clip and a sparkle clip, with a random wait of 2 to 5
 * seconds of idle between sparkles. Clip names come from the medal value, set either in the
 * inspector or later through MedalType.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class AnimatedMedal : MonoBehaviour {
	tk2dSpriteAnimator _animator;
	float _sparkleTime, _sparkleCounter;
	[SerializeField]
	Medal medal;
	string _SparkleAnimationName;
	string _IdleAnimationName;
	// Use this for initialization
	void Awake () {
		_animator = GetComponent<tk2dSpriteAnimator>();
		_animator.AnimationCompleted = OnAnimationComplete;
		_sparkleTime = UnityEngine.Random.Range(2.0f, 5.0f);
		_SparkleAnimationName = "Medal" + medal;
		_IdleAnimationName = "MedalIdle" + medal;
		PlayIdle();
	}

	public Medal MedalType {
		set
		{
			medal = value;
			// Medal.None keeps the old clip names and leaves the current clip playing.
			if(medal != Medal.None){
				_SparkleAnimationName = "Medal" + medal;
				_IdleAnimationName = "MedalIdle" + medal;
				PlayIdle();
			}
		}
	}

	private void PlayIdle () {
		_animator.Play(_IdleAnimationName);
	}

	private void PlaySparkle () {
		_animator.Play(_SparkleAnimationName);
	}

	
	// Update is called once per frame
	void Update () {
		// While the sparkle plays, the counter keeps growing; OnAnimationComplete resets it and
		// draws a new wait.
		if (_sparkleCounter > _sparkleTime && _animator.CurrentClip.name == _IdleAnimationName) {
			PlaySparkle();
		} else {
			_sparkleCounter += Time.deltaTime;
		}
	}
	
	void OnAnimationComplete (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		if (clip.name == _SparkleAnimationName) {
			_sparkleTime = UnityEngine.Random.Range(2.0f, 5.0f);
			_sparkleCounter = 0;
			PlayIdle();
		}
	}
}
