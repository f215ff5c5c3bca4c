using UnityEngine;

[RequireComponent(typeof(SkeletonAnimation))]
public class SpineOptimiser : MonoBehaviour {

	private const float DEAD_ZONE = 110f; // in world units. Can detect about 110y above the wheels

	private SkeletonAnimation _animation;

	[SerializeField]
	private CameraHelpers Cam;

	// Use this for initialization
	void Awake () {
		_animation = GetComponent<SkeletonAnimation>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Without a camera reference, distance from the player is used; animation and rendering
		// freeze at 110 units or more.
		if (Cam == null) {
			_animation.freeze = Vector3.Distance(PlayerPhysicsController.BodyPosition, gameObject.transform.position) >= DEAD_ZONE;
			_animation.freezeRender = _animation.freeze;
		} else {
			_animation.freeze = !Cam.IsObjectOnCamera(gameObject.transform);
			_animation.freezeRender = _animation.freeze;
		}
	}
}
