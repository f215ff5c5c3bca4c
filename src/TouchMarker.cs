/*
 * Shows a marker sprite at the touch point while a touch is held, and survives scene loads. It
 * hides itself in "Play".
 */
using UnityEngine;

public class TouchMarker : MonoBehaviour
{
	#region Public Properties

	// Sprite for gesture marker
	[SerializeField]
	private tk2dSprite Marker;
	
	#endregion
	
	#region Private Fields
	private Vector3 _pos = new Vector3();

	#endregion
	
	#region Monobehaviors

	// Called at game start
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		// Handlers are registered by method name, so renaming OnTouchStart, OnTouchEnd or
		// OnSceneChange breaks the wiring.
		InputManager.ON_TOUCH_START.Add(gameObject,"OnTouchStart");
		InputManager.ON_TOUCH_END.Add (gameObject, "OnTouchEnd");
		SceneManager.ON_SCENE_CHANGE.Add(gameObject, "OnSceneChange");
		Marker.renderer.enabled = false;
	}
	
	void OnSceneChange(string scene){
		if(scene=="Play"){
			// The inactive object also stops its FixedUpdate, so the marker stops tracking.
			gameObject.SetActive (false);	
		}else{
			gameObject.SetActive (true);
		}
	}
	
	void OnTouchStart(){
		Marker.renderer.enabled = true;
	}
	
	void OnTouchEnd(){
		Marker.renderer.enabled = false;
	}

	// Called every FixedUpdate cycle
	void FixedUpdate ()
	{
		_pos.x = InputManager.touch.x;
		_pos.y = InputManager.touch.y;
		// A fixed z of -8 keeps the marker at one depth whatever the touch reports.
		_pos.z = -8;
		
		Marker.transform.position = _pos;
	}

	#endregion
}
