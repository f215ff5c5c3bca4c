// Stand-ins for the engine's runtime services: Time, Debug (one line each to standard output),
// Application (scene loads through Engine), PlayerPrefs (kept in a JSON file, setting PLAYERPREFS),
// Resources (files under the repository's Resources/, setting RESOURCES), yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static partial class Time
	{
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float fixedTime;
		/// <summary>A fixed 1/60 s a frame times timeScale, so the same commands give the same run.</summary>
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : timeScale / 60f; } }
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		/// <summary>
		/// Counts frames at 60 per second rather than reading the clock, unlike Unity, whose value
		/// is real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.FrameCount / 60f; } }
		public static int frameCount { get { return Engine.FrameCount; } }
	}

	public static partial class Debug
	{
		private static string Line(object m) { return (m == null ? "Null" : m.ToString()).Replace("\r", "").Replace("\n", " "); }
		public static void Log(object message) { Console.WriteLine(Line(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Line(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Line(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.LogException(e); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1, where Unity reports progress between them while a load runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; }
	}

	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android, LinuxPlayer }

	public static partial class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always reports iPhone whatever the machine, unlike Unity, which gives the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
		/// <summary>
		/// The system temp folder, where Unity gives a folder kept for the application.
		/// </summary>
		public static string persistentDataPath { get { return Path.GetTempPath(); } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name); }
		/// <summary>
		/// Logs the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Empty here, so the program keeps running, unlike Unity's Quit in a player.
		/// </summary>
		public static void Quit() { }
	}

	/// <summary>Kept in a JSON file: setting PLAYERPREFS, default PlayerPrefs.json in the working folder. Written on every change.</summary>
	public static partial class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> _data;
		private static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json"; } }

		private static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (_data == null)
				{
					_data = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return _data;
			}
		}
		private static void Set(string key, object value)
		{
			Data[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		/// <summary>host: drops the values held in memory, so the file is read again.</summary>
		public static void Reload() { _data = null; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
	}

	public partial class TextAsset : Object
	{
		internal string _path;
		public string text { get { return File.ReadAllText(_path); } }
		public byte[] bytes { get { return File.ReadAllBytes(_path); } }
	}

	/// <summary>Loads from Resources/ (setting RESOURCES, default the repository's Resources/): a .prefab file is a blank
	/// GameObject named after it, a file under Audio/ an AudioClip (a music one as long as a loop, a minute), any other file a TextAsset. A missing path gives null.</summary>
	public static partial class Resources
	{
		private static Dictionary<string, Object> _cache = new Dictionary<string, Object>();

		public static string Root
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("RESOURCES");
				if (dir != null) return dir;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
					for (string d = start; d != null; d = Path.GetDirectoryName(d))
						if (File.Exists(Path.Combine(d, "Game.sln"))) return Path.Combine(d, "Resources");
				return "Resources";
			}
		}

		private static Object LoadFile(string file)
		{
			Object o;
			if (_cache.TryGetValue(file, out o)) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
			if (file.EndsWith(".prefab")) o = Engine.NewPrefab(name);
			else if (rel.StartsWith("Audio/")) o = new AudioClip { name = name, length = rel.StartsWith("Audio/Music/") ? 60f : 1f };
			else o = new TextAsset { name = name, _path = file };
			return _cache[file] = o;
		}

		private static IEnumerable<string> Files(string path)
		{
			string full = Path.Combine(Root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return new string[0];
			string leaf = Path.GetFileName(full);
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == leaf || Path.GetFileName(f) == leaf).OrderBy(f => f);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			return Files(path).Select(LoadFile).FirstOrDefault(o => type.IsInstanceOfType(o));
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object[] LoadAll(string folder, Type type)
		{
			string dir = Path.Combine(Root, folder);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f).Select(LoadFile).Where(o => type.IsInstanceOfType(o)).ToArray();
		}
		public static T[] LoadAll<T>(string folder) where T : Object { return LoadAll(folder, typeof(T)).Cast<T>().ToArray(); }
		/// <summary>
		/// Finishes at once and frees nothing, unlike Unity, which unloads assets nothing refers
		/// to.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}
}
