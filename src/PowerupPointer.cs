using UnityEngine;

//
//	Un-animating pointer at the top of the screen
//
public class PowerupPointer : MonoBehaviour 
{
	//
	//	Reference to wheel item collided with
	//
	public static PowerupWheelItem target;
	
	//
	//	Collision avoidance
	//
	private string _lastPowerup = string.Empty;
	
	//	Array of FX for the clicks to prevent samey consecutive
	//
	private FX[] clicks = new FX[]
	{
		FX.WheelClick_1, 
		FX.WheelClick_2, 
		FX.WheelClick_3, 
		FX.WheelClick_4, 
		FX.WheelClick_5
	};
	
	//
	//	Avoiding duplication fo collision triggers..haaaack
	//
	private int _lastCollision = -1;
	
	//	Triggered for each empty spot
	private void OnTriggerEnter2D(Collider2D col)
	{
		// The wheel and button colliders are ignored. The same segment is not taken twice in a
		// row. target is static and is read by the wheel controller.
		string name = col.gameObject.name;
		
		if(name != "Wheel" && name != "Button" && name != _lastPowerup)
		{
			target = col.gameObject.GetComponent<PowerupWheelItem>(); 
			_lastPowerup = name;
		}
	}
	
	private void OnCollisionEnter2D(Collision2D col)
	{
		// A click plays only when the collider differs from the last one, so repeated contact with
		// one peg makes one sound.
		if(col.gameObject.name == "Wheel" && col.collider.GetInstanceID() != _lastCollision)
		{
			Sound.PlayFromFX(clicks, 0.5f);
		}
		_lastCollision = col.collider.GetInstanceID();
	}
}
