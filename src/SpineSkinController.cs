/*
 * Dresses and tints a Spine skeleton and makes its eyes blink. The ApplySkin overloads set a whole
 * named skin, or per-slot attachments from a list of skin items or from a flagbearer slot
 * dictionary. The item lists are mapped through the MarketConstants class and slot tables. A Head
 * mode limits changes to face, hair and hat slots. UpdateColor and RecolorSlots tint slots. Awake
 * fetches the SkeletonAnimation that every other member uses, and Start finds the two eye slots
 * that the FixedUpdate blink logic reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

//
//	Applies skin to Spine yak/rider model
//

public class SpineSkinController : MonoBehaviour
{
	//
	//	Reference to animation controller
	//
	private SkeletonAnimation SpineAnimation;
	
	//
	//	Blink stuff
	//
	private const float BLINK_FREQUENCY = 0.000001f;
	/// <summary>
	/// Seconds a blink attachment is held before the stored open-eye attachment is put back.
	/// </summary>
	private const float BLINK_TIME = 0.1f;
	/// <summary>
	/// Time spent so far on the current blink of each figure; it is reset only when the open eye is
	/// restored.
	/// </summary>
	private float _yakBlinkCounter = 0.0f;
	private float _riderBlinkCounter = 0.0f;
	private bool _blinkEnabled = true;
	private Slot _riderEyeSlot;
	private Slot _yakEyeSlot;
	/// <summary>
	/// The last non-blink attachment seen in each eye slot, recorded by UpdateBlinking. Restoring
	/// is skipped whenever the skeleton has no attachment by the stored name, including this
	/// starting text.
	/// </summary>
	private string _currentRiderEyeAttachment = "null";
	private string _currentYakEyeAttachment = "null";
	
	public bool blinkEnabled
	{
		set
		{
			// On disabling, the rider eye is set back to its stored open attachment if the
			// skeleton has it, because the blink update that would restore it stops running; the
			// yak eye is left as it is.
			_blinkEnabled = value;
			
			//	If it happens to be in eyelids closed state when blink is disabled, re-enable eyes..
			if(!value && SpineAnimation.skeleton.GetAttachment("slot_rider_eye", _currentRiderEyeAttachment) != null)
			{
				SpineAnimation.skeleton.SetAttachment("slot_rider_eye", _currentRiderEyeAttachment);	
			}
		}
	}

	public enum SkinType {Full, Head};

	//
	//	Init
	//
	private void Awake()
	{
		SpineAnimation = GetComponent<SkeletonAnimation>();
	}

	private void Start()
	{
		// Looked up in Start, after Awake has fetched the skeleton. Either slot may be null, which
		// UpdateBlinking checks.
		_yakEyeSlot = SpineAnimation.skeleton.FindSlot("slot_eye");
		_riderEyeSlot = SpineAnimation.skeleton.FindSlot("slot_rider_eye");
	}
	
	//
	//	Advanced Rider and Yak Slots.. For now we'll support lazy single skin option..
	//
	public void ApplySkin(string skinname)
	{
		SpineAnimation.skeleton.SetSkin(skinname);
	}
	
	/// <summary>
	/// For each item, MarketConstants gives its class and the slots of that class, and each slot
	/// receives the attachment it names for that item. In Head mode only player eye, face detail,
	/// hair, nose and hat items are applied, and other slots are left unchanged. After the loop the
	/// rider hat slot is emptied, so any hat set here does not stay.
	/// </summary>
	public void ApplySkin(List<YakSkinItem> skin, SkinType type=SkinType.Full)
	{
		//	Set the player and yak
		foreach(YakSkinItem itm in skin)
		{
			YakSkinItemClass itemClass = MarketConstants.GetSkinItemClass(itm);
			
			//	Slots for this item
			List<SkinSlot> classSlots;
			
			//	Apply slot for the item
			if(type == SkinType.Head)
			{
				if(itemClass == YakSkinItemClass.PlayerEyes || itemClass == YakSkinItemClass.PlayerFaceDetail 
					|| itemClass == YakSkinItemClass.PlayerHair || itemClass == YakSkinItemClass.PlayerNose 
					|| itemClass == YakSkinItemClass.PlayerHat)
				{
					
					classSlots = MarketConstants.GetClassSlots(itemClass);
					
					foreach(SkinSlot ss in classSlots)
					{
						string attachment = ss.GetAttachment(itm);	
						string slotname = ss.slotName;
						
						SpineAnimation.skeleton.SetAttachment(slotname, attachment);
					}
				}
			}
			else 
			{
				classSlots = MarketConstants.GetClassSlots(itemClass);
				
				foreach(SkinSlot ss in classSlots)
				{
					string attachment = ss.GetAttachment(itm);	
					string slotname = ss.slotName;
					
					SpineAnimation.skeleton.SetAttachment(slotname, attachment);
				}
			}
		}
		
		//	Clear out the rider hat
		SpineAnimation.skeleton.SetAttachment("slot_rider_hat", null);
	}
	
	public void RecolorSlots(Color c)
	{
		// Gives one color to every slot of the skeleton through Slot.SetColor.
		List<Slot> slots = SpineAnimation.skeleton.slots;
		
		foreach(var slot in slots)
		{
			slot.SetColor(c);	
		}
	}
	
	/// <summary>
	/// Assigns slots the same way as the overload above, but does not empty the rider hat. It then
	/// tints the skin, hair, fur and bone slot groups with the given colors, in Head mode too.
	/// </summary>
	public void ApplySkin(List<YakSkinItem> skin, Color HairColor, Color SkinColor, Color FurColor, Color BoneColor, SkinType type=SkinType.Full)
	{
		//	Set the player and yak
		foreach(YakSkinItem itm in skin)
		{
			YakSkinItemClass itemClass = MarketConstants.GetSkinItemClass(itm);
			
			//	Slots for this item
			List<SkinSlot> classSlots;
			
			//	Apply slot for the item
			if(type == SkinType.Head)
			{
				if(itemClass == YakSkinItemClass.PlayerEyes || itemClass == YakSkinItemClass.PlayerFaceDetail 
					|| itemClass == YakSkinItemClass.PlayerHair || itemClass == YakSkinItemClass.PlayerNose 
					|| itemClass == YakSkinItemClass.PlayerHat)
				{
					
					classSlots = MarketConstants.GetClassSlots(itemClass);
					
					foreach(SkinSlot ss in classSlots)
					{
						string attachment = ss.GetAttachment(itm);	
						string slotname = ss.slotName;
						
						SpineAnimation.skeleton.SetAttachment(slotname, attachment);
					}
				}
			}
			else 
			{
				classSlots = MarketConstants.GetClassSlots(itemClass);
				
				foreach(SkinSlot ss in classSlots)
				{
					string attachment = ss.GetAttachment(itm);	
					string slotname = ss.slotName;
					
					SpineAnimation.skeleton.SetAttachment(slotname, attachment);
				}
			}
		}
		
		// Tinting changes slot colors rather than attachments, so it applies whichever items were
		// set above.
		UpdateColor(YakSkinItemClass.PlayerSkin, SkinColor);
		UpdateColor(YakSkinItemClass.PlayerHair, HairColor);
		UpdateColor(YakSkinItemClass.YakFur, FurColor);
		UpdateColor(YakSkinItemClass.YakBones, BoneColor);
	}
	
	public void ApplySkin(FlagbearerSkin fbskin, SkinType type=SkinType.Full)
	{
		// fbskin.skin maps slot names to attachment names. Full mode sets every entry, while Head
		// mode sets only the six rider face, hair and hat slots listed below.
		foreach(string s in fbskin.skin.Keys)
		{
			if(type == SkinType.Full)
			{
				SpineAnimation.skeleton.SetAttachment(s, fbskin.skin[s]);	
			}
			else if(type == SkinType.Head)
			{
				if(s == "slot_rider_hair"
					|| s == "slot_rider_eyebrow"
					|| s == "slot_rider_nose"
						|| s == "slot_rider_beard"
						|| s == "slot_rider_eye"
						|| s == "slot_rider_hat")
				{
					SpineAnimation.skeleton.SetAttachment(s, fbskin.skin[s]);
				}
			}
		}
		
		// All four colors are read from fbskin.colors whatever the mode.
		UpdateColor(YakSkinItemClass.PlayerSkin, fbskin.colors[YakSkinItemClass.PlayerSkin]);
		UpdateColor(YakSkinItemClass.PlayerHair, fbskin.colors[YakSkinItemClass.PlayerHair]);
		UpdateColor(YakSkinItemClass.YakFur, fbskin.colors[YakSkinItemClass.YakFur]);
		UpdateColor(YakSkinItemClass.YakBones, fbskin.colors[YakSkinItemClass.YakBones]);
	}
	
	//
	//	Set an attachment by slot name, with logging
	//
	public void SetAttachment(string slot, string attachment)
	{
		Debug.Log("SET ATTACHMENT: " + slot + " / " + attachment);
		SpineAnimation.skeleton.SetAttachment(slot, attachment);
	}
	
	//
	//	Updates the blink tween
	//
	private void FixedUpdate()
	{
		// Blinking runs on the fixed step, so BLINK_TIME is counted in Time.fixedDeltaTime steps.
		if(_blinkEnabled)
		{
			UpdateBlinking();
		}
	}
	
	//
	//	Resync attachments with animation blink calls..
	//	Dirty, but works with tweened blink calls and timed calls with fixedUpdate...
	//
	private void UpdateBlinking()
	{
		// Without a rider eye slot the method returns here, so the yak eye does not blink either.
		if(_riderEyeSlot == null)
		{
			return;
		}
		
		//	Rider
		if(_riderEyeSlot != null && _riderEyeSlot.attachment != null)
		{
			// While the blink attachment is shown, time builds up until it passes BLINK_TIME; for
			// example, six 0.02 s steps give 0.12 > 0.1. Then the stored open eye is restored and
			// the counter cleared.
			if(_riderEyeSlot.attachment.Name == "rider_eye_BLINK")
			{
				_riderBlinkCounter += Time.fixedDeltaTime;
			
				//	Close that slot if its open and ready
				if(_riderBlinkCounter > BLINK_TIME && SpineAnimation.skeleton.GetAttachment("slot_rider_eye", _currentRiderEyeAttachment) != null)
				{
					SpineAnimation.skeleton.SetAttachment("slot_rider_eye", _currentRiderEyeAttachment);	
					_riderBlinkCounter = 0.0f;
				}
			}
			else
			{
				// Any other attachment counts as the open eye and is stored for the later restore.
				_currentRiderEyeAttachment = _riderEyeSlot.attachment.Name;
				
				// Random.Range(0, 100) returns an integer from 0 to 99, so this holds only for 0,
				// giving about a 1 in 100 chance of a blink each fixed step.
				if(Random.Range(0, 100) < BLINK_FREQUENCY)
				{
					SpineAnimation.skeleton.SetAttachment("slot_rider_eye", "rider_eye_BLINK");
				}	
			}
		}
		
		//	Yak..
		if(_yakEyeSlot != null && _yakEyeSlot.attachment != null)
		{
			// The yak eye follows the same cycle, with "blink" as its closed attachment.
			if(_yakEyeSlot.attachment.Name == "blink")
			{
				_yakBlinkCounter += Time.fixedDeltaTime;
			
				//	Close that slot if its open and ready
				if(_yakBlinkCounter > BLINK_TIME && SpineAnimation.skeleton.GetAttachment("slot_eye", _currentYakEyeAttachment) != null)
				{
					SpineAnimation.skeleton.SetAttachment("slot_eye", _currentYakEyeAttachment);	
					_yakBlinkCounter = 0.0f;
				}
			}
			else
			{
				_currentYakEyeAttachment = _yakEyeSlot.attachment.Name;
				
				if(Random.Range(0, 100) < BLINK_FREQUENCY)
				{
					SpineAnimation.skeleton.SetAttachment("slot_eye", "blink");
				}	
			}
		}
	}
	
	
	//
	//	Update by slot name...
	//
	public void UpdateSlot(string slot, string attachment)
	{
		// Sets the attachment like SetAttachment above, but without logging.
		SpineAnimation.skeleton.SetAttachment(slot, attachment);
	}
	
	public void RecolorSlots(List<SkinSlot> slots, Color color)
	{				
		foreach(SkinSlot s in slots)
		{
			// Slots missing from this skeleton are skipped. Only R, G and B change, so each slot
			// keeps its alpha.
			if(SpineAnimation.skeleton.FindSlot(s.slotName) != null)
			{
				SpineAnimation.skeleton.FindSlot(s.slotName).R = color.r;
				SpineAnimation.skeleton.FindSlot(s.slotName).G = color.g;
				SpineAnimation.skeleton.FindSlot(s.slotName).B = color.b;
			}
		}
		
	}
	
	public void UpdateColor(YakSkinItemClass item, Color color)
	{
		// One item class can map to several slots, so a single call tints all of them.
		List<SkinSlot> classSlots = MarketConstants.GetClassSlots(item);
		
		foreach(SkinSlot s in classSlots)
		{
			if(SpineAnimation.skeleton.FindSlot(s.slotName) != null)
			{
				SpineAnimation.skeleton.FindSlot(s.slotName).R = color.r;
				SpineAnimation.skeleton.FindSlot(s.slotName).G = color.g;
				SpineAnimation.skeleton.FindSlot(s.slotName).B = color.b;
			}
		}
	}
	
	//
	//	REDUNDANT BELOW HERE
	//
	private void Rescale(float scale)
	{
		Transform t = transform;
		
		var bakedObject = new GameObject(t.name + "_Baked");
		Transform bakedTransform = bakedObject.transform;
		bakedTransform.position = t.position;
		bakedTransform.rotation = t.rotation;
		bakedTransform.localScale = Vector3.one;
		
		var mesh = GetComponent<MeshFilter>().mesh;
		var verts = mesh.vertices;
		for (var i = 0; i < verts.Length; i++)
			verts[i] = Bake(t, bakedTransform, verts[i]);
	}
	
	private Vector3 Bake(Transform aOld, Transform aNew, Vector3 aPos)
	{
		var world = aOld.TransformPoint(aPos);
		return aNew.InverseTransformPoint(world);
	}
	
}
