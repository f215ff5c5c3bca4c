/*
 * Dispatches its tip name when the player enters its trigger and then disables itself, so each
 * pickup fires once. It also disables itself when tips are skipped.
 */
using UnityEngine;

public class TutorialPickup : MonoBehaviour
{
	enum TutorialModal{ tilt, jump, avoid, juice, coins, flip, smash, dash, hello };

	[SerializeField] TutorialModal Modal;

	public static Signal ON_PICKUP_TRIGGERED = new Signal(typeof(string));

	void Awake()
	{
		TutorialModalController.ON_SKIPPED.Add(this.gameObject, "OnSkipped");
	}

	void OnSkipped()
	{
		this.gameObject.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.tag == "Player")
		{
			ON_PICKUP_TRIGGERED.Dispatch(Modal.ToString());
			this.gameObject.SetActive(false);
		}
	}
}
