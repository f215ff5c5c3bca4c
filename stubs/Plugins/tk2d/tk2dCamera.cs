// Stand-in for the 2D Toolkit (tk2d) camera and system settings: values only.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] private float _zoomFactor = 1f;

	public float ZoomFactor { get { return _zoomFactor; } set { _zoomFactor = value; } }
}

public class tk2dSystem
{
	/// <summary>The texture platform ("1x", "2x") the code picks for the device.</summary>
	public static string CurrentPlatform { get; set; } = "";
}
