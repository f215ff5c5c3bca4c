/*
 * Dispatches a HitHead death when this trigger touches anything on the Ground layer.
 */
using UnityEngine;

public class PlayerHeadTriggerCheck : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
			GameController.ON_DEATH_SIGNAL.Dispatch(Death.HitHead);
	}
}
