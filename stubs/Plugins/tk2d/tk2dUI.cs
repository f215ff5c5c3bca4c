// Stand-in for the 2D Toolkit (tk2d) UI controls the code drives: a scrollable area that keeps its
// lengths and scroll value, a scroll bar, and a text input whose focus opens the on-screen keyboard.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] private float _contentLength;
	[SerializeField] private float _visibleAreaLength = 1f;
	[SerializeField] private float _value;

	public float ContentLength { get { return _contentLength; } set { _contentLength = value; } }
	public float VisibleAreaLength { get { return _visibleAreaLength; } set { _visibleAreaLength = value; } }
	/// <summary>The scroll position, 0 (top) to 1 (bottom).</summary>
	public float Value { get { return _value; } set { _value = Mathf.Clamp01(value); } }

	public void SetScrollPercentWithoutEvent(float percent) { Value = percent; }

	/// <summary>The height the renderers below this object cover, 0 when there are none.</summary>
	public float MeasureContentLength()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		if (renderers.Length == 0) return 0;
		Bounds b = renderers[0].bounds;
		foreach (Renderer r in renderers) b.Encapsulate(r.bounds);
		return b.size.y;
	}
}

public class tk2dUIScrollbar : MonoBehaviour { }

public class tk2dUITextInput : MonoBehaviour
{
	/// <summary>The text mesh that shows what is typed, if any.</summary>
	public tk2dTextMesh inputLabel;

	[System.NonSerialized]
	public TouchScreenKeyboard keyboard;

	private string _text = "";
	private bool _focus;

	public string Text { get { return _text; } set { _text = value; if (inputLabel != null) inputLabel.text = value; } }
	public bool IsFocus { get { return _focus; } }

	public void SetFocus(bool focus)
	{
		_focus = focus;
		if (focus) keyboard = TouchScreenKeyboard.Open(_text);
	}

	private void Update()
	{
		if (_focus && keyboard != null && keyboard.text != _text) Text = keyboard.text;
	}
}
