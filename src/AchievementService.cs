/*
 * Turns gameplay, shop and leaderboard signals into Game Center achievements and remembers which
 * ones are already earned. Start registers a handler for each signal by method name. Each handler
 * tests its own threshold and calls the static SubmitAchievement. That method skips an achievement
 * already flagged in PlayerPrefs, and skips any call while the player is not authenticated.
 * OnEnable hooks the Game Center callbacks after a short delay and OnDisable unhooks them. Only
 * the success callback writes the local flag, so an achievement sent while unauthenticated or
 * rejected is submitted again the next time its condition is met.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementService : MonoBehaviour
{
	/// <summary>
	/// Handlers are named as strings, so renaming one of the methods below means changing its
	/// string here too.
	/// </summary>
	private void AddListeners ()
	{
		GameController.ON_PLAYER_FINISH_SIGNAL.Add (gameObject, "OnRaceComplete");
		FinishPanelController.NEW_MEDAL_ACHEIVED.Add (gameObject, "OnMedalAchieved");
		FinishPanelController.NEW_MOUNTAIN_UNLOCKED.Add (gameObject, "OnMountainUnlocked");
		FinishPanelController.ON_GAME_COMPLETE.Add (gameObject, "OnGameComplete");
		LeaderboardService.ON_RANK_FETCHED.Add (gameObject, "OnRankFetched");
		GameController.ON_DEATH_SIGNAL.Add (gameObject, "OnPlayerDeath");
		YakController.ON_STATS_UPDATED.Add (gameObject, "OnStatsUpdated");
		YakController.ON_YAK_AIRTIME_UPDATED.Add (gameObject, "OnAirTimeUpdated");
		YakController.ON_YAK_FLIPPED_SIGNAL.Add (gameObject, "OnYakFlipped");
		CoinCounter.ON_COIN_STATS_UPDATED.Add (gameObject, "OnCoinStatsReceived");
		MarketController.ON_PRODUCT_PURCHASED.Add (gameObject, "OnProductPurchased");
		MarketController.ON_SKIN_UPDATED.Add (gameObject, "OnSkinUpdated");
		MarketController.ON_TRANSACTION_COMPLETE.Add (gameObject, "OnTransactionComplete");
	}

	/// <summary>
	/// Holds the integer values of the items in the latest skin update; it is rebuilt from scratch
	/// on each OnSkinUpdated call, so items from an earlier outfit never carry over.
	/// </summary>
	List<int> _skin = new List<int>();

	/// <summary>
	/// Shown name for the player; it keeps this placeholder until CheckAttributes finds a non-empty
	/// Game Center alias after authentication.
	/// </summary>
	public static string PlayerAlias = "Logged Out";
	
	/// <summary>
	/// Mathf.Abs makes the flip direction irrelevant: a count of -3 submits ThreeFlip just as 3
	/// does, while 0 or counts beyond 4 submit nothing.
	/// </summary>
	private void OnYakFlipped(int count)
	{
		if(Mathf.Abs(count) == 1)
			SubmitAchievement(Achievement.OneFlip);

		if(Mathf.Abs(count) == 2)
			SubmitAchievement(Achievement.TwoFlip);

		if(Mathf.Abs(count) == 3)
			SubmitAchievement(Achievement.ThreeFlip);

		if(Mathf.Abs(count) == 4)
			SubmitAchievement(Achievement.FourFlip);
	}

	/// <summary>
	/// Both thresholds are strict and both are checked: a cost of 4500 submits ImpulseBuy and
	/// DoubleBagIt, 3000 submits only ImpulseBuy, and exactly 2000 submits neither.
	/// </summary>
	private void OnTransactionComplete(int cost)
	{
		if(cost > 2000)
			SubmitAchievement(Achievement.ImpulseBuy);

		if(cost > 4000)
			SubmitAchievement(Achievement.DoubleBagIt);
	}

	/// <summary>
	/// Matches when the collected count equals the total, which includes a total of zero with
	/// nothing collected.
	/// </summary>
	private void OnCoinStatsReceived(CoinCounter.Stats stats)
	{
		if(stats.collected == stats.total)
			SubmitAchievement(Achievement.GoldDigger);
	}

	/// <summary>
	/// Each rule needs all of its items present in the same update. The last rule needs only
	/// RobotSkin, so an update that earns RobotSquad also submits PussInBoots.
	/// </summary>
	private void OnSkinUpdated(List<YakSkinItem> skin)
	{
		_skin.Clear();

		foreach(YakSkinItem skinItem in skin)
			_skin.Add((int)skinItem);

		if(_skin.Contains((int)YakSkinItem.PrincessDungarees) && _skin.Contains((int)YakSkinItem.CowboyHat))
			SubmitAchievement(Achievement.SuitYourself);

		if(_skin.Contains((int)YakSkinItem.TuxedoSkin) && _skin.Contains((int)YakSkinItem.PrincessTiara))
			SubmitAchievement(Achievement.WildBill);

		if(_skin.Contains((int)YakSkinItem.BoxingGlovesSkin) && _skin.Contains((int)YakSkinItem.NinjaMask) && _skin.Contains((int)YakSkinItem.FootballKitSkin))
			SubmitAchievement(Achievement.Shinobi);

		if(_skin.Contains((int)YakSkinItem.CheerleaderSkin) && _skin.Contains((int)YakSkinItem.BackbackSkin))
			SubmitAchievement(Achievement.LittlePrincess);

		if(_skin.Contains((int)YakSkinItem.RobotSkin) && _skin.Contains((int)YakSkinItem.AlienHat))
			SubmitAchievement(Achievement.RobotSquad);

		if(_skin.Contains((int)YakSkinItem.RobotSkin))
			SubmitAchievement(Achievement.PussInBoots);
	}

	private void OnAirTimeUpdated(float value)
	{
		if(value > 4)
			SubmitAchievement(Achievement.HangTime);
	}

	/// <summary>
	/// All the count thresholds are strict: 66 dashes submit DashAHolic but 65 do not.
	/// CruiseControl needs exactly one dash and no jumps in the same stats.
	/// </summary>
	private void OnStatsUpdated(YakController.Stats stats)
	{	
		if(stats.dashes > 65)
			SubmitAchievement(Achievement.DashAHolic);

		if(stats.flips > 20)
			SubmitAchievement(Achievement.PancakeDay);

		if(stats.jumps > 40)
			SubmitAchievement(Achievement.JumpingYaks);

		Debug.Log("JUMPS: " + stats.jumps);

		if(stats.dashes == 1 && stats.jumps == 0)
			SubmitAchievement(Achievement.CruiseControl);
	}

	/// <summary>
	/// Only the kind of death just reported is tested, against the stored total for that kind.
	/// HeadBanger is therefore submitted from the 21st head-hit death on, and the done check stops
	/// later repeats.
	/// </summary>
	private void OnPlayerDeath(Death d)
	{
		if(d == Death.HitHead && PlayerModel.PlayerDeaths(Death.HitHead) > 20)
			SubmitAchievement(Achievement.HeadBanger);

		if(d == Death.Deathpoint && PlayerModel.PlayerDeaths(Death.Deathpoint) > 20)
			SubmitAchievement(Achievement.BaseJumper);

		if(d == Death.BoxCollision && PlayerModel.PlayerDeaths(Death.BoxCollision) > 20)
			SubmitAchievement(Achievement.Kamakazi);
	}

	private void OnRaceComplete()
	{
		if(ProgressModel.CurrentMountain == Mountain.Tutorial)
			SubmitAchievement(Achievement.LPlates);
	}

	private void OnRankFetched(int rank)
	{
		if(rank == 1)
			SubmitAchievement(Achievement.HornsOfGlory);
	}

	/// <summary>
	/// Any medal earns Rookie; gold also earns FrontRunner.
	/// </summary>
	private void OnMedalAchieved(Medal m)
	{
		SubmitAchievement(Achievement.Rookie);

		if(m == Medal.Gold)
			SubmitAchievement(Achievement.FrontRunner);
	}
	
	/// <summary>
	/// Unlocking any mountain other than these three earns nothing.
	/// </summary>
	private void OnMountainUnlocked(Mountain m)
	{
		if(m == Mountain.Fox)
			SubmitAchievement(Achievement.SnowUnlocked);

		else if(m == Mountain.Scarab)
			SubmitAchievement(Achievement.SandUnlocked);

		else if(m == Mountain.Gecko)
			SubmitAchievement(Achievement.MagmaUnlocked);
	}
	
	/// <summary>
	/// States 1 and 2 each pick one completion achievement. Unbreakable is tested apart from the
	/// state and needs a recorded total of zero deaths.
	/// </summary>
	private void OnGameComplete(int state)
	{
		if(state == 1)
			SubmitAchievement(Achievement.MountainMaster);

		else if(state == 2)
			SubmitAchievement(Achievement.GoldRush);
		
		if(PlayerModel.TotalDeaths() == 0)
			SubmitAchievement(Achievement.Unbreakable);
	}

	private void Start ()
	{
		AddListeners();
	}
	
	/// <summary>
	/// Registration runs in a coroutine, so the Game Center hooks are added half a second after
	/// enabling rather than at once.
	/// </summary>
	void OnEnable()
	{		
		StartCoroutine(RegisterForGameCenter());
	}
	/// <summary>
	/// Removes the same four handlers that RegisterForGameCenter adds, so a disabled service gets
	/// no callbacks.
	/// </summary>
	void OnDisable()
	{
		KTGameCenter.SharedCenter().GCUserAuthenticated -= GCAuthentication;
		KTGameCenter.SharedCenter().GCScoreSubmitted -= ScoreSubmitted;
		KTGameCenter.SharedCenter().GCAchievementSubmitted -= AchievementSubmitted;
		KTGameCenter.SharedCenter().GCAchievementsReset -= AchievementsReset;
	}
	
	IEnumerator RegisterForGameCenter()
	{
		yield return new WaitForSeconds(0.5f);
		//register for notification from GameCenter class.
		KTGameCenter.SharedCenter().GCUserAuthenticated += GCAuthentication;
		KTGameCenter.SharedCenter().GCScoreSubmitted += ScoreSubmitted;
		KTGameCenter.SharedCenter().GCAchievementSubmitted += AchievementSubmitted;
		KTGameCenter.SharedCenter().GCAchievementsReset += AchievementsReset;
	}
	
	/// <summary>
	/// The achievement's integer value, as a string, is the Game Center id and comes back in
	/// AchievementSubmitted. The local done flag is keyed by the enum name instead.
	/// </summary>
	public static void SubmitAchievement(Achievement a) 
	{
		// dont post if already done
		if(AchievementDone(a))
			return;

		string achievementID = ((int)a).ToString();
		
		// If you are not authenticated, it will return, 
		//by using the check authenticated function
		if(!KTGameCenter.SharedCenter().IsGameCenterAuthenticated())
			return;

		KTGameCenter.SharedCenter().SubmitAchievement (100, achievementID , true);

	}
	
	/// <summary>
	/// Asks Game Center to authenticate, then opens the list only if the player counts as
	/// authenticated at the check that follows.
	/// </summary>
	public static void ShowAchievements()
	{
		KTGameCenter.SharedCenter().Authenticate ();
		if(KTGameCenter.SharedCenter().IsGameCenterAuthenticated())
			KTGameCenter.SharedCenter().ShowAchievements();
	}
	
	/// <summary>
	/// Resets achievements on Game Center only; the PlayerPrefs done flags stay, so this device
	/// does not submit those achievements again.
	/// </summary>
	public static void ResetAchievements()
	{
		if(!KTGameCenter.SharedCenter().IsGameCenterAuthenticated())
			return;
			
		KTGameCenter.SharedCenter().ResetAchievements();
	}
	
	private void GCAuthentication(string status)
	{
		Debug.Log("ON GC Auth: " + status);
		StartCoroutine(CheckAttributes());
	}
	
	private void ScoreSubmitted (string leaderboardId , string error)
	{
		Debug.Log("score submitted with id " + leaderboardId + " and error= " + error);
	}

	/// <summary>
	/// An error that is null or empty counts as success. The id is parsed back into the enum value
	/// it was built from in SubmitAchievement and flagged locally, which blocks later submissions
	/// of that achievement.
	/// </summary>
	private void AchievementSubmitted(string achId, string error)
	{
		Debug.Log("On Achievement Submitted: " + achId + " and error= " + error);
		if (error == null || error.Length == 0) 
		{
			Achievement a = (Achievement)int.Parse(achId);
			Debug.Log("Save Local Achievement: " + a.ToString());
			SaveLocalAchievement(a);
		}
	}
	
	private void AchievementsReset(string error)
	{
		Debug.Log("Achievement reset with error= " + error);
	}
	
	/// <summary>
	/// Keeps the earlier PlayerAlias when the Game Center alias is null or empty.
	/// </summary>
	IEnumerator CheckAttributes()
	{
		yield return new WaitForSeconds(1f);
		if(KTGameCenter.SharedCenter().PlayerAlias != null && KTGameCenter.SharedCenter().PlayerAlias.Length > 0)
			PlayerAlias = KTGameCenter.SharedCenter().PlayerAlias;
		
		Debug.Log(" alias= " + KTGameCenter.SharedCenter().PlayerAlias
				 + " name= " + KTGameCenter.SharedCenter().PlayerName
				 + " id= " + KTGameCenter.SharedCenter().PlayerId);
	}

	private static void SaveLocalAchievement(Achievement a)
	{
		PlayerPrefs.SetInt(a.ToString(), 1);
	}

	/// <summary>
	/// Only the key's existence is tested, not its value. Because keys are enum names, renaming an
	/// Achievement member loses its done state.
	/// </summary>
	private static bool AchievementDone(Achievement a)
	{
		return PlayerPrefs.HasKey(a.ToString());
	}
}
