/*
 * Runs one race's lifecycle by listening to and sending static signals. When a level loads, the
 * player is shown, and the game starts two seconds after a powerup is picked, or at once if there
 * is no powerup wheel. The count-in then starts play and music. A death records the death and
 * marks a restart as due. After respawn, the camera locking back on triggers a short delay and the
 * restart. The static properties read the single instance stored in Awake.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	
	// Public Signals
	public static Signal ON_RESPAWN_SIGNAL			= new Signal();
	public static Signal ON_DEATH_SIGNAL			= new Signal( typeof(Death) );
	public static Signal ON_GAME_START_SIGNAL		= new Signal();
	public static Signal ON_GAME_RESTART_SIGNAL		= new Signal();
	public static Signal ON_CAMERA_TARGET_UPDATE_SIGNAL = new Signal( typeof(GameObject) );
	public static Signal ON_RACE_COMPLETE_SIGNAL = new Signal();
	public static Signal ON_RUN_START_SIGNAL = new Signal();
	public static Signal ON_PLAYER_FINISH_SIGNAL = new Signal();
	
	
	#region Fields
	bool _isPlaying;
	bool _cueRestart;
	bool _hasFinished;
	bool _hasStarted;
	bool _isPaused;
	
	// Controller
	[SerializeField]
	GameObject PlayerBody;
	[SerializeField]
	GameObject PlayerContainer;
	[SerializeField]
	YakController YController;
	
	float _currentCharge;
	
	bool _isAlive = true;
	Vector3 _checkPoint;
	static GameController _instance;
	TrailerController trailerController;


	#endregion

	void Awake() {
		// This must be set before the trailer branch below, because OnCountInComplete writes
		// IsPlaying through _instance.
		_instance = this;
		
		trailerController = GetComponent<TrailerController>();

		// In trailer mode the run starts right away by calling the handlers directly, skipping the
		// count-in and the powerup step.
		if( ProgressModel.CurrentMountain == Mountain.Trailer ) {
			trailerController.enabled = true;
			OnCountInComplete();
			OnGameStarted();
		}
		
		LevelLoader.ON_LEVEL_LOADED.Add( gameObject, "OnLevelLoaded" );
		PauseButton.ON_PAUSE_TOGGLE.Add( gameObject, "OnPaused" );
		CheckPoint.OnCheckPointCollisionSignal.Add( gameObject, "OnCheckPointCollide" );
		PlayCamera.IsLockedOnToTargetSignal.Add( gameObject, "OnPlayerLockedOnUpdate" );
		ON_GAME_START_SIGNAL.Add( gameObject, "OnGameStarted" );
		ON_DEATH_SIGNAL.Add( gameObject, "OnPlayerDeath" );
		ON_RESPAWN_SIGNAL.Add( gameObject, "OnPlayerRespawn" );
		CountIn.OnCountInCompleteSignal.Add( gameObject, "OnCountInComplete" );
		FinishLine.OnPlayerFinishSignal.Add( gameObject, "OnPlayerFinish" );
		GhostService.ON_GHOST_UPLOADED.Add( gameObject, "OnGhostUploaded" );
	}

	void OnJump( bool status ) {
		
	}

	void OnCharge() {
		
	}

	/// <summary>
	/// Checks game's current status
	/// </summary>
	void Update () {
		
	    // Slows the music by 0.01 a frame while the player is dead, so from 1 it reaches 0 after
	    // about 100 frames, however long those frames take.
	    if( !IsAlive && Sound.MusicPitch > 0f ) {
			Sound.MusicPitch -= 0.01f;
		}
		
		
		// This sends the signal on every frame where both are true, since nothing here clears
		// _hasFinished except OnGameStarted.
		if( HasFinished && YController.IsIdle ) {
			//dispatch race complete
			ON_RACE_COMPLETE_SIGNAL.Dispatch();
		}
	}

	#region listeners
		
	void OnCountInComplete() {
		ON_RUN_START_SIGNAL.Dispatch();
		IsPlaying = true;
		// _hasStarted is set here and cleared nowhere in this class, so HasStarted stays true for
		// the rest of the instance's life.
		_hasStarted = true;
		Sound.PlayMusic( Music.Loop, ProgressModel.CurrentWorld, true );
	}
	
	void OnGhostUploaded( bool status ) {
		Debug.Log( "ON GHOST UPLOADED! " + status );
	}
	
	void OnPaused( bool status ) {
		_isPaused = status;
	}
	
	void OnPlayerFinish() {
		ON_PLAYER_FINISH_SIGNAL.Dispatch();
		_hasFinished = true;
	}
	
	void OnGameStarted() {
		_hasFinished = false;
	}

	void OnPlayerDeath( Death d ) {
		PlayerModel.RecordDeath( d );
		_isAlive = false;
		// This lets OnPlayerLockedOnUpdate start exactly one QueuePlayerIn for this death.
		_cueRestart = true;
	}
	
	/// <summary>
	/// Pitch goes back to 1 and stays there, as the player is alive again.
	/// </summary>
	void OnPlayerRespawn() {
		Sound.MusicPitch = 1f;
		_isAlive = true;
		IsPlaying = false;
	}

	public static Vector3 checkpoint {
		get {
			return _instance._checkPoint;
		}
	}
	
	void OnCheckPointCollide( Vector3 cp ) {
		// Each checkpoint touched replaces the last one, so the most recent checkpoint is used.
		_checkPoint = cp;
	}
	
	void OnLevelLoaded() {
		PlayerContainer.SetActive( true );
		
		GameObject wheel = GameObject.Find("PowerupWheel");
		
		if( wheel != null ) {
			ON_CAMERA_TARGET_UPDATE_SIGNAL.Dispatch( wheel );
			// The start now waits until the wheel reports a selection.
			PowerupWheelController.ON_POWERUP_SELECTED_SIGNAL.Add( gameObject, "OnPowerupSelected" );
		}
		
		else {
			// With no wheel in the scene, this follows the same path as choosing an empty powerup.
			OnPowerupSelected( PowerupType.Empty );
		}
	}
	
	void OnPowerupSelected( PowerupType type ) {
		ON_CAMERA_TARGET_UPDATE_SIGNAL.Dispatch( PlayerBody );
		StartCoroutine( "QueueTheStart" );
	}
	
	void OnPlayerLockedOnUpdate( bool status ) {
		// All three must hold: the camera is locked on, play is paused (respawn sets IsPlaying to
		// false), and a death queued a restart. Clearing the flag first means that later lock-on
		// updates cannot start a second coroutine.
		if( status && !IsPlaying && _cueRestart ) {
			_cueRestart = false;
			StartCoroutine( "QueuePlayerIn" );
		}
	}
	#endregion
	
	#region Coroutines
	IEnumerator QueueTheStart() {
		float timer = 0f;
		// The wait counts real frame time after each yield, so it lasts at least 2 seconds, for
		// example about 120 frames at 60 fps.
		while( timer < 2f ) {
			yield return 0;
			timer += Time.deltaTime;
		}
		
		ON_GAME_START_SIGNAL.Dispatch();
		OnGameStarted();
	}
	
	IEnumerator QueuePlayerIn() {
		
		float count = 0f;
		// This uses the same frame-time wait as QueueTheStart, with a 0.4 second gap before the
		// player is sent back in.
		while( count < 0.4f ) {
			yield return 0;
			count += Time.deltaTime;
		}
		
		ON_GAME_RESTART_SIGNAL.Dispatch();
		IsPlaying = true;
	
	}
	#endregion
	
	public float currentCharge {
		get {
			return _currentCharge;
		}
		set {
			_currentCharge = value;
		}
	}
	
	/// <summary>
	/// Like the other static accessors, this throws if no instance has run Awake yet.
	/// </summary>
	public static bool IsPaused {
		get {
			return _instance._isPaused;
		}
	}
	
	public static bool IsPlaying {
		get {
			return _instance._isPlaying;
		}
		set {
			_instance._isPlaying = value;
		}
	}

	public static bool IsAlive {
		get {
			return _instance._isAlive;
		}
	}
	
	public static bool HasFinished {
		get {
			return _instance._hasFinished;
		}
	}
	
	public static bool HasStarted {
		get {
			return _instance._hasStarted;
		}
	}
}
