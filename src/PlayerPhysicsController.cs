/*
 * Drives a wheeled 2D body with a chassis and wheel rigidbodies joined by two motorised wheel
 * joints. Callers start actions with DoJump, DoCharge and DoAirSteer. FixedUpdate then, in a fixed
 * order, continues each timed action, clamps rotation and speed, re-checks ground contact and air
 * time, and broadcasts velocity and position. Ground contact, the static terrain type set by "Ice"
 * trigger colliders and the game state from GameController decide which forces and limits apply.
 * State changes leave through Signal fields, and the latest body position and rotation are copied
 * to static fields for other code.
 */
using UnityEngine;
using System.Collections.Generic;

public enum TerrainType{
	Regular,
	Turf,
	Snow,
	Ice,
	None

}

public class PlayerPhysicsController : MonoBehaviour {

	// physics variables
	private float _jumpCounter;
	private float _chargeCounter;
	private float _airSteerCounter;

	private Vector2 _Vec2;
	private Vector3 _Vec3;

	/// <summary>
	/// Flip count taken from CountRotations during air steering. It is reset on landing and on each
	/// jump, and it scales the charge push.
	/// </summary>
	private int _lastFlipCount;

	private CountRotations _rotationCounter;
	
	// component variables
	private Rigidbody2D _body;

	// serialized properties
	[SerializeField]
	private List<Rigidbody2D> wheels;

	[SerializeField]
	private WheelJoint2D FrontWheelJoint;
	
	[SerializeField]
	private WheelJoint2D RearWheelJoint;
	
	[SerializeField]
	private Transform GroundCheck;

	private bool _isGrounded;
	private bool _isJumping;
	private bool _isCharging;
	private int _isAirSteering;

	private float _airTime;
	
	/// <summary>
	/// Static copies written every physics step, so only one instance should drive them.
	/// </summary>
	public static Vector3 BodyPosition;
	public static float BodyRotation;

	// constants

	// - rotation limiters
	[SerializeField]
	private float maxRotation = 348f;
	[SerializeField]
	private float minRotation = 12f;
	
	// - velocity constraints
	[SerializeField]
	private float maxXVelocity = 90;
	
	// - jumping
	[SerializeField]
	private float initialJumpHeight = 1000f;
	[SerializeField]
	private float incrementalJumpHeight = 280f;
	[SerializeField]
	private float jumpTime = 0.14f;

	// - charging
	[SerializeField]
	private float chargeTime = 0.4f;
	[SerializeField]
	private float incrementalChargeAmount = 30;
	
	// - acceleration / auto velocity
	[SerializeField]
	private float minXVelocity = 35;
	[SerializeField]
	private float motorSpeed = 1500;
	
	[SerializeField]
	private float AirSteerForce = 6300;

	[SerializeField]
	private float MaxAirSteerVelocity = 150;
	[SerializeField]
	private float AirSteerTime = 0.5f;

	/// <summary>
	/// Static and shared by all instances. Entering an "Ice" trigger sets Ice and leaving one sets
	/// Regular.
	/// </summary>
	public static TerrainType CurrentTerrain = TerrainType.Regular;

	// signals
	public Signal OnYakAirTimeUpdateSignal = new Signal(typeof(float));
	public Signal OnYakPositionUpdateSignal = new Signal(typeof(Vector3));
	public Signal OnYakVelocitySignal = new Signal(typeof(Vector2));
	public Signal OnYakGroundedSignal = new Signal(typeof(bool));
	public Signal OnYakAirDriftSignal = new Signal(typeof(int));
	public Signal OnYakImpactSignal = new Signal(typeof(float));
	public Signal OnTerrainChangeSignal = new Signal(typeof(TerrainType));
	public Signal OnYakInAir = new Signal();
	public Signal OnYakChargeSignal = new Signal(typeof(bool));
	
	public Signal OnYakFlipped = new Signal(typeof(int));

	private void Awake(){	// - initiate necessary components	
		_Vec2 = new Vector2(0f, 0f);		
		_Vec3 = new Vector3(0f,0f,0f);
		
		_rotationCounter = GetComponent<CountRotations>();

		_body = GetComponent<Rigidbody2D>();
	}

	public void OnDeath(){
		transform.position = new Vector3(transform.position.x, -100000, transform.position.z);
		_body.transform.rotation = Quaternion.identity;
		_body.angularVelocity = 0;
		IsJumping = false;
		IsCharging = false;
		_isAirSteering = 0;
		_airTime = 0;
	}

