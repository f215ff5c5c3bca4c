/*
 * The music toggle button is kept in step with the global Sound.MusicEnabled setting and writes
 * back to it when pressed.
 */
using UnityEngine;

[RequireComponent(typeof(ToggleButton))]
public class MusicToggle : MonoBehaviour
{
	private ToggleButton _button;

	private void Awake()
	{
		_button = gameObject.GetComponent<ToggleButton>();
		_button.ON_TOGGLED.Add(gameObject, "OnToggled");

		// The listener is added before this call, and SetStatus dispatches ON_TOGGLED, so
		// OnToggled also runs once here with the current setting.
		_button.SetStatus(Sound.MusicEnabled);
	}

	private void OnToggled(bool value)
	{
		Sound.PlayFX(FX.Button_3, 1f, true);
		Sound.MusicEnabled = value;
	}
}
