/*
 * Shows the result of a finished run. On a new record it reports the ghost upload and its outcome;
 * otherwise it says the time was not a best. The modal starts hidden, and the leaderboard button
 * stays disabled until the final message is set. The upload handlers fire once, while the record
 * handler stays registered.
 */
using UnityEngine;

public class UploadingModal : MonoBehaviour {

	[SerializeField]
	tk2dTextMesh LoadingMessage;
	[SerializeField]
	ClickButton BackToLeaderboardButton;
	[SerializeField]
	ClickButton BackButton;

	void Awake () {
		GhostService.ON_GHOST_UPLOAD_STARTED.AddOnce(gameObject, "OnGhostUploadStarted");
		GhostService.ON_GHOST_UPLOADED.AddOnce(gameObject, "OnGhostUploadCompleted");
		GhostController.ON_NEW_RECORD_SET.Add(gameObject, "OnRecordSet");
		IsEnabled = false;
		BackToLeaderboardButton.ON_CLICK.Add(gameObject, "OnBackButton");
		BackToLeaderboardButton.isEnabled = false;
	}

	void OnRecordSet (bool wasRecord) {
		if (wasRecord) {
			// A record leaves the modal hidden here; OnGhostUploadStarted shows it.
			BackButton.isEnabled = false;
		} else {
			IsEnabled = true;
			BackToLeaderboardButton.isEnabled = true;
			LoadingMessage.text = "You finished, but it was not your best time.  try again.";
		}
	}

	void OnBackButton() {
		SceneManager.ChangeScene("Leaderboard");
	}
	
	void OnGhostUploadStarted () {
		IsEnabled = true;
		LoadingMessage.text = "You set a new record!  Uploading data...";
	}
	
	void OnGhostUploadCompleted (bool status) {
		BackToLeaderboardButton.isEnabled = true;
		
		Debug.Log("ON GHOST UPLOADED FROM MODAL! " + status);
		if (status) {
			LoadingMessage.text = "Race data uploaded!";	
		} else {
			LoadingMessage.text = "Upload failed! :(";
		}
		
	}
	
	bool IsEnabled {
		set {
			BoxCollider2D col = gameObject.GetComponent<BoxCollider2D>();
			if(col != null) {
				col.enabled = value;
			}
			// Toggles renderers on children and grandchildren only; the object's own renderer and
			// any deeper descendants are left unchanged.
			foreach(Transform child in gameObject.transform){
				Renderer r = child.gameObject.renderer;
				if(r != null){
					child.gameObject.renderer.enabled = value;
				}
				foreach(Transform child2 in child){
					r = child2.gameObject.renderer;
					if(r != null){
						child2.gameObject.renderer.enabled = value;
					}
				}
			}

		}
	}
}