	/// <summary>
	/// Passing false only ends the sustained lift. Passing true starts a jump only when grounded,
	/// and it cancels any charge.
	/// </summary>
	public void DoJump(bool status){
		if(status == IsJumping)
			return;

		if(status == true){
			if(IsGrounded == false) return;
			if(IsJumping == true) return;	
			_lastFlipCount = 0;
			if(IsCharging == true){
				IsCharging = false;
			}			
			
			
			Vector2 forceToAdd = new Vector2(0, initialJumpHeight);
			int len = wheels.Count;
			Rigidbody2D wheel;
			
			// On ice the body gets a random spin of 35000 to 75000 and only a tenth of the lift,
			// e.g. 100 instead of 1000 per body.
			if(CurrentTerrain == TerrainType.Ice){
				body.AddTorque(UnityEngine.Random.Range(35000, 75000));
				body.AddForce(forceToAdd/10);
				for(int i = 0; i < len; i++){
					wheel = wheels[i];
					wheel.AddForce(forceToAdd/10);
				}
			}else{
				body.AddForce (forceToAdd);
				for(int i = 0; i < len; i++){
					wheel = wheels[i];
					wheel.AddForce (forceToAdd);
				}
			}
			// UpdateJump keeps adding lift until this counter passes jumpTime.
			_jumpCounter = 0;
			IsJumping = true;
		}else{
			IsJumping = false;
		}
	}

	public void DoAirSteer(int direction){

		// Steering works only in the air. Each call restarts the AirSteerTime window and applies
		// torque signed by direction.
		if(IsGrounded == false){
			_airSteerCounter = 0;
			_isAirSteering = direction;
			_body.AddTorque(AirSteerForce * direction);
			OnYakAirDriftSignal.Dispatch(direction);
		}

	}

