/*
 * Shows the finishing time from the timer's finish signal as minutes:seconds:centiseconds.
 */
using UnityEngine;

public class FinishTimeScript : MonoBehaviour
{
	private tk2dTextMesh _textField;
	
	// Use this for initialization
	void Awake ()
	{
		_textField = GetComponent<tk2dTextMesh>();

		Timer.OnTimerFinishSignal.Add(gameObject, "OnTimerFinish");
	}

	void OnTimerFinish(float time)
	{
		// draw minutes, seconds, centiseconds
		float nMinutes = Mathf.FloorToInt(time / 60f);
		float nSeconds = Mathf.FloorToInt(time % 60f);
		if(nSeconds == 60)
		{
			nSeconds = 0;
		}

		// Worked example: 83.456 s gives minutes 1, seconds 23 and centiseconds 45, shown as
		// 01:23:45.
		float nCentiSeconds = Mathf.FloorToInt((time * 100.0f) % 100f);
		if(nCentiSeconds == 100)
		{
			nCentiSeconds = 0;
		}
		
		// update textfield
		_textField.text = string.Format("{0:00}:{1:00}:{2:00}", nMinutes, nSeconds, nCentiSeconds);
	}
}
