using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A skeleton slot and the attachment each item puts in it. An item with no entry gives null,
/// which clears the slot.
/// </summary>
public class SkinSlot
{
	public string slotName;

	private Dictionary<YakSkinItem, string> _attachments = new Dictionary<YakSkinItem, string>();

	public SkinSlot(string SlotName)
	{
		slotName = SlotName;
	}

	/// <summary>
	/// A second call for the same item replaces the first.
	/// </summary>
	public void AddAttachment(YakSkinItem item, string attachment)
	{
		_attachments[item] = attachment;
	}

	public string GetAttachment(YakSkinItem item)
	{
		string attachment;
		if (_attachments.TryGetValue(item, out attachment))
			return attachment;
		return null;
	}
}