	/// <summary>
	/// x velocities are zeroed before the move so that no horizontal speed carries over.
	/// </summary>
	public void Spawn(Vector3 pos){
		NeutraliseXVelocities();
		_body.transform.position = pos;
		_body.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Returns true only when a new charge starts; a call during a charge changes nothing.
	/// </summary>
	public bool DoCharge(){
		if(IsCharging == false){
			_chargeCounter = 0;
			IsCharging = true;
			return true;
		}
		return false;
	}

	private void UpdateCharge(){
		if(IsCharging){
			_body.angularVelocity = 0;

			// The push grows with flips: with 2 flips and the default amount, 30*2+0.5 = 60.5
			// along the body's right. Each wheel gets a flat 30.
			_body.AddForce(_body.transform.right * (incrementalChargeAmount * Mathf.Abs(_lastFlipCount) + 0.5f));

			{
				int len = wheels.Count;
				Rigidbody2D wheel;
				for(int i = 0; i < len; i++){
					wheel = wheels[i];
					wheel.AddForce(_body.transform.right * incrementalChargeAmount);
				}
			}
			_chargeCounter += Time.fixedDeltaTime;
			if(_chargeCounter > chargeTime){
				IsCharging = false;
			}
		}
	}

	/// <summary>
	/// Action updates come first so the clamps in RestrictRotation and RestrictVelocity act on this
	/// step's forces.
	/// </summary>
	private void FixedUpdate(){
		UpdateJump();
		UpdateCharge();
		UpdateAirSteer();

		RestrictRotation();		
		RestrictVelocity();
				
		UpdateState ();
		UpdateAirTime();

		OnYakVelocitySignal.Dispatch(_body.velocity);
		OnYakPositionUpdateSignal.Dispatch(_body.transform.position);

		BodyPosition = _body.transform.position;
	}

	private void UpdateAirTime(){
		if(_isGrounded == true){
			// Only landings after more than 0.5 s in the air are reported.
			if(_airTime > 0.5f){
				OnYakAirTimeUpdateSignal.Dispatch(_airTime);
			}
			_airTime = 0;
		}
		if(_isGrounded == false){
			_airTime += Time.fixedDeltaTime;
		}
	}

	private void UpdateAirSteer(){
		if(_isAirSteering != 0){


			// A new flip is reported only when the count changes and is nonzero, so each flip is
			// sent once.
			if(_lastFlipCount != _rotationCounter.nrOfRotations && _rotationCounter.nrOfRotations != 0){
				_lastFlipCount = _rotationCounter.nrOfRotations;
				OnYakFlipped.Dispatch(_lastFlipCount);
			}			

			_airSteerCounter += Time.fixedDeltaTime;
			if(_airSteerCounter > AirSteerTime){
				_isAirSteering = 0;
			}
		}
	}

	private void UpdateJump(){
		if(IsJumping){
			Vector2 forceToAdd = new Vector2(0, incrementalJumpHeight);

			if(CurrentTerrain == TerrainType.Ice){
				// Lift defaults to 280 per wheel, or 14 on ice. The body gets a twentieth of the
				// wheels' share, e.g. 14, or 0.7 on ice.
				forceToAdd /= 20f;
			}
			
			body.AddForce (forceToAdd/20f);
			foreach(Rigidbody2D wheel in wheels){
				wheel.AddForce (forceToAdd);
			}
			
			_jumpCounter += Time.fixedDeltaTime;
			if(_jumpCounter > jumpTime){
				IsJumping = false;
			}
		}
	}
	/// <summary>
	/// While airborne and not steering, this holds the body near level: an angle in (180,
	/// maxRotation) gets +200 torque and one in (minRotation, 180) gets -200. With defaults that is
	/// anything beyond 12 degrees either way.
	/// </summary>
	private void RestrictRotation(){		
		BodyRotation = _body.transform.rotation.eulerAngles.z;
		if(_isAirSteering != 0){
			return;
		}
		if(IsGrounded == false){		
			if(_body.transform.rotation.eulerAngles.z > 180)
					if(_body.transform.rotation.eulerAngles.z < maxRotation){
					_body.angularVelocity = 0;
					_body.AddTorque (200f);
				}
			if(_body.transform.rotation.eulerAngles.z < 180){
				if(_body.transform.rotation.eulerAngles.z > minRotation){
					_body.angularVelocity = 0;
					_body.AddTorque ( -200f);
				}
			}
		}
	}

	private void RestrictVelocity(){
		// After the finish the motor speed follows x velocity to brake the wheels, and a speed of
		// 1.4 or less snaps x to zero.
		if(GameController.HasFinished){
			if(IsGrounded){
				_body.drag = 4;
			}
			isMotorised = true;
			if(Mathf.Abs(_body.velocity.x) > 1.4){
				MotorSpeed = _body.velocity.x;
			}else if(Mathf.Abs(_body.velocity.x) > 0){
				_body.velocity = new Vector2(0, _body.velocity.y);
			}
			return;
		}

		if(GameController.IsPlaying){
			// accelerating rotation
			isMotorised = _body.velocity.x < minXVelocity;
			
			if(CurrentTerrain == TerrainType.Ice){
				isMotorised = true;
			}

			// - maximum x velocity
			if(_body.velocity.x > maxXVelocity){
				_body.velocity = new Vector2(maxXVelocity, _body.velocity.y);
			}
			
			// out a jump restrictions
			if(IsGrounded)
			{
				// - minimum horizontal velocity - no need if using motor
				if(_body.velocity.x < minXVelocity && CurrentTerrain != TerrainType.Ice){
					_body.velocity = new Vector2(minXVelocity, _body.velocity.y);
				}
			}
		}else{
			// menu
			NeutraliseXVelocities();
		}
	}
	
	// enviromental 
	private void OnTriggerEnter2D(Collider2D col){
		if(col.tag.Equals("Ice")){
			OnTerrainChangeSignal.Dispatch (TerrainType.Ice);
			CurrentTerrain = TerrainType.Ice;
		}
	}
	
	private void OnTriggerExit2D(Collider2D col){
		if(col.tag.Equals("Ice")){
			OnTerrainChangeSignal.Dispatch (TerrainType.Regular);
			CurrentTerrain = TerrainType.Regular;
		}
	}

	private void UpdateState(){

		// Grounded means a line from the body to GroundCheck hits the "Ground" layer, so
		// GroundCheck must sit below the body.
		bool result = (Physics2D.Linecast( _body.transform.position, GroundCheck.position,	1<<LayerMask.NameToLayer("Ground")));
		if(IsGrounded != result){
			IsGrounded = result;
		}
		if(IsGrounded){	
			_lastFlipCount = 0;
		}
	}

	private void NeutraliseXVelocities(){
		// _Vec2 is reused as scratch: x stays 0 while y takes each rigidbody's own vertical speed.
		_Vec2.x = 0;
		foreach(Rigidbody2D wheel in wheels){
			_Vec2.y = wheel.velocity.y;
			wheel.velocity = _Vec2;
		}		
		
		isMotorised = false;
		_Vec2.y = _body.velocity.y;
		_body.velocity = _Vec2;
	}

	bool isMotorised{
		set{
			FrontWheelJoint.useMotor = RearWheelJoint.useMotor = value;
		}
	}

	float MotorSpeed{
		set{
			// JointMotor2D is a struct, so each motor is copied, changed and assigned back;
			// changing the copy alone would do nothing.
			JointMotor2D frontMotor = FrontWheelJoint.motor;
			frontMotor.motorSpeed = value;
			FrontWheelJoint.motor = frontMotor;

			JointMotor2D rearMotor = RearWheelJoint.motor;
			rearMotor.motorSpeed = value;
			RearWheelJoint.motor = rearMotor;
		}
	}

	public bool IsCharging{
		set {
			_isCharging = value;
			// Dispatches on every set, even when the value is unchanged.
			OnYakChargeSignal.Dispatch(value);
		}
		get {return _isCharging;}
	}

	public bool IsJumping{
		set {
			if(_isJumping != value){
				_isJumping = value;
			}
		}
		get {
			return _isJumping;
		}
	}

	public bool IsGrounded{
		set {
			if(value == true){
				if(_isGrounded == false){
					// Impact reports the vertical velocity only on the change from air to ground.
					OnYakImpactSignal.Dispatch(_body.velocity.y);
				}
			}
			OnYakGroundedSignal.Dispatch (value);
			_isGrounded = value;
		}
		get {return _isGrounded;}
	}

	public Rigidbody2D body{
		get {return _body;}
	}
}
