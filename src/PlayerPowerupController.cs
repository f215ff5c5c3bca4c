/*
 * Manages one power-up at a time. The power-up wheel's selection sets a duration, plays a sound
 * and updates the button. The button's signal plays the selection sequence, and its end calls
 * Activate. A timed power-up then runs a countdown coroutine that drains the button mask and
 * finally clears the state. Active and Selected are static, shared through ActivePowerup, and
 * reset in Awake.
 */
using UnityEngine;
using System.Collections;
public class PlayerPowerupController : MonoBehaviour {

	private static PowerupType Active;
	private static PowerupType Selected;

	
	private float _powerupTime;
	private float _totalTime;

	private const float SHIELD_TIME = 15;
	private const float SLOTH_TIME = 10;
	private const float EAGLE_TIME = 30;
	private const float MAGNET_TIME = 20;
	private const float CAT_TIME = 30;
	private const float DOUBLER_TIME = 30;
	
	public const float SLOTH_SPEED = 0.5f;

	public const int COINS_REWARD = 100;

	[SerializeField]
	private PowerupSequenceController Sequence;
	[SerializeField]
	private PowerupButton Button;

	public static Signal ON_POWERUP_ACTIVATED = new Signal(typeof(PowerupType));
	public static Signal ON_POWERUP_DEACTIVATED = new Signal(typeof(PowerupType));

	private bool _isSequencePlaying;

	private void Awake(){
		Active = PowerupType.Empty;
		Selected = PowerupType.Empty;

		PowerupSequenceController.ON_POWERUP_SEQUENCE_ENDED.Add(gameObject, "OnSequenceEnded");
		PowerupWheelController.ON_POWERUP_SELECTED_SIGNAL.Add(gameObject, "OnPowerupSelected");
		Button.OnPowerupActiveSignal.Add(gameObject, "StartPowerupSequence");
	}

	public static PowerupType ActivePowerup{
		get {return Active;}
	}

	public void Activate(){
		// Activation always takes the current selection; with nothing selected nothing is
		// dispatched.
		Active = Selected;	
		if(Active == PowerupType.Empty){return;}
		// Untimed power-ups (duration 0) are never deactivated by this class.
		if(_powerupTime > 0){
			StartCoroutine("PowerTime");
		}
		Debug.Log("Activate Powerup: " + Active);
		ON_POWERUP_ACTIVATED.Dispatch(Active);
	}

	private void Deactivate(PowerupType type){
		ON_POWERUP_DEACTIVATED.Dispatch(type);
		Active = PowerupType.Empty;
		Selected = PowerupType.Empty;
		Button.type = PowerupType.Empty;
	}

	private void OnPowerupSelected(PowerupType type){
		Selected = type;

		if(type == PowerupType.Sloth){
			_powerupTime = SLOTH_TIME;
			Sound.PlayFX(FX.Sloth_Powerup);
		}else if(type == PowerupType.Shield){
			_powerupTime = SHIELD_TIME;
		}else if(type == PowerupType.Eagle){
			_powerupTime = EAGLE_TIME;
			Sound.PlayFX(FX.EagleEye_Powerup);
		}else if(type == PowerupType.Magnet){
			_powerupTime = MAGNET_TIME;
			Sound.PlayFX(FX.Magnet_Powerup);
		}else if(type == PowerupType.Cat){
			_powerupTime = CAT_TIME;
			Sound.PlayFX(FX.Cat_Powerup);
		}else if(type == PowerupType.Doubler){
			_powerupTime = DOUBLER_TIME;
		}else if(type == PowerupType.Skull){
			Sound.PlayFX(FX.Skull_Powerup);
		}else if(type == PowerupType.Coins){
			// Coins skip the button sequence and activate at once.
			Sound.PlayLoopedFX(FX.Coin, 0.2f, 20, 0.1f);
			Activate();
			

			
		}else{
			_powerupTime = 0;
		}
		// _totalTime keeps the duration last set; Skull and Coins do not change _powerupTime.
		_totalTime = _powerupTime;
		Button.type = type;
	}

	private void StartPowerupSequence(){
		Sequence.StartSequence(Selected);
	}

	private void OnSequenceEnded(){
		Activate();
	}

	IEnumerator PowerTime(){
		float timer = _powerupTime;
		while(timer >= 0){
			// Mask is the percentage left: a 15 s Shield with 7.5 s left gives 50.
			Button.UpdateMask(timer/_powerupTime * 100);
			yield return 0;
			timer -= Time.deltaTime;
		}
		
		// Runs once the timer drops below zero, roughly one frame after the duration ends.
		Deactivate(Active);

	}
}
