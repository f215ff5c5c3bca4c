/*
 * A radio-style button that can be switched on by touch but not off. Switching one on dispatches
 * the static ON_SWITCHED_INTERNAL signal, and every other subscribed SwitchButton then switches
 * itself off unless its overrideGlobals flag is set. Listeners to touch and to that shared signal
 * are added in Awake and OnEnable and removed by Disable, so a disabled button neither reacts to
 * touch nor is switched off by its peers. Buttons marked OverrideLoadingModals also listen on the
 * touch signal used while loading modals are up.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour
{
	public Signal ON_SWITCHED = new Signal();

	[SerializeField]
	private tk2dSprite OnGraphic;
	[SerializeField]
	private tk2dSprite OffGraphic;

	private bool _status;
	private bool _overrideGlobals;
	private BoxCollider2D ButtonCollider;
	[SerializeField]
	private bool OverrideLoadingModals;
	private bool _isEnabled = true;

	public bool overrideGlobals {
		set{_overrideGlobals = value;}
	}

	public bool isEnabled
	{
		set
		{
			_isEnabled = value;
			
			if(value)
			{
				ButtonCollider.enabled = true;
				// Re-enabling always returns the button to the off state.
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

	/// <summary>
	/// Static, so all SwitchButton instances share one group.
	/// </summary>
	protected static Signal 			ON_SWITCHED_INTERNAL = new Signal(typeof(SwitchButton));

	private static Color 			INACTIVE = new Color(0.45f, 0.45f, 0.45f);
	private static Color			ACTIVE = new Color(1f, 1f, 1f);
	

	private void Awake()
	{
		ButtonCollider = gameObject.GetComponent<BoxCollider2D>();
		AddInputListeners();
	}

	private void OnEnable()
	{
		ButtonCollider.enabled = true;
		AddInputListeners();
		OffGraphic.color = ACTIVE;
	}

	public void Disable()
	{
		ButtonCollider.enabled = false;
		RemoveInputListeners();
		OffGraphic.color = INACTIVE;
	}

	private void AddInputListeners()
	{
		InputManager.ON_OBJECT_TOUCH_START.Add(gameObject, "OnObjectTouch");
		ON_SWITCHED_INTERNAL.Add(gameObject, "OnSwitchInternal");
		if(OverrideLoadingModals) {
			InputManager.ON_OBJECT_TOUCH_START_LOADING.Add(gameObject, "OnObjectTouch");
		}
	}

	private void RemoveInputListeners()
	{
		InputManager.ON_OBJECT_TOUCH_START.Remove(gameObject, "OnObjectTouch");
		ON_SWITCHED_INTERNAL.Remove(gameObject, "OnSwitchInternal");
		if(OverrideLoadingModals) {
			InputManager.ON_OBJECT_TOUCH_START_LOADING.Remove(gameObject, "OnObjectTouch");
		}
	}

	private void OnObjectTouch(int instanceID)
	{
		// Only a touch on this object, while off and enabled, switches it on; touching an
		// already-on button does nothing.
		if(instanceID == gameObject.GetInstanceID() && !_status && _isEnabled) {
			SwitchOn();
			Sound.PlayFX(FX.Button_3);
		}
	}

	private void OnSwitchInternal(SwitchButton button)
	{
		// The sender is skipped so the button just switched on stays on.
		if(button.GetInstanceID() != GetInstanceID() && !_overrideGlobals) {
			SwitchOff();

		}
	}

	public void SwitchOn()
	{
		_status = true;
		OnGraphic.renderer.enabled = true;
		OffGraphic.renderer.enabled = false;
		// Peers are switched off before the public ON_SWITCHED listeners run, so they see a group
		// with only this button on.
		ON_SWITCHED_INTERNAL.Dispatch(this);
		ON_SWITCHED.Dispatch();
	}

	public void SwitchOff()
	{
		_status = false;
		OnGraphic.renderer.enabled = false;
		OffGraphic.renderer.enabled = true;
	}
}
