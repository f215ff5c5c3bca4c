/*
 * Reloads the Play scene on click unless the tutorial modal is showing, disabling the button
 * first.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

	ClickButton button;

	// Use this for initialization
	void Awake () {
		button = GetComponent<ClickButton>();
		button.ON_CLICK.Add( gameObject, "OnClick" );
	}

	void OnClick() {
		if (TutorialModalController.isShowing) {
			return;
		}
		button.isEnabled = false;
		SceneManager.ChangeScene( "Play" );		
	}
}
