/*
 * Clears any earlier listeners on the menu and level select buttons, then adds one-shot handlers
 * that change to the Stable or MountainSelect scene.
 */
using UnityEngine;

public class PauseModalController : MonoBehaviour {

	[SerializeField] ClickButton MenuButton;
	[SerializeField] ClickButton LevelSelectButton;

	void Awake()
	{
		MenuButton.ON_CLICK.RemoveAll();
		MenuButton.ON_CLICK.AddOnce(this.gameObject,"OnMenu");
		
		LevelSelectButton.ON_CLICK.RemoveAll();
		LevelSelectButton.ON_CLICK.AddOnce(this.gameObject,"OnLevelSelect");
	}

	void OnMenu()
	{
		SceneManager.ChangeScene("Stable");
	}

	void OnLevelSelect()
	{
		SceneManager.ChangeScene("MountainSelect");
	}
}
