using UnityEngine;

/// <summary>
/// Stop is value 0 and so the default for an unset field.
/// </summary>
public enum Ferr2D_LoopMode
{
	Stop, // Just stop dead
	Loop, // Just loop to the beginning
	Next // Load the next path
}
