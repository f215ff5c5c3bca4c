using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

/// <summary>
/// The medal pace-setters ("flag bearers"): their ghosts, loaded at boot by a FlagBearerLoader
/// from Resources/flagbearers/&lt;mountain&gt;_&lt;medal&gt; (a recording in the form GhostService
/// reads), their medal times from MedalTimes, and their looks by medal and world. Ids: gold -1,
/// silver -2, bronze -3.
/// </summary>
public class FlagBearerModel
{
	#region constants
	private const string FOLDER = "flagbearers/";
	private const float LOAD_WAIT_LIMIT = 10;
	private static readonly Medal[] MEDALS = { Medal.Bronze, Medal.Silver, Medal.Gold };

	// A pace-setter's outfit: one item for each of these classes, in this order.
	private static readonly YakSkinItemClass[] OUTFIT_CLASSES = {
		YakSkinItemClass.PlayerEyes, YakSkinItemClass.PlayerNose, YakSkinItemClass.PlayerTop, YakSkinItemClass.PlayerBottom, YakSkinItemClass.PlayerGear,
		YakSkinItemClass.YakBreed, YakSkinItemClass.YakHorns, YakSkinItemClass.YakEyes, YakSkinItemClass.YakSaddle };
	private static readonly YakSkinItem[] GOLD_OUTFIT = {
		YakSkinItem.Eyes_A, YakSkinItem.Nose_A, YakSkinItem.Tops_A, YakSkinItem.Bottoms_A, YakSkinItem.Gear_A,
		YakSkinItem.Yak_Breed_One, YakSkinItem.YakHorn_A, YakSkinItem.YakEye_A, YakSkinItem.YakSaddle_A };
	private static readonly YakSkinItem[] SILVER_OUTFIT = {
		YakSkinItem.Eyes_B, YakSkinItem.Nose_B, YakSkinItem.Tops_B, YakSkinItem.Bottoms_B, YakSkinItem.Gear_B,
		YakSkinItem.Yak_Breed_Two, YakSkinItem.YakHorn_B, YakSkinItem.YakEye_B, YakSkinItem.YakSaddle_B };
	private static readonly YakSkinItem[] BRONZE_OUTFIT = {
		YakSkinItem.Eyes_C, YakSkinItem.Nose_C, YakSkinItem.Tops_C, YakSkinItem.Bottoms_C, YakSkinItem.Gear_C,
		YakSkinItem.Yak_Breed_Three, YakSkinItem.YakHorn_C, YakSkinItem.YakEye_C, YakSkinItem.YakSaddle_C };
	// The hat each world's pace-setters wear, by World value.
	private static readonly YakSkinItem[] WORLD_HATS = { YakSkinItem.Hat_A, YakSkinItem.Hat_B, YakSkinItem.Hat_C, YakSkinItem.Hat_D };
	#endregion

	#region signals
	public static Signal ON_LOAD_START = new Signal();
	public static Signal ON_LOAD_END = new Signal();
	#endregion

	private static FlagBearerLoader _loader;
	private static Dictionary<Medal, Dictionary<World, FlagbearerSkin>> _skins = new Dictionary<Medal, Dictionary<World, FlagbearerSkin>>();

	public FlagBearerModel()
	{
		Load();
	}

	#region loading
	private static void Load()
	{
		ON_LOAD_START.Dispatch();

		Dictionary<string, string> files = new Dictionary<string, string>();
		foreach(Mountain mountain in Enum.GetValues(typeof(Mountain)))
		{
			foreach(Medal medal in MEDALS)
			{
				string name = mountain.ToString().ToLower() + "_" + medal.ToString().ToLower();
				TextAsset t = Resources.Load<TextAsset>(FOLDER + name);
				if(t != null)
				{
					files.Add(name, t.text);
				}
			}
		}

		// The loader's table is static: a second load starts from an empty one.
		FlagBearerLoader.FlagBearers.Clear();
		_loader = new FlagBearerLoader();
		_loader.inData = files;
		_loader.Start();

		// The wait is kept across scene loads, since the title screen loads straight after boot.
		GameObject host = new GameObject("FlagBearerModel");
		UnityEngine.Object.DontDestroyOnLoad(host);
		host.AddComponent<CoroutinerInstance>().ProcessWork(WaitForLoader(_loader));
	}

	/// <summary>
	/// Waits for a load still running (a failed one is given up after LOAD_WAIT_LIMIT seconds).
	/// </summary>
	private static void FinishLoading()
	{
		Stopwatch watch = Stopwatch.StartNew();
		while(_loader != null && !_loader.IsDone && watch.Elapsed.TotalSeconds < LOAD_WAIT_LIMIT)
		{
			Thread.Sleep(1);
		}
	}

	private static IEnumerator WaitForLoader(FlagBearerLoader loader)
	{
		while(!loader.IsDone)
		{
			yield return null;
		}
		ON_LOAD_END.Dispatch();
	}
	#endregion

