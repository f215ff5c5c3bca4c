using UnityEngine;

/// <summary>
/// Counts whole turns of this object's z rotation since it was last on the ground: positive
/// anticlockwise, negative clockwise. Ground is what the PlayerPhysicsController beside it
/// reports; without one the count runs from the start.
/// </summary>
public class CountRotations : MonoBehaviour
{
	public int nrOfRotations;

	private PlayerPhysicsController _physics;
	private float _lastAngle;
	private float _turned;

	private void Awake()
	{
		_physics = GetComponent<PlayerPhysicsController>();
		_lastAngle = transform.eulerAngles.z;
	}

	private void FixedUpdate()
	{
		float angle = transform.eulerAngles.z;
		_turned += Mathf.DeltaAngle(_lastAngle, angle);
		_lastAngle = angle;

		if (_physics != null && _physics.IsGrounded)
			_turned = 0;

		nrOfRotations = (int)(_turned / 360f);
	}
}
