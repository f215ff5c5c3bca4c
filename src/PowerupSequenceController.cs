/*
 * Plays a powerup reveal over the player while game time is stopped. StartSequence freezes time
 * and fades a dark overlay in. Update then plays an explosion, and its end brings up the powerup
 * icon and a lightning animation. When the lightning ends, the overlay fades out and time resumes.
 * The Idle, Active and Outro states, the two completion flags and the shared overlay color carry
 * progress between Update and the animation callback. The static started and ended signals bracket
 * each run.
 */
using UnityEngine;

public class PowerupSequenceController : MonoBehaviour 
{
	[SerializeField] private tk2dTiledSprite Overlay;
	[SerializeField] private tk2dSpriteAnimator Explosion;
	[SerializeField] private tk2dSpriteAnimator Lightning;
	[SerializeField] private tk2dSprite IconSprite;
	[SerializeField] private Transform PlayerCenterPoint;
	
	//
	//	Signals
	//
	public static Signal ON_POWERUP_SEQUENCE_STARTED = new Signal();
	public static Signal ON_POWERUP_SEQUENCE_ENDED = new Signal();
	
	private State _state;
	private Vector3 _vec3;
	
	private bool _explosionComplete;
	private bool _lightningComplete;
	
	private Vector3 _scale;
	
	/// <summary>
	/// Black at half alpha: its RGB is the color the overlay is reset to, and its alpha is where
	/// the fade-in stops.
	/// </summary>
	private static Color ORIGINAL_COLOR = new Color(0.0f, 0.0f, 0.0f, 0.5f);
	private Color _dynamicColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	//
	//	Init
	//
	private void Awake()
	{
		_vec3 = new Vector3(1, 1, 1);
		_scale = new Vector3(0.1f, 0.1f, 0.1f);
		
		_state = State.Idle;
		
		this.isShowing = false;
		
		// Both animators report to one callback, which tells the clips apart by name.
		this.Explosion.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(OnAnimationComplete);
		this.Lightning.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(OnAnimationComplete);
	}
	

	
	//
	//	Start the squence
	//
	public void StartSequence(PowerupType type)
	{
		// Calls made while a sequence is active or fading out are ignored.
		if(_state == State.Idle)
		{
			SelectIcon(type);
			
			//	Hack
			Time.timeScale = 0.0f;
			
			// With time scale at zero, Update steps the fades and animations by
			// Time.fixedDeltaTime, which the time scale does not change.
			_explosionComplete = false;
			_lightningComplete = false;
			
			_state = State.Active;
			
			//	Reset color..
			_dynamicColor.r = ORIGINAL_COLOR.r;
			_dynamicColor.b = ORIGINAL_COLOR.b;
			_dynamicColor.g = ORIGINAL_COLOR.g;
			// Alpha starts at 0 so the overlay fades in from transparent.
			_dynamicColor.a = 0.0f;
			
			this.Overlay.color = _dynamicColor;
			this.Overlay.renderer.enabled = true;
			
			// isShowing turns on all four renderers, including the icon that SelectIcon has just
			// scaled to zero; explosion and lightning are hidden again until their turn.
			this.isShowing = true;
			
			this.Explosion.renderer.enabled = false;
			this.Lightning.renderer.enabled = false;
			
			ON_POWERUP_SEQUENCE_STARTED.Dispatch();
		}
	}
	
	//
	//	Select the correct powerup icon
	//
	private void SelectIcon(PowerupType type)
	{
		// For example, PowerupType.FreeSpin selects the sprite "icons_freespin".
		IconSprite.SetSprite("icons_" + type.ToString().ToLower());
		
		_scale.x = 0.0f;
		_scale.y = 0.0f;
		_scale.z = 0.0f;
		
		IconSprite.transform.localScale = _scale;
	}
	
	//
	//	Stop the squence
	//
	private void StopSequence()
	{
		// Time resumes only here, after the fade-out has reached zero alpha.
		Time.timeScale = 1.0f;
		_state = State.Idle;
		
		isShowing = false;
		
		ON_POWERUP_SEQUENCE_ENDED.Dispatch();
	}
	
