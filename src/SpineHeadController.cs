/*
 * Applies only head-related skin items (eyes, face detail, head, nose) to a Spine skeleton by
 * setting each of the item class's slots to that item's attachment.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpineHeadController : MonoBehaviour {

	private SkeletonAnimation SpineAnimation;

	private void Awake(){
		SpineAnimation = GetComponent<SkeletonAnimation>();
	}

	public void ApplySkin(List<YakSkinItem> skin){

		foreach(YakSkinItem item in skin){		
			// Items of other classes are skipped, so body items in the same list leave the head
			// untouched.
			YakSkinItemClass itemClass = MarketConstants.GetSkinItemClass(item);
			if( itemClass == YakSkinItemClass.PlayerEyes ||
				itemClass == YakSkinItemClass.PlayerFaceDetail ||
				itemClass == YakSkinItemClass.PlayerHead ||
				itemClass == YakSkinItemClass.PlayerNose 
			){
				List<SkinSlot> slots = MarketConstants.GetClassSlots(itemClass);
				foreach(SkinSlot slot in slots){
					string attachment = slot.GetAttachment(item);
					string slotName = slot.slotName;
					
					// Every slot of the class is set, so an item replaces the previous attachments
					// in those slots.
					SpineAnimation.skeleton.SetAttachment(slotName, attachment);
				}
			}

		}
	}
}
