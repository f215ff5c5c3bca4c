/*
 * Hides its own GameObject when the close button, registered in Awake, is clicked.
 */
using UnityEngine;

public class SettingsModalController : MonoBehaviour {

	[SerializeField]
	ClickButton CloseButton;

	void Awake () 
	{
		CloseButton.ON_CLICK.Add( this.gameObject, "OnClose" );
	}

	void OnClose()
	{
		this.gameObject.SetActive( false );
	}
}