	//
	//	Update
	//
	private const float power = 4.0f;
	private void Update()
	{

		// With a fixed step of 0.02 s this is 0.08. The overlay alpha then passes 0.5 after seven
		// frames (0.56), and the icon scale grows by 0.04 a frame, reaching 1 after about 25
		// frames.
		float increment = (power * Time.fixedDeltaTime);
		
		UpdateSpritePositions();
		
		if(_state == State.Active)
		{
			// The icon grows only while its renderer is on, and growth stops once x reaches 1 or
			// slightly above.
			if(_scale.x < 1.0f && IconSprite.renderer.enabled)
			{
				_scale.x += increment/2;
				_scale.y += increment/2;
				_scale.z += increment/2;
				
				IconSprite.transform.localScale = _scale;
			}	
				
			//	Transition in
			if(_dynamicColor.a < ORIGINAL_COLOR.a)
			{
				_dynamicColor.a += increment;
				Overlay.color = _dynamicColor;
			}	
			else
			{

				//	Then enable the explosion after the overlay.. 
				if(!Explosion.Playing)
				{
					// The explosion starts once the overlay has finished fading in. It does not
					// restart after completing, because the flag stays set until the next
					// StartSequence.
					if(!_explosionComplete)
					{
						Explosion.renderer.enabled = true;
						Explosion.Play();
					}
				}
				
				// The animators are advanced by hand with the fixed step, because scaled frame
				// time is zero during the sequence.
				if(!_explosionComplete)
					Explosion.UpdateAnimation(Time.fixedDeltaTime);
				
				if(!_lightningComplete)
					Lightning.UpdateAnimation(Time.fixedDeltaTime);
			}
	
		}
		//	Transition out
		else if(_state == State.Outro)
		{	
			// The fade-out uses the same increment, so 0.5 alpha takes about seven frames before
			// StopSequence ends the run.
			if(_dynamicColor.a > 0.0f)
			{
				_dynamicColor.a -= increment;
				Overlay.color = _dynamicColor;
			}	
			else
			{
				//	Finished removal
				StopSequence();
			}
		}
	}
	
		
	//
	//	Update the sprite positions.. unfortunately on every frame...
	//
	private void UpdateSpritePositions()
	{
		// Explosion, lightning and icon follow the player's center point in x and y every frame,
		// in every state, while each keeps its own z depth.
		_vec3.x = PlayerCenterPoint.position.x;
		_vec3.y = PlayerCenterPoint.position.y;
		_vec3.z = Explosion.gameObject.transform.position.z;
		
		Explosion.gameObject.transform.position = _vec3;
		
		_vec3.z = Lightning.gameObject.transform.position.z;
		Lightning.gameObject.transform.position = _vec3;
		
		_vec3.z = IconSprite.gameObject.transform.position.z;
		IconSprite.gameObject.transform.position = _vec3;
	}
	
	//
	//	Callback when animation finished
	//
	private void OnAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// The explosion's end hides it and reveals the icon and lightning. The lightning's end
		// moves the sequence to Outro.
		if(clip.name == "PowerupExplosion")
		{
			_explosionComplete = true;
			
			Explosion.renderer.enabled = false;
			Explosion.Stop();
			
			
			IconSprite.renderer.enabled = true;
			
			Lightning.renderer.enabled = true;
			Lightning.Play();
		}
		
		if(clip.name == "PowerupLightening")
		{
			_lightningComplete = true;
		
			Lightning.renderer.enabled = false;
			Lightning.Stop();
			
			//Play outro..
			_state = State.Outro;
		}
	}
	
	private enum State {Idle, Active, Outro};
	
	private bool isShowing
	{
		get
		{
			// Reports only the overlay, while the setter switches all four renderers together.
			return Overlay.renderer.enabled;
		}
		set
		{
			Overlay.renderer.enabled = 
			IconSprite.renderer.enabled = 
			Lightning.renderer.enabled = 
			Explosion.renderer.enabled = 
			value;	
		}
	}
}
