// Stand-in for the Spine runtime's skeleton, slots, skins, attachments and atlas page: plain.
// There is no skeleton data: a slot is made on first use and every attachment name exists.
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
		public List<Slot> slots = new List<Slot>();
		public Skin Skin;

		public Slot FindSlot(string slotName)
		{
			Slot slot = slots.Find(s => s.name == slotName);
			if (slot == null)
			{
				slot = new Slot(slotName);
				slots.Add(slot);
			}
			return slot;
		}

		public void SetSkin(string skinName) { Skin = new Skin(skinName); }

		/// <summary>A null name empties the slot.</summary>
		public void SetAttachment(string slotName, string attachmentName)
		{
			FindSlot(slotName).attachment = GetAttachment(slotName, attachmentName);
		}

		public Attachment GetAttachment(string slotName, string attachmentName)
		{
			return attachmentName == null ? null : new RegionAttachment(attachmentName);
		}
	}

	public class Slot
	{
		internal string name;
		public Attachment attachment;
		public float R = 1, G = 1, B = 1, A = 1;

		public Slot(string name) { this.name = name; }

		public void SetColor(UnityEngine.Color c)
		{
			R = c.r; G = c.g; B = c.b; A = c.a;
		}
	}

	public class Skin
	{
		public string Name;
		public Skin(string name) { Name = name; }
	}

	public abstract class Attachment
	{
		public string Name;
		protected Attachment(string name) { Name = name; }
	}

	public class RegionAttachment : Attachment { public RegionAttachment(string name) : base(name) { } }
	public class MeshAttachment : Attachment { public MeshAttachment(string name) : base(name) { } }
	public class SkinnedMeshAttachment : Attachment { public SkinnedMeshAttachment(string name) : base(name) { } }
	public class BoundingBoxAttachment : Attachment { public BoundingBoxAttachment(string name) : base(name) { } }

	public class AtlasPage
	{
		public string name;
	}

	/// <summary>An animation's fired event: named by the code only.</summary>
	public class Event { }
}
