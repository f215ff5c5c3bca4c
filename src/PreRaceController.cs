using UnityEngine;

/// <summary>
/// Downloads the ghosts of the rivals picked on the leaderboard (GhostService keeps them), then
/// loads the race.
/// </summary>
public class PreRaceController : MonoBehaviour
{
	[SerializeField]
	private GhostLoadingModalController LoadingModal;

	private void Start()
	{
		LoadingModal.StartLoad();
		// Listening starts before the download, because with no rivals GetGhosts reports done at once.
		GhostService.ON_ALL_GHOSTS_DOWNLOADED.AddOnce(gameObject, "OnAllGhostsDownloaded");
		GhostService.GetGhosts();
	}

	private void OnAllGhostsDownloaded()
	{
		LoadingModal.OnLoadComplete();
		SceneManager.ChangeScene("Play");
	}
}
