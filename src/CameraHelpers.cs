using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraHelpers : MonoBehaviour {
	private Camera camObj;

	void Awake() {
		camObj = GetComponent<Camera>();
	}


	public bool IsObjectOnCamera(Transform obj) {
		var screenPos = camObj.WorldToViewportPoint(obj.position);
		// Checks x and y magnitude below 1, so it also accepts positions slightly left of or below
		// the view; depth is not checked.
		return Mathf.Abs(screenPos.x) < 1 && Mathf.Abs(screenPos.y) < 1;
	}
	
}
