using UnityEngine;

/// <summary>
/// Reads the engine's touches once a frame, finds the collider under each one through the main
/// camera, and dispatches the touch signals. A touched object is sent as its GameObject's instance
/// id; while the loading overlay shows, a touch start on an object goes out on
/// ON_OBJECT_TOUCH_START_LOADING instead of ON_OBJECT_TOUCH_START.
/// </summary>
public class InputManager : MonoBehaviour
{
	public static Signal ON_TOUCH_START = new Signal();
	public static Signal ON_TOUCH_END = new Signal();
	public static Signal ON_OBJECT_TOUCH_START = new Signal(typeof(int));
	public static Signal ON_OBJECT_TOUCH_START_LOADING = new Signal(typeof(int));
	public static Signal ON_OBJECT_TOUCH_END = new Signal(typeof(int));

	/// <summary>
	/// World position of the last touch read.
	/// </summary>
	public static Vector3 touch;

	void Update()
	{
		Camera cam = Camera.main;
		if(cam == null) return;

		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			touch = cam.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0f));

			if(t.phase == TouchPhase.Began)
			{
				ON_TOUCH_START.Dispatch();
				Collider2D hit = Physics2D.OverlapPoint(touch);
				if(hit != null)
				{
					if(Loading.isShowing) ON_OBJECT_TOUCH_START_LOADING.Dispatch(hit.gameObject.GetInstanceID());
					else ON_OBJECT_TOUCH_START.Dispatch(hit.gameObject.GetInstanceID());
				}
			}
			else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				// The object's end goes out before the general end, so a listener that clears its
				// pressed state on ON_TOUCH_END still sees the release on itself first.
				Collider2D hit = Physics2D.OverlapPoint(touch);
				if(hit != null) ON_OBJECT_TOUCH_END.Dispatch(hit.gameObject.GetInstanceID());
				ON_TOUCH_END.Dispatch();
			}
		}
	}
}
