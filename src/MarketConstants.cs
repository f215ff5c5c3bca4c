/*
 * Builds one process-wide catalogue for a skin market, held in static fields. It has three parts:
 * a table from each item class to its named skin slots, where each slot maps the item values of
 * that class to attachment names; a registry of products grouped by class; and a registry of
 * currencies keyed by identifier. The first MarketConstants constructed fills the slot table, and
 * later constructions change nothing. Products and currencies arrive through the static AddProduct
 * and AddCurrency, which forward to that first instance, so an instance must exist before either
 * is called. The other static methods answer lookups by linear scans of the product lists and
 * return fixed fallbacks on a miss, such as 0, "Null", null or PlayerEyes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/*
	Everything that is customizable and the products that are available are stored here purely for reference purposes at the moment. 
	In your real time system I'm assuming the labels and slot names and other fields will likely live on an external server of your choosing.
*/
public class MarketConstants
{
	
	// static stuff -----------------//
	private static MarketConstants _instance;	
	
	// classes and the slots that make up that class
	private static readonly Dictionary<YakSkinItemClass, List<SkinSlot>> Classes = 
		new Dictionary<YakSkinItemClass, List<SkinSlot>>();

	// products and the slots that make up that product
	private static readonly Dictionary<YakSkinItemClass, List<Product>> Products = 
		new Dictionary<YakSkinItemClass, List<Product>>();

	// stores info about the different currencies that are 
	// available in your app. Private because only static methods that 
	// wrap these lists can be referenced externally
	private static readonly Dictionary<string, Currency> Currencies =
		new Dictionary<string, Currency>();
	
	/// <summary>
	/// Forwards to AddToProducts through _instance. If no MarketConstants has been constructed yet,
	/// _instance is null and this throws a NullReferenceException, so construction must come first.
	/// Nothing checks for duplicates, so adding the same product twice stores it twice.
	/// </summary>
	public static void AddProduct(Product p)
	{
		// _instance is only the receiver here. The product lands in the static Products table, so
		// every static getter sees it whichever instance exists.
		_instance.AddToProducts(p);
	}


	/// <summary>
	/// Follows the same ordering rule as AddProduct and needs _instance to be set. A currency whose
	/// identifier is already stored replaces the earlier one rather than sitting beside it.
	/// </summary>
	public static void AddCurrency(Currency c)
	{
		_instance.AddToCurrencies(c);
	}

	// --------------- end static stuff //
	
	public MarketConstants()
	{
		// Only the first construction registers itself and builds the slots. Any later instance
		// returns here with nothing done, so the slot table is never rebuilt or doubled, and those
		// extra objects are never reachable through _instance.
		if (_instance != null)
		{
			return;
		}
		// Set before the slot table is built, so the static forwarders work from this point on.
		// The static dictionaries already exist, because their initialisers run before the first
		// constructor.
		_instance = this;
		
		// Fills only Classes. Products and Currencies stay empty until AddProduct and AddCurrency
		// are called.
		AddSlotsToClasses();	
	}
	
