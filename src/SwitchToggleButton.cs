/*
 * A clickable two-state switch flips on each release and dispatches its new state, with an enabled
 * flag that hides both graphics and blocks state changes while off.
 */
using UnityEngine;

public class SwitchToggleButton : Clickable
{
	public Signal ON_SWITCHED = new Signal(typeof(bool));
	
	[SerializeField]
	private tk2dSprite OnGraphic;
	[SerializeField]
	private tk2dSprite OffGraphic;

	private bool _status;
	private BoxCollider2D ButtonCollider;
	private bool _isEnabled = true;
	
	private void Awake()
	{
		ON_RELEASE.Add(gameObject, "OnButtonRelease");
		ButtonCollider = gameObject.GetComponent<BoxCollider2D>();
	}

	private void OnButtonRelease()
	{
		if(_status) {
			SwitchOff();
		} else {
			SwitchOn();
		}

		ON_SWITCHED.Dispatch(_status);
	}

	public void SwitchOn()
	{
		// While disabled, SwitchOn and SwitchOff leave both the graphics and _status untouched.
		if(!_isEnabled)		return;
		OnGraphic.renderer.enabled = true;
		OffGraphic.renderer.enabled = false;
		_status = true;
	}

	public void SwitchOff()
	{
		if(!_isEnabled)		return;
		OnGraphic.renderer.enabled = false;
		OffGraphic.renderer.enabled = true;
		_status = false;
	}

	public bool isEnabled
	{
		set
		{
			// The flag is set before SwitchOff so the early return there does not block the reset
			// to off.
			_isEnabled = value;
			
			if(value)
			{
				ButtonCollider.enabled = true;
				SwitchOff();
			}
			else
			{
				ButtonCollider.enabled = false;
				OnGraphic.renderer.enabled = false;
				OffGraphic.renderer.enabled = false;
			}
		}
	}
}
