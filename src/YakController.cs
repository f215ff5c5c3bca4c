/*
 * Links player input and PlayerPhysicsController to the rest of the game by re-dispatching physics
 * signals on this class's static signals, often with sounds. Jumps, dashes, flips, wipeouts and
 * longest air time build up in a Stats value that is sent at finish. Input handlers check the game
 * state, then charge, jump or steer through the physics controller. Death freezes the body until
 * respawn.
 */
using UnityEngine;


public class YakController : MonoBehaviour {
	/// <summary>
	/// A struct, so ON_STATS_UPDATED receives a copy of the counts as they are at that moment.
	/// </summary>
	public struct Stats {
		public int wipeouts;
		public int dashes;
		public int flips;
		public int jumps;
		public float longestair;
	}

	public int debug;

	//children
	[SerializeField] PlayerAnimationController AnimationController;
	[SerializeField] GameController GController;
	[SerializeField] PlayerPhysicsController PhysicsController;
	[SerializeField] SpineSkinController SkinController;
	[SerializeField] public SpineController spineController;
	[SerializeField] DeathSequenceController DeathSequence;

	//particle systems
	public ParticleSystem grassParticles;

	static FX[] GallopsFX = new FX[] {FX.Gallop_1, FX.Gallop_2, FX.Gallop_3, FX.Gallop_4};

	public static Signal ON_YAK_CHARGE_SIGNAL = new Signal(typeof(bool));
	public static Signal ON_YAK_IMPACT_SIGNAL = new Signal(typeof(float));
	public static Signal ON_YAK_GROUNDED_SIGNAL = new Signal(typeof(bool));
	public static Signal ON_YAK_AIRDRIFT_SIGNAL = new Signal(typeof(int));
	public static Signal ON_YAK_FLIPPED_SIGNAL = new Signal(typeof(int));
	public static Signal ON_YAK_VELOCITY_UPDATE_SIGNAL = new Signal(typeof(Vector2));
	public static Signal ON_YAK_POSITION_UPDATE_SIGNAL = new Signal(typeof(Vector3));
	public static Signal ON_YAK_TERRAIN_CHANGED = new Signal(typeof(TerrainType));
	public static Signal ON_YAK_AIRTIME_UPDATED = new Signal(typeof(float));
	public static Signal ON_STATS_UPDATED = new Signal(typeof(Stats));

	float _gallopCounter;
	
	Stats _stats;

	Vector3 _Vec3 = new Vector3(0, 0, 0);

	/// <summary>
	/// Seconds between gallops, set to 10 / speed: at 20 a gallop plays every 0.5 s. At zero or
	/// negative speed the divisor becomes 10, giving 1 s.
	/// </summary>
	float _gallopRate = 1;

	// Use this for initialization
	void Awake () {
		_stats = new Stats();
		
		//Input updates
		Charge.ON_CHARGE.Add (gameObject, "DoCharged");
		PlayerControls.OnChargeSignal.Add (gameObject, "OnCharged");
		PlayerControls.OnJumpStatusSignal.Add (gameObject, "OnJumped");
		
		//GameController updates
		GameController.ON_RUN_START_SIGNAL.Add(gameObject, "OnGameRestart");
		GameController.ON_GAME_RESTART_SIGNAL.Add(gameObject, "OnGameRestart");
		GameController.ON_RESPAWN_SIGNAL.Add(gameObject, "OnRespawn");
		GameController.ON_DEATH_SIGNAL.Add(gameObject, "OnDeathPointCollide");
		GameController.ON_PLAYER_FINISH_SIGNAL.Add(gameObject, "OnPlayerFinish");
		
		//PlayerPhysicsController updates
		PhysicsController.OnYakAirTimeUpdateSignal.Add(gameObject, "OnYakAirTimeUpdated");
		PhysicsController.OnYakChargeSignal.Add(gameObject, "OnYakDashed");
		PhysicsController.OnYakImpactSignal.Add(gameObject, "OnYakImpact");
		PhysicsController.OnYakGroundedSignal.Add(gameObject, "OnYakGrounded");
		PhysicsController.OnYakAirDriftSignal.Add(gameObject, "OnYakAirDrift");
		PhysicsController.OnYakFlipped.Add(gameObject, "OnYakFlipped");
		PhysicsController.OnYakVelocitySignal.Add(gameObject, "OnYakVelocityUpdated");
		PhysicsController.OnYakPositionUpdateSignal.Add(gameObject, "OnYakPositionUpdated");
		PhysicsController.OnTerrainChangeSignal.Add(gameObject, "OnYakTerrainChanged");

		//PlayerPowerupController updates
		PlayerPowerupController.ON_POWERUP_ACTIVATED.Add(gameObject, "OnPowerupActivate");
		PlayerPowerupController.ON_POWERUP_DEACTIVATED.Add(gameObject, "OnPowerupDeactivate");
	}

