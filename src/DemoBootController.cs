using UnityEngine;

//
//	Select screen for the demo
//
public class DemoBootController : MonoBehaviour 
{
	[SerializeField] private ClickButton SelectButton;
	[SerializeField] private ClickButton CreateButton;
	[SerializeField] private GameObject PlayerSelectPanel;
	[SerializeField] private ClickButton CloseButton;
	
	//
	//	Init
	//
	private void Awake()
	{
		// Handlers are registered by name, so these strings must match the method names below.
		CreateButton.ON_CLICK.Add(gameObject, "OnCreate");
		SelectButton.ON_CLICK.Add(gameObject, "OnSelect");
		CloseButton.ON_CLICK.Add(gameObject, "OnClose");
		
		// The select panel starts hidden and opens only through OnSelect.
		PlayerSelectPanel.SetActive(false);
	}
	
	//
	//	Event creaate profile button
	//
	private void OnCreate()
	{
		SceneManager.ChangeScene("Profile");
	}
	
	//
	//	Event select profile button
	//
	private void OnSelect()
	{
		PlayerSelectPanel.SetActive(true);
	}
	
	//
	//	Close select panel
	//
	private void OnClose()
	{
		PlayerSelectPanel.SetActive(false);
	}
}
