/*
 * A scroll area wrapper re-broadcasts scroll events on a static signal, sizes the scrollable
 * content, and switches the whole scroller between usable and faded.
 */
using UnityEngine;

public class ScrollerController : MonoBehaviour
{
	[SerializeField]
	private tk2dUIScrollbar ScrollBar;
	[SerializeField]
	private tk2dSlicedSprite NuggetDown;
	[SerializeField]
	private tk2dSlicedSprite NuggetUp;
	[SerializeField]
	private tk2dSlicedSprite Nugget;
	[SerializeField]
	private tk2dUIScrollableArea ScrollableArea;

	/// <summary>
	/// Static, so any listener hears scrolling from every ScrollerController.
	/// </summary>
	public static Signal ON_SCROLLING = new Signal();

	private static Color INVISIBLE = new Color(1f, 1f, 1f, 0f);
	private static Color VISIBLE = new Color(1f, 1f, 1f, 1f);
	private static Color FADED = new Color(1f, 1f, 1f, .5f);

	private void Awake()
	{
	}

	public void OnScroll(tk2dUIScrollableArea scroller)
	{
		ON_SCROLLING.Dispatch();
	}

	public void UpdateContent(float extrapadding = 0)
	{
		// The measured length is quartered before padding is added; a measured 800 with padding 20
		// gives 800 / 4 + 20 = 220.
		ScrollableArea.ContentLength = ScrollableArea.MeasureContentLength() / 4f + extrapadding;
	}

	public bool IsEnabled {
		set {
			ScrollBar.enabled = value;
			ScrollableArea.enabled = value;
			// Turning off every child collider stops touches reaching the scroller while it is
			// disabled.
			foreach(BoxCollider collider in GetComponentsInChildren<BoxCollider>())
				collider.enabled = value;

			tk2dSlicedSprite[] sprites = GetComponentsInChildren<tk2dSlicedSprite>();

			if(!value) {
				foreach(tk2dSlicedSprite sprite in sprites)
					sprite.color = FADED;
				// These come after the fading loop, so the scroll nuggets end up invisible even if
				// they are among the child sliced sprites.
				NuggetUp.color	= INVISIBLE;
				Nugget.color	= INVISIBLE;
				NuggetDown.color 	= INVISIBLE;
			} else {
				NuggetUp.color	= VISIBLE;
				Nugget.color	= VISIBLE;
				NuggetDown.color 	= VISIBLE;
				foreach(tk2dSlicedSprite sprite in sprites)
					sprite.color = VISIBLE;
			}
		}
	}
}
