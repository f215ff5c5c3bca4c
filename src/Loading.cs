/*
 * A full-screen busy overlay subscribes in Awake, by method name, to start, finish, failure and
 * timeout signals from scene loading and the leaderboard, player, ghost, flag-bearer and purchase
 * services. Each start handler sets a message and shows the overlay; finish and failure signals
 * route to Hide. The Show setter is the one place that toggles the spinner, background and text
 * renderers, drives the spinner animation and publishes the static isShowing flag. Every frame the
 * overlay is moved to the camera position at z = 0 so it stays in view.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public static bool isShowing = false;

	[SerializeField]
	private tk2dSpriteAnimator animation;
	[SerializeField]
	private tk2dSprite bg;
	[SerializeField]
	private tk2dTextMesh text;
	
	private Vector3 _vec3 = Vector3.zero;

	private void Awake()
	{
		// Hide runs before any subscription so the overlay starts invisible; it relies on the
		// serialized sprite, animator and text being assigned.
		Hide();
		SceneManager.ON_ASYNC_SCENE_SELECT.Add(gameObject, "OnSceneLoad");
		
		//	LeaderboardService
		LeaderboardService.ON_RANK_FETCH_START.Add(gameObject, "OnRankFetchStart");
		LeaderboardService.ON_RECORDS_FETCH_START.Add(gameObject, "OnRecordFetchStart");
		LeaderboardService.ON_RANK_FETCHED.Add(gameObject, "Hide");
		LeaderboardService.ON_RECORDS_FETCHED.Add(gameObject, "Hide");
		LeaderboardService.ON_RANK_FETCH_FAIL.Add(gameObject, "Hide");
		LeaderboardService.ON_RECORDS_FETCH_FAIL.Add(gameObject, "Hide");
		// A timeout shows a failure message rather than hiding, so the overlay stays up until
		// another signal hides it.
		LeaderboardService.ON_CONNECTION_TIMED_OUT.Add(gameObject, "OnConnectionTimedOut");
		LeaderboardService.ON_CANCEL_CALLS.Add(gameObject, "Hide");

		GhostService.ON_CONNECTION_TIMED_OUT.Add(gameObject, "OnConnectionTimedOut");

		//	PlayerService
		PlayerService.ON_PLAYER_CREATED_START.Add(gameObject, "OnPlayerCreateStart");
		PlayerService.ON_PLAYER_CREATED.Add(gameObject, "OnPlayerCreated");
		PlayerService.ON_PLAYER_UPDATED.Add(gameObject, "OnPlayerUpdated");
		PlayerService.ON_PLAYER_UPDATE_START.Add(gameObject, "OnPlayerUpdateStart");
		PlayerService.ON_PLAYER_REQUEST_QUEUE_STARTED.Add(gameObject, "OnPlayerRequestQueueStarted");

		//	GhostService
		GhostService.ON_GHOST_UPLOAD_STARTED.Add(gameObject, "OnGhostUploadStarted");
		GhostService.ON_GHOST_UPLOADED.Add(gameObject, "OnGhostUploaded");
		GhostService.ON_GET_GHOSTS_STARTED.Add(gameObject, "OnGhostsDownloadStarted");
		GhostService.ON_ALL_GHOSTS_DOWNLOADED.Add(gameObject, "Hide");

		//	FlagBearerModel
		FlagBearerModel.ON_LOAD_START.Add(gameObject, "OnFlagBearerLoadStart");
		FlagBearerModel.ON_LOAD_END.Add(gameObject, "Hide");

		//	IAPService
		IAPService.ON_PURCHASE_STARTED.Add(gameObject, "OnPurchaseStarted");
		IAPService.ON_PURCHASE_ENDED.Add(gameObject, "Hide");
	}

	private void OnPurchaseStarted()
	{
		Text = "Contacting Server";
		Show = true;
	}

	private void OnPlayerRequestQueueStarted()
	{
		Text = "Loading Riders";
		Show = true;
	}

	private void OnConnectionTimedOut()
	{
		Text = "Connection failed";
		Show = true;
	}

	private void OnFlagBearerLoadStart()
	{
		Text = "Loading Worlds";
		Show = true;
	}

	private void OnWaitTime(bool show)
	{
		if(show == true) {
			Text = "Herding Yaks";
			Show = true;
			Debug.Log("WAIT TIME TRUE");
		} else {
			Debug.Log("WAIT TIME FALSE");
			Hide();
		}
	}

	private void OnGhostsDownloadStarted()
	{
		Text = "Herding Yaks";
		Show = true;
	}

	private void OnGhostUploadStarted()
	{
		Text = "Uploading Hooves";
		Show = true;
	}

	private void OnGhostUploaded(bool value)
	{
		Hide();
	}
	
	private void OnPlayerUpdateStart()
	{
		Text = "Uploading Style";
		Show = true;
	}
	
	private void OnPlayerUpdated()
	{
		Hide();
	}

	private void OnPlayerCreateStart()
	{
		Text = "Uploading Hooves";
		Show = true;
	}

	private void OnPlayerCreated(PlayerObj player)
	{
		Hide();
	}

	private void Update()
	{
		_vec3 = DefaultCamera.CamPos;
		_vec3.z = 0f;
		gameObject.transform.localPosition = _vec3;
	}

	private void OnSceneLoad(bool isLoading)
	{
		// When a scene load ends, the overlay is hidden only if it still shows the loading
		// message, so a service message shown meanwhile stays up.
		if(!isLoading && text.text != "Loading") return;

		Show = isLoading;
		Text = "Loading";
	}

	private void OnRankFetchStart()
	{
		Text = "Fetching Rank";
		Show = true;
	}

	private void OnRecordFetchStart()
	{
		Text = "Fetching Records";
		Show = true;
	}

	private void Hide()
	{
		Debug.Log("HIDE!!!");
		Show = false;
	}

	private bool Show {
		set {
			isShowing = value;
			// All three renderers are switched together so the spinner, background and label are
			// never partly visible.
			animation.renderer.enabled = text.renderer.enabled = bg.renderer.enabled = value;

			if(value) 
			{
				// A paused animation resumes from where it stopped instead of restarting from the
				// first frame.
				if(animation.Paused) animation.Resume();
				else animation.Play();
			} 
			else if(animation.Playing) animation.Pause();
		}
	}

	private string Text {
		set {
			text.text = value;
		}
	}
}
