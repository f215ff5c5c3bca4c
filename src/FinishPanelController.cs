/*
 * Builds the end-of-race results panel. It hides its meshes on Awake and fills in stats, coin
 * counts and finish position as their signals arrive. On the timer's finish signal it tweens in,
 * shows this run's time and the best time with medals, plays a sound, and checks for medals,
 * unlocks and game completion. Once the tween ends it makes sure the player has an id, then asks
 * the leaderboard for a rank. For a new record it makes a second request, for the old record's
 * rank, to show how many places were gained.
 */
using UnityEngine;
using Model;
using System;

public class FinishPanelController : MonoBehaviour {

	public static Signal NEW_RECORD_SET_SIGNAL = new Signal();
	public static Signal NEW_MEDAL_ACHEIVED = new Signal(typeof(Medal));
	public static Signal NEW_MOUNTAIN_UNLOCKED = new Signal(typeof(Mountain));
	public static Signal ON_GAME_COMPLETE = new Signal(typeof(int)); // Returns 2 on completion, 1 for secret

	//setup the internal settings
	void Awake () {
		Timer.OnTimerFinishSignal.Add(gameObject, "OnRaceFinish");
		YakController.ON_STATS_UPDATED.Add(gameObject, "OnStatsReceived");
		CoinCounter.ON_COIN_STATS_UPDATED.Add(gameObject, "OnCoinStatsReceived");
		PositionalCounter.ON_FINISH_POSITION_UPDATED.Add(gameObject, "OnPositionReceived");

		RetryButton.ON_CLICK.Add(gameObject, "OnRetry");
		NextMountainButton.ON_CLICK.Add(gameObject, "OnNextMountain");
		LevelSelectButton.ON_CLICK.Add(gameObject, "OnLevelSelect");
		MarketButton.ON_CLICK.Add(gameObject, "OnMarketButton");

		// Stays disabled until OnRaceFinish checks whether the current mountain has a medal.
		NextMountainButton.isEnabled = false;
		isShowing = false;
	}

	private void OnMarketButton () {
		SceneManager.ChangeScene("Market");
	}

	private void OnLevelSelect() {
		SceneManager.ChangeScene("MountainSelect");
	}

	private void OnRetry() {
		SceneManager.ChangeScene("Leaderboard");
	}

	private void OnNextMountain() {
		// Removing this handler first means further clicks don't call it again, so the mountain
		// advances only once.
		NextMountainButton.ON_CLICK.Remove(gameObject, "OnNextMountain");
		ProgressModel.CurrentMountain = ProgressModel.GetNextMountain();
		SceneManager.ChangeScene("Leaderboard");
	}

	private void OnPositionReceived(int pos) {
		PosText.SetPosition(pos);
	}

	private void OnCoinStatsReceived(CoinCounter.Stats stats) {
		CoinsValue.text = stats.collected.ToString() + "/" + stats.total.ToString();
	}

	//receive all Yak stats and update the stats panel
	private void OnStatsReceived(YakController.Stats stats) {
		WipeoutsValue.text = stats.wipeouts.ToString();
		DashesValue.text = stats.dashes.ToString();
		FlipsValue.text = stats.flips.ToString();
	}

	private float _time;
	private float _previousBest;
	// On race finish
	private void OnRaceFinish(float time) {
		isShowing = true;
		_time = time;
		// The stored record as it stands at the finish. A value of 0 is treated below as having no
		// previous time.
		_previousBest = PlayerModel.GetRecord(ProgressModel.CurrentMountain);

		//tween in
		Holoville.HOTween.HOTween.To(gameObject.transform, 1f, new Holoville.HOTween.TweenParms()
			.Prop("localPosition", new Vector3(0f, 0f, 0f))
			.Ease(Holoville.HOTween.EaseType.EaseOutElastic)
			.Delay(0.5f)
			.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(OnTweenedInCompleted)
		));

		Debug.Log(PlayerModel.skin + " / " + PlayerModel.hairColor + " / " + PlayerModel.skinColor + " / " + PlayerModel.furColor + " / " + PlayerModel.boneColor);

		//update the character skin
		SpineCharacter.ApplySkin(PlayerModel.skin, PlayerModel.hairColor, PlayerModel.skinColor, PlayerModel.furColor, PlayerModel.boneColor, SpineSkinController.SkinType.Full);

		//update the raceTimeValues
		SetRaceTimes(_time, _previousBest);

