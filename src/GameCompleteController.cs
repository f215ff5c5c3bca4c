/*
 * Runs the ending scene as a timed sequence driven from FixedUpdate. It starts with a one second
 * pause and a downward camera pan, then scrolls the credits upward. Confetti fires as the scroll
 * begins, and two seconds later the music starts, the characters dance and the skip button slides
 * back into place. The skip button starts shifted 25 units to the right and leads to
 * MountainSelect when clicked.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameCompleteController : MonoBehaviour {
	[SerializeField]
	GameObject MainCam;
	[SerializeField]
	float initialCamY;
	[SerializeField]
	GameObject Credits;
	[SerializeField]
	ParticleSystem[] confettiEmitters;
	State _state;
	float _waitElapsed = 0;
	bool _musicPlaying = false;
	[SerializeField]
	ClickButton SkipButton;
	[SerializeField]
	GameObject Congrats_1;
	[SerializeField]
	GameObject Congrats_2;
	Vector3 _buttonPosition = new Vector3();

	[SerializeField]
	SpineAnimationController GrassMan;
	[SerializeField]
	SpineAnimationController MagmaMan;
	[SerializeField]
	SpineAnimationController SandMan;
	[SerializeField]
	SpineAnimationController SnowMan;

	[SerializeField]
	SpineSkinController PlayerSpine;
	Vector3 _pos = Vector3.zero;
	static float SCROLL_SPEED = 0.1f;
	void Awake () {
		// Only the values 1 and 2 pick a banner; any other value leaves both banners as the scene
		// set them.
		if(PlayerModel.HasSeenEnding == 1){
			Congrats_1.SetActive(true);
			Congrats_2.SetActive(false);
		}else if(PlayerModel.HasSeenEnding == 2){
			Congrats_1.SetActive(false);
			Congrats_2.SetActive(true);
		}
		_buttonPosition = SkipButton.transform.position;
		// The original position is kept so that UpdateScroll can tween the button back to it.
		SkipButton.transform.position = new Vector3(_buttonPosition.x + 25, _buttonPosition.y, _buttonPosition.z);
		_state = State.Wait;
		SkipButton.ON_CLICK.Add(gameObject, "OnSkip");
	}

	void Start() {
		PlayerSpine.ApplySkin(PlayerModel.skin, PlayerModel.hairColor, PlayerModel.skinColor, PlayerModel.furColor, PlayerModel.boneColor, SpineSkinController.SkinType.Full);
	}

	private void OnSkip () {
		SceneManager.ChangeScene("MountainSelect");
	}

	/// <summary>
	/// These are separate ifs rather than else-if, so a state change takes effect in the same step;
	/// Wait switching to Pan runs one pan step at once.
	/// </summary>
	void FixedUpdate () {
		if (_state == State.Wait) {
			UpdateWait();
		}
		if (_state == State.Pan) {
			UpdatePan();
		}
		if (_state == State.Scroll) {
			UpdateScroll();
		}
	}
	
	private void UpdateWait () {
		_waitElapsed += Time.fixedDeltaTime;
		if (_waitElapsed > 1.0f) {
			_pos = MainCam.transform.position;
			_state = State.Pan;
		}
		
	}
	
	private void UpdatePan () {
		// The test uses the camera height from before this step's move, so the pan can end below
		// zero. At 0.2 per step, a camera starting at y 0.1 finishes at -0.1.
		if (MainCam.transform.position.y > 0) {
			_pos.y -= 2 * SCROLL_SPEED;
			MainCam.transform.position = _pos;
		} else {
			_waitElapsed = 0;
			Boom();
			_pos = Credits.transform.position;
			_state = State.Scroll;
		}
	}
	
	private void UpdateScroll () {
		_pos.y += SCROLL_SPEED;
		Credits.transform.position = _pos;
		if (_waitElapsed > 2.0f && !_musicPlaying) {
			_musicPlaying = true;
			Sound.PlayMusic(Music.Disco_Loop, false);
			TurnOnDancing();
			HOTween.To(SkipButton.transform, 1.5f, 
				new TweenParms().Prop("position", _buttonPosition).Ease(EaseType.EaseOutElastic));
		} else {
			_waitElapsed += Time.fixedDeltaTime;
		}
	}
	
	private void TurnOnDancing () {
		GrassMan.UpdateState("cheer2", true, true, 0);
		MagmaMan.UpdateState("cheer", true, true, 0);
		SandMan.UpdateState("wave", true, true, 0);
		SnowMan.UpdateState("cheer3", true, true, 0);
	}
	
	private void Boom () {
		foreach (ParticleSystem p in confettiEmitters) {
			p.Play();
		}
		Sound.PlayLoopedFX(FX.BalloonPopAlt, 1.0f, 2, 0.2f);
	}
	
	private enum State {
		Wait,
		Pan,
		Scroll
	}
}
