using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine, PlayerPrefs file and boot for each test; the game's static state is cleared the way a new process would have it.</summary>
public static class Harness
{
	public static string Prefs;

	public static void Fresh()
	{
		Engine.Reset();
		Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
		PlayerPrefs.Reload();
		typeof(BootSequence).GetField("_hasBooted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}

	/// <summary>Starts the program as the start command does, then runs frames until the scene is loaded.</summary>
	public static void Boot(int frames = 150)
	{
		Program.Start();
		Engine.Run(frames);
	}

	public static string Run(params string[] commands)
	{
		StringWriter log = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(log);
		try { foreach (string c in commands) Program.Command(c); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}
}
