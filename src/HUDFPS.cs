using UnityEngine;

/// <summary>
/// Awake reads this component without a null check, so requiring it keeps that lookup from failing.
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class HUDFPS : MonoBehaviour {
	tk2dTextMesh TextField;

	public float updateInterval = 0.5f;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	void Awake() {
		TextField = GetComponent<tk2dTextMesh>();
		// Shows the screen width; the FPS fields are set up but Update does nothing with them.
		TextField.text = Screen.width.ToString();
	}

	public void Start()
	{
		timeleft = updateInterval;
	}

	public void Update()
	{
	}

}
