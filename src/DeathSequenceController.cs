/*
 * Replaces the player with a death prefab when the player dies and restores the player on the next
 * input. OnDeath places the prefab at the player's position and rotation, initialises it with the
 * player body and points the camera at its rider, ignoring further deaths while a prefab exists.
 * Until the race has finished, a charge or a jump with status true destroys it, dispatches respawn
 * and retargets the camera to the player.
 */
using UnityEngine;

public class DeathSequenceController : MonoBehaviour 
{ 

	[SerializeField] Rigidbody2D PlayerBody;
	[SerializeField] GameObject DeathPrefab;

	GameObject _death;

	void Start()
	{
		PlayerControls.OnChargeSignal.Add(this.gameObject, "OnCharge");
		PlayerControls.OnJumpStatusSignal.Add(this.gameObject, "OnJump");
	}

	public void OnDeath()
	{
		if(_death != null)
			return;
		
		_death = Instantiate(DeathPrefab) as GameObject;
		_death.gameObject.transform.position = PlayerBody.transform.position;
		_death.transform.rotation = PlayerBody.transform.rotation;

		DeathAnimationController deathController = _death.GetComponent<DeathAnimationController>();
		deathController.Init(PlayerBody);
		GameController.ON_CAMERA_TARGET_UPDATE_SIGNAL.Dispatch(deathController.rider);
	}

	void OnRespawn()
	{
		Destroy(_death);
		_death = null;
		GameController.ON_RESPAWN_SIGNAL.Dispatch();
		GameController.ON_CAMERA_TARGET_UPDATE_SIGNAL.Dispatch(PlayerBody.gameObject);
	}

	void OnJump(bool status)
	{
		if(_death != null && status && !GameController.HasFinished)
			OnRespawn();
	}

	void OnCharge()
	{
		if(_death != null && !GameController.HasFinished)
			OnRespawn();
	}
}
