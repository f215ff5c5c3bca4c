/*
 * Publishes this object's Camera and its per-frame position through static fields, so other code
 * can read them without a reference.
 */
using UnityEngine;

public class DefaultCamera : MonoBehaviour
{
	public static Camera Cam;
	
	public static Vector3 CamPos = Vector3.zero;
	
	void Awake(){
		Cam = this.GetComponent<Camera>();
	}
	
	void Update(){
		CamPos = this.gameObject.transform.position;
	}
}
