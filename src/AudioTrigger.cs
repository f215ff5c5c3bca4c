/*
 * Plays the chosen music track for the current world when an object tagged PlayerHead enters this
 * trigger.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour {
	[SerializeField]
	private Music transition;

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.gameObject.tag == "PlayerHead")
		{
			Sound.PlayMusic(transition, ProgressModel.CurrentWorld, false);
		}
	}

	public void setTransition(int index) {
		// Indices 0, 1 and 2 select Loop, Transition and Ending; any other index leaves the track
		// unchanged.
		switch(index)
		{
		case 0:
			transition = Music.Loop;
			break;
		case 1:
			transition = Music.Transition;
			break;
		case 2:
			transition = Music.Ending;
			break;
		}
	}
}
