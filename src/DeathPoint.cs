/*
 * Dispatches a death-point death when any collider on the Player layer that is not tagged Ghost
 * enters this trigger.
 */
using UnityEngine;

public class DeathPoint : MonoBehaviour
{
	public static Signal OnDeathPointCollisionSignal = new Signal();

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.layer == LayerMask.NameToLayer("Player") && collider.gameObject.tag != "Ghost")
		{
			GameController.ON_DEATH_SIGNAL.Dispatch(Death.Deathpoint);
		}
	}
}
