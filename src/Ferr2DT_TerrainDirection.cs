using UnityEngine;

/// <summary>
/// Describes the various texture directions available for texturing the terrain.
/// </summary>
public enum Ferr2DT_TerrainDirection
{
	/// <summary>
	/// The texture will be mapped perpendicular to the mesh.
	/// </summary>
	Top,
	/// <summary>
	/// These take values 1, 2 and 3; None stays at 100, apart from them.
	/// </summary>
	Left,
	Right,
	Bottom,
	/// <summary>
	/// The texture will be projected from above.
	/// </summary>
	None = 100
}
