// Stand-in for the engine's input: touches and the mouse, fed by the host one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public partial struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static partial class Input
	{
		private static List<Touch> _queued = new List<Touch>();
		private static Touch[] _touches = new Touch[0];
		private static Vector3 _mouse;
		private static bool _down, _up, _held;
		public static bool multiTouchEnabled = true;

		/// <summary>host: a touch for the next frame (a Began is followed by Stationary until an Ended).</summary>
		public static void QueueTouch(Vector2 screenPosition, TouchPhase phase)
		{
			// Every queued touch gets fingerId 0 in this stub, so two fingers cannot be told
			// apart, unlike Unity, which gives each finger its own id.
			_queued.Add(new Touch { fingerId = 0, position = screenPosition, phase = phase, tapCount = 1 });
		}

		internal static void BeginFrame()
		{
			_touches = _queued.ToArray();
			_queued.Clear();
			foreach (Touch t in _touches)
			{
				_mouse = t.position;
				if (t.phase == TouchPhase.Began) { _down = true; _held = true; }
				if (t.phase == TouchPhase.Ended) { _up = true; _held = false; }
			}
		}
		internal static void EndFrame()
		{
			var still = new List<Touch>();
			foreach (Touch t in _touches)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
					still.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary, tapCount = t.tapCount });
			foreach (Touch t in _queued) still.RemoveAll(s => s.fingerId == t.fingerId);
			_queued.InsertRange(0, still);
			_down = _up = false;
		}
		internal static void Clear() { _queued.Clear(); _touches = new Touch[0]; _down = _up = _held = false; }

		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
		public static Touch GetTouch(int i) { return _touches[i]; }
		public static Vector3 mousePosition { get { return _mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static bool GetMouseButton(int button) { return button == 0 && _held; }
		/// <summary>
		/// Both key queries give false in this stub for any key, unlike Unity, which reports the
		/// keyboard's real state.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
	}

	public enum KeyCode { None, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow }
}
