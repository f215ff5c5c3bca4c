/*
 * Starts the trailer level: a click selects Mountain.Trailer and loads the Play scene.
 */
using UnityEngine;

public class TrailerLevelButton : MonoBehaviour {

	private ClickButton button;
	
	private void Awake(){
		this.button = this.GetComponent<ClickButton>();
		this.button.ON_CLICK.Add(this.gameObject, "OnClick");
	}
	
	private void OnClick(){
		ProgressModel.CurrentMountain = Mountain.Trailer;
		SceneManager.ChangeScene("Play");
	}
}
