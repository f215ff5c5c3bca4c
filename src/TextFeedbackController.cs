/*
 * Shows a random cheer word on each yak flip by placing one letter in each Spine slot and playing
 * the wave animation. It hides the renderer when any animation on its state completes.
 */
using UnityEngine;

public class TextFeedbackController : MonoBehaviour {
	private SkeletonAnimation _animation;
	
	void Awake () {
		_animation = GetComponent<SkeletonAnimation>();
		_animation.state.Complete += OnWordShowComplete;
		
		YakController.ON_YAK_FLIPPED_SIGNAL.Add(gameObject, "OnFlipped");
	}
	
	void OnFlipped () {
		// NICE! is listed twice, so it is drawn twice as often as the other words.
		DisplayWord(flipwords[Random.Range(0, flipwords.Length)]);
	}
	
	private string[] flipwords = new string[] { "NICE!", "GREAT", "COOL!", "SWEET", 
		"FLIP!", "WOAH!", "DUDE!", 
		"BOOM!", "RAD!!", "YES!!", 
		"GOOD!", "GEEZ!", "WOW!!","WOOH!", 
		"NICE!", "YEHAW", "PRO!!", 
		"WOOOH", "WEEE!", "SPIN!", 
		"FRESH", "DOPE!", "SICK!", 
		"WHUT!", "KAPOW", "BOSS!", 
		"ACE!!", "SUPER", "ZING!", 
		"OOOSH", "FLY!!", "PENG!", 
		"DENCH", "NUTS!", "CRAZY", 
		"SOLID", "SWELL", "NEAT!", 
		"NEATO", "MEAN!", "SLICK", 
		"TURBO", "SKILL", "CUTE!", 
		"FETCH" };
	
	
	void DisplayWord(string word) {
		string[] wordSlots = new string[word.Length];
		
		for (int i = 0; i < word.Length; i++) {
			wordSlots[i] = word[i].ToString();
		}
		
		for (int i = 0; i < wordSlots.Length; i++) {
			// Character i goes to slot_character(i+1), so COOL! puts C in slot 1 and ! in slot 5.
			// Every word in the list has five characters.
			_animation.skeleton.SetAttachment("slot_character"+(i+1), wordSlots[i]);
		}

		renderer.enabled = true;
		_animation.state.SetAnimation(0, "wave", false);
		
		wordSlots = null;
		
	}
	
	public void OnWordShowComplete (Spine.AnimationState state, int trackIndex, int loopCount) {

		renderer.enabled = false;
	}
}
