using UnityEngine;

public class InputController : MonoBehaviour
{
    /// <summary>
    /// Left button pressed sends true and released sends false, so listeners know while jump is
    /// held.
    /// </summary>
    public static Signal OnJumpStatusSignal = new Signal(typeof(bool));
	/// <summary>
	/// Sent once per right-button press with no payload.
	/// </summary>
	public static Signal OnChargeSignal = new Signal();

	[SerializeField]
	private TouchButton RightButton;

	[SerializeField]
	private TouchButton LeftButton;

	void Start(){		
		//touch events for right button
		RightButton.ON_TOUCH_START.Add(this.gameObject, "OnRightTouchStart");

		//touch events for left button
		LeftButton.ON_TOUCH_START.Add(this.gameObject, "OnLeftTouchStart");
		LeftButton.ON_TOUCH_END.Add(this.gameObject, "OnLeftTouchEnd");
	}

	private void OnRightTouchStart(){
		//charge
		OnChargeSignal.Dispatch();
	}
	
	private void OnLeftTouchStart(){
		OnJumpStatusSignal.Dispatch(true);
		//jump on Impact
	}
	
	private void OnLeftTouchEnd(){
		OnJumpStatusSignal.Dispatch(false);
		//no more jump on impact
	}
}
