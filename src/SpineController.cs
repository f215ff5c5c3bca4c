/*
 * Drives a Spine skeleton's track 0 from the yak's grounded, air-drift and velocity signals, and
 * forces idle while the game is not playing. The SkeletonAnimation is static so that the static
 * currentState can be read elsewhere, and the last instance to awaken owns it.
 */
using UnityEngine;

public class SpineController : MonoBehaviour {

	public static Signal OnCurrentFrameUpdate = new Signal(typeof(int));

	static SkeletonAnimation skeletonAnimation;

	int _frameIndex;
	Spine.Skeleton skeleton;
	SpriteCollectionAttachmentLoader spriteLoader;

	bool _lastGrounded;

	void Awake() {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;

		YakController.ON_YAK_GROUNDED_SIGNAL.Add(gameObject, "OnGroundedChange");
		YakController.ON_YAK_VELOCITY_UPDATE_SIGNAL.Add(gameObject, "OnVelocityChange");
		YakController.ON_YAK_AIRDRIFT_SIGNAL.Add(gameObject, "OnAirDriftChange");

		GameController.ON_RUN_START_SIGNAL.Add(gameObject, "OnRunStart");
	}

	// Update is called once per frame
	void Update () {
		if (GameController.IsPlaying == false) {
			UpdateState("idle", true, false);
		}
	}

	public void UpdateState(string state, bool looped, bool isQueued, float delay = 0) {
		// "clear" is a reserved name that empties all tracks instead of playing an animation.
		if (state == "clear") {
			skeletonAnimation.state.ClearTracks();
		} else {
			if (isQueued) {
				skeletonAnimation.state.AddAnimation(0, state, looped, delay);
			} else {
				// Skipping a name that is already current keeps Update's per-frame idle call from
				// restarting it.
				if (skeletonAnimation.AnimationName != state) {
					skeletonAnimation.state.SetAnimation(0, state, looped);
				}
			}
		}

	}

    public string currentAnimation {
        get { return skeletonAnimation.AnimationName; }
    }

	public static string currentState {
		get { return skeletonAnimation.AnimationName; }
	}

    public float timeScale {
        get { return skeletonAnimation.timeScale; }
    }

	void OnRunStart() {
	}

	void OnGroundedChange(bool isGrounded) {
		if (GameController.IsPlaying == false) {
			return;
		}
		// Landing clears the queued drift so that run starts at once. Leaving the ground plays
		// jump once and queues looping drift after it.
		if (isGrounded) {
			UpdateState("clear", false, false);
			UpdateState("run", true, false);
		} else {
			UpdateState("jump", false, false);
			UpdateState("drift", true, true);
		}
	}

	void OnAirDriftChange(int state) {
		if (state == 1) {
			// The first drift event plays the one-shot tilt. A later event while that tilt is
			// still current queues the loop after it.
			if (skeletonAnimation.AnimationName != "tiltback" && skeletonAnimation.AnimationName != "tiltbackloop") {
				UpdateState("tiltback", false, false);
			} else {
				if (skeletonAnimation.AnimationName == "tiltback" && skeletonAnimation.AnimationName != "tiltbackloop") {
					UpdateState("tiltbackloop", true, true);
				}
			}
		} 

		if (state == -1) {
			if (skeletonAnimation.AnimationName != "tiltforward" && skeletonAnimation.AnimationName != "tiltforwardloop") {
				UpdateState("tiltforward", false, false);
			} else {
				if (skeletonAnimation.AnimationName == "tiltforward" && skeletonAnimation.AnimationName != "tiltforwardloop") {
					UpdateState("tiltforwardloop", true, true);
				}
			}
		}

		if (state == 0) {
			// Neutral drift returns to looping drift only from a tilt, so run and jump are left
			// alone.
			if (skeletonAnimation.AnimationName == "tiltbackloop" || skeletonAnimation.AnimationName == "tiltback" || skeletonAnimation.AnimationName == "tiltforward" || skeletonAnimation.AnimationName == "tiltforwardloop") {
				if (skeletonAnimation.AnimationName != "drift") {
					UpdateState("drift", true, false);
				}
			}
		}
	}

	void OnVelocityChange(Vector2 velocity) {
		if (skeletonAnimation.AnimationName == "run") {
			// Run speed follows horizontal velocity: 20 gives a time scale of 0.7, and about 28.6
			// gives normal speed.
			skeletonAnimation.timeScale = velocity.x * 0.035f;
		} else {
			skeletonAnimation.timeScale = 1f;
		}
	}

}
