// Stand-ins for the engine's value-only components and assets: renderers, audio (plays are logged,
// time runs while playing), particles, camera (orthographic projection), screen, device and keyboard.
using System;
using System.Linq;

namespace UnityEngine
{
	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }
	public partial class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}
	public partial class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}
	public partial class BoxCollider : Behaviour { }

	/// <summary>One side of the camera's view: the points with Dot(normal, p) + distance >= 0.</summary>
	public partial struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 normal, float distance) { this.normal = normal; this.distance = distance; }
	}

	public static partial class GeometryUtility
	{
		/// <summary>The four sides of an orthographic camera's view.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Vector3 c = camera.transform.position;
			float h = camera.orthographicSize, w = h * camera.aspect;
			return new[] {
				new Plane(Vector3.right, -(c.x - w)), new Plane(Vector3.left, c.x + w),
				new Plane(Vector3.up, -(c.y - h)), new Plane(Vector3.down, c.y + h) };
		}
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 far = new Vector3(p.normal.x >= 0 ? bounds.max.x : bounds.min.x, p.normal.y >= 0 ? bounds.max.y : bounds.min.y, 0);
				if (Vector3.Dot(p.normal, far) + p.distance < 0) return false;
			}
			return true;
		}
	}

	public partial class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public partial class Renderer : Component
	{
		[SerializeField] internal bool _enabled = true;
		private Material _material;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		/// <summary>
		/// Here material and sharedMaterial are the same object, made for this renderer on first
		/// use. In Unity, reading material gives the renderer its own copy, separate from the
		/// shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder;
		public string sortingLayerName;
		/// <summary>A unit square at the object, scaled by it.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		/// <summary>
		/// Unity's isVisible means some camera renders the object. This stub checks only enabled
		/// and activeInHierarchy, whatever the camera sees.
		/// </summary>
		public bool isVisible { get { return _enabled && gameObject.activeInHierarchy; } }
	}
	public partial class MeshRenderer : Renderer { }

	public partial class AudioClip : Object
	{
		public float length = 1f;
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		public bool playOnAwake;
		private bool _playing;
		private float _time;
		public bool isPlaying { get { return _playing; } }
		public float time
		{
			get { if (_playing && !loop && clip != null && _time >= clip.length) _playing = false; return _time; }
			set { _time = value; }
		}
		public void Play()
		{
			_playing = true;
			_time = 0;
			Debug.Log("Audio play " + (clip != null ? clip.name : "(no clip)") + " on " + name);
		}
		public void Stop() { _playing = false; }
		public void Pause() { _playing = false; }
		public void PlayOneShot(AudioClip c) { Debug.Log("Audio one shot " + (c != null ? c.name : "(no clip)") + " on " + name); }
		/// <summary>
		/// volumeScale is ignored here, and PlayOneShot only logs without playing anything. Unity
		/// plays the clip scaled by volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
		internal void Advance(float dt)
		{
			if (!_playing) return;
			_time += dt;
			if (clip != null && _time >= clip.length)
			{
				if (loop) _time -= clip.length; else _playing = false;
			}
		}
	}
	public partial class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public partial class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float startSpeed = 1f;
		public float gravityModifier;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public Color startColor = Color.white;
		public bool loop = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		/// <summary>
		/// Clear and Emit do nothing in this stub. In Unity they remove and emit particles.
		/// </summary>
		public void Emit(int count) { }
	}

	public static partial class Screen
	{
		public static int width = 1136;
		public static int height = 640;
		public static bool autorotateToPortrait;
		public static float dpi = 326f;
	}

	/// <summary>Orthographic: the screen's height spans twice orthographicSize world units around the camera.</summary>
	public partial class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;
		public float depth;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				var all = Engine.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToList();
				// When no enabled camera is tagged MainCamera, this falls back to any enabled
				// camera. Unity returns null in that case.
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 s = WorldToScreenPoint(w);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public static partial class QualitySettings
	{
		public static int vSyncCount;
		public static int antiAliasing;
	}

	public enum iPhoneGeneration
	{
		Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen,
		iPad2Gen, iPhone4S, iPad3Gen, iPhone5, iPodTouch5Gen, iPadMini1Gen, iPad4Gen, iPhone5C, iPhone5S, iPadAir1, iPadMini2Gen,
		iPhone6, iPhone6Plus, iPhoneUnknown, iPadUnknown, iPodTouchUnknown
	}

	/// <summary>The device: an unknown iPhone.</summary>
	public static partial class iPhone
	{
		public static iPhoneGeneration generation = iPhoneGeneration.iPhoneUnknown;
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard: its text comes from the host's typed text.</summary>
	public partial class TouchScreenKeyboard
	{
		public string text;
		public bool active;
		public bool done;
		public bool wasCanceled;
		public static bool hideInput;
		internal static TouchScreenKeyboard Current;
		/// <summary>
		/// Every argument except text is ignored here. Unity uses them to set up the keyboard.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
		{
			Current = new TouchScreenKeyboard { text = text, active = true };
			return Current;
		}
		/// <summary>host: the player types text into the open keyboard and closes it.</summary>
		public static void Type(string text)
		{
			if (Current == null) return;
			Current.text = text;
			Current.done = true;
			Current.active = false;
		}
	}
}
