using UnityEngine;

//
//	Controls powerup wheel, and dispatches signal when a powerup is selected
//
public class PowerupWheelController : MonoBehaviour 
{
	[SerializeField] private Rigidbody2D WheelBody;
	[SerializeField] private PowerupPointer Pointer;
	[SerializeField] private SpinButton Button;
	[SerializeField] private SpineSkinController SpineMan;
	[SerializeField] private FlashingText SpinText;
	
	//
	//	Signals
	//
	public static Signal ON_POWERUP_SELECTED_SIGNAL = new Signal(typeof(PowerupType));
	
	private bool _isSpinning = false;
	
	//
	//	Init
	//
	private void Awake()
	{
		//	Set random angle to spin
		//	I wanted this to go in the editor, but that meant dynamically modifying the prefab, so this is what we shall do for now
		WheelBody.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
	}
	
	private void Start()
	{	
		// The skin name is the current world in lowercase.
		SpineMan.ApplySkin(ProgressModel.CurrentWorld.ToString().ToLower());
		
		Reset();
	}
	
	//
	//	Reset the mechanics, load pulley
	//
	private void Reset()
	{
		_isSpinning = false;
		// Kinematic keeps the wheel still until Spin. Reset re-arms the button for a free spin.
		WheelBody.isKinematic = true;
		
		Button.ON_SPIN.Add(gameObject, "Spin");
	}
	
	//
	//	Spin the wheel!
	//
	private void Spin()
	{
		SpinText.isEnabled = false;
		
		WheelBody.isKinematic = false;
		
		// Removing the listener stops more presses from re-spinning the wheel mid-spin.
		Button.ON_SPIN.RemoveAll();
		
		// Degrees per second, a whole number from 600 to 999.
		WheelBody.angularVelocity = Random.Range(600, 1000);
		
		_isSpinning = true;
	}
	
	//
	//	Read physics stack each frame
	//
	private void FixedUpdate()
	{
		// The spin is read once it slows below 1. If no segment has been hit, nothing is
		// dispatched.
		if(WheelBody.angularVelocity < 1 && _isSpinning)
		{
			
			SelectItem(PowerupPointer.target);
			
			_isSpinning = false;
		}	
	}
	
	//
	//	Handle the selected item
	//
	private void SelectItem(PowerupWheelItem item)
	{
		Debug.Log("Select Item: " + item);
		
		if(item != null)
		{
			PowerupType type = item.type;
			
			switch(type)
			{
				case(PowerupType.FreeSpin):
				// A free spin re-arms the button instead of dispatching.
				SpinText.isEnabled = true;
				Reset();
				break;
				
				default:
				Debug.Log("ON POWERUP SELECTED");
				ON_POWERUP_SELECTED_SIGNAL.Dispatch(type);
				break;
			}
		}
	}
}
