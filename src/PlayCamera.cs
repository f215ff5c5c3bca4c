/*
 * Moves and zooms a tk2d camera after a target object chosen by signal, easing its position in
 * each physics step. Charge, impact, death, respawn and powerup signals change how fast it
 * follows, shake it, or fix its zoom range, and during a powerup sequence it also updates every
 * frame. After each move it dispatches whether it is locked onto the player.
 */
using UnityEngine;

public class PlayCamera : MonoBehaviour {

	private const float LOCK_DISTANCE = 10f;
	private const float ZOOM_SPEED = 3f;
	private const float MAX_ZOOM = 24;
	private const float MIN_ZOOM = 14;
	private const float EAGLE_ZOOM = 10f;
	private const float RELERP_TIME = 0.3f;

	public static Signal IsLockedOnToTargetSignal = new Signal(typeof(bool));

	private Vector3 TargetPosition;
	public float maxZoom = MAX_ZOOM;
	public float minZoom = 18f;
	public float zoomSpeed;

	tk2dCamera cam;
	Camera camObj;

	CameraShake _cameraShaker;
	bool _playerCharging;
	float _lerpCounter;
	float _moveLerp = 4f;

	Rigidbody2D _targetBody;
	GameObject _target;

	bool _isLocked;
	bool _inPowerupSequence;
	/// <summary>
	/// Set in Awake; the static IsObjectOnCamera reads it, so it fails if no instance has awakened
	/// yet.
	/// </summary>
	static PlayCamera _instance;

	// Use this for initialization

	void Awake() {
		_instance = this;

		// Overwrites whatever the inspector set on these public fields, so the constants always
		// apply at start.
		maxZoom = MAX_ZOOM;
		minZoom = MIN_ZOOM;
		zoomSpeed = ZOOM_SPEED;

		_cameraShaker = GetComponent<CameraShake>();
		cam = GetComponent<tk2dCamera>();
		camObj = GetComponent<Camera>();

		YakController.ON_YAK_CHARGE_SIGNAL.Add(gameObject, "OnPlayerCharge");
		YakController.ON_YAK_IMPACT_SIGNAL.Add(gameObject, "OnYakImpact");
		GameController.ON_RESPAWN_SIGNAL.Add(gameObject, "Reset");
		GameController.ON_CAMERA_TARGET_UPDATE_SIGNAL.Add(gameObject, "SetTarget");
		GameController.ON_DEATH_SIGNAL.Add(gameObject, "OnPlayerDeath");

		PlayerPowerupController.ON_POWERUP_ACTIVATED.Add(gameObject, "OnPowerupActivated");
		PowerupSequenceController.ON_POWERUP_SEQUENCE_STARTED.Add(gameObject, "OnPowerupSequenceStarted");
		PowerupSequenceController.ON_POWERUP_SEQUENCE_ENDED.Add(gameObject, "OnPowerupSequenceEnded");
	}

	void OnPowerupSequenceStarted() {
		_inPowerupSequence = true;
		// Equal limits of 30 pin the zoom, and the sequence end puts the constants back.
		maxZoom = 30f;
		minZoom = 30f;
		zoomSpeed = 10f;
	}

	void OnPowerupSequenceEnded() {
		_inPowerupSequence = false;
		maxZoom = MAX_ZOOM;
		minZoom = MIN_ZOOM;
		zoomSpeed = ZOOM_SPEED;
	}

	// Use this for initialization
	void Start () {

		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		TargetPosition = new Vector3(0, 0, 0);


	}

	void OnPlayerDeath(Death d) {
		Reset();
	}

	void Reset() {
		_moveLerp = 4f;
	}

	void OnPowerupActivated(PowerupType type) {
	}

	public static bool IsObjectOnCamera(Transform obj) {
		Vector3 positionOnScreen = _instance.camObj.WorldToViewportPoint(obj.position);
		// Viewport coordinates run 0 to 1 on screen.
		return ((positionOnScreen.x > 0 && positionOnScreen.x < 1) && (positionOnScreen.y > 0 && positionOnScreen.y < 1)) ? true : false;
	}

	void OnYakImpact(float scale) {
		if (GameController.IsPlaying) {
			float amt = Helpers.Remap(scale, 0, -100, 0.2f, 1f);
			_cameraShaker.Shake(0.4f, amt);
		}
	}

