using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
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
		NoServer();
		typeof(BootSequence).GetField("_hasBooted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}

	/// <summary>Starts the program as the start command does, then runs frames until the scene is loaded.</summary>
	public static void Boot(int frames = 150)
	{
		Program.Start();
		Engine.Run(frames);
		// The pace-setters load on a worker thread in real time; touches wait behind the loading overlay until then.
		RunUntil(() => !Loading.isShowing);
	}

	/// <summary>Boots and makes a player through the code's own PlayerService (on the server stand-in when one runs, else
	/// kept offline), selected; gives its id.</summary>
	public static int NewPlayer(Dictionary<YakSkinItemClass, Color> colors = null)
	{
		Boot();
		Coroutiner.StartCoroutine(PlayerService.CreatePlayer("Ann", "Bo", Country.Nepal, MarketConstants.GetDefaultSkin(), colors ?? new Dictionary<YakSkinItemClass, Color>()));
		RunUntil(() => PlayerService.GetLocalPlayerObjects().Count > 0);
		int id = PlayerService.GetLocalPlayerObjects()[0].id;
		PlayerService.SelectPlayer(id);
		return id;
	}

	/// <summary>Runs frames, letting the worker threads (ghost compression) run between them, until the condition holds.</summary>
	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++)
		{
			Engine.Run(1);
			Thread.Sleep(1);
		}
	}

	/// <summary>A new start on the same PlayerPrefs file, as a new process would make it: new engine, prefs read again, boot.</summary>
	public static void Restart(int frames = 150)
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		typeof(BootSequence).GetField("_hasBooted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Boot(frames);
	}

	/// <summary>The server stand-in on a free loopback port, with WWW_SERVER pointed at it; stopped when the test process ends.</summary>
	public static Process StartServer(string currencyFile = null)
	{
		int port = FreePort();
		string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + (currencyFile == null ? "" : " \"" + currencyFile + "\""));
		info.RedirectStandardOutput = true;
		info.WorkingDirectory = Resources.Root;
		Process server = Process.Start(info);
		server.StandardOutput.ReadLine();
		AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (!server.HasExited) server.Kill(); };
		Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
		return server;
	}

	/// <summary>A loopback port no one listens on now.</summary>
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>Requests go to a closed loopback port, as when the server is down.</summary>
	public static void NoServer() { Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:9"); }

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
