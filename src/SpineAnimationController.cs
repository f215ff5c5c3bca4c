using UnityEngine;

/// <summary>
/// Plays named animations on this object's SkeletonAnimation, track 0.
/// </summary>
[RequireComponent(typeof(SkeletonAnimation))]
public class SpineAnimationController : MonoBehaviour
{
	private SkeletonAnimation _skeletonAnimation;

	private void Awake()
	{
		_skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	/// <summary>
	/// A queued state plays after the current one, after delay seconds; otherwise it starts at
	/// once, unless that animation is already the one playing.
	/// </summary>
	public void UpdateState(string state, bool looped, bool isQueued, float delay)
	{
		if (_skeletonAnimation == null)
			_skeletonAnimation = GetComponent<SkeletonAnimation>();

		if (isQueued)
		{
			_skeletonAnimation.state.AddAnimation(0, state, looped, delay);
		}
		else if (_skeletonAnimation.AnimationName != state)
		{
			_skeletonAnimation.state.SetAnimation(0, state, looped);
		}
	}
}
