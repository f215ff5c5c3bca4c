/*
 * Downloads and uploads ghost recordings, which are time-keyed snapshots of a player's position,
 * rotation, animation and time scale, sent as compressed JSON. GetGhosts starts one download
 * coroutine per stored rival id through Coroutiner. Each coroutine waits on a polled
 * GhostDecompressor, decodes the snapshots and adds them to the loaded list, and
 * ON_ALL_GHOSTS_DOWNLOADED fires once the loaded count equals the racer count. SaveGhost encodes
 * and compresses a recording, posts it and dispatches ON_GHOST_UPLOADED with the outcome. The
 * constructor must run before the static methods, because it creates the shared lists.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class GhostService
{
	#region constants
	private const string ROOT = "http://scores.game-server.example/";
	private const string GET_GHOST = "getghosttph.php";
	private const string GET_GHOSTS = "getghoststph.php";
	private const string SAVE_GHOST = "saveghosttph.php";
	private const string SAVE_FLAGBEARER = "saveflagbearer.php";
	private const float TIMEOUT_LIMIT = 30;
	/// <summary>
	/// These are the starting "previous" values of the delta format. Encoder and decoder both begin
	/// from them, so a first value equal to a sentinel is left out and still decodes to the same
	/// value.
	/// </summary>
	private const float SAME_POS = -999.65f;
	private const string SAME_STATE = "nullnull";
	#endregion

	#region signals
	public Signal GhostUploadCompleteSignal = new Signal(typeof(bool));
	public static Signal GhostsDownloadCompleteSignal = new Signal(typeof(GhostData));
	
	public static Signal ON_GHOST_DOWNLOADED = new Signal(typeof(GhostData));
	public static Signal ON_GET_GHOSTS_STARTED = new Signal();
	public static Signal ON_ALL_GHOSTS_DOWNLOADED = new Signal();
	public static Signal ON_GHOST_UPLOADED = new Signal(typeof(bool));
	public static Signal ON_GHOST_UPLOAD_STARTED = new Signal();
	public static Signal ON_CONNECTION_TIMED_OUT = new Signal();
	#endregion

	/// <summary>
	/// Ids of the rivals whose ghosts are wanted. The list shrinks when a rival has no ghost, and
	/// completion is judged against its count.
	/// </summary>
	private static List<int> _playersToRace;
	private static List<GhostData> _ghostDatas;
	public static List<GhostData> LoadedGhosts
	{
		get
		{
			return _ghostDatas;
		}
	}

	public static List<int> GetRacePlayers
	{
		get
		{
			return _playersToRace;
		}
	}

	GhostService _instance = null;

	/// <summary>
	/// Creates the static lists used by GetGhosts, ClearRacers and the download coroutines; calling
	/// those before any GhostService exists finds null lists.
	/// </summary>
	public GhostService()
	{
		if(_instance != null) return;
		_instance = this;

		_ghostDatas = new List<GhostData>();
		_playersToRace = new List<int>();
	}

	public static void ClearRacers()
	{
		_playersToRace.Clear();
	}

	/// <summary>
	/// Clears earlier ghosts first, because completion compares the loaded count with the racer
	/// count. With no racers, the all-downloaded signal fires at once.
	/// </summary>
	public static void GetGhosts()
	{
		_ghostDatas.Clear();

		ON_GET_GHOSTS_STARTED.Dispatch();

		if(_playersToRace.Count > 0)
		{
			foreach(int i in _playersToRace)
				GetGhost(i, ProgressModel.CurrentWorld, ProgressModel.CurrentMountain);
		}

		else
		{
			ON_ALL_GHOSTS_DOWNLOADED.Dispatch();
		}
	}

	/// <summary>
	/// Posts all racer ids in one request as a comma list, so 12 and 7 become "12,7". An empty
	/// reply dispatches ON_ALL_GHOSTS_DOWNLOADED; any other reply is only logged.
	/// </summary>
	private static IEnumerator GetGhostsFromServer(List<int> racers, World world, Mountain mountain)
	{
		List<string> strs = new List<string>();
		foreach(int id in racers)
		{
			strs.Add(id.ToString());
		}

		string racersString = string.Join(",", strs.ToArray());

		WWWForm form = new WWWForm();
		form.AddField("racers", racersString);
		form.AddField("world", (int)world);
		form.AddField("mountain", (int)mountain);

		// Start the post and wait for it to return
		WWW hs_post = new WWW(ROOT + GET_GHOSTS, form);
		yield return hs_post;
		
		if(hs_post.error != null)
		{
			Debug.LogError("Get Ghost Error! " + hs_post.error);
		}
		
		else if(hs_post.text.Length == 0)
		{
			Debug.Log("TEXT: " + hs_post.text);
			ON_ALL_GHOSTS_DOWNLOADED.Dispatch();
		}

		
		else
		{
			Debug.Log("data.id " + hs_post.text);
		}
	}
	
	private static void GetGhost(int id, World world, Mountain mountain)
	{
		Coroutiner.StartCoroutine(GetGhostFromServer(id, world, mountain));
	}

	/// <summary>
	/// Yields once per frame until IsDone, so a caller can wait on the decompressor with yield
	/// return.
	/// </summary>
	private static IEnumerator DecompressGhost(GhostDecompressor decompressor)
	{
		while (!decompressor.IsDone)
		{
			yield return null;
		}
	}


	/// <summary>
	/// Polls the request frame by frame, adding Time.deltaTime, so the 30-second limit is counted
	/// in game time. An error or timeout dispatches ON_CONNECTION_TIMED_OUT and switches to the
	/// Leaderboard scene a second later, leaving the racer list and loaded ghosts as they are.
	/// </summary>
	private static IEnumerator GetGhostFromServer(int id, World world, Mountain mountain)
	{
		Debug.Log ("GET GHOST: " + (int)world + " / " + (int)mountain + " / " + id);
		string URL = ROOT + GET_GHOST + "?id=" + id + "&world=" + (int)world + "&mountain=" + (int)mountain;
		
		// Start the post and wait for it to return
		WWW hs_post = new WWW(URL);

		float timeoutCounter = 0;

		while(hs_post.isDone == false && hs_post.error == null && timeoutCounter < TIMEOUT_LIMIT)
		{
			timeoutCounter += Time.deltaTime;
			yield return 0;
		}

		if(hs_post.error != null || timeoutCounter >= TIMEOUT_LIMIT)
		{
			Debug.Log("Get Ghost Error! " + hs_post.error);
			ON_CONNECTION_TIMED_OUT.Dispatch();
			yield return new WaitForSeconds(1);
			SceneManager.ChangeScene("Leaderboard");
		}

		else
		{

			yield return hs_post;

			// For example, with racers 4, 9 and 12, if 9 has no ghost it is removed, and once the
			// ghosts for 4 and 12 are loaded both counts are 2 and the signal fires.
			if(hs_post.text.Length == 0)
			{
				Debug.Log("TEXT: " + hs_post.text);
				// A rival with no ghost leaves the race; the rest are waited for.
				_playersToRace.Remove(id);
				if(_ghostDatas.Count == _playersToRace.Count)
					ON_ALL_GHOSTS_DOWNLOADED.Dispatch();
			}


			else
			{
				Debug.Log("Start Decompression!");
				GhostDecompressor decompressor = new GhostDecompressor();
				decompressor.compressedData = hs_post.bytes;

				decompressor.Start();

				yield return Coroutiner.StartCoroutine(DecompressGhost(decompressor));

				Debug.Log ("Data Has Been Decompressed! " + id);
				// The equality test follows every add, so the signal fires on whichever download
				// completes the set, in any order.
				_ghostDatas.Add(new GhostData(id, Process(decompressor.uncompressedData)));

				if(_ghostDatas.Count == _playersToRace.Count)
				{
					ON_ALL_GHOSTS_DOWNLOADED.Dispatch();
				}

				// Drops the references to the compressed and decompressed buffers once the ghost
				// has been stored.
				decompressor.compressedData = null;
				decompressor.uncompressedData = null;
				decompressor = null;
			}
		}
	}

	/// <summary>
	/// Reads a bundled text under flagbearers/, decodes it with DecompressStringOld and writes the
	/// result to the path in fileOut.
	/// </summary>
	public static void UnCompressAndSaveToFile(string fileIn, string fileOut)
	{
		TextAsset t = Resources.Load("flagbearers/" + fileIn) as TextAsset;
		
		File.WriteAllText(fileOut, Helpers.DecompressStringOld(t.text));
	}

	public static Dictionary<float, Snapshot> ProcessCompressedData(byte[] data)
	{
		return Process(Helpers.DecompressString(data));
	}

	public static Dictionary<float, Snapshot> ProcessUncompressedData(string data)
	{
		return Process(data);
	}

	/// <summary>
	/// Decodes the format written by ProcessGhostData: a missing x, y, r, a or s repeats the last
	/// value seen. So [{t:0,x:1,y:2},{t:0.5,x:3}] gives a second snapshot with x 3 and y 2. Every
	/// entry is read for t, which keys the result, and a repeated time keeps the first snapshot.
	/// </summary>
	private static Dictionary<float, Snapshot> Process(string str)
	{
		JSONObject j = new JSONObject(str);

		Dictionary<float, Snapshot> rec = new Dictionary<float, Snapshot>();

		float previousX = SAME_POS;
		float previousY = SAME_POS;
		float previousR = SAME_POS;
		string previousS = SAME_STATE;
		float previousA = SAME_POS;
		foreach(JSONObject o in j.list)
		{
			Snapshot s = new Snapshot();
			if(o.GetField("x") == null)
				s.posX = previousX;

			else
			{
				s.posX = o.GetField("x").n;
				previousX = s.posX;
			}

			if(o.GetField("y") == null)
				s.posY = previousY;

			else
			{
				s.posY = o.GetField("y").n;
				previousY = s.posY;
			}

			if(o.GetField("r") == null)
				s.rotation = previousR;

			else
			{
				s.rotation = o.GetField("r").n;
				previousR = s.rotation;
			}

			if(o.GetField("a") == null)
				s.timeScale = previousA;

			else
			{
				s.timeScale = o.GetField("a").n;
				previousA = s.timeScale;
			}

			if(o.GetField("s") == null)
				s.spineAnimation = previousS;

			else
			{
				s.spineAnimation = o.GetField("s").str;
				previousS = s.spineAnimation;
			}

				s.time = o.GetField("t").n;


			if(rec.ContainsKey(s.time) == false)
				rec.Add(s.time, s);
		}

		return rec;
	}

	/// <summary>
	/// ON_GHOST_UPLOAD_STARTED is dispatched before the coroutine starts; the outcome arrives later
	/// through ON_GHOST_UPLOADED.
	/// </summary>
	public static void SaveGhost(int playerID, World world, Mountain mountain, Dictionary<float, Snapshot> recording, float time)
	{
		ON_GHOST_UPLOAD_STARTED.Dispatch();
		Coroutiner.StartCoroutine(SaveGhostToServer(playerID, world, mountain, recording, time));
	}

	public static void StartTest(string filepath)
	{
		Coroutiner.StartCoroutine(StartUploadTest(filepath));
	}

	/// <summary>
	/// Round-trip check: uploads an LZMA-compressed resource under a random id from 0 to 99998 for
	/// Snow and Fox, then downloads that id and logs the decompressed bytes as ASCII.
	/// </summary>
	private static IEnumerator StartUploadTest(string filepath)
	{
		TextAsset bindata = Resources.Load(filepath) as TextAsset;

		byte[] data = LZMAtools.CompressByteArrayToLZMAByteArray(System.Text.Encoding.UTF8.GetBytes(bindata.text));

		string URL = ROOT + SAVE_GHOST;
		Debug.Log("START TEST - - - - - - - - - - - - - - - - - - - - - - - -");
		WWWForm form = new WWWForm();
		string id = Random.Range(0, 99999).ToString();
		form.AddField("id", id);
		form.AddBinaryData("data", data, "tmp_name", "application/octet-stream");
		form.AddField("world", (int)World.Snow);
		form.AddField("mountain", (int)Mountain.Fox);
		form.AddField("time", "1");

		WWW hs_post = new WWW(URL, form);
		yield return hs_post;
		
		if(hs_post.error != null)
		{
			Debug.LogError("Save Ghost Error! " + hs_post.error);
		}

		else
		{
			Debug.Log("ON UPLOAD: " + hs_post.text);
			Coroutiner.StartCoroutine(StartDownloadTest(id));
		}
	}

	private static IEnumerator StartDownloadTest(string id)
	{
		string URL = ROOT + GET_GHOST + "?id=" + id + "&world=" + (int)World.Snow + "&mountain=" + (int)Mountain.Fox;
		WWW hs_post = new WWW(URL);
		yield return hs_post;
		
		if(hs_post.error != null)
		{
			Debug.LogError("Get Ghost Error! " + hs_post.error);
		}
		else
		{
			Debug.Log ("COUNT: " + hs_post.bytes.Length);
			byte[] decompressed = LZMAtools.DecompressLZMAByteArrayToByteArray(hs_post.bytes);
			Debug.Log("OUTPUT RAW: " + System.Text.Encoding.ASCII.GetString(decompressed));
		}
	}

	private static IEnumerator CompressGhost(GhostCompressor compressor)
	{
		while (!compressor.IsDone)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Encodes and compresses the recording before posting, polling the compressor each frame
	/// through CompressGhost.
	/// </summary>
	private static IEnumerator SaveGhostToServer(int playerID, World world, Mountain mountain, Dictionary<float, Snapshot> recording, float time)
	{
		Debug.Log("Start Data Compression");
		GhostCompressor compressor = new GhostCompressor();
		compressor.data = ProcessGhostData(recording);
		compressor.Start();

		yield return Coroutiner.StartCoroutine(CompressGhost(compressor));

		Debug.Log("Data Has Been Compressed! " + playerID);

		// A negative player id is posted to the flagbearer endpoint, any other id to the ghost
		// endpoint.
		string URL = playerID < 0 ? ROOT + SAVE_FLAGBEARER : ROOT + SAVE_GHOST;
		WWWForm form = new WWWForm();
		form.AddField("id", playerID.ToString());
		form.AddBinaryData("data", compressor.compressedData, "tmp_name");
		form.AddField("world", (int)world);
		form.AddField("mountain", (int)mountain);
		// Invariant culture keeps a decimal point, so 12.5 is sent as 12.5 and not 12,5 on a
		// device with a comma locale.
		form.AddField("time", time.ToString(System.Globalization.CultureInfo.InvariantCulture));

		WWW hs_post = new WWW(URL, form);
		yield return hs_post;
		
		if(hs_post.error != null)
		{
			Debug.LogError("Save Ghost Error! " + hs_post.error);
			ON_GHOST_UPLOADED.Dispatch(false);
		}

		else
		{
			string result = hs_post.text.Trim();
			Debug.Log("Upload status! " + result);
			// A reply that arrives but contains the word error counts as a failed upload, just as
			// a transport error does.
			if(result.IndexOf("error") != -1)
			{
				Debug.Log("Upload failed! " + result);
				ON_GHOST_UPLOADED.Dispatch(false);
			}

			else
			{
				Debug.Log ("UPLOAD IS TRUE BRO " + result);
				ON_GHOST_UPLOADED.Dispatch(true);
			}
		}

		compressor.data = null;
		compressor.compressedData = null;
		compressor = null;
	}

	/// <summary>
	/// Writes t for every snapshot, and each other field only when it differs from the previous
	/// snapshot's value, which is the inverse of Process. Entries follow the order in which
	/// rec.Values enumerates.
	/// </summary>
	private static JSONObject ProcessGhostData(Dictionary<float, Snapshot> rec)
	{
		JSONObject j = new JSONObject(JSONObject.Type.ARRAY);

		float previousX = SAME_POS;
		float previousY = SAME_POS;
		float previousR = SAME_POS;
		string previousS = SAME_STATE;
		float previousA = SAME_POS;

		foreach(Snapshot s in rec.Values)
		{
			JSONObject so = new JSONObject(JSONObject.Type.OBJECT);
			so.AddField("t", s.time);
			
			if(s.posX != previousX)
			{
				so.AddField("x", s.posX);
				previousX = s.posX;
			}
			
			if(s.posY != previousY)
			{
				so.AddField("y", s.posY);
				previousY = s.posY;
			}
			
			if(s.rotation != previousR)
			{
				so.AddField("r", s.rotation);
				previousR = s.rotation;
			}
			
			if(s.spineAnimation != previousS)
			{
				so.AddField("s", s.spineAnimation);
				previousS = s.spineAnimation;
			}
			
			if(s.timeScale != previousA)
			{
				so.AddField("a", s.timeScale);
				previousA = s.timeScale;
			}

			j.Add(so);
		}

		return j;
	}

	#region public methods
	/// <summary>
	/// Stores the caller's list itself, not a copy, so ClearRacers and the removal of ghostless
	/// rivals change that list too.
	/// </summary>
	public static void AddPlayersToRace(List<int> players)
	{
		Debug.Log("ADD PLAYERS TO RACE");
		_playersToRace = players;
	}
	#endregion
}