	/// <summary>
	/// Registers slots in call order, so each class's list keeps the order written below. One slot
	/// name can be registered under several classes, such as slot_rider_hair under PlayerHair and
	/// PlayerHead, or slot_horn under YakBones and YakHorns. Each call builds a separate SkinSlot,
	/// so no two classes share a slot object. The first four groups register bare slots with no
	/// attachments, while the later groups map every item value of their class to an attachment
	/// name in each slot.
	/// </summary>
	private void AddSlotsToClasses()
	{
		//PLAYER SKIN
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_head");
		// PlayerSkin gets sixteen bare slots. Paired names such as slot_rider_bicep and
		// slot_rider_bicep2 are distinct strings, so each side is its own entry in the list.
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_ear");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_nose");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_torso");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_bicep");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_bicep2");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_fore");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_fore2");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_hand");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_hand2");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_thigh");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_thigh2");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_shin");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_shin2");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_foot");
		AddSlotToClass(YakSkinItemClass.PlayerSkin, "slot_rider_foot2");
		
		//YAK FUR
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_yakfront");
		// YakFur registers thirty-five bare slots. Several of them, namely slot_yakfront,
		// slot_scalp, slot_ear and slot_fur1 to slot_fur11, are registered again under YakBreed
		// below, where each new SkinSlot gets attachments.
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_yakmiddle");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_yakback");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_head");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur1");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur2");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur3");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur4");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur5");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur6");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur7");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur8");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur9");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur10");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur11");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur12");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur13");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur14");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur15");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur16");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur17");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur18");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur19");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fur20");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_bicep");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fore");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_thigh");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_shin");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_bicep2");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_fore2");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_thigh2");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_shin2");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_ear");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_scalp");
		AddSlotToClass(YakSkinItemClass.YakFur, "slot_mouth");

		//YAK BONES
		AddSlotToClass(YakSkinItemClass.YakBones, "slot_hoof");
		// YakBones lists six hoof and horn slots. slot_horn and slot_horn2 come back under
		// YakHorns as separate objects that carry attachment mappings.
		AddSlotToClass(YakSkinItemClass.YakBones, "slot_hindhoof");
		AddSlotToClass(YakSkinItemClass.YakBones, "slot_hoof2");
		AddSlotToClass(YakSkinItemClass.YakBones, "slot_hindhoof2");
		AddSlotToClass(YakSkinItemClass.YakBones, "slot_horn");
		AddSlotToClass(YakSkinItemClass.YakBones, "slot_horn2");
		
		//Player Hair 
		AddSlotToClass(YakSkinItemClass.PlayerHair, "slot_rider_hair");
		// PlayerHair reuses names that later carry attachments under PlayerHead, PlayerEyes and
		// PlayerFaceDetail. Here they stay bare.
		AddSlotToClass(YakSkinItemClass.PlayerHair, "slot_rider_eyebrow");
		AddSlotToClass(YakSkinItemClass.PlayerHair, "slot_rider_beard");

		// player head
		SkinSlot s1 = AddSlotToClass(YakSkinItemClass.PlayerHead, "slot_rider_hair");
		// This hair slot gets an entry for every Head_ and Hat_ item of the PlayerHead class.
		// Head_0 maps to the plain rider_hair name, and Head_A to Head_V map to the matching
		// lettered name.
		s1.AddAttachment(YakSkinItem.Head_0, "rider_hair");
		s1.AddAttachment(YakSkinItem.Head_A, "rider_hair_A");
		s1.AddAttachment(YakSkinItem.Head_B, "rider_hair_B");
		s1.AddAttachment(YakSkinItem.Head_C, "rider_hair_C");
		s1.AddAttachment(YakSkinItem.Head_D, "rider_hair_D");
		s1.AddAttachment(YakSkinItem.Head_E, "rider_hair_E");
		s1.AddAttachment(YakSkinItem.Head_F, "rider_hair_F");
		s1.AddAttachment(YakSkinItem.Head_G, "rider_hair_G");
		s1.AddAttachment(YakSkinItem.Head_H, "rider_hair_H");
		s1.AddAttachment(YakSkinItem.Head_I, "rider_hair_I");
		s1.AddAttachment(YakSkinItem.Head_J, "rider_hair_J");
		s1.AddAttachment(YakSkinItem.Head_K, "rider_hair_K");
		s1.AddAttachment(YakSkinItem.Head_L, "rider_hair_L");
		s1.AddAttachment(YakSkinItem.Head_M, "rider_hair_M");
		s1.AddAttachment(YakSkinItem.Head_N, "rider_hair_N");
		s1.AddAttachment(YakSkinItem.Head_O, "rider_hair_O");
		s1.AddAttachment(YakSkinItem.Head_P, "rider_hair_P");
		s1.AddAttachment(YakSkinItem.Head_Q, "rider_hair_Q");
		s1.AddAttachment(YakSkinItem.Head_R, "rider_hair_R");
		s1.AddAttachment(YakSkinItem.Head_S, "rider_hair_S");
		s1.AddAttachment(YakSkinItem.Head_T, "rider_hair_T");
		s1.AddAttachment(YakSkinItem.Head_U, "rider_hair_U");
		s1.AddAttachment(YakSkinItem.Head_V, "rider_hair_V");
		// From here on, every Hat_ item gives this slot the literal string "null", which is text
		// and not a null reference. The hat slot below mirrors this, so for any one PlayerHead
		// item exactly one of the two slots names a rider_ attachment. For example, Hat_C gives
		// "null" here and rider_hat_C there.
		s1.AddAttachment(YakSkinItem.Hat_A, "null");
		s1.AddAttachment(YakSkinItem.Hat_B, "null");
		s1.AddAttachment(YakSkinItem.Hat_C, "null");
		s1.AddAttachment(YakSkinItem.Hat_D, "null");
		s1.AddAttachment(YakSkinItem.Hat_E, "null");
		s1.AddAttachment(YakSkinItem.Hat_F, "null");
		s1.AddAttachment(YakSkinItem.Hat_G, "null");
		s1.AddAttachment(YakSkinItem.Hat_H, "null");
		s1.AddAttachment(YakSkinItem.Hat_I, "null");
		s1.AddAttachment(YakSkinItem.Hat_J, "null");
		s1.AddAttachment(YakSkinItem.Hat_K, "null");
		s1.AddAttachment(YakSkinItem.Hat_L, "null");
		s1.AddAttachment(YakSkinItem.Hat_M, "null");
		s1.AddAttachment(YakSkinItem.Hat_N, "null");
		s1.AddAttachment(YakSkinItem.Hat_O, "null");
		s1.AddAttachment(YakSkinItem.Hat_P, "null");
		s1.AddAttachment(YakSkinItem.Hat_Q, "null");
		s1.AddAttachment(YakSkinItem.Hat_R, "null");
		s1.AddAttachment(YakSkinItem.Hat_S, "null");
		s1.AddAttachment(YakSkinItem.Hat_T, "null");
		s1.AddAttachment(YakSkinItem.Hat_U, "null");
		s1.AddAttachment(YakSkinItem.Hat_V, "null");
		s1.AddAttachment(YakSkinItem.Hat_W, "null");
		s1.AddAttachment(YakSkinItem.Hat_X, "null");
		s1.AddAttachment(YakSkinItem.Hat_Y, "null");
		s1.AddAttachment(YakSkinItem.Hat_Z, "null");
		s1.AddAttachment(YakSkinItem.Hat_Z2, "null");
		
		// The second PlayerHead slot reverses the pattern. It maps every Head_ item to "null" and
		// every Hat_ item to a rider_hat name, including Hat_Z2 after Hat_Z.
		SkinSlot s2 = AddSlotToClass(YakSkinItemClass.PlayerHead, "slot_rider_hat");
		s2.AddAttachment(YakSkinItem.Head_0, "null");
		s2.AddAttachment(YakSkinItem.Head_A, "null");
		s2.AddAttachment(YakSkinItem.Head_B, "null");
		s2.AddAttachment(YakSkinItem.Head_C, "null");
		s2.AddAttachment(YakSkinItem.Head_D, "null");
		s2.AddAttachment(YakSkinItem.Head_E, "null");
		s2.AddAttachment(YakSkinItem.Head_F, "null");
		s2.AddAttachment(YakSkinItem.Head_G, "null");
		s2.AddAttachment(YakSkinItem.Head_H, "null");
		s2.AddAttachment(YakSkinItem.Head_I, "null");
		s2.AddAttachment(YakSkinItem.Head_J, "null");
		s2.AddAttachment(YakSkinItem.Head_K, "null");
		s2.AddAttachment(YakSkinItem.Head_L, "null");
		s2.AddAttachment(YakSkinItem.Head_M, "null");
		s2.AddAttachment(YakSkinItem.Head_N, "null");
		s2.AddAttachment(YakSkinItem.Head_O, "null");
		s2.AddAttachment(YakSkinItem.Head_P, "null");
		s2.AddAttachment(YakSkinItem.Head_Q, "null");
		s2.AddAttachment(YakSkinItem.Head_R, "null");
		s2.AddAttachment(YakSkinItem.Head_S, "null");
		s2.AddAttachment(YakSkinItem.Head_T, "null");
		s2.AddAttachment(YakSkinItem.Head_U, "null");
		s2.AddAttachment(YakSkinItem.Head_V, "null");
		s2.AddAttachment(YakSkinItem.Hat_A, "rider_hat_A");
		s2.AddAttachment(YakSkinItem.Hat_B, "rider_hat_B");
		s2.AddAttachment(YakSkinItem.Hat_C, "rider_hat_C");
		s2.AddAttachment(YakSkinItem.Hat_D, "rider_hat_D");
		s2.AddAttachment(YakSkinItem.Hat_E, "rider_hat_E");
		s2.AddAttachment(YakSkinItem.Hat_F, "rider_hat_F");
		s2.AddAttachment(YakSkinItem.Hat_G, "rider_hat_G");
		s2.AddAttachment(YakSkinItem.Hat_H, "rider_hat_H");
		s2.AddAttachment(YakSkinItem.Hat_I, "rider_hat_I");
		s2.AddAttachment(YakSkinItem.Hat_J, "rider_hat_J");
		s2.AddAttachment(YakSkinItem.Hat_K, "rider_hat_K");
		s2.AddAttachment(YakSkinItem.Hat_L, "rider_hat_L");
		s2.AddAttachment(YakSkinItem.Hat_M, "rider_hat_M");
		s2.AddAttachment(YakSkinItem.Hat_N, "rider_hat_N");
		s2.AddAttachment(YakSkinItem.Hat_O, "rider_hat_O");
		s2.AddAttachment(YakSkinItem.Hat_P, "rider_hat_P");
		s2.AddAttachment(YakSkinItem.Hat_Q, "rider_hat_Q");
		s2.AddAttachment(YakSkinItem.Hat_R, "rider_hat_R");
		s2.AddAttachment(YakSkinItem.Hat_S, "rider_hat_S");
		s2.AddAttachment(YakSkinItem.Hat_T, "rider_hat_T");
		s2.AddAttachment(YakSkinItem.Hat_U, "rider_hat_U");
		s2.AddAttachment(YakSkinItem.Hat_V, "rider_hat_V");
		s2.AddAttachment(YakSkinItem.Hat_W, "rider_hat_W");
		s2.AddAttachment(YakSkinItem.Hat_X, "rider_hat_X");
		s2.AddAttachment(YakSkinItem.Hat_Y, "rider_hat_Y");
		s2.AddAttachment(YakSkinItem.Hat_Z, "rider_hat_Z");
		s2.AddAttachment(YakSkinItem.Hat_Z2, "rider_hat_Z2");
		
		// player eyes
		SkinSlot s3 = AddSlotToClass(YakSkinItemClass.PlayerEyes, "slot_rider_eye");
		// The eye slot and the eyebrow slot below respond to the same Eyes_ values. Picking
		// Eyes_C, for example, maps slot_rider_eye to rider_eye_C and slot_rider_eyebrow to
		// rider_eyebrow_C, and Eyes_0 maps both to their unsuffixed names.
		s3.AddAttachment(YakSkinItem.Eyes_0, "rider_eye");
		s3.AddAttachment(YakSkinItem.Eyes_A, "rider_eye_A");
		s3.AddAttachment(YakSkinItem.Eyes_B, "rider_eye_B");
		s3.AddAttachment(YakSkinItem.Eyes_C, "rider_eye_C");
		s3.AddAttachment(YakSkinItem.Eyes_D, "rider_eye_D");
		s3.AddAttachment(YakSkinItem.Eyes_E, "rider_eye_E");
		s3.AddAttachment(YakSkinItem.Eyes_F, "rider_eye_F");
		s3.AddAttachment(YakSkinItem.Eyes_G, "rider_eye_G");
		s3.AddAttachment(YakSkinItem.Eyes_H, "rider_eye_H");
		s3.AddAttachment(YakSkinItem.Eyes_I, "rider_eye_I");
		s3.AddAttachment(YakSkinItem.Eyes_J, "rider_eye_J");
		s3.AddAttachment(YakSkinItem.Eyes_K, "rider_eye_K");
		s3.AddAttachment(YakSkinItem.Eyes_L, "rider_eye_L");
		s3.AddAttachment(YakSkinItem.Eyes_M, "rider_eye_M");
		s3.AddAttachment(YakSkinItem.Eyes_N, "rider_eye_N");
		s3.AddAttachment(YakSkinItem.Eyes_O, "rider_eye_O");
		s3.AddAttachment(YakSkinItem.Eyes_P, "rider_eye_P");
		s3.AddAttachment(YakSkinItem.Eyes_Q, "rider_eye_Q");
		s3.AddAttachment(YakSkinItem.Eyes_R, "rider_eye_R");
		s3.AddAttachment(YakSkinItem.Eyes_S, "rider_eye_S");
		s3.AddAttachment(YakSkinItem.Eyes_T, "rider_eye_T");
		
		// player eyebrows
		SkinSlot s4 = AddSlotToClass(YakSkinItemClass.PlayerEyes, "slot_rider_eyebrow");
		// slot_rider_eyebrow is also one of the bare PlayerHair slots above. This is a separate
		// SkinSlot object with its own mapping, so changing one does not affect the other.
		s4.AddAttachment(YakSkinItem.Eyes_0, "rider_eyebrow");
		s4.AddAttachment(YakSkinItem.Eyes_A, "rider_eyebrow_A");
		s4.AddAttachment(YakSkinItem.Eyes_B, "rider_eyebrow_B");
		s4.AddAttachment(YakSkinItem.Eyes_C, "rider_eyebrow_C");
		s4.AddAttachment(YakSkinItem.Eyes_D, "rider_eyebrow_D");
		s4.AddAttachment(YakSkinItem.Eyes_E, "rider_eyebrow_E");
		s4.AddAttachment(YakSkinItem.Eyes_F, "rider_eyebrow_F");
		s4.AddAttachment(YakSkinItem.Eyes_G, "rider_eyebrow_G");
		s4.AddAttachment(YakSkinItem.Eyes_H, "rider_eyebrow_H");
		s4.AddAttachment(YakSkinItem.Eyes_I, "rider_eyebrow_I");
		s4.AddAttachment(YakSkinItem.Eyes_J, "rider_eyebrow_J");
		s4.AddAttachment(YakSkinItem.Eyes_K, "rider_eyebrow_K");
		s4.AddAttachment(YakSkinItem.Eyes_L, "rider_eyebrow_L");
		s4.AddAttachment(YakSkinItem.Eyes_M, "rider_eyebrow_M");
		s4.AddAttachment(YakSkinItem.Eyes_N, "rider_eyebrow_N");
		s4.AddAttachment(YakSkinItem.Eyes_O, "rider_eyebrow_O");
		s4.AddAttachment(YakSkinItem.Eyes_P, "rider_eyebrow_P");
		s4.AddAttachment(YakSkinItem.Eyes_Q, "rider_eyebrow_Q");
		s4.AddAttachment(YakSkinItem.Eyes_R, "rider_eyebrow_R");
		s4.AddAttachment(YakSkinItem.Eyes_S, "rider_eyebrow_S");
		s4.AddAttachment(YakSkinItem.Eyes_T, "rider_eyebrow_T");

		// player nose
		SkinSlot s5 = AddSlotToClass(YakSkinItemClass.PlayerNose, "slot_rider_nose");
		// Nose_0 maps to the plain name and Nose_A to Nose_T to lettered names, the same
		// convention as the other lettered groups. slot_rider_nose also exists as a bare
		// PlayerSkin slot.
		s5.AddAttachment(YakSkinItem.Nose_0, "rider_nose");
		s5.AddAttachment(YakSkinItem.Nose_A, "rider_nose_A");
		s5.AddAttachment(YakSkinItem.Nose_B, "rider_nose_B");
		s5.AddAttachment(YakSkinItem.Nose_C, "rider_nose_C");
		s5.AddAttachment(YakSkinItem.Nose_D, "rider_nose_D");
		s5.AddAttachment(YakSkinItem.Nose_E, "rider_nose_E");
		s5.AddAttachment(YakSkinItem.Nose_F, "rider_nose_F");
		s5.AddAttachment(YakSkinItem.Nose_G, "rider_nose_G");
		s5.AddAttachment(YakSkinItem.Nose_H, "rider_nose_H");
		s5.AddAttachment(YakSkinItem.Nose_I, "rider_nose_I");
		s5.AddAttachment(YakSkinItem.Nose_J, "rider_nose_J");
		s5.AddAttachment(YakSkinItem.Nose_K, "rider_nose_K");
		s5.AddAttachment(YakSkinItem.Nose_L, "rider_nose_L");
		s5.AddAttachment(YakSkinItem.Nose_M, "rider_nose_M");
		s5.AddAttachment(YakSkinItem.Nose_N, "rider_nose_N");
		s5.AddAttachment(YakSkinItem.Nose_O, "rider_nose_O");
		s5.AddAttachment(YakSkinItem.Nose_P, "rider_nose_P");
		s5.AddAttachment(YakSkinItem.Nose_Q, "rider_nose_Q");
		s5.AddAttachment(YakSkinItem.Nose_R, "rider_nose_R");
		s5.AddAttachment(YakSkinItem.Nose_S, "rider_nose_S");
		s5.AddAttachment(YakSkinItem.Nose_T, "rider_nose_T");


		// player facial detail
		SkinSlot s6 = AddSlotToClass(YakSkinItemClass.PlayerFaceDetail, "slot_rider_beard");
		// The Facial_ items are numbered, but the attachment letters are not in step with them.
		// Facial_Four maps to rider_beard_D and Facial_Eight to rider_beard_I, because C and H go
		// to the face-detail slot instead, and Facial_Nine and Facial_Ten give this slot "null".
		s6.AddAttachment(YakSkinItem.Facial_One, "rider_beard");
		s6.AddAttachment(YakSkinItem.Facial_Two, "rider_beard_A");
		s6.AddAttachment(YakSkinItem.Facial_Three, "rider_beard_B");
		s6.AddAttachment(YakSkinItem.Facial_Four, "rider_beard_D");
		s6.AddAttachment(YakSkinItem.Facial_Five, "rider_beard_E");
		s6.AddAttachment(YakSkinItem.Facial_Six, "rider_beard_F");
		s6.AddAttachment(YakSkinItem.Facial_Seven, "rider_beard_G");
		s6.AddAttachment(YakSkinItem.Facial_Eight, "rider_beard_I");
		s6.AddAttachment(YakSkinItem.Facial_Nine, "null");
		s6.AddAttachment(YakSkinItem.Facial_Ten, "null");
		
		SkinSlot s7 = AddSlotToClass(YakSkinItemClass.PlayerFaceDetail, "slot_rider_facedetail");
		// This is the inverse of the beard slot: "null" for Facial_One to Facial_Eight, then
		// rider_beard_C and rider_beard_H for Facial_Nine and Facial_Ten. Each Facial_ item
		// therefore names a rider_beard attachment in exactly one of the two slots.
		s7.AddAttachment(YakSkinItem.Facial_One, "null");
		s7.AddAttachment(YakSkinItem.Facial_Two, "null");
		s7.AddAttachment(YakSkinItem.Facial_Three, "null");
		s7.AddAttachment(YakSkinItem.Facial_Four, "null");
		s7.AddAttachment(YakSkinItem.Facial_Five, "null");
		s7.AddAttachment(YakSkinItem.Facial_Six, "null");
		s7.AddAttachment(YakSkinItem.Facial_Seven, "null");
		s7.AddAttachment(YakSkinItem.Facial_Eight, "null");
		s7.AddAttachment(YakSkinItem.Facial_Nine, "rider_beard_C");
		s7.AddAttachment(YakSkinItem.Facial_Ten, "rider_beard_H");

		// player top
		SkinSlot s8 = AddSlotToClass(YakSkinItemClass.PlayerTop, "slot_rider_bicepcloth");
		// PlayerTop spreads one Tops_ value over five slots: two bicep cloth slots, two forearm
		// cloth slots and the top. For Tops_B, each slot maps to its own name ending in _B.
		s8.AddAttachment(YakSkinItem.Tops_0, "rider_bicepcloth");
		s8.AddAttachment(YakSkinItem.Tops_A, "rider_bicepcloth_A");
		s8.AddAttachment(YakSkinItem.Tops_B, "rider_bicepcloth_B");
		s8.AddAttachment(YakSkinItem.Tops_C, "rider_bicepcloth_C");
		s8.AddAttachment(YakSkinItem.Tops_D, "rider_bicepcloth_D");
		s8.AddAttachment(YakSkinItem.Tops_E, "rider_bicepcloth_E");
		s8.AddAttachment(YakSkinItem.Tops_F, "rider_bicepcloth_F");
		s8.AddAttachment(YakSkinItem.Tops_G, "rider_bicepcloth_G");
		s8.AddAttachment(YakSkinItem.Tops_H, "rider_bicepcloth_H");
		s8.AddAttachment(YakSkinItem.Tops_I, "rider_bicepcloth_I");
		s8.AddAttachment(YakSkinItem.Tops_J, "rider_bicepcloth_J");
		s8.AddAttachment(YakSkinItem.Tops_K, "rider_bicepcloth_K");
		s8.AddAttachment(YakSkinItem.Tops_L, "rider_bicepcloth_L");
		s8.AddAttachment(YakSkinItem.Tops_M, "rider_bicepcloth_M");
		// Tops_N and Tops_O give all four sleeve slots the string "null", while slot_rider_top
		// still maps them to rider_top_N and rider_top_O. Those two items therefore name an
		// attachment only in the top slot.
		s8.AddAttachment(YakSkinItem.Tops_N, "null");
		s8.AddAttachment(YakSkinItem.Tops_O, "null");
		s8.AddAttachment(YakSkinItem.Tops_P, "rider_bicepcloth_P");
		s8.AddAttachment(YakSkinItem.Tops_Q, "rider_bicepcloth_Q");
		s8.AddAttachment(YakSkinItem.Tops_R, "rider_bicepcloth_R");
		s8.AddAttachment(YakSkinItem.Tops_S, "rider_bicepcloth_S");
		
		SkinSlot s9 = AddSlotToClass(YakSkinItemClass.PlayerTop, "slot_rider_bicepcloth2");
		// The second bicep slot repeats the first slot's attachment names exactly. Only the slot
		// name differs, so both sides resolve to the same attachment string for a given item.
		s9.AddAttachment(YakSkinItem.Tops_0, "rider_bicepcloth");
		s9.AddAttachment(YakSkinItem.Tops_A, "rider_bicepcloth_A");
		s9.AddAttachment(YakSkinItem.Tops_B, "rider_bicepcloth_B");
		s9.AddAttachment(YakSkinItem.Tops_C, "rider_bicepcloth_C");
		s9.AddAttachment(YakSkinItem.Tops_D, "rider_bicepcloth_D");
		s9.AddAttachment(YakSkinItem.Tops_E, "rider_bicepcloth_E");
		s9.AddAttachment(YakSkinItem.Tops_F, "rider_bicepcloth_F");
		s9.AddAttachment(YakSkinItem.Tops_G, "rider_bicepcloth_G");
		s9.AddAttachment(YakSkinItem.Tops_H, "rider_bicepcloth_H");
		s9.AddAttachment(YakSkinItem.Tops_I, "rider_bicepcloth_I");
		s9.AddAttachment(YakSkinItem.Tops_J, "rider_bicepcloth_J");
		s9.AddAttachment(YakSkinItem.Tops_K, "rider_bicepcloth_K");
		s9.AddAttachment(YakSkinItem.Tops_L, "rider_bicepcloth_L");
		s9.AddAttachment(YakSkinItem.Tops_M, "rider_bicepcloth_M");
		s9.AddAttachment(YakSkinItem.Tops_N, "null");
		s9.AddAttachment(YakSkinItem.Tops_O, "null");
		s9.AddAttachment(YakSkinItem.Tops_P, "rider_bicepcloth_P");
		s9.AddAttachment(YakSkinItem.Tops_Q, "rider_bicepcloth_Q");
		s9.AddAttachment(YakSkinItem.Tops_R, "rider_bicepcloth_R");
		s9.AddAttachment(YakSkinItem.Tops_S, "rider_bicepcloth_S");

		SkinSlot s11 = AddSlotToClass(YakSkinItemClass.PlayerTop, "slot_rider_forecloth");
		// Uses the same letter scheme as the bicep slots, with the same "null" entries for Tops_N
		// and Tops_O.
		s11.AddAttachment(YakSkinItem.Tops_0, "rider_forecloth");
		s11.AddAttachment(YakSkinItem.Tops_A, "rider_forecloth_A");
		s11.AddAttachment(YakSkinItem.Tops_B, "rider_forecloth_B");
		s11.AddAttachment(YakSkinItem.Tops_C, "rider_forecloth_C");
		s11.AddAttachment(YakSkinItem.Tops_D, "rider_forecloth_D");
		s11.AddAttachment(YakSkinItem.Tops_E, "rider_forecloth_E");
		s11.AddAttachment(YakSkinItem.Tops_F, "rider_forecloth_F");
		s11.AddAttachment(YakSkinItem.Tops_G, "rider_forecloth_G");
		s11.AddAttachment(YakSkinItem.Tops_H, "rider_forecloth_H");
		s11.AddAttachment(YakSkinItem.Tops_I, "rider_forecloth_I");
		s11.AddAttachment(YakSkinItem.Tops_J, "rider_forecloth_J");
		s11.AddAttachment(YakSkinItem.Tops_K, "rider_forecloth_K");
		s11.AddAttachment(YakSkinItem.Tops_L, "rider_forecloth_L");
		s11.AddAttachment(YakSkinItem.Tops_M, "rider_forecloth_M");
		s11.AddAttachment(YakSkinItem.Tops_N, "null");
		s11.AddAttachment(YakSkinItem.Tops_O, "null");
		s11.AddAttachment(YakSkinItem.Tops_P, "rider_forecloth_P");
		s11.AddAttachment(YakSkinItem.Tops_Q, "rider_forecloth_Q");
		s11.AddAttachment(YakSkinItem.Tops_R, "rider_forecloth_R");
		s11.AddAttachment(YakSkinItem.Tops_S, "rider_forecloth_S");
		
		SkinSlot s12 = AddSlotToClass(YakSkinItemClass.PlayerTop, "slot_rider_forecloth2");
		// Mirrors slot_rider_forecloth name for name, just as the bicep pair do.
		s12.AddAttachment(YakSkinItem.Tops_0, "rider_forecloth");
		s12.AddAttachment(YakSkinItem.Tops_A, "rider_forecloth_A");
		s12.AddAttachment(YakSkinItem.Tops_B, "rider_forecloth_B");
		s12.AddAttachment(YakSkinItem.Tops_C, "rider_forecloth_C");
		s12.AddAttachment(YakSkinItem.Tops_D, "rider_forecloth_D");
		s12.AddAttachment(YakSkinItem.Tops_E, "rider_forecloth_E");
		s12.AddAttachment(YakSkinItem.Tops_F, "rider_forecloth_F");
		s12.AddAttachment(YakSkinItem.Tops_G, "rider_forecloth_G");
		s12.AddAttachment(YakSkinItem.Tops_H, "rider_forecloth_H");
		s12.AddAttachment(YakSkinItem.Tops_I, "rider_forecloth_I");
		s12.AddAttachment(YakSkinItem.Tops_J, "rider_forecloth_J");
		s12.AddAttachment(YakSkinItem.Tops_K, "rider_forecloth_K");
		s12.AddAttachment(YakSkinItem.Tops_L, "rider_forecloth_L");
		s12.AddAttachment(YakSkinItem.Tops_M, "rider_forecloth_M");
		s12.AddAttachment(YakSkinItem.Tops_N, "null");
		s12.AddAttachment(YakSkinItem.Tops_O, "null");
		s12.AddAttachment(YakSkinItem.Tops_P, "rider_forecloth_P");
		s12.AddAttachment(YakSkinItem.Tops_Q, "rider_forecloth_Q");
		s12.AddAttachment(YakSkinItem.Tops_R, "rider_forecloth_R");
		s12.AddAttachment(YakSkinItem.Tops_S, "rider_forecloth_S");
		
		SkinSlot s13 = AddSlotToClass(YakSkinItemClass.PlayerTop, "slot_rider_top");
		// The only PlayerTop slot with a rider_top name for every value from Tops_0 to Tops_S,
		// with no "null" entries.
		s13.AddAttachment(YakSkinItem.Tops_0, "rider_top");
		s13.AddAttachment(YakSkinItem.Tops_A, "rider_top_A");
		s13.AddAttachment(YakSkinItem.Tops_B, "rider_top_B");
		s13.AddAttachment(YakSkinItem.Tops_C, "rider_top_C");
		s13.AddAttachment(YakSkinItem.Tops_D, "rider_top_D");
		s13.AddAttachment(YakSkinItem.Tops_E, "rider_top_E");
		s13.AddAttachment(YakSkinItem.Tops_F, "rider_top_F");
		s13.AddAttachment(YakSkinItem.Tops_G, "rider_top_G");
		s13.AddAttachment(YakSkinItem.Tops_H, "rider_top_H");
		s13.AddAttachment(YakSkinItem.Tops_I, "rider_top_I");
		s13.AddAttachment(YakSkinItem.Tops_J, "rider_top_J");
		s13.AddAttachment(YakSkinItem.Tops_K, "rider_top_K");
		s13.AddAttachment(YakSkinItem.Tops_L, "rider_top_L");
		s13.AddAttachment(YakSkinItem.Tops_M, "rider_top_M");
		s13.AddAttachment(YakSkinItem.Tops_N, "rider_top_N");
		s13.AddAttachment(YakSkinItem.Tops_O, "rider_top_O");
		s13.AddAttachment(YakSkinItem.Tops_P, "rider_top_P");
		s13.AddAttachment(YakSkinItem.Tops_Q, "rider_top_Q");
		s13.AddAttachment(YakSkinItem.Tops_R, "rider_top_R");
		s13.AddAttachment(YakSkinItem.Tops_S, "rider_top_S");
		
		// player bottom
		SkinSlot s14 = AddSlotToClass(YakSkinItemClass.PlayerBottom, "slot_rider_crotch");
		// PlayerBottom ties Bottoms_0 to Bottoms_O to five slots: the crotch, two thigh cloth
		// slots and two shin cloth slots. Every item maps to a named attachment in all five, with
		// no "null" entries in this group.
		s14.AddAttachment(YakSkinItem.Bottoms_0, "rider_crotch");
		s14.AddAttachment(YakSkinItem.Bottoms_A, "rider_crotch_A");
		s14.AddAttachment(YakSkinItem.Bottoms_B, "rider_crotch_B");
		s14.AddAttachment(YakSkinItem.Bottoms_C, "rider_crotch_C");
		s14.AddAttachment(YakSkinItem.Bottoms_D, "rider_crotch_D");
		s14.AddAttachment(YakSkinItem.Bottoms_E, "rider_crotch_E");
		s14.AddAttachment(YakSkinItem.Bottoms_F, "rider_crotch_F");
		s14.AddAttachment(YakSkinItem.Bottoms_G, "rider_crotch_G");
		s14.AddAttachment(YakSkinItem.Bottoms_H, "rider_crotch_H");
		s14.AddAttachment(YakSkinItem.Bottoms_I, "rider_crotch_I");
		s14.AddAttachment(YakSkinItem.Bottoms_J, "rider_crotch_J");
		s14.AddAttachment(YakSkinItem.Bottoms_K, "rider_crotch_K");
		s14.AddAttachment(YakSkinItem.Bottoms_L, "rider_crotch_L");
		s14.AddAttachment(YakSkinItem.Bottoms_M, "rider_crotch_M");
		s14.AddAttachment(YakSkinItem.Bottoms_N, "rider_crotch_N");
		s14.AddAttachment(YakSkinItem.Bottoms_O, "rider_crotch_O");
		
		SkinSlot s15 = AddSlotToClass(YakSkinItemClass.PlayerBottom, "slot_rider_thighcloth");
		s15.AddAttachment(YakSkinItem.Bottoms_0, "rider_thighcloth");
		s15.AddAttachment(YakSkinItem.Bottoms_A, "rider_thighcloth_A");
		s15.AddAttachment(YakSkinItem.Bottoms_B, "rider_thighcloth_B");
		s15.AddAttachment(YakSkinItem.Bottoms_C, "rider_thighcloth_C");
		s15.AddAttachment(YakSkinItem.Bottoms_D, "rider_thighcloth_D");
		s15.AddAttachment(YakSkinItem.Bottoms_E, "rider_thighcloth_E");
		s15.AddAttachment(YakSkinItem.Bottoms_F, "rider_thighcloth_F");
		s15.AddAttachment(YakSkinItem.Bottoms_G, "rider_thighcloth_G");
		s15.AddAttachment(YakSkinItem.Bottoms_H, "rider_thighcloth_H");
		s15.AddAttachment(YakSkinItem.Bottoms_I, "rider_thighcloth_I");
		s15.AddAttachment(YakSkinItem.Bottoms_J, "rider_thighcloth_J");
		s15.AddAttachment(YakSkinItem.Bottoms_K, "rider_thighcloth_K");
		s15.AddAttachment(YakSkinItem.Bottoms_L, "rider_thighcloth_L");
		s15.AddAttachment(YakSkinItem.Bottoms_M, "rider_thighcloth_M");
		s15.AddAttachment(YakSkinItem.Bottoms_N, "rider_thighcloth_N");
		s15.AddAttachment(YakSkinItem.Bottoms_O, "rider_thightcloth_O");
		
		SkinSlot s16 = AddSlotToClass(YakSkinItemClass.PlayerBottom, "slot_rider_thighcloth2");
		// The second thigh slot maps each item to the same string as slot_rider_thighcloth above.
		// The shin pair below follows the same rule.
		s16.AddAttachment(YakSkinItem.Bottoms_0, "rider_thighcloth");
		s16.AddAttachment(YakSkinItem.Bottoms_A, "rider_thighcloth_A");
		s16.AddAttachment(YakSkinItem.Bottoms_B, "rider_thighcloth_B");
		s16.AddAttachment(YakSkinItem.Bottoms_C, "rider_thighcloth_C");
		s16.AddAttachment(YakSkinItem.Bottoms_D, "rider_thighcloth_D");
		s16.AddAttachment(YakSkinItem.Bottoms_E, "rider_thighcloth_E");
		s16.AddAttachment(YakSkinItem.Bottoms_F, "rider_thighcloth_F");
		s16.AddAttachment(YakSkinItem.Bottoms_G, "rider_thighcloth_G");
		s16.AddAttachment(YakSkinItem.Bottoms_H, "rider_thighcloth_H");
		s16.AddAttachment(YakSkinItem.Bottoms_I, "rider_thighcloth_I");
		s16.AddAttachment(YakSkinItem.Bottoms_J, "rider_thighcloth_J");
		s16.AddAttachment(YakSkinItem.Bottoms_K, "rider_thighcloth_K");
		s16.AddAttachment(YakSkinItem.Bottoms_L, "rider_thighcloth_L");
		s16.AddAttachment(YakSkinItem.Bottoms_M, "rider_thighcloth_M");
		s16.AddAttachment(YakSkinItem.Bottoms_N, "rider_thighcloth_N");
		s16.AddAttachment(YakSkinItem.Bottoms_O, "rider_thightcloth_O");

		SkinSlot s17 = AddSlotToClass(YakSkinItemClass.PlayerBottom, "slot_rider_shincloth");
		s17.AddAttachment(YakSkinItem.Bottoms_0, "rider_shincloth");
		s17.AddAttachment(YakSkinItem.Bottoms_A, "rider_shincloth_A");
		s17.AddAttachment(YakSkinItem.Bottoms_B, "rider_shincloth_B");
		s17.AddAttachment(YakSkinItem.Bottoms_C, "rider_shincloth_C");
		s17.AddAttachment(YakSkinItem.Bottoms_D, "rider_shincloth_D");
		s17.AddAttachment(YakSkinItem.Bottoms_E, "rider_shincloth_E");
		s17.AddAttachment(YakSkinItem.Bottoms_F, "rider_shincloth_F");
		s17.AddAttachment(YakSkinItem.Bottoms_G, "rider_shincloth_G");
		s17.AddAttachment(YakSkinItem.Bottoms_H, "rider_shincloth_H");
		s17.AddAttachment(YakSkinItem.Bottoms_I, "rider_shincloth_I");
		s17.AddAttachment(YakSkinItem.Bottoms_J, "rider_shincloth_J");
		s17.AddAttachment(YakSkinItem.Bottoms_K, "rider_shincloth_K");
		s17.AddAttachment(YakSkinItem.Bottoms_L, "rider_shincloth_L");
		s17.AddAttachment(YakSkinItem.Bottoms_M, "rider_shincloth_M");
		s17.AddAttachment(YakSkinItem.Bottoms_N, "rider_shincloth_N");
		s17.AddAttachment(YakSkinItem.Bottoms_O, "rider_shincloth_O");
		
		SkinSlot s18 = AddSlotToClass(YakSkinItemClass.PlayerBottom, "slot_rider_shincloth2");
		s18.AddAttachment(YakSkinItem.Bottoms_0, "rider_shincloth");
		s18.AddAttachment(YakSkinItem.Bottoms_A, "rider_shincloth_A");
		s18.AddAttachment(YakSkinItem.Bottoms_B, "rider_shincloth_B");
		s18.AddAttachment(YakSkinItem.Bottoms_C, "rider_shincloth_C");
		s18.AddAttachment(YakSkinItem.Bottoms_D, "rider_shincloth_D");
		s18.AddAttachment(YakSkinItem.Bottoms_E, "rider_shincloth_E");
		s18.AddAttachment(YakSkinItem.Bottoms_F, "rider_shincloth_F");
		s18.AddAttachment(YakSkinItem.Bottoms_G, "rider_shincloth_G");
		s18.AddAttachment(YakSkinItem.Bottoms_H, "rider_shincloth_H");
		s18.AddAttachment(YakSkinItem.Bottoms_I, "rider_shincloth_I");
		s18.AddAttachment(YakSkinItem.Bottoms_J, "rider_shincloth_J");
		s18.AddAttachment(YakSkinItem.Bottoms_K, "rider_shincloth_K");
		s18.AddAttachment(YakSkinItem.Bottoms_L, "rider_shincloth_L");
		s18.AddAttachment(YakSkinItem.Bottoms_M, "rider_shincloth_M");
		s18.AddAttachment(YakSkinItem.Bottoms_N, "rider_shincloth_N");
		s18.AddAttachment(YakSkinItem.Bottoms_O, "rider_shincloth_O");
		
		// player gear
		SkinSlot s19 = AddSlotToClass(YakSkinItemClass.PlayerGear, "slot_rider_wrist");
		// PlayerGear covers two wrist slots, two boot slots and a belt. Gear_0 to Gear_I give ten
		// values per slot, and within each pair both slots use identical attachment names.
		s19.AddAttachment(YakSkinItem.Gear_0, "rider_wrist");
		s19.AddAttachment(YakSkinItem.Gear_A, "rider_wrist_A");
		s19.AddAttachment(YakSkinItem.Gear_B, "rider_wrist_B");
		s19.AddAttachment(YakSkinItem.Gear_C, "rider_wrist_C");
		s19.AddAttachment(YakSkinItem.Gear_D, "rider_wrist_D");
		s19.AddAttachment(YakSkinItem.Gear_E, "rider_wrist_E");
		s19.AddAttachment(YakSkinItem.Gear_F, "rider_wrist_F");
		s19.AddAttachment(YakSkinItem.Gear_G, "rider_wrist_G");
		s19.AddAttachment(YakSkinItem.Gear_H, "rider_wrist_H");
		s19.AddAttachment(YakSkinItem.Gear_I, "rider_wrist_I");
		
		SkinSlot s20 = AddSlotToClass(YakSkinItemClass.PlayerGear, "slot_rider_wrist2");
		s20.AddAttachment(YakSkinItem.Gear_0, "rider_wrist");
		s20.AddAttachment(YakSkinItem.Gear_A, "rider_wrist_A");
		s20.AddAttachment(YakSkinItem.Gear_B, "rider_wrist_B");
		s20.AddAttachment(YakSkinItem.Gear_C, "rider_wrist_C");
		s20.AddAttachment(YakSkinItem.Gear_D, "rider_wrist_D");
		s20.AddAttachment(YakSkinItem.Gear_E, "rider_wrist_E");
		s20.AddAttachment(YakSkinItem.Gear_F, "rider_wrist_F");
		s20.AddAttachment(YakSkinItem.Gear_G, "rider_wrist_G");
		s20.AddAttachment(YakSkinItem.Gear_H, "rider_wrist_H");
		s20.AddAttachment(YakSkinItem.Gear_I, "rider_wrist_I");

		SkinSlot s21 = AddSlotToClass(YakSkinItemClass.PlayerGear, "slot_rider_boot");
		s21.AddAttachment(YakSkinItem.Gear_0, "rider_boot");
		s21.AddAttachment(YakSkinItem.Gear_A, "rider_boot_A");
		s21.AddAttachment(YakSkinItem.Gear_B, "rider_boot_B");
		s21.AddAttachment(YakSkinItem.Gear_C, "rider_boot_C");
		s21.AddAttachment(YakSkinItem.Gear_D, "rider_boot_D");
		s21.AddAttachment(YakSkinItem.Gear_E, "rider_boot_E");
		s21.AddAttachment(YakSkinItem.Gear_F, "rider_boot_F");
		s21.AddAttachment(YakSkinItem.Gear_G, "rider_boot_G");
		s21.AddAttachment(YakSkinItem.Gear_H, "rider_boot_H");
		s21.AddAttachment(YakSkinItem.Gear_I, "rider_boot_I");
		
		SkinSlot s22 = AddSlotToClass(YakSkinItemClass.PlayerGear, "slot_rider_boot2");
		s22.AddAttachment(YakSkinItem.Gear_0, "rider_boot");
		s22.AddAttachment(YakSkinItem.Gear_A, "rider_boot_A");
		s22.AddAttachment(YakSkinItem.Gear_B, "rider_boot_B");
		s22.AddAttachment(YakSkinItem.Gear_C, "rider_boot_C");
		s22.AddAttachment(YakSkinItem.Gear_D, "rider_boot_D");
		s22.AddAttachment(YakSkinItem.Gear_E, "rider_boot_E");
		s22.AddAttachment(YakSkinItem.Gear_F, "rider_boot_F");
		s22.AddAttachment(YakSkinItem.Gear_G, "rider_boot_G");
		s22.AddAttachment(YakSkinItem.Gear_H, "rider_boot_H");
		s22.AddAttachment(YakSkinItem.Gear_I, "rider_boot_I");

		SkinSlot s23 = AddSlotToClass(YakSkinItemClass.PlayerGear, "slot_rider_belt");
		// The belt has no second-side slot, so one Gear_ value drives five slots in total.
		s23.AddAttachment(YakSkinItem.Gear_0, "rider_belt");
		s23.AddAttachment(YakSkinItem.Gear_A, "rider_belt_A");
		s23.AddAttachment(YakSkinItem.Gear_B, "rider_belt_B");
		s23.AddAttachment(YakSkinItem.Gear_C, "rider_belt_C");
		s23.AddAttachment(YakSkinItem.Gear_D, "rider_belt_D");
		s23.AddAttachment(YakSkinItem.Gear_E, "rider_belt_E");
		s23.AddAttachment(YakSkinItem.Gear_F, "rider_belt_F");
		s23.AddAttachment(YakSkinItem.Gear_G, "rider_belt_G");
		s23.AddAttachment(YakSkinItem.Gear_H, "rider_belt_H");
		s23.AddAttachment(YakSkinItem.Gear_I, "rider_belt_I");
		

		// yak breed
		SkinSlot s24 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_ear");
		// YakBreed maps three breed values across fourteen slots: ear, yakfront, scalp and fur1 to
		// fur11. In each slot, Yak_Breed_One takes the base name, and Two and Three add the
		// suffixes A and B.
		s24.AddAttachment(YakSkinItem.Yak_Breed_One, "ear");
		s24.AddAttachment(YakSkinItem.Yak_Breed_Two, "earA");
		s24.AddAttachment(YakSkinItem.Yak_Breed_Three, "earB");

		SkinSlot s25 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_yakfront");
		s25.AddAttachment(YakSkinItem.Yak_Breed_One, "torso-front");
		s25.AddAttachment(YakSkinItem.Yak_Breed_Two, "torso-frontA");
        s25.AddAttachment(YakSkinItem.Yak_Breed_Three, "torso-frontB");

        SkinSlot s26 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_scalp");
        s26.AddAttachment(YakSkinItem.Yak_Breed_One, "scalp");
        s26.AddAttachment(YakSkinItem.Yak_Breed_Two, "scalpA");
        s26.AddAttachment(YakSkinItem.Yak_Breed_Three, "scalpB");	
		
		SkinSlot s27 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur1");
        // The attachment names contain spaces, and their numbers do not track the slot numbers.
        // slot_fur1 takes "fur", slot_fur2 to slot_fur5 take "fur copy 2" to "fur copy 5",
        // slot_fur6 takes "fur copy" with no number, and slot_fur7 to slot_fur11 take "fur copy 6"
        // to "fur copy 10".
        s27.AddAttachment(YakSkinItem.Yak_Breed_One, "fur");
        s27.AddAttachment(YakSkinItem.Yak_Breed_Two, "furA");
        s27.AddAttachment(YakSkinItem.Yak_Breed_Three, "furB");
        SkinSlot s28 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur2");
        s28.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 2");
        s28.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 2A");
        s28.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 2B");
        SkinSlot s29 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur3");
        s29.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 3");
        s29.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 3A");
        s29.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 3B");
        SkinSlot s30 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur4");
        s30.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 4");
        s30.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 4A");
        s30.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 4B");
        SkinSlot s31 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur5");
        s31.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 5");
        s31.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 5A");
        s31.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 5B");
        SkinSlot s32 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur6");
        // This slot's base name has no number, so the A and B suffixes attach straight to "fur
        // copy".
        s32.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy");
        s32.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copyA");
        s32.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copyB");
        SkinSlot s33 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur7");
        s33.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 6");
        s33.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 6A");
        s33.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 6B");
        SkinSlot s34 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur8");
        s34.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 7");
        s34.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 7A");
        s34.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 7B");
        SkinSlot s35 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur9");
        s35.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 8");
        s35.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 8A");
        s35.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 8B");
        SkinSlot s36 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur10");
        s36.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 9");
        s36.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 9A");
        s36.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 9B");
        // slot_fur11 is the last fur slot with a breed mapping. slot_fur12 to slot_fur20 are
        // registered only under YakFur, so breed values reach only slot_fur1 to slot_fur11.
        SkinSlot s37 = AddSlotToClass(YakSkinItemClass.YakBreed, "slot_fur11");
        s37.AddAttachment(YakSkinItem.Yak_Breed_One, "fur copy 10");
        s37.AddAttachment(YakSkinItem.Yak_Breed_Two, "fur copy 10A");
        s37.AddAttachment(YakSkinItem.Yak_Breed_Three, "fur copy 10B");
        
        // yak horns
        SkinSlot s38 = AddSlotToClass(YakSkinItemClass.YakHorns, "slot_horn");
        // YakHorns drives the pair slot_horn and slot_horn2 with thirteen values, from YakHorn_0
        // to YakHorn_L. The first slot takes horn-f names and the second takes horn-b names with
        // the same letter, so one value sets both horns.
        s38.AddAttachment(YakSkinItem.YakHorn_0, "horn-f");
        s38.AddAttachment(YakSkinItem.YakHorn_A, "horn-fA");
        s38.AddAttachment(YakSkinItem.YakHorn_B, "horn-fB");
        s38.AddAttachment(YakSkinItem.YakHorn_C, "horn-fC");
        s38.AddAttachment(YakSkinItem.YakHorn_D, "horn-fD");
        s38.AddAttachment(YakSkinItem.YakHorn_E, "horn-fE");
        s38.AddAttachment(YakSkinItem.YakHorn_F, "horn-fF");
        s38.AddAttachment(YakSkinItem.YakHorn_G, "horn-fG");
        s38.AddAttachment(YakSkinItem.YakHorn_H, "horn-fH");
        s38.AddAttachment(YakSkinItem.YakHorn_I, "horn-fI");
        s38.AddAttachment(YakSkinItem.YakHorn_J, "horn-fJ");
        s38.AddAttachment(YakSkinItem.YakHorn_K, "horn-fK");
        s38.AddAttachment(YakSkinItem.YakHorn_L, "horn-fL");
        
        SkinSlot s39 = AddSlotToClass(YakSkinItemClass.YakHorns, "slot_horn2");
        s39.AddAttachment(YakSkinItem.YakHorn_0, "horn-b");
        s39.AddAttachment(YakSkinItem.YakHorn_A, "horn-bA");
        s39.AddAttachment(YakSkinItem.YakHorn_B, "horn-bB");
        s39.AddAttachment(YakSkinItem.YakHorn_C, "horn-bC");
        s39.AddAttachment(YakSkinItem.YakHorn_D, "horn-bD");
        s39.AddAttachment(YakSkinItem.YakHorn_E, "horn-bE");
        s39.AddAttachment(YakSkinItem.YakHorn_F, "horn-bF");
        s39.AddAttachment(YakSkinItem.YakHorn_G, "horn-bG");
        s39.AddAttachment(YakSkinItem.YakHorn_H, "horn-bH");
        s39.AddAttachment(YakSkinItem.YakHorn_I, "horn-bI");
        s39.AddAttachment(YakSkinItem.YakHorn_J, "horn-bJ");
        s39.AddAttachment(YakSkinItem.YakHorn_K, "horn-bK");
        s39.AddAttachment(YakSkinItem.YakHorn_L, "horn-bL");
        
        // yak eyes
        SkinSlot s41 = AddSlotToClass(YakSkinItemClass.YakEyes, "slot_eye");
        // YakEyes has a single slot, slot_eye, which no other class registers. It has nineteen
        // values, from YakEye_0 (plain "eye") to YakEye_R ("eyeR").
        s41.AddAttachment(YakSkinItem.YakEye_0, "eye");
        s41.AddAttachment(YakSkinItem.YakEye_A, "eyeA");
        s41.AddAttachment(YakSkinItem.YakEye_B, "eyeB");
        s41.AddAttachment(YakSkinItem.YakEye_C, "eyeC");
        s41.AddAttachment(YakSkinItem.YakEye_D, "eyeD");
        s41.AddAttachment(YakSkinItem.YakEye_E, "eyeE");
        s41.AddAttachment(YakSkinItem.YakEye_F, "eyeF");
        s41.AddAttachment(YakSkinItem.YakEye_G, "eyeG");
        s41.AddAttachment(YakSkinItem.YakEye_H, "eyeH");
        s41.AddAttachment(YakSkinItem.YakEye_I, "eyeI");
        s41.AddAttachment(YakSkinItem.YakEye_J, "eyeJ");
        s41.AddAttachment(YakSkinItem.YakEye_K, "eyeK");
        s41.AddAttachment(YakSkinItem.YakEye_L, "eyeL");
        s41.AddAttachment(YakSkinItem.YakEye_M, "eyeM");
        s41.AddAttachment(YakSkinItem.YakEye_N, "eyeN");
        s41.AddAttachment(YakSkinItem.YakEye_O, "eyeO");
        s41.AddAttachment(YakSkinItem.YakEye_P, "eyeP");
        s41.AddAttachment(YakSkinItem.YakEye_Q, "eyeQ");
        s41.AddAttachment(YakSkinItem.YakEye_R, "eyeR");

		// yak saddle
        SkinSlot s42 = AddSlotToClass(YakSkinItemClass.YakSaddle, "slot_saddle");
        // One saddle slot with eight values, from YakSaddle_0 to YakSaddle_G. The _0 value maps to
        // the plain name "saddle".
        s42.AddAttachment(YakSkinItem.YakSaddle_0, "saddle");
        s42.AddAttachment(YakSkinItem.YakSaddle_A, "saddleA");
        s42.AddAttachment(YakSkinItem.YakSaddle_B, "saddleB");
        s42.AddAttachment(YakSkinItem.YakSaddle_C, "saddleC");
        s42.AddAttachment(YakSkinItem.YakSaddle_D, "saddleD");
        s42.AddAttachment(YakSkinItem.YakSaddle_E, "saddleE");
        s42.AddAttachment(YakSkinItem.YakSaddle_F, "saddleF");
        s42.AddAttachment(YakSkinItem.YakSaddle_G, "saddleG");
		
		// YAK JEWELl
        SkinSlot s43 = AddSlotToClass(YakSkinItemClass.YakJewell, "slot_earring");
        // Like the facial and breed groups, YakJewell uses number-word item names rather than _0
        // plus letters. YakJewell_One maps to the plain "earring", and Two to Six add the suffixes
        // A to E.
        s43.AddAttachment(YakSkinItem.YakJewell_One, "earring");
        s43.AddAttachment(YakSkinItem.YakJewell_Two, "earringA");
        s43.AddAttachment(YakSkinItem.YakJewell_Three, "earringB");
        s43.AddAttachment(YakSkinItem.YakJewell_Four, "earringC");
        s43.AddAttachment(YakSkinItem.YakJewell_Five, "earringD");
        s43.AddAttachment(YakSkinItem.YakJewell_Six, "earringE");
	}
	
	
	private void AddProducts()
	{
	}
	
	/// <summary>
	/// Removes every product list together with its key, and leaves the slot table in Classes
	/// untouched. Until products are added again, GetAllItemsInClass throws for every class,
	/// GetDefaultSkin returns an empty list, and the item lookups fall back to their miss values.
	/// </summary>
	public static void ClearProducts()
	{
		Products.Clear();
	}
	
	private void AddToProducts(Product p)
	{
		// A class gets its list when its first product arrives, and no getter hands these lists
		// out. Any key present therefore holds at least one product.
		if (!Products.ContainsKey(p.iClass))
		{
			Products[p.iClass] = new List<Product>();
		}
		
		// Appends in call order. That order sets the index GetProductIndex reports, and it makes
		// the first AddProduct call for a class the item GetDefaultSkin returns for that class.
		Products[p.iClass].Add(p);
	}
	
	/// <summary>
	/// Empties the currency table. Afterwards GetCurrencyIdentifiers returns a zero-length array
	/// and GetCurrencies an empty dictionary.
	/// </summary>
	public static void ClearCurrencies()
	{
		Currencies.Clear();
	}
	
	private void AddToCurrencies(Currency c)
	{
		// Assigns through the indexer rather than calling Add, so a repeated identifier overwrites
		// the earlier currency instead of throwing. A null identifier throws ArgumentNullException
		// from the dictionary.
		Currencies[c.identifier] = c;
	}
	
	
	/// <summary>
	/// Builds a new SkinSlot on every call and appends it to the class's list, creating the list on
	/// first use. It returns the slot so the caller can attach item mappings to it. Registering the
	/// same name twice in one class would give two separate entries.
	/// </summary>
	private SkinSlot AddSlotToClass(YakSkinItemClass iClass, string slotName)
	{
		if (!Classes.ContainsKey(iClass))
		{
			Classes.Add(iClass, new List<SkinSlot>());
		}
		
		SkinSlot s = new SkinSlot(slotName);
		Classes[iClass].Add(s);
		
		return s;
	}
		
	/// <summary>
	/// Scans every product list and returns the class of the first product whose item matches.
	/// Which class is reached first follows the dictionary's enumeration order. Only products
	/// count, so an item that appears in slot mappings but was never passed to AddProduct is not
	/// found.
	/// </summary>
	public static YakSkinItemClass GetSkinItemClass(YakSkinItem mi)
	{
		// returns the class that holds this item
		foreach (List<Product> productList in Products.Values)
		{
			foreach (Product p in productList)
			{
				if (p.item == mi)
				{
					return p.iClass;
				}
			}
		}
		
		// On a miss the method logs and returns PlayerEyes. The return value alone cannot tell a
		// miss from a genuine PlayerEyes product, and the log line is the only sign of the miss.
		Debug.Log("PRODUCT NOT FOUND!");
		
		return YakSkinItemClass.PlayerEyes;
	}
	
	/// <summary>
	/// Uses the dictionary indexer directly, so a class with no registered slots raises
	/// KeyNotFoundException. That includes every class before the first MarketConstants is
	/// constructed. The stored list itself is returned, so a caller that changes it changes the
	/// shared slot table.
	/// </summary>
	public static List<SkinSlot> GetClassSlots(YakSkinItemClass iClass)
	{
		// returns the attachments for classes and where these pieces can reside
		return Classes[iClass];	
	}
	
	/// <summary>
	/// Copies the item values of the class's products, in insertion order, into a new list and
	/// stops once limit is reached. With five products and a limit of 3 it returns the first three.
	/// The limit is checked after adding, so a limit of zero or below still returns one item.
	/// </summary>
	public static List<YakSkinItem> GetAllItemsInClass(YakSkinItemClass iClass, int limit = 9999)
	{
		List<YakSkinItem> l = new List<YakSkinItem>();
			
		
		// Indexes Products directly, so asking for a class with no products added throws
		// KeyNotFoundException rather than returning an empty list.
		foreach (Product p in Products[iClass])
		{
			// add items to the list
			l.Add(p.item);
			
			// stop if we have enough
			if (l.Count >= limit)
			{
				// Returns early once limit items are collected, so the remaining products are
				// never visited.
				return l;
			}
		}
		
		return l;
	}
	
	/// <summary>
	/// Searches every class in turn and returns the price of the first matching product.
	/// </summary>
	public static int GetProductPrice(YakSkinItem item)
	{
		// returns the price of the item in the corresponding currencyType
		foreach (YakSkinItemClass iClass in Products.Keys)
		{
			foreach (Product p in Products[iClass])
			{
				if (p.item == item)
				{
					return p.price;
				}
			}
		}
		
		// A miss returns 0, the same value a product priced at zero would give, so callers cannot
		// tell a missing item from a free one by the result.
		return 0;
	}
	
	/// <summary>
	/// Uses the same search as GetProductPrice. On a miss it returns the four-letter string "Null",
	/// not a null reference.
	/// </summary>
	public static string GetProductLabel(YakSkinItem item)
	{
		// returns the String label associated with the item
		foreach (YakSkinItemClass iClass in Products.Keys)
		{
			foreach (Product p in Products[iClass])
			{
				if (p.item == item)
				{
					return p.label;
				}
			}
		}
		
		return "Null";
	}
	
	/// <summary>
	/// Returns the stored Product reference itself, so changing its fields affects every later
	/// lookup. On a miss it logs the item and returns null, which callers must check for before
	/// reading fields.
	/// </summary>
	public static Product GetProduct(YakSkinItem item)
	{
		// returns the Product associated with the item
		foreach (YakSkinItemClass iClass in Products.Keys)
		{
			foreach (Product p in Products[iClass])
			{
				if (p.item == item)
				{
					return p;
				}
			}
		}
		
		Debug.Log("Product does not exist: " + item);
		
		return null;
	}
	
	/// <summary>
	/// The result is the item's position within its own class list, not across the whole catalogue.
	/// For a class holding X, Y and Z in that order, Z gives 2. A miss returns 0, the same as the
	/// first product of any class.
	/// </summary>
	public static int GetProductIndex(YakSkinItem item)
	{
		// returns the index of the item 
		foreach (YakSkinItemClass iClass in Products.Keys)
		{
			// Reset for each class, which is what keeps the index local to the list the match was
			// found in.
			int index = 0;
			foreach (Product p in Products[iClass])
			{
				if (p.item == item)
				{
					return index;
				}
				++index;
			}
		}
		return 0;
	}
		
	#region Iteration	
	/// <summary>
	/// Returns the live dictionary rather than a copy. Entries a caller adds or removes are seen by
	/// GetCurrencyIdentifiers and are overwritten or cleared by AddCurrency and ClearCurrencies.
	/// </summary>
	public static Dictionary<string, Currency> GetCurrencies()
	{
		// return the currencies, as the currency class also has the label that should be used for this currency
		return Currencies;
	}
	
	/// <summary>
	/// Sizes the array to the current currency count and fills it in the dictionary's value order.
	/// With Currencies empty, it returns a zero-length array.
	/// </summary>
	public static string[] GetCurrencyIdentifiers()
	{
		// return the currency identifiers as an array of strings to bind to our popups
		string[] a = new string[Currencies.Count];
		int i = 0;
		
		foreach (Currency c in Currencies.Values)
		{
			// Reads the identifier from each stored Currency. Because AddToCurrencies files each
			// currency under its own identifier, these strings match the keys unless a caller has
			// edited the table through GetCurrencies.
			a[i] = c.identifier;
			++i;
		}
		
		return a;
	}
	
	/* The first item of each container is always the default item for the game, 
	 * you should keep the first item in the container list as free or as close to free as possible. 
	 * 
	 * The idea is that some of the products should be given to the player for free, 
	 * otherwise the player base may not engage with the game because their yaks look bad.
	 * */
	public static List<YakSkinItem> GetDefaultSkin()
	{
		// returns a pre-owned yaks inventory.
		var returnList = new List<YakSkinItem>();
		
		// Collects the item of the first product added to each class that has products, one item
		// per class. Classes with slots but no products add nothing, and the result follows the
		// dictionary's key order, not any class order.
		foreach (YakSkinItemClass iClass in Products.Keys)
		{
			if (Products[iClass].Count > 0)
			{
				returnList.Add(Products[iClass][0].item);
			}
		}
		
		return returnList;
	}	
	#endregion
}