	#region ghosts and times
	/// <summary>
	/// The pace-setter's recording; one with no frames when the mountain has none (or it is still
	/// loading).
	/// </summary>
	public static GhostData GetFlagBearerData(Mountain mountain, Medal medal)
	{
		FinishLoading();
		if(_loader != null && _loader.IsDone && FlagBearerLoader.FlagBearers.ContainsKey(mountain) && FlagBearerLoader.FlagBearers[mountain].ContainsKey(medal))
		{
			return FlagBearerLoader.FlagBearers[mountain][medal];
		}
		return new GhostData(GetID(medal), new Dictionary<float, Snapshot>());
	}

	/// <summary>
	/// The time to beat for that medal (0 where the mountain has none).
	/// </summary>
	public static float GetFlagBearerTime(Mountain mountain, Medal medal)
	{
		return MedalTimes.QualifyingTime(mountain, medal);
	}

	/// <summary>
	/// The best medal whose time the given time beats; a time of 0 (no record) is no medal.
	/// </summary>
	public static Medal GetMedalFromTime(Mountain mountain, float time)
	{
		if(time <= 0f)
		{
			return Medal.None;
		}
		if(time < GetFlagBearerTime(mountain, Medal.Gold))
		{
			return Medal.Gold;
		}
		if(time < GetFlagBearerTime(mountain, Medal.Silver))
		{
			return Medal.Silver;
		}
		if(time < GetFlagBearerTime(mountain, Medal.Bronze))
		{
			return Medal.Bronze;
		}
		return Medal.None;
	}

	private static int GetID(Medal medal)
	{
		if(medal == Medal.Gold)
		{
			return -1;
		}
		if(medal == Medal.Silver)
		{
			return -2;
		}
		return -3;
	}

	private static Medal GetMedal(int id)
	{
		if(id == -1)
		{
			return Medal.Gold;
		}
		if(id == -2)
		{
			return Medal.Silver;
		}
		return Medal.Bronze;
	}
	#endregion

	#region skins
	/// <summary>
	/// The look of the pace-setter with that id (-1 gold, -2 silver, any other bronze) in that
	/// world: the medal's outfit and colours, and the world's hat.
	/// </summary>
	public static FlagbearerSkin GetSkin(int id, World world)
	{
		Medal medal = GetMedal(id);
		if(!_skins.ContainsKey(medal))
		{
			_skins[medal] = new Dictionary<World, FlagbearerSkin>();
		}
		if(!_skins[medal].ContainsKey(world))
		{
			_skins[medal][world] = MakeSkin(medal, world);
		}
		return _skins[medal][world];
	}

	private static FlagbearerSkin MakeSkin(Medal medal, World world)
	{
		FlagbearerSkin fbskin = new FlagbearerSkin();

		switch(medal)
		{
		case Medal.Gold:
			AddItems(fbskin, GOLD_OUTFIT);
			AddColors(fbskin, new Color(0.96f, 0.8f, 0.69f), new Color(1f, 0.84f, 0f), new Color(1f, 0.84f, 0f), new Color(1f, 0.97f, 0.86f));
			break;
		case Medal.Silver:
			AddItems(fbskin, SILVER_OUTFIT);
			AddColors(fbskin, new Color(0.87f, 0.72f, 0.53f), new Color(0.75f, 0.75f, 0.75f), new Color(0.75f, 0.75f, 0.75f), new Color(1f, 0.97f, 0.86f));
			break;
		default:
			AddItems(fbskin, BRONZE_OUTFIT);
			AddColors(fbskin, new Color(0.55f, 0.38f, 0.26f), new Color(0.8f, 0.5f, 0.2f), new Color(0.8f, 0.5f, 0.2f), new Color(1f, 0.97f, 0.86f));
			break;
		}

		AddItem(fbskin, YakSkinItemClass.PlayerHead, WORLD_HATS[(int)world]);

		return fbskin;
	}

	private static void AddItems(FlagbearerSkin fbskin, YakSkinItem[] outfit)
	{
		for(int i = 0; i < outfit.Length; i++)
		{
			AddItem(fbskin, OUTFIT_CLASSES[i], outfit[i]);
		}
	}

	/// <summary>
	/// Puts the item's attachment in every slot of its class, as the market does.
	/// </summary>
	private static void AddItem(FlagbearerSkin fbskin, YakSkinItemClass iClass, YakSkinItem item)
	{
		foreach(SkinSlot slot in MarketConstants.GetClassSlots(iClass))
		{
			string attachment = slot.GetAttachment(item);
			if(attachment != null)
			{
				fbskin.skin[slot.slotName] = attachment;
			}
		}
	}

	private static void AddColors(FlagbearerSkin fbskin, Color skinColor, Color hairColor, Color furColor, Color boneColor)
	{
		fbskin.colors[YakSkinItemClass.PlayerSkin] = skinColor;
		fbskin.colors[YakSkinItemClass.PlayerHair] = hairColor;
		fbskin.colors[YakSkinItemClass.YakFur] = furColor;
		fbskin.colors[YakSkinItemClass.YakBones] = boneColor;
	}
	#endregion
}
