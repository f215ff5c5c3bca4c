/*
 * Runs a powerup button. Setting type to Cat, Doubler, Eagle, Magnet, Shield or Sloth skins the
 * clipped sprite as icons_ plus the lower-case name and scales it up from zero over 0.6 s. Any
 * other type deactivates the object. A click disables the collider and dispatches the signal.
 */
using UnityEngine;
using Holoville.HOTween;

public class PowerupButton : MonoBehaviour
{
	tk2dClippedSprite ButtonSprite;
	Rect _clipRect = new Rect(0, 0, 1, 1);
	[SerializeField] ClickButton Button;

	public Signal OnPowerupActiveSignal = new Signal();

	void Awake()
	{
		Button.ON_CLICK.Add(this.gameObject, "OnButtonClicked");
		ButtonSprite = Button.gameObject.GetComponent<tk2dClippedSprite>();
		ButtonSprite.renderer.enabled = false;
	}

	void OnButtonClicked()
	{
		Button.collider2D.enabled = false;
		OnPowerupActiveSignal.Dispatch();
	}

	public PowerupType type
	{
		set{
			switch(value)
			{
				case PowerupType.Cat:
				case PowerupType.Doubler:
				case PowerupType.Eagle:
				case PowerupType.Magnet:
				case PowerupType.Shield:
				case PowerupType.Sloth:
					SkinGraphics(value);
					AnimateIn();
					break;
				default:
					this.gameObject.SetActive(false);
					break;
			}
		}
	}

	public void UpdateMask(float percent)
	{
		// percent runs from 0 to 100, so 25 sets the clip height to 0.25.
		this._clipRect.height = percent/100;
		ButtonSprite.ClipRect = this._clipRect;
	}

	private void SkinGraphics(PowerupType type)
	{
		string spriteName = "icons_" + type.ToString().ToLower();
		ButtonSprite.SetSprite(spriteName);

		ButtonSprite.renderer.enabled = true;
	}

	private void AnimateIn()
	{
		
		this.gameObject.transform.localScale = new Vector3(0, 0, 0);

		HOTween.To(this.gameObject.transform, 0.6f, new TweenParms()
		   		   .Prop("localScale", new Vector3(1, 1, 1))
		   		   .Ease(EaseType.EaseOutQuad));
	}
}
