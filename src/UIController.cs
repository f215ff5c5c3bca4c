/*
 * When the player finishes, moves every top UI element 350 local units up and every bottom element
 * 350 units down.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIController : MonoBehaviour {
	[SerializeField]
	List<GameObject> TOP_UI_ELEMENTS = new List<GameObject>();
	[SerializeField]
	List<GameObject> BOTTOM_UI_ELEMENTS = new List<GameObject>();
		
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		GameController.ON_PLAYER_FINISH_SIGNAL.Add(gameObject, "OnPlayerFinish");
	}
	/**
	 * SIGNAL CALLBACKS
	 */
	
	/// <summary>
	/// Raises the player finish event.
	/// </summary>
	private void OnPlayerFinish () {
		foreach(GameObject go in TOP_UI_ELEMENTS){
			// The offsets are added to the current position, so a second finish signal would move
			// the elements another 350.
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 350, go.transform.localPosition.z);
		}
		foreach(GameObject go in BOTTOM_UI_ELEMENTS){
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y - 350, go.transform.localPosition.z);
		}
	}
}
