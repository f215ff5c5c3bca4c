using UnityEngine;

/// <summary>
/// The text colours the UI shares. INVISIBLE is white with zero alpha.
/// </summary>
public static class ColorPallette
{
	public static readonly Color GREEN_COLOR = new Color(0.38f, 0.8f, 0.2f, 1f);
	public static readonly Color RED_COLOR = new Color(0.9f, 0.2f, 0.16f, 1f);
	public static readonly Color ORANGE_COLOR = new Color(1f, 0.6f, 0.1f, 1f);
	public static readonly Color DARK_GREEN_COLOR = new Color(0.16f, 0.5f, 0.1f, 1f);
	public static readonly Color DARK_RED_COLOR = new Color(0.6f, 0.08f, 0.06f, 1f);
	public static readonly Color INVISIBLE = new Color(1f, 1f, 1f, 0f);
}
