/*
 * Records the player's run one physics step at a time and replays other riders' ghosts and three
 * medal flag-bearer ghosts against it, all driven by one integer playhead. Start clears the shared
 * static state, creates the GhostView pool, spawns the ghosts and subscribes handlers to game
 * signals. FixedUpdate does nothing until OnRunStart sets _hasStarted. After that, each step
 * records a snapshot until OnRaceCompleted, publishes PlayerPos, moves every ghost to the current
 * playhead and then advances it. A new-record signal uploads Recorder.recording with the time
 * taken from the timer signal. A restart while the Cat powerup is active rewinds the recording and
 * the playhead to the last checkpoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostController : MonoBehaviour {

	#region Constants 
	#endregion Constants

	#region Publics 
	/// <summary>
	/// Player's x position, written every FixedUpdate once the run has started and reset to 0 in
	/// Start.
	/// </summary>
	public static float PlayerPos;

	/// <summary>
	/// The list is static, so it outlives a scene; Start clears it before any ghosts are spawned
	/// into it.
	/// </summary>
	public static List<GhostView> ghostViews   = new List<GhostView>();
	public static Signal ON_GHOSTS_ADDED       = new Signal(typeof(List<GhostView>));
	public static Signal ON_GHOST_SAVED        = new Signal(typeof(bool));
	public static Signal ON_NEW_RECORD_SET     = new Signal(typeof(bool));

	#endregion Publics

	#region Protected / Private

	[SerializeField] SpineController YakSpineController;
	[SerializeField] Rigidbody2D PlayerBody;
	[SerializeField] GhostView GhostPrefab;
	[SerializeField] GhostRecorder Recorder;
	[SerializeField] ClickButton RestartButton;
	
	List<GhostData> ghostDatas = new List<GhostData>();

	bool _hasFinished;
	bool _hasStarted;
	float _finishTime;
	/// <summary>
	/// Value of _playhead when the last checkpoint was hit; OnRestart rewinds to it.
	/// </summary>
	int _checkpointPlayhead;
	/// <summary>
	/// Counts FixedUpdate steps since the run started; it is the key for recorded snapshots and for
	/// ghost playback.
	/// </summary>
	int _playhead;

	#endregion Protected / Private

	#region MonoBehaviour calls 

	void Start () {
		ghostViews.Clear();
		PlayerPos = 0;

		// The pool must exist before the Spawn calls in AddGhosts.
		ObjectPool.CreatePool<GhostView>(GhostPrefab);
		_playhead = 0;
		AddGhosts();

		// Handlers are passed as method-name strings, so they must match the method names below
		// exactly.
		GameController.ON_RACE_COMPLETE_SIGNAL.AddOnce(gameObject,        "OnRaceCompleted");
		GameController.ON_RUN_START_SIGNAL.Add(gameObject,                "OnRunStart");
		FinishPanelController.NEW_RECORD_SET_SIGNAL.Add(gameObject,       "OnRecordSet");
		Timer.OnTimerFinishSignal.Add(gameObject,                         "OnTimerFinish");
		CheckPoint.OnCheckPointCollisionSignal.Add(gameObject,            "OnCheckpointReached");
		GameController.ON_GAME_RESTART_SIGNAL.Add(gameObject,             "OnRestart");
	}
	#endregion MonoBehaviour calls 

	#region Private Methods

	void OnCheckpointReached (Vector3 cp)
	{
		_checkpointPlayhead = _playhead;
	}

	void OnRecordSet () {
		SaveNewRecordToServer();
	}
	
	void OnRestart()
	{
		// Example: playhead 500 with a checkpoint at 320 removes snapshots 320 to 499, then sets
		// playhead to 320, so recording resumes from the checkpoint and ghosts replay from there
		// too.
		if (PlayerPowerupController.ActivePowerup == PowerupType.Cat) {
			Recorder.Trim(_playhead, _checkpointPlayhead);
			_playhead = _checkpointPlayhead;
		}

	}


	#region Ghosts

	void AddGhosts() {
		Debug.Log("Add Ghosts: " + GhostService.LoadedGhosts.Count);
		// Outside the "Play" scene, neither loaded nor flag-bearer ghosts are spawned, and
		// ON_GHOSTS_ADDED is not dispatched.
		if (Application.loadedLevelName != "Play") return;

		foreach (GhostData g in GhostService.LoadedGhosts) {
			if (g.id != PlayerModel.id) { //Don't add player's own ghost data
				GhostView ghostView = ObjectPool.Spawn<GhostView>(GhostPrefab);
				ghostView.gameObject.transform.parent = gameObject.transform;
				
				// Keeps the spawned x and y but takes this controller's z, which puts ghosts on
				// its depth.
				ghostView.transform.position = new Vector3(ghostView.transform.position.x, ghostView.transform.position.y, gameObject.transform.position.z);					
				ghostView.InjectData(g);
				ghostViews.Add(ghostView);
				// Places the ghost at its playhead-0 snapshot before the run begins.
				ghostView.CueFirstFrame();
			}
		}
		// Flag bearers are added after the loaded ghosts, whatever the player id.
		AddFlagBearerGhost(Medal.Bronze);
		AddFlagBearerGhost(Medal.Silver);
		AddFlagBearerGhost(Medal.Gold);
		ON_GHOSTS_ADDED.Dispatch(ghostViews);
	}
	
	void AddFlagBearerGhost(Medal medal) {
		GhostData data = FlagBearerModel.GetFlagBearerData(ProgressModel.CurrentMountain, medal);
		GhostView ghostView = ObjectPool.Spawn<GhostView>(GhostPrefab);
		ghostView.gameObject.transform.parent = gameObject.transform;
		ghostView.transform.position = new Vector3(ghostView.transform.position.x, ghostView.transform.position.y, gameObject.transform.position.z);
		ghostView.InjectData(data);
		ghostViews.Add(ghostView);
		ghostView.CueFirstFrame();
	}

	#endregion Ghosts


	void OnRunStart() {
		_hasStarted = true;
	}

	void OnTimerFinish(float time) {
		_finishTime = time;
	}

	void OnRaceCompleted() {
		_hasFinished = true;
	}

	void SaveNewRecordToServer() {
		// Subscribes before SaveGhost so the upload result reaches OnGhostUploaded.
		GhostService.ON_GHOST_UPLOADED.AddOnce(gameObject, "OnGhostUploaded");
		GhostService.SaveGhost(PlayerModel.id, ProgressModel.CurrentWorld, ProgressModel.CurrentMountain, Recorder.recording, _finishTime);
	}

	void OnPlayerIdAssigned(int id) {
		// An id of 0 is ignored; any other id is stored and the upload is attempted.
		if (id != 0) {
			PlayerModel.id = id;
			SaveNewRecordToServer();
		}
	}

	void OnGhostUploaded(bool status) {
		// Restart is re-enabled whether the upload succeeded or failed.
		RestartButton.isEnabled = true;
		ON_GHOST_SAVED.Dispatch(status);
		if (status) {
			Debug.Log("Ghost Uploaded!");
		} else {
			Debug.Log("There was an issue uploading ghost data");
		}
	}



	void FixedUpdate () {
		if (!_hasStarted) { //do nothing if race has not started
			return;
		}

		// Recording stops at race completion, but ghosts keep playing and the playhead keeps
		// advancing.
		if (!_hasFinished) { //don't record anything if run has finished.
			Recorder.RecordSnapShot(_playhead, PlayerBody, YakSpineController);
		}
		
		PlayerPos = PlayerBody.transform.position.x;

		int len = ghostViews.Count;
		for (int i = 0; i < len; i++) {
			ghostViews[i].UpdateGhost(_playhead);
		}
		// One playhead step per FixedUpdate, so playback runs at the fixed-timestep rate.
		_playhead += 1;
	}



	#endregion Private Methods

	#region Public Methods

	/// <summary>
	/// Returns the same static list, not a copy.
	/// </summary>
	public List<GhostView> ghosts {
		get {
			return ghostViews;
		}
	}

	#endregion Public Methods

	#region Delegate 
	#endregion Delegate 

}
