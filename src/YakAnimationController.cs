/*
 * Shows one reused smoke animation at impacts. It stays hidden until played and is hidden and
 * reset again when its clip completes.
 */
using UnityEngine;

public class YakAnimationController : MonoBehaviour {
	
	public tk2dSpriteAnimator smoke;

	Vector3 _pos;

	void Awake () {
		_pos = new Vector3(0, 0, 0);
		smoke.gameObject.renderer.enabled = false;
		smoke.AnimationCompleted = OnSmokePlayComplete;
	}

	public void PlayImpactSmoke(Transform transform, float scale) {
		smoke.gameObject.renderer.enabled = true;
		smoke.Play("Smoke");
		// The transform parameter hides the component's own. The smoke sits 0.7 right of it and
		// 1.3 below it, keeping the smoke's own z.
		_pos.x = transform.position.x + 0.7f;
		_pos.y = transform.position.y - 1.3f;
		_pos.z = smoke.transform.position.z;
		smoke.transform.position = _pos;
		smoke.transform.eulerAngles = transform.eulerAngles;
		smoke.gameObject.transform.localScale = new Vector2(scale, scale);
	}

	void OnSmokePlayComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		smoke.gameObject.renderer.enabled = false;
		smoke.StopAndResetFrame();
	}
}
