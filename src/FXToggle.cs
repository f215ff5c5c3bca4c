/*
 * Keeps a toggle button in step with the global sound-effects setting: it shows the current
 * setting at startup, and each toggle plays a click sound and stores the new value.
 */
using UnityEngine;

[RequireComponent(typeof(ToggleButton))]
public class FXToggle : MonoBehaviour
{
    private ToggleButton _button;

    private void Awake()
    {
        _button = gameObject.GetComponent<ToggleButton>();
        _button.ON_TOGGLED.Add(gameObject, "OnToggled");
        _button.SetStatus(Sound.FXEnabled);
    }

    private void OnToggled(bool value)
    {
        Sound.PlayFX(FX.Button_3, 1, true);
        Sound.FXEnabled = value;
    }
}