	void OnYakAirTimeUpdated(float value) {
		// Keeps the largest air time seen, and every value is still relayed.
		if (_stats.longestair < value) {
			_stats.longestair = value;
		}
		ON_YAK_AIRTIME_UPDATED.Dispatch(value);
	}

	void OnYakDashed(bool value) {
		ON_YAK_CHARGE_SIGNAL.Dispatch(value);
		// Both the start and the end of a dash are relayed, but only the start is counted and
		// sounded.
		if (value == true) {
			_stats.dashes++;
			Sound.PlayFX(FX.Dash);
		}
	}

	void OnYakImpact(float value) {
		ON_YAK_IMPACT_SIGNAL.Dispatch(value);
		// Smoke scale comes from the body's vertical velocity, passed with the range 0 to -100 and
		// the output 0.02 to 0.06.
		float scale = Helpers.Remap(PhysicsController.body.velocity.y, 0f, -100f, 0.02f, 0.06f);
		AnimationController.DoImpactSmoke(scale, PhysicsController.body.transform);
		Sound.PlayFX(FX.Grunt_1);
		Sound.PlayFX(FX.Land);
	}

	void OnYakGrounded(bool value) {
		ON_YAK_GROUNDED_SIGNAL.Dispatch(value);
		if (value == false) {
			Sound.PlayFX(FX.Jump);
			Sound.PlayFX(FX.Grunt_1);
		}
	}

	void OnYakAirDrift(int value) {
		ON_YAK_AIRDRIFT_SIGNAL.Dispatch(value);
		if (value == 1) {
			Sound.PlayFX(FX.WhipLeft, 0.3f);
		} else if (value == -1) {
			Sound.PlayFX(FX.WhipRight, 0.3f);
		}
	}

	void OnYakFlipped(int count) {

		if (!GameController.IsPlaying) {
			return;
		}
		// Each flip event adds one, whatever count it carries, and flips outside play are dropped.
		_stats.flips++;
		ON_YAK_FLIPPED_SIGNAL.Dispatch(count);
		Sound.PlayFX(FX.Chime, 0.5f);
	}

	void OnYakVelocityUpdated(Vector2 value) {
		ON_YAK_VELOCITY_UPDATE_SIGNAL.Dispatch(value);
		float div = (value.x > 0f) ? value.x : 10f;
		_gallopRate = 10 / div;

	}

	void OnYakPositionUpdated(Vector3 value) {
		ON_YAK_POSITION_UPDATE_SIGNAL.Dispatch(value);

	}

	void OnYakTerrainChanged(TerrainType t) {
		ON_YAK_TERRAIN_CHANGED.Dispatch(t);
	}


	// Use this for initialization
	void Start () {

		// The skin is applied only when a PlayerModel instance exists, though its values are read
		// from static members.
		if (PlayerModel.instance != null) {
			SkinController.ApplySkin(
				PlayerModel.skin, 
				PlayerModel.hairColor, 
				PlayerModel.skinColor, 
				PlayerModel.furColor,
				PlayerModel.boneColor,
			SpineSkinController.SkinType.Full);

		}
	}

	void OnPowerupActivate(PowerupType type) {
		if (type == PowerupType.Sloth) {
			// Sloth changes the global time scale, which slows every scaled-time system and not
			// only the yak. Deactivation restores 1.
			Time.timeScale = PlayerPowerupController.SLOTH_SPEED;
		}
	}

	void OnPowerupDeactivate(PowerupType type) {
		if (type == PowerupType.Sloth) {
			Time.timeScale = 1f;
		}
	}

	void OnYakJumped(bool status) {
		if (status == false) {
			Sound.PlayFX(FX.Jump);
			Sound.PlayFX(FX.Grunt_1);
		}
	}

	void OnPlayerFinish() {
		ON_STATS_UPDATED.Dispatch(_stats);
	}

