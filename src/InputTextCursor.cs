/*
 * A cursor renderer is flipped on or off each time the accumulated physics time passes BlinkTime.
 */
using UnityEngine;

public class InputTextCursor : MonoBehaviour
{
	[SerializeField]
	private MeshRenderer CursorRenderer;
	[SerializeField]
	private float BlinkTime = 0.5f;
	private float _blinkCounter;

	private void FixedUpdate () 
	{
		_blinkCounter += Time.fixedDeltaTime;
		if(_blinkCounter > BlinkTime) 
		{
			_blinkCounter = 0f;
			// With BlinkTime 0.5 the cursor is shown for about half a second, then hidden for
			// about half a second.
			CursorRenderer.enabled = !CursorRenderer.enabled;
		}
	}
}
