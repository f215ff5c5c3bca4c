/*
 * Counts the coins spawned and collected in a race and shows the collected count on a panel that
 * slides in when it changes. Signal callbacks drive it: each coin creation raises the total, and
 * each pickup or a Coins powerup raises the collected count and starts the slide-in. Race finish
 * dispatches the stats and credits the collected coins to the player. The label text only changes
 * when the slide-in completes, after which it pulses and the panel slides back out after 2 s.
 */
using UnityEngine;
using Holoville.HOTween;

public class CoinCounter : MonoBehaviour 
{
	public struct Stats
	{
		public int collected;
		public int total;
	}

	Stats _stats = new Stats();
	[SerializeField] tk2dTextMesh Label;
	Holoville.HOTween.Tweener _lastTween;

	public static Signal ON_COIN_STATS_UPDATED = new Signal(typeof(Stats));

	private static Vector3 ANIMATE_IN_POS = new Vector3(-459, -355, 1);
	private static Vector3 ANIMATE_OUT_POS = new Vector3(-459, -430, 1);
	private static Vector3 EXPAND_SCALE = new Vector3(1.4f, 1.4f, 1);
	private static Vector3 ORIGINAL_SCALE = new Vector3(1, 1, 1);

	void Awake()
	{
		
		this.gameObject.transform.localPosition = ANIMATE_OUT_POS;

		CoinCollectable.ON_COIN_COLLECTED.Add(this.gameObject, "OnCollected");
		CoinCollectable.ON_COIN_INITIATED.Add(this.gameObject, "OnCoinInitiated");
		GameController.ON_PLAYER_FINISH_SIGNAL.Add(this.gameObject, "OnRaceFinish");
		PlayerPowerupController.ON_POWERUP_ACTIVATED.Add(this.gameObject, "OnPowerupActivated");
	}

	//Callback from any coin creation in the game.
	void OnCoinInitiated()
	{
		_stats.total++;
	}

	void OnCollected()
	{
		_stats.collected++;

		// With Doubler active a pickup counts twice, so a collected count of 5 becomes 7.
		if(PlayerPowerupController.ActivePowerup == PowerupType.Doubler)
			_stats.collected++;

		AnimateIn();
	}

	void OnRaceFinish()
	{
		ON_COIN_STATS_UPDATED.Dispatch(_stats);
		PlayerModel.AddCoins(_stats.collected);
	}

	void OnPowerupActivated(PowerupType type)
	{
		if(type == PowerupType.Coins)
		{
			_stats.collected += PlayerPowerupController.COINS_REWARD;
			AnimateIn();
			// Unsubscribing after the first Coins powerup means the reward is added at most once
			// per counter.
			PlayerPowerupController.ON_POWERUP_ACTIVATED.Remove(this.gameObject, "OnPowerupActivated");
		}
	}

	void AnimateIn()
	{
		// Killing running tweens first stops a delayed slide-out from competing with the new
		// slide-in.
		HOTween.Kill(this.gameObject.transform);

		HOTween.To(this.gameObject.transform, 0.6f, new TweenParms()
			   .Prop("localPosition", ANIMATE_IN_POS)
			   .Ease(EaseType.EaseOutQuad)
			   .OnComplete(OnAnimateInComplete));
	}

	void OnAnimateInComplete()
	{
		Label.text = _stats.collected.ToString();

		Label.transform.localScale = ORIGINAL_SCALE;

		HOTween.Kill(Label.transform);

		HOTween.To(Label.transform, 0.25f, new TweenParms()
		           .Loops(2, LoopType.Yoyo)
		           .Prop("localScale", EXPAND_SCALE));

		HOTween.Kill(this.gameObject.transform);
		HOTween.To(this.gameObject.transform, 0.6f, new TweenParms()
		   		   .Prop("localPosition", ANIMATE_OUT_POS)
		   		   .Delay(2f)
		           .Ease(EaseType.EaseInQuad));
	}
}
