/*
 * Plays a one-shot smoke animation near a given transform, using the tk2d animator on this object
 * and hiding its renderer between plays.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{

	private tk2dSpriteAnimator smoke; 
	private Vector3 _pos;


	/* Public Methods */
	public void DoJump(bool status, Transform pos){
		// Only the start of a jump shows smoke, at a fixed scale of 0.04; a false status does
		// nothing.
		if(status){
			this.PlayImpactSmoke(pos, 0.04f);
		}
	}

	public void DoImpactSmoke(float scale, Transform pos){
		this.PlayImpactSmoke(pos, scale);
	}

	/* Core */
	void Awake(){
		_pos = new Vector3(0,0,0);
		smoke = this.GetComponent<tk2dSpriteAnimator>();
		smoke.gameObject.renderer.enabled = false;
		// Hides the sprite when the clip ends, so smoke is visible only while it plays.
		smoke.AnimationCompleted = OnSmokePlayComplete;
	}

	private void PlayImpactSmoke(Transform transform, float scale){
		this.smoke.gameObject.renderer.enabled = true;
		this.smoke.Play("Smoke");
		// Smoke sits 0.7 right of and 1.3 below the target, keeps its own depth and copies the
		// target's rotation.
		this._pos.x = transform.position.x + 0.7f;
		this._pos.y = transform.position.y - 1.3f;
		this._pos.z = this.smoke.transform.position.z;
		this.smoke.transform.position = this._pos;
		this.smoke.transform.eulerAngles = transform.eulerAngles;
		this.smoke.gameObject.transform.localScale = new Vector2(scale, scale);
	}

	private void OnSmokePlayComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		this.smoke.gameObject.renderer.enabled = false;
		this.smoke.StopAndResetFrame();
	}
}