		//set sound FX
		if (PlayerModel.HasSetNewRecord(ProgressModel.CurrentMountain, time)) {
			Sound.PlayFX(FX.FinishSuccess, 1f, false);
		} else {
			Sound.PlayFX(FX.FinishFailure, 1f, false);
		}

		//medal check
		Medal previousMedal = FlagBearerModel.GetMedalFromTime(ProgressModel.CurrentMountain, _previousBest);
		Medal newMedal = FlagBearerModel.GetMedalFromTime(ProgressModel.CurrentMountain, time);
		// Medals are compared by their enum order, and only a step up is announced.
		if (newMedal > previousMedal) {
			NEW_MEDAL_ACHEIVED.Dispatch(newMedal);
		}

		CheckForGameCompletion();
		// This is based on the mountain's stored record rather than this run's time. On Rex the
		// button always stays disabled.
		NextMountainButton.isEnabled = (FlagBearerModel.GetMedalFromTime(ProgressModel.CurrentMountain, PlayerModel.GetRecord(ProgressModel.CurrentMountain)) != Medal.None && ProgressModel.CurrentMountain != Mountain.Rex) ? true : false;
		// An unlock is announced only when the record before this race had no medal, so an already
		// unlocked mountain isn't announced again.
		if (NextMountainButton.isEnabled && previousMedal == Medal.None && ProgressModel.CurrentMountain != Mountain.Rex) {
			NEW_MOUNTAIN_UNLOCKED.Dispatch(ProgressModel.GetNextMountain());
		}
	}

	private void CheckForGameCompletion() {
		// Every value of the Mountain enum is checked, so each one needs a gold-medal record for
		// the main ending.
		Mountain[] mountains = (Mountain[])Enum.GetValues(typeof(Mountain));
		bool goldsOnAllMountains = true;
		foreach (Mountain m in mountains) {
			if (FlagBearerModel.GetMedalFromTime(m, PlayerModel.GetRecord(m)) != Medal.Gold) {
				goldsOnAllMountains = false;
			}
		}

		// Main ending sequences:
		if (goldsOnAllMountains && PlayerModel.HasSeenEnding != 2) {
			PlayerModel.OnGameComplete(2);
			ON_GAME_COMPLETE.Dispatch(2);
		}

		// Secret ending sequence:
		if (PlayerModel.GetRecord(Mountain.Rex) != 0f && FlagBearerModel.GetMedalFromTime(Mountain.Rex, PlayerModel.GetRecord(Mountain.Rex)) != Medal.None && PlayerModel.HasSeenEnding == 0) {
			// The secret ending needs a nonzero Rex record that earns any medal, and it fires only
			// while HasSeenEnding is 0.
			PlayerModel.OnGameComplete(1);
			ON_GAME_COMPLETE.Dispatch(1);
		}
	}

	// When the tween has complete
	private void OnTweenedInCompleted() {
		// A negative id means the player has no id yet. One is requested first, and the rank
		// lookup waits for OnPlayerIdAssigned.
		if (PlayerModel.id < 0) {
			PlayerService.ON_PLAYER_ID_ASSIGNED.Add(gameObject, "OnPlayerIdAssigned");
			Coroutiner.StartCoroutine(PlayerService.AssignLocalPlayerID(
				PlayerModel.riderName, 
				PlayerModel.yakName, 
				PlayerModel.nationality,
				PlayerModel.skin,
				PlayerModel.colors
			));
		} else {
			// once we know the user has an id, we can get the rank.
			GetRank(_time, _previousBest);
		}
	}

	private void OnPlayerIdAssigned(int id) {
		PlayerService.ON_PLAYER_ID_ASSIGNED.Remove(gameObject, "OnPlayerIdAssigned");
		// An id of 0 selects no player and fetches no rank.
		if (id != 0) {
			PlayerService.SelectPlayer(id);
			GetRank(_time, _previousBest);
		}
	}

	// Set the times in the UI
	private void SetRaceTimes(float ThisTime, float BestTime) {
		ThisRaceTimeValue.text = Helpers.FormatTimeStamp(ThisTime);
		BestRaceTimeValue.text = Helpers.FormatTimeStamp(BestTime);

		// The time is green when this run beat the best time or there was no best (0). It is red
		// otherwise, including on a tie.
		ThisRaceTimeValue.color = (ThisTime < BestTime || BestTime == 0f) ? ColorPallette.DARK_GREEN_COLOR : ColorPallette.DARK_RED_COLOR;
		
		// by FlagBearer
		Medal thisMedal = FlagBearerModel.GetMedalFromTime(ProgressModel.CurrentMountain, ThisTime);
		Medal bestMedal = FlagBearerModel.GetMedalFromTime(ProgressModel.CurrentMountain, BestTime);

		// With no medal, the medal's renderer is hidden instead of being given a type.
		if (thisMedal == Medal.None) {
			ThisMedal.renderer.enabled = false;
		} else {
			ThisMedal.MedalType = thisMedal;
		}
		if (bestMedal == Medal.None) {
			BestMedal.renderer.enabled = false;
		} else {
			BestMedal.MedalType = bestMedal;
		}

	}

	// Get the results from leaderboard service
	private void GetRank(float time, float best) {
		// A run slower than an existing record fetches that record's rank. A faster run, a tie, or
		// a first run counts as a new record, and its own rank is fetched.
		if (time > best && best != 0f) {
			LeaderboardService.ON_RANK_FETCHED.Add(gameObject, "OnRankFetched");
			LeaderboardService.GetRank(best, ProgressModel.CurrentMountain, PlayerModel.id);
		} else {
			LeaderboardService.ON_RANK_FETCHED.Add(gameObject, "OnNewRankFetched");
			LeaderboardService.GetRank(time, ProgressModel.CurrentMountain, PlayerModel.id);
			NEW_RECORD_SET_SIGNAL.Dispatch();
		}
	}

	private int _newRank;
	/// <summary>
	/// This chains a second lookup, for the previous best's rank. _newRank carries this result over
	/// to OnOldRecordFetched.
	/// </summary>
	private void OnNewRankFetched(int newrank) {
		LeaderboardService.ON_RANK_FETCHED.Remove(gameObject, "OnNewRankFetched");
		_newRank = newrank;
		RankValue.text = newrank.ToString();
		LeaderboardService.ON_RANK_FETCHED.Add(gameObject, "OnOldRecordFetched");
		LeaderboardService.GetRank(_previousBest, ProgressModel.CurrentMountain, PlayerModel.id);
	}

	private void OnOldRecordFetched(int oldrank) {
		LeaderboardService.ON_RANK_FETCHED.Remove(gameObject, "OnOldRecordFetched");
		// For example, old rank 12 and new rank 8 give a move of 4, shown in green. A move of 0 or
		// less leaves the movement display hidden.
		int move = oldrank - _newRank;
		if (move > 0) {
			MovementObject.SetActive(true);
			MovementValue.text = move.ToString();
			RankValue.color = ColorPallette.DARK_GREEN_COLOR;
		}
	}

	private void OnRankFetched(int rank) {
		LeaderboardService.ON_RANK_FETCHED.Remove(gameObject, "OnRankFetched");
		RankValue.text = rank.ToString();
	}

	/// <summary>
	/// The setter turns every active MeshRenderer on this object and its children on or off, which
	/// hides or shows the whole panel.
	/// </summary>
	private bool isShowing {
		set {
			MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer renderer in renderers) {
				renderer.enabled = value;
			}
		}
	}

	[SerializeField]
	private ClickButton MarketButton;

	// Main Panel
	[SerializeField]
	private GameObject Panel;

	[SerializeField]
	private tk2dTextMesh ThisRaceTimeValue;

	[SerializeField]
	private tk2dTextMesh BestRaceTimeValue;

	[SerializeField]
	private AnimatedMedal ThisMedal;

	[SerializeField]
	private AnimatedMedal BestMedal;

	[SerializeField]
	private tk2dTextMesh WipeoutsValue;

	[SerializeField]
	private tk2dTextMesh DashesValue;

	[SerializeField]
	private tk2dTextMesh FlipsValue;

	[SerializeField]
	private tk2dTextMesh CoinsValue;

	[SerializeField]
	private tk2dTextMesh RankValue;

	[SerializeField]
	private tk2dTextMesh MovementValue;

	[SerializeField]
	private GameObject MovementObject;

	[SerializeField]
	private SpineSkinController SpineCharacter;

	[SerializeField]
	private PositionText PosText;

	[SerializeField]
	private ClickButton RetryButton;

	[SerializeField]
	private ClickButton NextMountainButton;

	[SerializeField]
	private ClickButton LevelSelectButton;
}
