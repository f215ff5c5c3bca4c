using UnityEngine;

public class TouchButton : Clickable
{
	//signals that mimic touch behavior / make it easier to bind
	public Signal ON_TOUCH_START = new Signal();
	public Signal ON_TOUCH_END = new Signal();

	/// <summary>
	/// Turns the base class press and release into start and end signals with the same names the
	/// input controller binds to.
	/// </summary>
	void Awake(){
		ON_PRESS.Add( this.gameObject, "OnPress" );
		ON_RELEASE.Add( this.gameObject, "OnRelease" );
	}

	private void OnPress(){
		ON_TOUCH_START.Dispatch();
	}

	private void OnRelease(){
		ON_TOUCH_END.Dispatch();
	}
}
