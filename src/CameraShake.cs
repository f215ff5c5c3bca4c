/*
 * Jitters the camera's local position each physics step after Shake is called, using a random
 * offset whose range shrinks linearly to zero over the given time.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private Camera cam;

	private float _shakeX;
	private float _shakeY;
	private float _shakeDuration;
	private float _shakeTime;
	private float _shakeMagnitude;
	private Vector3 _shift;
	private Vector3 _originalPosition;

	void Awake()
	{
		_shift = new Vector3(0, 0, 0);
		cam = GetComponent<Camera>();
	}

	void FixedUpdate()
	{
		if(_shakeTime > 0) 
		{
			_shakeTime -= Time.deltaTime;
			if(_shakeTime > 0)
			{
				// Range decays with remaining time: Shake(1, 0.5) gives a range of ±0.25 halfway
				// through.
				float shake = _shakeMagnitude * (_shakeTime / _shakeDuration);
				_shakeX = Random.Range(-shake,  shake);
				_shakeY = Random.Range(-shake, shake);

				_shift.x = _shakeX;
				_shift.y = _shakeY;


				// Each offset is added to the position left by the previous step, so offsets build
				// up instead of being measured from a fixed point.
				cam.transform.localPosition = cam.transform.localPosition + _shift;
			} else {
				_shakeX = _shakeY = 0.0f;
			}			
		} 
	}

	public void Shake(float time, float magnitude)
	{
		_originalPosition = cam.transform.localPosition;
		_shakeTime = _shakeDuration = time;
		_shakeMagnitude = magnitude;
	}
}