	void OnPlayerCharge(bool status) {
		_playerCharging = status;
		if (_playerCharging) {
			_lerpCounter = 0;
			// A charge drops the follow rate to 1, so the camera falls behind the target, and
			// UpdateLerping then raises it again.
			_moveLerp = 1;
		} else {
			Reset();
		}
	}

	void UpdateLerping() {
		if (_playerCharging) {
			_lerpCounter += Time.fixedDeltaTime;
			// The rate grows by 10 per second of charging: after 0.1 s it is 2.3, and it passes
			// the normal 4 at about 0.27 s.
			_moveLerp = 1.3f + _lerpCounter * 10;
		} else {
			Reset();
		}
	}

	void FixedUpdate() {
		// Positioning uses the rate from the previous step, so UpdateLerping's change applies on
		// the next step.
		UpdateCameraPosition(true);
		UpdateLerping();
	}

	void Update() {
		if (_inPowerupSequence) {
			UpdateCameraPosition(false);
		}
	}

	bool IsLockedOntoPlayer {
		get {
			// Only horizontal distance counts, and _target must be set, which UpdateCameraPosition
			// checks before reading this.
			return (_target.tag == "Player" && Mathf.Abs((_target.transform.position.x)-(transform.position.x)) < LOCK_DISTANCE) ? true : false;
		}
	}

	void UpdateCameraPosition(bool isFixed) {
		if (_target == null) {
			return;
		}
		// Eagle overrides even the powerup-sequence zoom of 30.
		if (PlayerPowerupController.ActivePowerup == PowerupType.Eagle) {
			maxZoom = minZoom = EAGLE_ZOOM;
		} else {
			if (!_inPowerupSequence) {
				maxZoom = MAX_ZOOM;
				minZoom = MIN_ZOOM;
			}
		}
		if (_targetBody != null) {
			if (!_inPowerupSequence) {
				// Looks ahead by velocity/1.5 outside a sequence. A target at (100, 5) moving at
				// (30, -10) aims at x 120 and y 5 + 6 - 2 = 9.
				TargetPosition.x = _target.transform.position.x + _targetBody.velocity.x / 1.5f;
			} else {
				TargetPosition.x = _target.transform.position.x;
			}
			TargetPosition.y = _target.transform.position.y + 6f + _targetBody.velocity.y/5;
			TargetPosition.z = -10f;

			// Horizontal speed goes to Helpers.Remap with the range 0 to 65 and maxZoom, minZoom
			// as output ends. ZoomFactor is then eased toward the result rather than set at once.
			float zoomLevel = Helpers.Remap(_targetBody.velocity.x, 0, 65, maxZoom, minZoom);
			if (ProgressModel.CurrentMountain == Mountain.Trailer) {
				zoomLevel = MAX_ZOOM;
			}
			if (isFixed) {
				zoomLevel = Mathf.Lerp(cam.ZoomFactor, zoomLevel, Time.fixedDeltaTime * zoomSpeed);
			} else {
				zoomLevel = Mathf.Lerp(cam.ZoomFactor, zoomLevel, Time.fixedDeltaTime * zoomSpeed);
			}
			cam.ZoomFactor = zoomLevel;
		} else {
			// Without a rigidbody the camera aims straight at the target with no offset and leaves
			// the zoom as it is.
			TargetPosition.x = _target.transform.position.x;
			TargetPosition.y = _target.transform.position.y;
			TargetPosition.z = -10;
		}
		if (ProgressModel.CurrentMountain == Mountain.Trailer) {
			_moveLerp = 2f;
		}
		if (isFixed) {
			transform.position = Vector3.Lerp(transform.position, TargetPosition, _moveLerp * Time.fixedDeltaTime);
		} else {
			transform.position = Vector3.Lerp(transform.position, TargetPosition, 10f * Time.fixedDeltaTime);
		}

		_isLocked = IsLockedOntoPlayer;
		IsLockedOnToTargetSignal.Dispatch(_isLocked);
	}

	void SetTarget(GameObject obj) {
		_target = obj;
		// obj must not be null here. A target without a Rigidbody2D leaves _targetBody null and
		// selects the plain-follow branch.
		_targetBody = obj.rigidbody2D;
	}
}
