/*
 * Dispatches ON_SPIN when a touch both starts and ends on this object. It listens for input only
 * while enabled.
 */
using UnityEngine;

public class SpinButton : MonoBehaviour {

	public Signal ON_SPIN = new Signal();

	void OnEnable()
	{
		AddInputListeners();
	}


	void OnDisable(){
		RemoveInputListeners();
	}

	void AddInputListeners()
	{
		InputManager.ON_OBJECT_TOUCH_START.Add(gameObject, "OnPress");
		InputManager.ON_OBJECT_TOUCH_END.Add(gameObject, "OnRelease");
		InputManager.ON_TOUCH_END.Add(gameObject, "OnTouchEnd");
	}

	void RemoveInputListeners()
	{
		InputManager.ON_OBJECT_TOUCH_START.Remove(gameObject, "OnPress");
		InputManager.ON_OBJECT_TOUCH_END.Remove(gameObject, "OnRelease");
		InputManager.ON_TOUCH_END.Remove(gameObject, "OnTouchEnd");
	}

	/// <summary>
	/// Clears the pressed flag on any touch end, not only one on this object.
	/// </summary>
	void OnTouchEnd () {
		_isTouching = false;
	}

	bool _isTouching = false;
	/// <summary>
	/// Any object release clears the pressed flag, so a release on another object cancels the spin.
	/// </summary>
	void OnRelease (int instanceID) {
		if(instanceID == gameObject.GetInstanceID() && _isTouching){
			Debug.Log("ON SPIN!");
			ON_SPIN.Dispatch();
		}
		_isTouching = false;
	}
	
	void OnPress (int instanceID) {
		if(instanceID == gameObject.GetInstanceID()){
			_isTouching = true;
		}
	}
}
