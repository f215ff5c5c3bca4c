/*
 * Plays an air-steer touch effect at the current touch point whenever the yak drifts in the air,
 * and hides it when the clip completes.
 */
using UnityEngine;

public class TouchFeedbackController : MonoBehaviour {
	[SerializeField]
	tk2dSpriteAnimator Animator;
	Vector3 _vec3 = new Vector3();
	void Awake () {
		YakController.ON_YAK_AIRDRIFT_SIGNAL.Add(gameObject, "OnYakAirDrift");
		Animator.AnimationCompleted = OnAnimationComplete;
	}
	
	private void OnYakAirDrift (int direction) {

		// Only directions 1 and -1 show the effect. The x scale of -direction mirrors it, so
		// direction 1 gives a scale of (-1, 1, 1).
		if (direction == 1 || direction == -1) {
			_vec3.x = -direction;
			_vec3.y = 1;
			_vec3.z = 1;
			if(!Animator.gameObject.renderer.enabled){
				Animator.gameObject.renderer.enabled = true;
			}
			Animator.gameObject.transform.localScale = _vec3;
			Animator.Play("AirSteerTouch");
			_vec3.x = InputManager.touch.x;
			_vec3.y = InputManager.touch.y;
			_vec3.z = Animator.gameObject.transform.position.z;
			Animator.gameObject.transform.position = new Vector3(InputManager.touch.x, InputManager.touch.y, Animator.gameObject.transform.position.z);
		}
	}



	private void OnAnimationComplete (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		Animator.gameObject.renderer.enabled = false;
	}
}
