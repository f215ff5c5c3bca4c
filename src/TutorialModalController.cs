/*
 * Shows a tutorial tip when a pickup fires and freezes time at scale 0 until Got It or Skip is
 * pressed; both buttons restore scale 1 and hide the modal. The static isShowing flag lets other
 * code, such as the pause button, ignore input while a tip is up. Skip also dispatches ON_SKIPPED
 * and blocks every later tip from this controller.
 */
using UnityEngine;

public class TutorialModalController : MonoBehaviour 
{
	[SerializeField] tk2dSprite Modal;
	[SerializeField] ClickButton GotItButton;
	[SerializeField] ClickButton SkipButton;
	[SerializeField] tk2dTextMesh PlayerName;
	private bool _helpSkipped;
	public static bool isShowing = false;
	public static Signal ON_SKIPPED = new Signal();

	void Awake()
	{
		TutorialPickup.ON_PICKUP_TRIGGERED.Add(this.gameObject, "OnPickupTriggered");
		GotItButton.ON_CLICK.Add(this.gameObject, "OnGotIt");
		SkipButton.ON_CLICK.Add(this.gameObject, "OnSkip");
		Hide();
	}

	void Hide()
	{
		isShowing = false;
		SkipButton.gameObject.SetActive(false);
		GotItButton.gameObject.SetActive(false);
		Modal.gameObject.SetActive(false);
		PlayerName.gameObject.SetActive(false);
	}

	void Show(string modal)
	{
		isShowing = true;
		SkipButton.gameObject.SetActive(true);
		GotItButton.gameObject.SetActive(true);
		Modal.gameObject.SetActive(true);
		if(modal == "hello")
		{
			PlayerName.gameObject.SetActive(true);
			// Only the hello tip shows this line, built from the rider and yak names.
			PlayerName.text = "Oh Hello, " + PlayerModel.riderName + " + " + PlayerModel.yakName + "!";
		}
	}

	void OnPickupTriggered(string modal)
	{
		if(_helpSkipped)
			return;

		Modal.SetSprite("tip_" + modal);
		Time.timeScale = 0;
		Show(modal);
	}

	void OnGotIt()
	{
		Time.timeScale = 1;
		Hide();
	}

	void OnSkip()
	{
		ON_SKIPPED.Dispatch();
		_helpSkipped = true;
		Time.timeScale = 1;
		Hide();
	}
}
