/*
 * A single clickable color swatch turns its press into a selection signal carrying itself, shows a
 * border while selected, and reports its size from the border sprite.
 */
using UnityEngine;

public class SwatchView : Clickable
{
	[SerializeField]
	private tk2dSprite BorderSprite;
	[SerializeField]
	private tk2dSprite BorderShadowSprite;
	[SerializeField]
	private tk2dSprite SwatchSprite;
	[SerializeField]
	private tk2dSprite SwatchShadow;

	public Signal ON_SELECTED = new Signal(typeof(SwatchView));

	private Color _color;

	private void Awake()
	{
		ON_PRESS.Add(gameObject, "OnSelected");
	}

	private void OnSelected()
	{
		ON_SELECTED.Dispatch(this);
	}

	public bool selected {
		set {
			// Selection shows the border and its shadow and hides the plain swatch shadow, so the
			// two looks never overlap.
			SwatchShadow.renderer.enabled 		= !value;
			BorderSprite.renderer.enabled 	= value;
			BorderShadowSprite.renderer.enabled = value;
		}
	}

	public Color color {
		get {return _color;}
		set {
			_color = value;
			SwatchSprite.color = value;
		}
	}

	/// <summary>
	/// Sizes come from the border renderer's world bounds, which SwatchController uses to space the
	/// grid.
	/// </summary>
	public float width {
		get { return BorderSprite.renderer.bounds.size.x; }
	}
	public float height {
		get { return BorderSprite.renderer.bounds.size.y; }
	}
}
