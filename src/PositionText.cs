/*
 * Shows a finishing place as an ordinal on a Spine skeleton, which stays hidden until SetPosition
 * is called.
 */
using UnityEngine;

public class PositionText : MonoBehaviour
{
	SkeletonAnimation _animation;
	void Awake()
	{
		this.renderer.enabled = false;
		_animation = GetComponent<SkeletonAnimation>();
	}

	public void SetPosition(int pos)
	{
		Debug.Log("POSITION: " + pos + " / " + _animation.skeleton);
		// The number goes in the first slot and a two-letter suffix in the next two: 2 gives "2",
		// "N", "D", and any value other than 1 to 3 gets T and H.
		_animation.skeleton.SetAttachment("character1", pos.ToString());

		if(pos == 1)
		{
			_animation.skeleton.SetAttachment("character2", "S");
			_animation.skeleton.SetAttachment("character3", "T");
		}
		else if(pos == 2)
		{
			_animation.skeleton.SetAttachment("character2", "N");
			_animation.skeleton.SetAttachment("character3", "D");
		}
		else if(pos == 3)
		{
			_animation.skeleton.SetAttachment("character2", "R");
			_animation.skeleton.SetAttachment("character3", "D");
		}
		else
		{
			_animation.skeleton.SetAttachment("character2", "T");
			_animation.skeleton.SetAttachment("character3", "H");
		}

		this.renderer.enabled = true;
		// Plays "in" once, then queues "loop" to repeat after it.
		_animation.state.SetAnimation(0, "in", false);
		_animation.state.AddAnimation(0, "loop", true, 0);
	}
}
