// The Profile scene: ProfileController with the class switches and colour swatches of the rider and
// the yak, the browse arrows, the three Spine previews (rider, yak, naming), the country selector
// (a closed panel), the naming panel with TextInputController and the two name inputs whose labels
// are PlayerName and YakName, and the camera that frames each step, as the saved scene would hold them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The classes ProfileController browses, one switch each, named after its class ("PlayerHeadSwitch").</summary>
	private static readonly YakSkinItemClass[] RiderSwitches = {
		YakSkinItemClass.PlayerSkin, YakSkinItemClass.PlayerHead, YakSkinItemClass.PlayerEyes, YakSkinItemClass.PlayerNose,
		YakSkinItemClass.PlayerFaceDetail, YakSkinItemClass.PlayerClothes };
	private static readonly YakSkinItemClass[] YakSwitches = {
		YakSkinItemClass.YakFur, YakSkinItemClass.YakHorns, YakSkinItemClass.YakEyes, YakSkinItemClass.YakBreed };

	public static void Profile()
	{
		SceneKit kit = new SceneKit();

		// Switches and swatches first: ProfileController's Awake collects them from their parents.
		ProfileParts.Switches(kit, "PlayerSwitches", RiderSwitches, 0);
		ProfileParts.Switches(kit, "YakSwitches", YakSwitches, 1);
		GameObject playerSwatches = kit.Root("PlayerSwatches");
		ProfileParts.Swatch(kit, playerSwatches, YakSkinItemClass.PlayerSkin, 200,
			new Color(1f, 0.87f, 0.75f), new Color(0.87f, 0.68f, 0.5f), new Color(0.6f, 0.42f, 0.28f), new Color(0.36f, 0.24f, 0.16f));
		ProfileParts.Swatch(kit, playerSwatches, YakSkinItemClass.PlayerHair, 400,
			new Color(0.1f, 0.08f, 0.06f), new Color(0.45f, 0.27f, 0.1f), new Color(0.95f, 0.8f, 0.4f), new Color(0.8f, 0.3f, 0.1f));
		GameObject yakSwatches = kit.Root("YakSwatches");
		ProfileParts.Swatch(kit, yakSwatches, YakSkinItemClass.YakFur, 600,
			new Color(0.4f, 0.26f, 0.15f), new Color(0.2f, 0.15f, 0.1f), new Color(0.9f, 0.9f, 0.88f), new Color(0.55f, 0.5f, 0.45f));
		ProfileParts.Swatch(kit, yakSwatches, YakSkinItemClass.YakBones, 800,
			new Color(0.95f, 0.92f, 0.8f), new Color(0.7f, 0.65f, 0.55f), new Color(0.3f, 0.3f, 0.3f));

		GameObject profile = kit.Root("ProfileController", "ProfileController");
		ProfileParts.Set(profile, "ProfileController", "DefaultRiderItem", YakSkinItemClass.PlayerSkin);
		ProfileParts.Set(profile, "ProfileController", "DefaultYakItem", YakSkinItemClass.YakFur);
		kit.Root("BrowseButtons", "MarketItemBrowseController");
		kit.Hidden(kit.Root("CountrySelector", "CountrySelectController"));
		kit.Root("MainCam", "CameraController", "Camera");
		foreach (string spine in new[] { "PlayerSpine", "YakSpine", "NamingSpine" })
		{
			GameObject s = kit.Root(spine, "SkeletonAnimation", "SpineSkinController");
			kit.Wire(profile, "ProfileController", spine, s);
		}

		// The naming panel holds the two name inputs; a touch on one focuses it and opens the keyboard.
		GameObject naming = kit.Root("NamingPanel", "NamingPanelView", "TextInputController");
		GameObject[] inputs = { ProfileParts.NameInput(kit, naming, profile, "PlayerName", 1000), ProfileParts.NameInput(kit, naming, profile, "YakName", 1010) };
		ProfileParts.Set(naming, "TextInputController", "Inputs", new[] { inputs[0].GetComponent<tk2dUITextInput>(), inputs[1].GetComponent<tk2dUITextInput>() });
		kit.Wire(naming, "TextInputController", "RiderNameButton", inputs[0]);
		kit.Wire(naming, "TextInputController", "YakNameButton", inputs[1]);
		kit.Finish();
	}
}

internal static class ProfileParts
{
	/// <summary>A parent root holding one MarketSwitchItem root a class, in a row.</summary>
	internal static void Switches(SceneKit kit, string name, YakSkinItemClass[] classes, int row)
	{
		GameObject parent = kit.Root(name);
		for (int i = 0; i < classes.Length; i++)
		{
			GameObject sw = kit.Root(classes[i] + "Switch", "MarketSwitchItem");
			sw.transform.SetParent(parent.transform, false);
			sw.transform.position = new Vector3(100 + 3 * i, 3 * row, 0);
			sw.GetComponent<MarketSwitchItem>().ID = classes[i];
		}
	}

	/// <summary>A SwatchController root of that class and colours under its panel.</summary>
	internal static void Swatch(SceneKit kit, GameObject panel, YakSkinItemClass iClass, float x, params Color[] colors)
	{
		GameObject sw = kit.Root(iClass + "Swatch", "SwatchController");
		sw.transform.SetParent(panel.transform, false);
		sw.transform.position = new Vector3(x, 0, 0);
		Set(sw, "SwatchController", "AssociatedClass", iClass);
		Set(sw, "SwatchController", "SwatchColors", new List<Color>(colors));
	}

	/// <summary>A name input ("PlayerNameInput") under the naming panel, its label the text mesh ProfileController reads.</summary>
	internal static GameObject NameInput(SceneKit kit, GameObject naming, GameObject profile, string label, float x)
	{
		GameObject input = kit.Root(label + "Input", "tk2dUITextInput", "ClickButton");
		input.transform.SetParent(naming.transform, false);
		input.transform.position = new Vector3(x, 0, 0);
		GameObject text = new GameObject(label);
		text.AddComponent<tk2dTextMesh>();
		text.transform.SetParent(input.transform, false);
		kit.Wire(input, "tk2dUITextInput", "inputLabel", text);
		kit.Wire(profile, "ProfileController", label, text);
		return input;
	}

	internal static void Set(GameObject go, string component, string field, object value)
	{
		Component c = go.GetComponent(SceneKit.Find(component));
		c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
	}
}
