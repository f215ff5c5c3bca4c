using UnityEngine;
using Holoville.HOTween;

public class RespawnController : MonoBehaviour {

	//Right now these are the only assets we need for respawn
	[SerializeField]
	tk2dTiledSprite Background;
	[SerializeField]
	tk2dSpriteAnimator Skull;
	[SerializeField]
	tk2dSpriteAnimator Tap;


	
	void Awake(){
		Background.renderer.enabled = false;
		Skull.gameObject.renderer.enabled = false;
		Tap.gameObject.renderer.enabled = false;

		// The death listener is added with AddOnce and re-added on each respawn, so one death
		// shows the screen once until the next respawn.
		GameController.ON_DEATH_SIGNAL.AddOnce(gameObject, "OnPlayerDeath");
		GameController.ON_RESPAWN_SIGNAL.Add(gameObject, "OnPlayerRespawn");
	}





	/**
	 * SIGNAL INTERACTIONS
	 */
	
	/// <summary>
	/// Raises the player death event.
	/// </summary>
	void OnPlayerDeath (Death d) {
		// Deaths after the finish leave the respawn screen hidden.
		if (GameController.HasFinished) return;

		Background.renderer.enabled = true;
		Skull.gameObject.renderer.enabled = true;
		Tap.gameObject.renderer.enabled = true;
		Skull.Play();
		Tap.Play();
	}

	/// <summary>
	/// Raises the player respawn event.
	/// </summary>
	void OnPlayerRespawn(){
		// After the finish the death listener is not re-armed, so later deaths never show this
		// screen.
		if (GameController.HasFinished) return;
		GameController.ON_DEATH_SIGNAL.AddOnce(gameObject, "OnPlayerDeath");
		Background.renderer.enabled = false;
		Skull.gameObject.renderer.enabled = false;
		Tap.gameObject.renderer.enabled = false;
		Skull.Stop();
		Tap.Stop();
	}
}
