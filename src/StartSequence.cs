/*
 * Drives the count-in character and the start gate from the count-in signals. Both idle from
 * Start. When the count-in starts, the character plays "countdown" while the gate is given "open"
 * followed by "idleopen". On completion the character goes back to "idle".
 */
using UnityEngine;

public class StartSequence : MonoBehaviour 
{
	[SerializeField] private SpineAnimationController CountInAnimation;
	[SerializeField] private SpineSkinController ManSkinController;
	
	[SerializeField] private SpineAnimationController GateAnimation;
	[SerializeField] private SpineSkinController GateManSkinController;
	
	private void Awake()
	{
		// The string arguments match the names of the handler methods in this class.
		CountIn.OnCountInStartSignal.Add(gameObject, "OnCountInStart");
       CountIn.OnCountInCompleteSignal.Add(gameObject, "OnCountInComplete");
		
		CountInAnimation.gameObject.AddComponent<SpineOptimiser>();
		GateAnimation.gameObject.AddComponent<SpineOptimiser>();
	}
	
	// Use this for initialization
	private void Start ()
	{	
		CountInAnimation.UpdateState("idle", true, false, 0.0f);
		
		GateAnimation.UpdateState("idleclosed", true, false, 0.0f);
	}
	
	//
	//	SKin characters
	//
	private void SkinCharacters(World w)
	{
		Debug.Log("SKIN CHARACTERS " + w.ToString().ToLower());
		
		ManSkinController.ApplySkin(w.ToString().ToLower());
		GateManSkinController.ApplySkin(w.ToString().ToLower());
	}
	
	private void OnCountInStart()
	{
		CountInAnimation.UpdateState("countdown", false, false, 0.0f);
		// The order matters: "open" is requested before "idleopen". "idleopen" is passed true as
		// its third argument, like the return to idle on completion, while the other calls here
		// pass false.
		GateAnimation.UpdateState("open", false, false, 0.0f);
		
		GateAnimation.UpdateState("idleopen", true, true, 0.0f);
	}
	
	private void OnCountInComplete()
	{
		CountInAnimation.UpdateState("idle", true, true, 0.0f);
	}

}
