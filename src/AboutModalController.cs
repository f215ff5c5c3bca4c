/*
 * Wires a modal panel's buttons: two open external web pages, and close deactivates the panel's
 * own GameObject, hiding it.
 */
using UnityEngine;

public class AboutModalController : MonoBehaviour {

	[SerializeField]
	ClickButton CloseButton;

	[SerializeField] 
	ClickButton ML_Button;

	[SerializeField]
	ClickButton BH_Button;


	private void Start()
	{
		// Handlers are registered by name, so each string must match one of the private methods
		// below.
		CloseButton.ON_CLICK.Add( this.gameObject, "OnClose" );
		ML_Button.ON_CLICK.Add( this.gameObject, "OnLorraNor" );
		BH_Button.ON_CLICK.Add( this.gameObject, "OnCyvaNia" );
	}

	private void OnLorraNor()
	{
		Application.OpenURL( "http://www.studio-one.example" );
	}

	private void OnCyvaNia()
	{
		Application.OpenURL( "http://www.studio-two.example" );
	}

	private void OnClose()
	{
		this.gameObject.SetActive( false );
	}
}
