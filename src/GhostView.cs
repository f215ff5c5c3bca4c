/*
 * Replays one recorded rider. InjectData stores the snapshot table and id, Start applies a skin
 * and hooks the animation-complete event, and UpdateGhost moves the ghost to the snapshot for a
 * playhead. A playhead with no entry is skipped, so the ghost holds its last pose. A new animation
 * is set only when its name differs, and a dash blocks further changes until some animation
 * completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostView : MonoBehaviour {

	#region Constants 



	#endregion Constants

	#region Publics 

	#endregion Publics

	#region Protected / Private


    
	[SerializeField] private SpineSkinController _skinController;
	[SerializeField] private SkeletonAnimation _skeletonAnimation;
	
	Rigidbody2D _body;
	int _id;
	bool _dashlock;
	Dictionary<float, Snapshot> _data;
	string _name;
	Vector3 _pos = new Vector3(0, 0, 0);
	Vector3 _rot = new Vector3(0, 0, 0);
	#endregion Protected / Private

	#region MonoBehaviour calls 

	void Awake () {
		_body = GetComponent<Rigidbody2D>();
	}


	public void InjectData (GhostData data)
	{
		_data = data.data;
		// The rider name is looked up only for ids of zero or above.
		if (data.id >= 0) {
			_name = PlayerService.GetRiderName(data.id);
		}
		_id = data.id;
	}


	void Start () {
		SkinGhost(_id);
		_skeletonAnimation.state.Complete += OnAnimationComplete;
	}

	void OnAnimationComplete(Spine.AnimationState state, int track, int loops) {
		if (_dashlock) {
			_dashlock = false;
		}
	}


	void SkinGhost(int id) {
		// Positive ids use the player's customisation; zero and negative ids use the flag-bearer
		// skin for the current world.
		if (id > 0) {
			_skinController.ApplySkin(PlayerService.GetSkin(id), PlayerService.GetHairColor(id), PlayerService.GetSkinColor(id), PlayerService.GetFurColor(id), PlayerService.GetBoneColor(id), SpineSkinController.SkinType.Full);
		}
		else {
			_skinController.ApplySkin(FlagBearerModel.GetSkin(id, ProgressModel.CurrentWorld), SpineSkinController.SkinType.Full);
		}
	}

	public void CueFirstFrame() {
		// Takes its pose from snapshot 0, then forces a looping idle over that snapshot's
		// animation.
		UpdateGhost(0);
		_skeletonAnimation.state.SetAnimation(0, "idle", true);
	}


	public void UpdateGhost(float playhead) {
		// Needs an exact float key match; the recorder uses whole-number playheads.
		if (_data.ContainsKey(playhead)) {
			PlaySnapShot(_data[playhead]);
		}
	}

	void PlaySnapShot(Snapshot sample) {
		_rot.x = 0;
		_rot.y = 0;
		_rot.z = sample.rotation;
		
		_pos.x = sample.posX;
		_pos.y = sample.posY;
		// Needs a parent transform, which AddGhosts sets before this is first called.
		_pos.z = this.transform.parent.position.z;

		_body.transform.position = _pos;
		_body.transform.eulerAngles = _rot;
		if (_skeletonAnimation.AnimationName != sample.spineAnimation && !_dashlock) {
			// Only run, idle and drift loop; every other animation plays once.
			bool loop = sample.spineAnimation == "run" || sample.spineAnimation == "idle" || sample.spineAnimation == "drift";
			_skeletonAnimation.state.SetAnimation(0, sample.spineAnimation, loop);
			if (sample.spineAnimation == "dash") {
				_dashlock = true;
			}
		}
		// The time scale is applied on every snapshot, even when the animation is unchanged or
		// locked.
		_skeletonAnimation.timeScale = sample.timeScale;
	}

	#endregion MonoBehaviour calls 

	#region Private Methods 
	#endregion Private Methods 

	#region Public Methods 
	public int id {
		get {
			return _id;
		}
	}

	public float xPos {
		get {
			return gameObject.transform.position.x;
		}
	}
	#endregion Public Methods

	#region Delegate 
	#endregion Delegate 

}
