/*
 * Switches this object's Spine animation with the count-in: "idle" from Start, "countdown" on the
 * count-in start signal and "idle" again on the complete signal. The handlers are registered in
 * Awake by name strings that match the private methods below.
 */
using UnityEngine;

public class CountinGrassman : MonoBehaviour 
{
	private SpineAnimationController SpineAnimation;
	
	private void Awake()
	{
		SpineAnimation = GetComponent<SpineAnimationController>();
		
		CountIn.OnCountInStartSignal.Add(gameObject, "OnCountInStart");
       CountIn.OnCountInCompleteSignal.Add(gameObject, "OnCountInComplete");
	}

	// Use this for initialization
	private void Start ()
	{	
		SpineAnimation.UpdateState("idle", true, false, 0.0f);
	}
	
	private void OnCountInStart()
	{
		SpineAnimation.UpdateState("countdown", false, false, 0.0f);
	}
	
	private void OnCountInComplete()
	{
		SpineAnimation.UpdateState("idle", true, true, 0.0f);
	}
}
