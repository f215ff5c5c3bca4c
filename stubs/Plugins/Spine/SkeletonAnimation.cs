// Stand-in for the Spine runtime's SkeletonAnimation component (skeletal animation, a renderer):
// plain. It keeps a skeleton (slots, skin, attachments, colours) and an animation state that runs
// the named animations in time; frozen, the animation holds still.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SkeletonAnimation : MonoBehaviour
{
	public float timeScale = 1f;
	public bool freeze;
	public bool freezeRender;

	private Spine.Skeleton _skeleton;
	private Spine.AnimationState _state;

	public Spine.Skeleton skeleton { get { return _skeleton ?? (_skeleton = new Spine.Skeleton()); } }
	public Spine.AnimationState state { get { return _state ?? (_state = new Spine.AnimationState()); } }

	/// <summary>The animation on track 0, null when none.</summary>
	public string AnimationName { get { return state.CurrentName(0); } }

	private void Update()
	{
		if (!freeze) state.Update(Time.deltaTime * timeScale);
	}
}

/// <summary>Stand-in for the Spine/tk2d attachment loader: named by the code only.</summary>
public class SpriteCollectionAttachmentLoader { }
