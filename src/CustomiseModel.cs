using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The look being put together on the Profile screen: one item per class. Each change dispatches
/// ON_CUSTOMISED_STATE_UPDATED with the whole state by class.
/// </summary>
public class CustomiseModel
{
	public static Signal ON_CUSTOMISED_STATE_UPDATED = new Signal(typeof(Dictionary<YakSkinItemClass, YakSkinItem>));

	private static Dictionary<YakSkinItemClass, YakSkinItem> _state = new Dictionary<YakSkinItemClass, YakSkinItem>();

	public CustomiseModel()
	{
		_state = new Dictionary<YakSkinItemClass, YakSkinItem>();
	}

	/// <summary>
	/// Starts again from the given skin.
	/// </summary>
	public static void Init(List<YakSkinItem> skin)
	{
		_state = new Dictionary<YakSkinItemClass, YakSkinItem>();
		foreach(YakSkinItem item in skin)
		{
			_state[MarketConstants.GetSkinItemClass(item)] = item;
		}
		ON_CUSTOMISED_STATE_UPDATED.Dispatch(_state);
	}

	/// <summary>
	/// The item takes the place of the one of its class.
	/// </summary>
	public static void AddItemToSavedState(YakSkinItem item)
	{
		_state[MarketConstants.GetSkinItemClass(item)] = item;
		ON_CUSTOMISED_STATE_UPDATED.Dispatch(_state);
	}

	public static List<YakSkinItem> GetSkin()
	{
		return new List<YakSkinItem>(_state.Values);
	}

	/// <summary>
	/// The item worn in that class; else the class's default item, else the first item value.
	/// </summary>
	public static YakSkinItem GetSkinnedItem(YakSkinItemClass iClass)
	{
		if(_state.ContainsKey(iClass))
		{
			return _state[iClass];
		}
		foreach(YakSkinItem item in MarketConstants.GetDefaultSkin())
		{
			if(MarketConstants.GetSkinItemClass(item) == iClass)
			{
				return item;
			}
		}
		return default(YakSkinItem);
	}
}
