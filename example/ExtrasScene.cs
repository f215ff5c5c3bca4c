// The side parts of the scenes: the settings modal's music and sound toggles on Stable, as children
// of the closed modal that the saved scene holds, each with its label showing ON or OFF; the
// trailer's mountain on MountainSelect, a button that plays the trailer level; the tutorial's tips
// in Play, the modal and, on the Tutorial mountain, the "hello" tip's pickup on the course.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The music and sound toggles inside the settings modal, set apart so a touch hits one.</summary>
	public static void SettingsToggles(SceneKit kit)
	{
		GameObject modal = kit.Get<SettingsModalController>("SettingsModal").gameObject;
		Toggle(kit, modal, "MusicToggle", new Vector3(-3500, 1000, 0));
		Toggle(kit, modal, "FXToggle", new Vector3(-3490, 1000, 0));
	}

	/// <summary>A toggle (its ToggleButton comes with it) and its label, named after it; the kit fills the graphics.</summary>
	private static void Toggle(SceneKit kit, GameObject modal, string name, Vector3 at)
	{
		GameObject toggle = kit.Root(name, name, "BoxCollider2D");
		toggle.transform.SetParent(modal.transform, false);
		toggle.transform.position = at;
		GameObject label = new GameObject(name + "Label");
		label.transform.SetParent(toggle.transform, false);
		ToggleButton button = toggle.GetComponent<ToggleButton>();
		RaceParts.Set(button, "Label", label.AddComponent<tk2dTextMesh>());
		RaceParts.Set(button, "LabelOnText", "ON");
		RaceParts.Set(button, "LabelOffText", "OFF");
	}

	/// <summary>The trailer's mountain, first along the row of mountains.</summary>
	public static void TrailerButton(SceneKit kit)
	{
		kit.Root("Trailer", "TrailerLevelButton", "ClickButton").transform.position = new Vector3(-45, 0, 0);
	}

	/// <summary>The tips' modal (it hides its parts itself) and, on the Tutorial, a pickup the yak runs through soon after the start.</summary>
	public static void TutorialTips(SceneKit kit)
	{
		kit.Root("TutorialModal", "TutorialModalController");
		if (ProgressModel.CurrentMountain != Mountain.Tutorial) return;
		GameObject pickup = kit.Root("TutorialPickup", "TutorialPickup");
		pickup.transform.position = new Vector3(50, RestY, 0);
		RaceParts.Gate(pickup);
		RaceParts.Set(pickup.GetComponent<TutorialPickup>(), "Modal", System.Enum.Parse(RaceParts.FieldOf(typeof(TutorialPickup), "Modal").FieldType, "hello"));
	}
}
