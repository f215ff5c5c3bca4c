/*
 * Toggles pause on click unless a tutorial modal is showing, and treats a time scale of 0 as
 * paused. Pausing swaps the icon, dispatches true, shows the panel and sets music pitch to 0.
 * Resuming reverses this and sets the time scale to 1, or to the slow factor while Sloth is
 * active.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
	private ClickButton button;
	public static Signal ON_PAUSE_TOGGLE = new Signal(typeof(bool));
	[SerializeField]GameObject PausePanel;
	tk2dSprite sprite;

	void Awake()
	{
		PausePanel.SetActive(false);
		sprite = GetComponent<tk2dSprite>();
		button = GetComponent<ClickButton>();
		button.ON_CLICK.Add(this.gameObject, "OnClick");
	}

	void OnClick()
	{
		if(TutorialModalController.isShowing)
			return;
		
		if(!isPaused())
		{
			sprite.SetSprite("ui_play_btn");
			ON_PAUSE_TOGGLE.Dispatch(true);
			PausePanel.SetActive(true);
			Sound.MusicPitch = 0;
			Time.timeScale = 0;
		}
		else
		{
			sprite.SetSprite("ingame_pause-btn");
			ON_PAUSE_TOGGLE.Dispatch(false);
			PausePanel.SetActive(false);
			Sound.MusicPitch = 1;
			if(PlayerPowerupController.ActivePowerup != PowerupType.Sloth)
				Time.timeScale = 1;
			else
				Time.timeScale = PlayerPowerupController.SLOTH_SPEED;
		}
	}

	bool isPaused()
	{
		if(Time.timeScale == 0)
			return true;
		else
			return false;
	}
}
