/*
 * Forwards game, shop and purchase signals to Google Analytics as event hits. Awake registers one
 * handler per signal by method name and starts tracking. Each handler builds an action, a label
 * and an integer value and hands them to TrackEvent, which sends them along with the category
 * name.
 */
using UnityEngine;

public class AnalyticsService : MonoBehaviour
{
	void Awake()
	{
		SceneManager.ON_SCENE_CHANGE.Add (gameObject, "OnSceneChange");
		FinishPanelController.NEW_MEDAL_ACHEIVED.Add(gameObject, "OnMedalAcheived");
		GameController.ON_DEATH_SIGNAL.Add(gameObject, "OnPlayerDeath");
		Destructable.ON_PLAYER_COLLIDE_DEATH.Add(gameObject, "OnDestructableCollide");
		GameController.ON_PLAYER_FINISH_SIGNAL.Add(gameObject, "OnRaceComplete");
		MarketController.ON_PRODUCT_PURCHASED.Add(gameObject, "OnProductPurchased");
		MarketController.ON_PRODUCT_EQUIPT.Add(gameObject, "OnProductEquipt");
		IAPService.ON_PURCHASE_SUCCESS_SIGNAL.Add(gameObject, "OnIAP");

		GoogleAnalytics.StartTracking();
	}

	#region Tracked Events
	/// <summary>
	/// Entering Play from another scene counts as a start and Play followed by Play as a restart;
	/// changes to other scenes are not tracked.
	/// </summary>
	private void OnSceneChange(string scene)
	{
		if(scene == "Play" && SceneManager.PreviousScene != "Play")
			TrackEvent(EventCategory.GameBehaviour, "MountainStarted", ProgressModel.CurrentMountain.ToString(), (int)ProgressModel.CurrentMountain);

		else if(scene == "Play" && SceneManager.PreviousScene == "Play")
			TrackEvent(EventCategory.GameBehaviour, "MountainRestarted", ProgressModel.CurrentMountain.ToString(), (int)ProgressModel.CurrentMountain);
	}

	private void OnMedalAcheived(Medal m)
	{
		TrackEvent(EventCategory.GameBehaviour, "MedalAchieved", ProgressModel.CurrentMountain.ToString(), (int)m);
	}

	/// <summary>
	/// The kind of death is not sent: the label is the body position and the value is the current
	/// mountain number.
	/// </summary>
	private void OnPlayerDeath(Death d)
	{
		TrackEvent(EventCategory.GameBehaviour, "PlayerDeath", PlayerPhysicsController.BodyPosition.ToString(), (int)ProgressModel.CurrentMountain);
	}

	/// <summary>
	/// Box collisions are tracked only while Charge is off.
	/// </summary>
	private void OnDestructableCollide()
	{
		if(Charge.ChargeEnabled == false)
			TrackEvent(EventCategory.GameBehaviour, "PlayerDeath: Box Collide (No Apples)", PlayerPhysicsController.BodyPosition.ToString(), (int)ProgressModel.CurrentMountain);
	}

	private void OnRaceComplete()
	{
		TrackEvent(EventCategory.GameBehaviour, "MountainFinished", ProgressModel.CurrentMountain.ToString(), (int)ProgressModel.CurrentMountain);
	}

	private void OnProductPurchased(Product product)
	{
		TrackEvent(EventCategory.Monetisation, "ProductPurchased", product.iClass.ToString() + ": " + product.label, product.price);
	}

	private void OnProductEquipt(YakSkinItem item)
	{
		Product p = MarketConstants.GetProduct(item);
		TrackEvent(EventCategory.Monetisation, "ProductEquipped", p.iClass.ToString() + ": " + p.label, p.price);
	}

	/// <summary>
	/// Only the first purchase for the current player id is considered, since the default -1 marks
	/// a missing flag. The flag is set before the date check, so a player with no stored date is
	/// never tracked on later purchases either. Both label and value carry elapsed minutes: a date
	/// two days back gives about 2880, the label as a float string and the value converted to an
	/// int.
	/// </summary>
	private void OnIAP(string identifier)
	{
		bool b = PlayerPrefs.GetInt("hasPurchasedBefore-" + PlayerModel.id, -1) == -1;
		if(b)
		{
			PlayerPrefs.SetInt("hasPurchasedBefore-" + PlayerModel.id, 1);
			int dob = PlayerPrefs.GetInt("DOB-" + PlayerModel.id, -1);
			if(dob != -1)
			{
				// The stored date is in seconds since 1970 (UTC), as an int holds it.
				System.DateTime now = System.DateTime.UtcNow;
				System.DateTime dobTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(dob);
				TrackEvent(EventCategory.Monetisation, "TotalDaysToMonetise", System.Convert.ToSingle((now - dobTime).TotalMinutes).ToString(), System.Convert.ToInt32((now - dobTime).TotalMinutes));
			}
		}
	}

	private void TrackEvent(EventCategory category, string action, string label, int value)
	{
		GoogleAnalytics.Client.SendEventHit(category.ToString(), action, label, value);
	}
	#endregion
}
