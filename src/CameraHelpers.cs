using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraHelpers : MonoBehaviour {
	private Camera camObj;

	void Awake() {
		camObj = GetComponent<Camera>();
	}


	public bool IsObjectOnCamera(Transform obj) {
		var screenPos = camObj.WorldToViewportPoint(obj.position);
		// Viewport x and y run 0 to 1 on screen, and depth is positive in front of the camera.
		return screenPos.x > 0 && screenPos.x < 1 && screenPos.y > 0 && screenPos.y < 1 && screenPos.z > 0;
	}
	
}
