// The engine's part: registers a builder for each scene, starts the first scene holding
// BootSequence, runs the frame loop and reads typed commands, one a line, from standard input:
// frames N, click NAME, press NAME, release NAME, type NAME TEXT, text NAME, scene, quit.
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
		switch (parts[0])
		{
			case "frames": Engine.Run(int.Parse(arg)); break;
			case "click": Touch(arg, TouchPhase.Began); Touch(arg, TouchPhase.Ended); break;
			case "press": Touch(arg, TouchPhase.Began); break;
			case "release": Touch(arg, TouchPhase.Ended); break;
			case "type":
				Touch(arg, TouchPhase.Began); Touch(arg, TouchPhase.Ended);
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

	public static GameObject Named(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.name == name);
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
