// The engine's part: registers a builder for each scene, starts the first scene holding
// BootSequence, runs the frame loop and reads typed commands, one a line, from standard input:
// frames N, click NAME, press NAME, release NAME, type NAME TEXT (NAME: a text input or its label), text NAME,
// scene, quit.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Command(line.Trim())) break;
		}
	}

	/// <summary>Registers the scenes, builds the first one and runs its first frames.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.RegisterScene("Boot", Scenes.Boot);
		Engine.LoadFirstScene("Boot");
		Engine.Run(3);
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Command(string line)
	{
		string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		string arg = parts.Length > 1 ? parts[1] : "";
		// A name may hold spaces (pooled copies are named "Coin Item 0"): all but type take the rest of the line.
		if (parts[0] != "type" && parts.Length > 2) arg += " " + parts[2];
		switch (parts[0])
		{
			case "frames": Engine.Run(int.Parse(arg)); break;
			case "click": Touch(arg, TouchPhase.Began); Touch(arg, TouchPhase.Ended); break;
			case "press": Touch(arg, TouchPhase.Began); break;
			case "release": Touch(arg, TouchPhase.Ended); break;
			case "type":
				string field = InputOf(arg);
				Touch(field, TouchPhase.Began); Touch(field, TouchPhase.Ended);
				TouchScreenKeyboard.Type(parts.Length > 2 ? parts[2] : "");
				Engine.Run(2);
				break;
			case "text": Console.WriteLine(arg + ": " + Text(arg)); break;
			case "scene": Console.WriteLine("scene: " + Application.loadedLevelName); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + parts[0]); break;
		}
		return true;
	}

	/// <summary>The object of that name; "PARENT/NAME" the one under that parent, as in a pooled copy whose children share names.</summary>
	public static GameObject Named(string name)
	{
		int slash = name.LastIndexOf('/');
		string parent = slash < 0 ? null : name.Substring(0, slash);
		name = name.Substring(slash + 1);
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
			.FirstOrDefault(g => g.name == name && (parent == null || (g.transform.parent != null && g.transform.parent.name == parent)));
	}

	/// <summary>The text input whose label is the named object, else the named object: the field a player touches to type there.</summary>
	private static string InputOf(string name)
	{
		tk2dUITextInput input = UnityEngine.Object.FindObjectsOfType(typeof(tk2dUITextInput)).Cast<tk2dUITextInput>()
			.FirstOrDefault(i => i.inputLabel != null && i.inputLabel.name == name);
		return input != null ? input.name : name;
	}

	/// <summary>A touch on the named object's place on screen, then one frame.</summary>
	private static void Touch(string name, TouchPhase phase)
	{
		GameObject go = Named(name);
		if (go == null || Camera.main == null)
		{
			Console.WriteLine("no " + (go == null ? "object " + name : "camera"));
			return;
		}
		Collider2D col = go.GetComponent<Collider2D>();
		Vector3 at = col != null ? col.bounds.center : go.transform.position;
		Input.QueueTouch(Camera.main.WorldToScreenPoint(at), phase);
		Engine.Run(1);
	}

	/// <summary>The text shown by the named object: the first component with a text member.</summary>
	public static string Text(string name)
	{
		GameObject go = Named(name);
		if (go == null) return "(no object)";
		foreach (Component c in go.GetComponents<Component>())
		{
			PropertyInfo p = c.GetType().GetProperty("text");
			if (p != null && p.PropertyType == typeof(string)) return (string)p.GetValue(c);
			FieldInfo f = c.GetType().GetField("text");
			if (f != null && f.FieldType == typeof(string)) return (string)f.GetValue(c);
		}
		return "(no text)";
	}
}
