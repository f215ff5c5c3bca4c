/*
 * The attached text mesh blinks by swapping its starting color with ColorPallette.INVISIBLE on a
 * fixed interval, and the blinking can be stopped, which also hides the renderer.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class FlashingText : MonoBehaviour
{
	private tk2dTextMesh TextField;
	private Color _originalColor;
	private float _counter;
	[SerializeField]
	private float FlickerInterval = 0.3f;
	
	private bool _isEnabled = true;

	public bool isEnabled {
		set{
			renderer.enabled = _isEnabled = value;
		}
	}

	private void Awake () 
	{
		TextField = GetComponent<tk2dTextMesh>();
		_originalColor = TextField.color;
	}

	private void FixedUpdate () 
	{
		if(!_isEnabled) return;
		_counter += Time.fixedDeltaTime;
		// The counter resets to zero rather than subtracting the interval, so any overshoot is
		// dropped.
		if(_counter > FlickerInterval) 
		{
			if(TextField.color == _originalColor) TextField.color = ColorPallette.INVISIBLE;
			else TextField.color = _originalColor;

			_counter = 0f;
		}
	}
}
