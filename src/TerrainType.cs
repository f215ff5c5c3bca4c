using UnityEngine;

/// <summary>
/// Regular is 0 and therefore the default for unset fields.
/// </summary>
public enum TerrainType { Regular, Ice }
