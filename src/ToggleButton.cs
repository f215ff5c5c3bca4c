/*
 * A two-state button flips when a touch ends on its object, updating an optional label and its
 * on/off graphics and dispatching the new state.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour
{
	public Signal ON_TOGGLED = new Signal(typeof(bool));

	[SerializeField]
	private tk2dTextMesh Label;
	[SerializeField]
	private string LabelOnText;
	[SerializeField]
	private string LabelOffText;
	[SerializeField]
	private tk2dSprite OnGraphic;
	[SerializeField]
	private tk2dSprite OffGraphic;

	private bool _status;

	private void Awake()
	{
		InputManager.ON_OBJECT_TOUCH_END.Add(gameObject, "OnObjectTouch");
	}

	private void OnObjectTouch(int instanceID)
	{
		if(instanceID == gameObject.GetInstanceID()) 
		{
			Toggle();
		}
	}

	public void SetStatus(bool status)
	{

		_status = status;
		
		// The label is optional; an unassigned label evaluates false, and only the graphics
		// update.
		if(Label) 
		{
			if(status) Label.text = LabelOnText;
			else Label.text = LabelOffText;
		}

		OnGraphic.renderer.enabled 	 = status;
		OffGraphic.renderer.enabled  = !status;

		// The state is dispatched on every call, even if it did not change, so listeners also hear
		// the initial value set by SetStatus.
		ON_TOGGLED.Dispatch(status);
	}

	public void Toggle()
	{
		SetStatus(!_status);
	}
}
