/*
 * Each physics step the attached camera eases toward a target point set from outside, so it
 * follows smoothly instead of snapping.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public float LerpSpeed = 4;
	private Vector3 _target;
	private Camera _cam;

	private Vector3 TargetPosition = new Vector3();

	void Awake()
	{
		_cam = gameObject.GetComponent<Camera>();
	}

	void FixedUpdate()
	{
		TargetPosition.x = _target.x;
		TargetPosition.y = _target.y;
		TargetPosition.z = _target.z;
		// Inside FixedUpdate, Time.deltaTime gives the fixed step; with 0.02 s, 4 * 0.02 = 0.08,
		// so the camera covers 8% of the remaining gap each step.
		_cam.transform.position = Vector3.Lerp(_cam.transform.position, TargetPosition, LerpSpeed * Time.deltaTime);
	}

	public void	SetTarget(Vector3 t)
	{
		_target = t;
	}
}
