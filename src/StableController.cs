/*
 * Runs the title screen. On Start it chooses between a first-boot layout, used when there is no
 * player yet, and a returning layout with a selected player. In both layouts it shifts the menu
 * buttons away from their scene positions and starts a swirl animation. FixedUpdate watches that
 * animation's frame to fire the title intro once, then watches music time to tween the buttons
 * back by the same offsets once. Clicks registered in Awake open modals or panels or change scene,
 * and the challenge button's target depends on the first-boot flag.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class StableController : MonoBehaviour {

	[SerializeField] private SpineAnimationController SpineAnimation;
	[SerializeField] private SpineSkinController SpineSkin;
	[SerializeField] private ClickButton MarketButton;
	[SerializeField] private ClickButton RacersButton;
	[SerializeField] private GameObject Purse;
	[SerializeField] private ClickButton ChallengeModeButton;
	[SerializeField] private GameObject ChallengeButtonContainer;
	[SerializeField] private tk2dTextMesh PercentageComplete;
	[SerializeField] private ClickButton SettingsButton;
	[SerializeField] private ClickButton AboutButton;
	[SerializeField] private GameObject GameCenterButton;
	[SerializeField] private tk2dSpriteAnimator SwirlSwooshAnimation;
	[SerializeField] private tk2dSpriteAnimator TitleAnimation;
	[SerializeField] private tk2dSpriteAnimator ExplodeAnimation;
	[SerializeField] private tk2dSpriteAnimator HornsAnimation;
	[SerializeField] private tk2dSpriteAnimator SmokeAnimation;
	
	[SerializeField] private GameObject AboutModal;
	[SerializeField] private GameObject SettingsModal;
	
	[SerializeField] private tk2dSprite ScreenFlash;
	[SerializeField] private CameraShake CameraShaker;
	
	[SerializeField] private GameObject RacerSelectPanel;
	
	/// <summary>
	/// Anchors the challenge container snaps to: the first on first boot, the second otherwise.
	/// </summary>
	[SerializeField] private Transform PlayButtonPosition1;
	[SerializeField] private Transform PlayButtonPosition2;

	/// <summary>
	/// Tweened from 1 to 0 by HOTween, which finds it through the name string in FixedUpdate. Each
	/// later fixed step copies it into the flash sprite's alpha.
	/// </summary>
	public float _alphaFade = 1;
	
	/// <summary>
	/// Reused every step with only its alpha rewritten, then assigned to ScreenFlash.
	/// </summary>
	private Color FadeColor = new Color(1, 1, 1, 1);
	/// <summary>
	/// True until CheckAppStatus finds a player. It picks the button layout, the return tween for
	/// the challenge container and the scene the challenge button loads.
	/// </summary>
	private bool InitialBoot = true;
	
	/// <summary>
	/// Offsets added in DoInitButtonPositions and subtracted again by the FixedUpdate tweens, so
	/// each button ends where the scene placed it. For example, a Market button at x 100 moves to
	/// -800 and tweens back to 100.
	/// </summary>
	private const float TOP_BUTTONS = 217;
	private const float LEFT_BUTTONS = -900;
	private const float RIGHT_BUTTONS = 900;
	private const float BOTTOM_BUTTONS = -350;
	
	private void Awake(){
		Debug.Log("Textures Being Used: " + tk2dSystem.CurrentPlatform);
		// Handlers are named by string, so each string has to keep matching its method below if a
		// method is renamed.
		this.MarketButton.ON_CLICK.Add(this.gameObject,"OnMarketClicked");
		this.ChallengeModeButton.ON_CLICK.Add(this.gameObject, "OnChallengeClicked");
		this.SettingsButton.ON_CLICK.Add(this.gameObject, "OnSettings");
		this.RacersButton.ON_CLICK.Add(this.gameObject, "OnRacersButtonClicked");
		this.AboutButton.ON_CLICK.Add(this.gameObject, "OnAbout");
	}
	
	private void OnAbout(){
		this.AboutModal.SetActive(true);
	}
	
	private void OnRacersButtonClicked(){
		this.RacerSelectPanel.SetActive(true);	
	}
	
	/// <summary>
	/// Called once, from Start. First boot is the one case with no last-selected id and no local
	/// players. In the else branch a zero id therefore implies a non-empty list, so players[0]
	/// exists.
	/// </summary>
	private void CheckAppStatus()
	{
		List<PlayerObj> players = PlayerService.GetLocalPlayerObjects();
		if (PlayerService.LastSelectedPlayer == 0 && players.Count == 0){	
			// With no player, Market and Racers are disabled and the completion text is hidden.
			this.RacersButton.isEnabled = false;
			this.MarketButton.isEnabled = false;
			
			this.DoInitButtonPositions(true);
			this.InitIntroAnimation();
			
			// Moves the character far up the y axis, away from its scene position, while no player
			// exists.
			this.SpineAnimation.gameObject.transform.position = new Vector3(0, 999999, 0);
			
			this.PercentageComplete.renderer.enabled = false;
		}
		else {
			InitialBoot = false;	
			// A saved selection is used as is; otherwise the first local player is chosen.
			if (PlayerService.LastSelectedPlayer == 0){
				PlayerService.SelectPlayer(players[0].id);
			}
			else{
				PlayerService.SelectPlayer(PlayerService.LastSelectedPlayer);
			}
			
			// Player selection comes before the skin and percentage, which read through
			// PlayerModel.
			this.DoInitButtonPositions(false);
			this.InitIntroAnimation();
			this.ApplyCharacterSkin();
			
			this.PercentageComplete.renderer.enabled = true;
			this.PercentageComplete.text = this.GetPercentageComplete() + "% Complete";
		}
	}
	
	/// <summary>
	/// Sums medal weights over every Mountain value, Trailer included: gold adds 3 × 1.96, silver 2
	/// × 1.96, bronze 1.96, and any other medal adds nothing. One gold and two silvers give 5.88 +
	/// 7.84 = 13.72, returned as "14".
	/// </summary>
	private string GetPercentageComplete(){
		Mountain[] allMountains = (Mountain[])Enum.GetValues(typeof(Mountain));
		float amount = 0;
		float amountPer = 1.96f;
		foreach(Mountain mountain in allMountains){
		   float time = PlayerModel.GetRecord(mountain);
			// A zero time counts as no record and is skipped before the medal lookup.
			if (time == 0)
				continue;
			
			Medal m = FlagBearerModel.GetMedalFromTime(mountain, time);
			if (m == Medal.Gold)
				amount += amountPer * 3;
			else if (m == Medal.Silver)
				amount += amountPer * 2;
			else if (m == Medal.Bronze)
				amount += amountPer;
		}
		
		return Mathf.Round(amount).ToString();
		
	}
	
	private void ApplyCharacterSkin()
	{
		this.SpineSkin.ApplySkin(
				PlayerService.GetSkin(PlayerModel.id),
				PlayerService.GetHairColor(PlayerModel.id), 
				PlayerService.GetSkinColor(PlayerModel.id),
				PlayerService.GetFurColor(PlayerModel.id), 
				PlayerService.GetBoneColor(PlayerModel.id), 
				SpineSkinController.SkinType.Full);
	}
	
	/// <summary>
	/// Pushes each group out by its offset, in both layouts: About and Settings up, Market and
	/// Racers left, Purse down. It has to run just once before the FixedUpdate tweens, since they
	/// target the current position minus the same offset.
	/// </summary>
	private void DoInitButtonPositions(bool initial = false){
		if (initial){
			// The container is placed at the first anchor and then shifted down, and Game Center
			// is hidden, so the return tween moves the container up.
			this.ChallengeButtonContainer.gameObject.transform.position = this.PlayButtonPosition1.position;
			this.AboutButton.transform.position = new Vector3(this.AboutButton.transform.position.x, this.AboutButton.transform.position.y + TOP_BUTTONS, this.AboutButton.transform.position.z);
			this.SettingsButton.transform.position = new Vector3(this.SettingsButton.transform.position.x, this.SettingsButton.transform.position.y + TOP_BUTTONS, this.SettingsButton.transform.position.z);
			this.ChallengeButtonContainer.transform.position = new  Vector3(this.ChallengeButtonContainer.transform.position.x, ChallengeButtonContainer.transform.position.y + BOTTOM_BUTTONS, ChallengeButtonContainer.transform.position.z);
			this.Purse.transform.position = new  Vector3(this.Purse.transform.position.x, Purse.transform.position.y + BOTTOM_BUTTONS, Purse.transform.position.z);
			this.MarketButton.transform.position = new  Vector3(this.MarketButton.transform.position.x + LEFT_BUTTONS, this.MarketButton.transform.position.y, this.MarketButton.transform.position.z);
			this.RacersButton.transform.position = new  Vector3(this.RacersButton.transform.position.x + LEFT_BUTTONS, this.RacersButton.transform.position.y, this.RacersButton.transform.position.z);
			this.GameCenterButton.SetActive(false);
		}
		else{
			// Here the container and Game Center are shifted right instead, and they slide back
			// left later.
			this.ChallengeButtonContainer.gameObject.transform.position = this.PlayButtonPosition2.position;
			this.AboutButton.transform.position = new Vector3(this.AboutButton.transform.position.x, this.AboutButton.transform.position.y + TOP_BUTTONS, this.AboutButton.transform.position.z);
			this.SettingsButton.transform.position = new Vector3(this.SettingsButton.transform.position.x, this.SettingsButton.transform.position.y + TOP_BUTTONS, this.SettingsButton.transform.position.z);
			this.MarketButton.transform.position = new  Vector3(this.MarketButton.transform.position.x + LEFT_BUTTONS, this.MarketButton.transform.position.y, this.MarketButton.transform.position.z);
			this.RacersButton.transform.position = new  Vector3(this.RacersButton.transform.position.x + LEFT_BUTTONS, this.RacersButton.transform.position.y, this.RacersButton.transform.position.z);
			this.ChallengeButtonContainer.transform.position = new  Vector3(this.ChallengeButtonContainer.transform.position.x + RIGHT_BUTTONS, this.ChallengeButtonContainer.transform.position.y, ChallengeButtonContainer.transform.position.z);
			this.GameCenterButton.transform.position = new  Vector3(this.GameCenterButton.transform.position.x + RIGHT_BUTTONS, this.GameCenterButton.transform.position.y, this.GameCenterButton.transform.position.z);
			this.Purse.transform.position = new  Vector3(this.Purse.transform.position.x, Purse.transform.position.y + BOTTOM_BUTTONS, Purse.transform.position.z);
		}
	}

	
	private void OnSettings(){
		this.SettingsModal.SetActive(true);
	}
	
	private void FixedUpdate(){
		
		// Fires once, when the swirl passes frame 8: music starts, the character gets the wakeup
		// and pressups states, the intro sprites are made opaque white and played, and the flash
		// fade begins.
		if(this.SwirlSwooshAnimation.CurrentFrame > 8 && !_introTriggered){
			_introTriggered = true;
			Sound.PlayMusic(Music.Title_Loop, true);
			this.SpineAnimation.UpdateState("wakeup", false, false, 0);
			this.SpineAnimation.UpdateState("pressups", true, true, 0);
			
			Color col = new Color(1,1,1,1);
			this.TitleAnimation.gameObject.GetComponent<tk2dSprite>().color = col;
			this.HornsAnimation.gameObject.GetComponent<tk2dSprite>().color = col;
			this.ExplodeAnimation.gameObject.GetComponent<tk2dSprite>().color = col;
			this.SmokeAnimation.gameObject.GetComponent<tk2dSprite>().color = col;
			this.ScreenFlash.gameObject.GetComponent<tk2dSprite>().color = col;
			
			// Drives _alphaFade from 1 to 0 over 0.6 s; the block at the end of this method
			// applies it.
			HOTween.To(this, 0.6f, "_alphaFade", 0);
			
			this.TitleAnimation.Play();
			this.HornsAnimation.Play();
			// Explode and smoke remove their objects through OnAnimationComplete when they finish,
			// while title and horns keep theirs.
			this.ExplodeAnimation.AnimationCompleted = OnAnimationComplete;
			this.ExplodeAnimation.Play();
			this.SmokeAnimation.AnimationCompleted = OnAnimationComplete;
			this.SmokeAnimation.Play();
		}
		
		// Fires once, after music time passes 2. Each tween subtracts the offset
		// DoInitButtonPositions added, over 1 s with sine ease-out.
		if (Sound.MusicTime > 2f && !_buttonsTweened){
			_buttonsTweened = true;
			// First boot returns the container upward. Otherwise it slides left together with Game
			// Center, which stays inactive on first boot.
			if (InitialBoot){
				HOTween.To(this.ChallengeButtonContainer.transform, 1, "position", new Vector3(this.ChallengeButtonContainer.transform.position.x, this.ChallengeButtonContainer.transform.position.y - BOTTOM_BUTTONS, this.ChallengeButtonContainer.transform.position.z)).easeType = EaseType.EaseOutSine;
			}
			else{
				HOTween.To(this.ChallengeButtonContainer.transform, 1, "position", new Vector3(this.ChallengeButtonContainer.transform.position.x - RIGHT_BUTTONS, this.ChallengeButtonContainer.transform.position.y, this.ChallengeButtonContainer.transform.position.z)).easeType = EaseType.EaseOutSine;
			}

			if (!InitialBoot)
				HOTween.To(this.GameCenterButton.transform, 1, "position", new Vector3(this.GameCenterButton.transform.position.x - RIGHT_BUTTONS, this.GameCenterButton.transform.position.y, this.GameCenterButton.transform.position.z)).easeType = EaseType.EaseOutSine;
			
			HOTween.To(this.AboutButton.transform, 1, "position", new Vector3(this.AboutButton.transform.position.x, this.AboutButton.transform.position.y - TOP_BUTTONS, this.AboutButton.transform.position.z)).easeType = EaseType.EaseOutSine;
			HOTween.To(this.SettingsButton.transform, 1, "position", new Vector3(this.SettingsButton.transform.position.x, this.SettingsButton.transform.position.y - TOP_BUTTONS, this.SettingsButton.transform.position.z)).easeType = EaseType.EaseOutSine;
			HOTween.To(this.Purse.transform, 1, "position", new Vector3(this.Purse.transform.position.x, this.Purse.transform.position.y - BOTTOM_BUTTONS, this.Purse.transform.position.z)).easeType = EaseType.EaseOutSine;
			HOTween.To(this.MarketButton.transform, 1, "position", new Vector3(this.MarketButton.transform.position.x - LEFT_BUTTONS, this.MarketButton.transform.position.y, this.MarketButton.transform.position.z)).easeType = EaseType.EaseOutSine;
			HOTween.To(this.RacersButton.transform, 1, "position", new Vector3(this.RacersButton.transform.position.x - LEFT_BUTTONS, this.RacersButton.transform.position.y, this.RacersButton.transform.position.z)).easeType = EaseType.EaseOutSine;
		}
		
		// Runs every step after the intro fires, so the flash follows the tween all the way to
		// alpha 0.
		if (this._introTriggered){
			this.FadeColor.a = this._alphaFade;
			this.ScreenFlash.color = this.FadeColor;
		}
	}
	
	/// <summary>
	/// Latches that let each FixedUpdate block run once for this component.
	/// </summary>
	private bool _introTriggered = false;
	private bool _buttonsTweened = false;
	
	/// <summary>
	/// Shared completion callback for the swirl, explode and smoke clips: it destroys the whole
	/// GameObject of whichever animator finished, so those clips play only once.
	/// </summary>
	private void OnAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		UnityEngine.Object.Destroy(sprite.gameObject);
	}
	
	private void OnMarketClicked(){
		SceneManager.ChangeScene("Market");	
	}
	
	/// <summary>
	/// Before any player exists this leads to Profile; afterwards it leads to MountainSelect.
	/// </summary>
	private void OnChallengeClicked(){
		if (InitialBoot)
			SceneManager.ChangeScene("Profile");
		else
			SceneManager.ChangeScene("MountainSelect");
	}
	
	/// <summary>
	/// Start runs after Awake, so the click handlers are in place before the layout and intro
	/// begin.
	/// </summary>
	private void Start(){
		this.CheckAppStatus();
	}
	
	/// <summary>
	/// Starts the swirl whose frame FixedUpdate watches to fire the intro; the swirl destroys
	/// itself when it finishes.
	/// </summary>
	private void InitIntroAnimation()
	{
		this.SwirlSwooshAnimation.AnimationCompleted = OnAnimationComplete;
		this.SwirlSwooshAnimation.Play();
	}
}
