using UnityEngine;

/// <summary>
/// Defines the overall fill mode of the terrain. This was mostly created for artistic control over how the
/// surface of the terrain is filled.
/// </summary>
public enum Ferr2DT_FillMode
{
	/// <summary>
	/// Connects the ends of the terrain, which allows you to use Ferr2DT_TerrainDirection.None on the
	/// default fill mesh. This is what you'd want for regular ground terrain.
	/// </summary>
	Closed,
	/// <summary>
	/// Fills using a skirt at the edges of the terrain.
	/// </summary>
	Skirt,
	/// <summary>
	/// Doesn't fill in the mesh. This is helpful when you want the terrain to only contain fill and surface meshes.
	/// </summary>
	None,
	/// <summary>
	/// Creates an inverted closed fill style.
	/// </summary>
	InvertedClosed,
	/// <summary>
	/// If the mesh is closed, there will only be a fill no default fill.
	/// </summary>
	FillOnlyClosed,
	/// <summary>
	/// If the mesh is using the skirt setting, there will only be a fill no default fill.
	/// </summary>
	FillOnlySkirt,
}
