/*
 * Turns touches on two scene objects into static signals: DashObj dispatches a charge and JumpObj
 * dispatches jump status true. The object also follows the play camera's position every frame.
 */
using UnityEngine;


public class PlayerControls : MonoBehaviour
{
	private const int SWIPE_THRESHOLD = 1;
	private float lastPosition;
	private bool cueJump;
	[SerializeField]
	private Camera PlayCamera;

	[SerializeField]
	private GameObject JumpObj;

	[SerializeField]
	private GameObject DashObj;

	private float _jumpDelay = 0.05f;

	public static Signal OnJumpStatusSignal = new Signal(typeof(bool));
	public static Signal OnChargeSignal = new Signal();

	void Awake(){		
		InputManager.ON_OBJECT_TOUCH_START.Add (this.gameObject, "OnTouchStart");
	}
	
	//GESTURES
	private void OnTouchStart(int instanceID){			
		// Matches the touched instance ID from InputManager; touches on any other object are
		// ignored.
		if(instanceID == this.DashObj.GetInstanceID()){
			OnChargeSignal.Dispatch();
		}
		else if(instanceID == this.JumpObj.GetInstanceID()){
			OnJumpStatusSignal.Dispatch(true);
		}
	}

	void Update(){
		this.gameObject.transform.position = this.PlayCamera.transform.position;
	}
}