	void OnGameRestart() {
		// Both run start and restart go through DoCharged, so a successful charge also plays the
		// dash animation.
		DoCharged();
	}
	void OnDeathPointCollide(Death d) {
		// Counts the wipeout, then freezes the body as kinematic with physics disabled until
		// OnRespawn.
		_stats.wipeouts++;
		DeathSequence.OnDeath();
		PhysicsController.OnDeath();
		PlayerEnabled = false;
	}

	void OnRespawn() {
		// Physics is re-enabled before Spawn. The body appears 14 units left of the checkpoint and
		// keeps its z.
		PlayerEnabled = true;
		PhysicsController.Spawn(new Vector3(GameController.checkpoint.x - 14f, GameController.checkpoint.y, PhysicsController.body.transform.position.z));
	}

	bool PlayerEnabled {
		set {
			// Write-only. false makes the body kinematic so that physics no longer moves it.
			PhysicsController.body.isKinematic = !value;
			PhysicsController.enabled = value;
		}
	}

	void Update() {
		UpdateParticles();
		UpdateState();
	}
	
	void FixedUpdate() {
		UpdateGallops();
	}
	

	//GALLOP ROUTINES
	void UpdateGallops() {
		
		// The counter grows only while no gallop fires, so after time spent not running, the first
		// run step plays a gallop at once.
		if (SpineController.currentState == "run" && _gallopCounter > _gallopRate) {
			Sound.PlayFromFX( GallopsFX );
			_gallopCounter = 0;
		} else {
			_gallopCounter += Time.fixedDeltaTime;
		}
		
	}

	void UpdateState() {
		// Both checks run every frame, so on ice the yak shows idle whatever its speed.
		if (PlayerPhysicsController.CurrentTerrain == TerrainType.Ice) {
			spineController.UpdateState("idle", true, false);
		}
		if (GameController.HasFinished) {
			spineController.UpdateState("idle", true, true);
		}
	}	

	void UpdateParticles() {
		if (GameController.IsPlaying && !GameController.HasFinished) {
			_Vec3.x = transform.position.x - 0.9f;
			_Vec3.y = transform.position.y - 2.48f;
			_Vec3.z = 0;
			grassParticles.gameObject.transform.position = _Vec3;

			// Particles start only when grounded and moving right faster than 1. They stop on
			// leaving the ground or when play ends.
			if (PhysicsController.IsGrounded && grassParticles.isPlaying == false) {
				if (PhysicsController.body.velocity.x > 1) {
					grassParticles.Play();
				}
			}
			if (PhysicsController.IsGrounded == false && grassParticles.isPlaying == true) {
				grassParticles.Stop();
			}

		} else {
			if (grassParticles.isPlaying == true) {
				grassParticles.Stop();
			}
		}
	}

	public bool IsIdle {
		get {
			// Any x velocity under 0.1, including moving left, counts as idle.
			return (PhysicsController.body.velocity.x < 0.1f);
		}
	}

	void OnCharged() {
		if (GameController.IsPlaying == false || GameController.HasFinished == true || GameController.IsPaused == true) {
			return;
		}
		// A grounded charge goes through Charge.DoCharge, and DoCharged is bound to
		// Charge.ON_CHARGE in Awake. In the air the same input steers with -1.
		if (PhysicsController.IsGrounded == true && PhysicsController.IsCharging == false) {
			Charge.DoCharge();
		} else {
			PhysicsController.DoAirSteer(-1);
		}
	}

	void DoCharged() {
		// Animations change only if the physics controller accepts the charge: dash plays once,
		// then a looping run is queued.
		if (PhysicsController.DoCharge() == true) {
			AnimationController.DoJump(true, PhysicsController.body.transform);

			spineController.UpdateState("dash", false, false);
			spineController.UpdateState("run", true, true);
		}
	}

	void OnJumped(bool status) {
		if (GameController.IsPlaying == false || GameController.HasFinished == true || GameController.IsPaused == true) {
			return;
		}
		// A press in the air steers with 1 and on the ground jumps. A release always reaches
		// DoJump.
		if (status == true) {
			if (!PhysicsController.IsGrounded) {
				PhysicsController.DoAirSteer(1);
			} else {
				PhysicsController.DoJump(status);	
				// The jump is counted only if DoJump took it.
				if (PhysicsController.IsJumping == true) {
					_stats.jumps++;
					AnimationController.DoJump(status, PhysicsController.body.transform);
				}
			}
		} else {
			PhysicsController.DoJump(status);	
		}
	}



}
