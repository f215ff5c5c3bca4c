using UnityEngine;

/// <summary>
/// Turns touches on its own object into ON_PRESS, when a touch starts on it, and ON_RELEASE, when
/// that touch ends on it. A touch that ends anywhere else drops the press. Listening is set up in
/// OnEnable, so subclasses keep Awake and Start for themselves.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Clickable : MonoBehaviour
{
	public Signal ON_PRESS = new Signal();
	public Signal ON_RELEASE = new Signal();

	private bool _isPressed;

	private void OnEnable()
	{
		InputManager.ON_OBJECT_TOUCH_START.Add(gameObject, "OnClickableTouchStart");
		InputManager.ON_OBJECT_TOUCH_END.Add(gameObject, "OnClickableTouchEnd");
		InputManager.ON_TOUCH_END.Add(gameObject, "OnClickableTouchCancel");
	}

	private void OnDisable()
	{
		_isPressed = false;
		InputManager.ON_OBJECT_TOUCH_START.Remove(gameObject, "OnClickableTouchStart");
		InputManager.ON_OBJECT_TOUCH_END.Remove(gameObject, "OnClickableTouchEnd");
		InputManager.ON_TOUCH_END.Remove(gameObject, "OnClickableTouchCancel");
	}

	private void OnClickableTouchStart(int instanceID)
	{
		if(instanceID == gameObject.GetInstanceID())
		{
			_isPressed = true;
			ON_PRESS.Dispatch();
		}
	}

	private void OnClickableTouchEnd(int instanceID)
	{
		if(instanceID == gameObject.GetInstanceID() && _isPressed)
		{
			_isPressed = false;
			ON_RELEASE.Dispatch();
		}
	}

	private void OnClickableTouchCancel()
	{
		_isPressed = false;
	}
}
