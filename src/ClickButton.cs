using UnityEngine;

/// <summary>
/// A Clickable that dispatches ON_CLICK on release. A disabled button turns its collider off, so
/// touches pass through it; an unclickable one still takes touches but sends no click.
/// </summary>
public class ClickButton : Clickable
{
	public Signal ON_CLICK = new Signal();

	private bool _isEnabled = true;
	private bool _isClickable = true;

	private void Awake()
	{
		ON_RELEASE.Add(gameObject, "OnClickButtonRelease");
	}

	private void OnClickButtonRelease()
	{
		if(!_isEnabled || !_isClickable) return;
		Sound.PlayFX(FX.Button_1);
		ON_CLICK.Dispatch();
	}

	public bool isEnabled
	{
		get { return _isEnabled; }
		set
		{
			_isEnabled = value;
			collider2D.enabled = value;
		}
	}

	public bool isClickable
	{
		set { _isClickable = value; }
	}

	public bool ClickEnabled
	{
		set { _isClickable = value; }
	}
}
