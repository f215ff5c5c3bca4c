/*
 * Shows the race's finish time, formatted as a timestamp, in this object's text mesh when the
 * timer finishes.
 */
using UnityEngine;
using Model;

public class FinishTimeView : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		TextField = gameObject.GetComponent<tk2dTextMesh>();
		Timer.OnTimerFinishSignal.Add(gameObject, "OnTimerFinish");
	}

	private tk2dTextMesh TextField;

	private void OnTimerFinish(float time) {
		TextField.text = Helpers.FormatTimeStamp(time);
	}
	
}
