/*
 * Two text inputs, used by index 0 for the rider name and 1 for the yak name, share a single
 * on-screen keyboard flow with a dismiss button. The name buttons focus one input, unfocus the
 * other and remember its keyboard; enabling the object focuses the first input. OnDismiss and
 * OnDisable unfocus the inputs, and FixedUpdate hides the dismiss button once the remembered
 * keyboard is done or no longer active.
 */
using UnityEngine;

public class TextInputController : MonoBehaviour
{
	[SerializeField]
	private tk2dUITextInput[] Inputs;
	[SerializeField]
	private ClickButton RiderNameButton;
	[SerializeField]
	private ClickButton YakNameButton;
	[SerializeField]
	private ClickButton DismissButton;

	/// <summary>
	/// Holds the keyboard of the most recently focused input so FixedUpdate and OnDismiss can check
	/// or close it.
	/// </summary>
	private TouchScreenKeyboard _activeKeyboard;

	private void Awake()
	{
		RiderNameButton.ON_CLICK.Add(gameObject, "OnRiderNameButtonClick");
		YakNameButton.ON_CLICK.Add(gameObject, "OnYakNameButtonClick");
		DismissButton.ON_CLICK.Add(gameObject, "OnDismiss");
	}

	private void OnDismiss()
	{
		foreach(tk2dUITextInput tIn in Inputs) 
		{
			tIn.SetFocus(false);
			// Each input's keyboard is closed and cleared so focusing it again opens a fresh one.
			if(tIn.keyboard != null) 
			{
				tIn.keyboard.active = false;
				tIn.keyboard = null;
			}
		}
		// The remembered keyboard is closed only if it has not already finished.
		if(_activeKeyboard != null && !_activeKeyboard.done)
		{
			_activeKeyboard.active = false;
			_activeKeyboard = null;
		}
		DismissButton.gameObject.SetActive(false);
	}

	private void OnRiderNameButtonClick()
	{
		Inputs[0].SetFocus(true);
		Inputs[1].SetFocus(false);
		// The keyboard is read after SetFocus, so it is the one the focus call left on the input.
		_activeKeyboard = Inputs[0].keyboard;
		DismissButton.gameObject.SetActive(true);
	}

	private void OnYakNameButtonClick()
	{
		Inputs[1].SetFocus(true);
		Inputs[0].SetFocus(false);
		_activeKeyboard = Inputs[1].keyboard;
		DismissButton.gameObject.SetActive(true);
	}

	private void OnEnable()
	{
		Inputs[0].SetFocus(true);
		_activeKeyboard = Inputs[0].keyboard;
		DismissButton.gameObject.SetActive(true);
	}
	private void OnDisable()
	{
		Debug.Log("ON DISABLE!");
		foreach(tk2dUITextInput tIn in Inputs) tIn.SetFocus(false);
	}


	private void FixedUpdate()
	{
		// Either a finished or an inactive keyboard means typing is over, so the dismiss button is
		// no longer needed.
		if((_activeKeyboard != null && _activeKeyboard.done) || (_activeKeyboard != null && !_activeKeyboard.active)) 
		{
			if(DismissButton.gameObject.activeSelf) DismissButton.gameObject.SetActive(false);
		}
	}

}
