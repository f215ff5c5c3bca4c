using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pace-setter's look: the attachment for each slot name, and a colour for each of the
/// PlayerSkin, PlayerHair, YakFur and YakBones classes.
/// </summary>
public class FlagbearerSkin
{
	public Dictionary<string, string> skin = new Dictionary<string, string>();
	public Dictionary<YakSkinItemClass, Color> colors = new Dictionary<YakSkinItemClass, Color>();
}
