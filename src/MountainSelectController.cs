using UnityEngine;

/// <summary>
/// Locks every mountain whose previous mountain has no medal yet, and opens the leaderboard of the
/// mountain the player picks. The first mountain is never locked.
/// </summary>
public class MountainSelectController : MonoBehaviour
{
	/// <summary>
	/// Runs in Start, after every clickable in the scene has woken.
	/// </summary>
	private void Start()
	{
		foreach(MountainClickable mc in FindObjectsOfType(typeof(MountainClickable)))
		{
			Mountain previous = ProgressModel.GetPreviousMountain(mc.Mountain);
			// The first course's previous mountain is the trailer (or itself), which has no record.
			mc.locked = previous != mc.Mountain && previous != Mountain.Trailer &&
				FlagBearerModel.GetMedalFromTime(previous, PlayerModel.GetRecord(previous)) == Medal.None;
			mc.ON_SELECTED.Add(gameObject, "OnMountainSelected");
		}
	}

	private void OnMountainSelected(MountainClickable mc)
	{
		ProgressModel.CurrentMountain = mc.Mountain;
		SceneManager.ChangeScene("Leaderboard");
	}
}
