using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The riders: local profiles kept in PlayerPrefs (a list of ids under "localplayers" and each
/// profile's JSON under "player_" + id; progress stays where PlayerObj keeps it, under the bare
/// id), players created on the server, and other players fetched from it by id. All lookups answer
/// for local and fetched players alike.
/// </summary>
public class PlayerService
{
	#region constants
	private const string ROOT = "http://scores.game-server.example/";
	private const string CREATE_PLAYER = "createplayer.php";
	private const string GET_PLAYER = "getplayer.php";

	private const string LOCAL_PLAYERS_KEY = "localplayers";
	private const string PLAYER_KEY = "player_";
	private const string LAST_SELECTED_KEY = "lastselectedplayer";
	#endregion

	#region signals
	public static Signal ON_PLAYER_CREATED_START = new Signal();
	public static Signal ON_PLAYER_CREATED = new Signal(typeof(PlayerObj));
	public static Signal ON_PLAYER_ID_ASSIGNED = new Signal(typeof(int));
	public static Signal ON_PLAYER_REQUEST_QUEUE_STARTED = new Signal();
	public static Signal ON_PLAYER_FETCHED = new Signal(typeof(PlayerObj));
	public static Signal ON_PLAYER_UPDATE_START = new Signal();
	/// <summary>
	/// Dispatched when the request queue has been worked through: the fetched players are up to date.
	/// </summary>
	public static Signal ON_PLAYER_UPDATED = new Signal();
	#endregion

	// Every player known this run, local or fetched, by id.
	private static Dictionary<int, PlayerObj> _players;
	// The local profiles' ids, in the order they were made.
	private static List<int> _localPlayers;
	// Ids waiting to be fetched; the first one is being fetched while _isFetching.
	private static List<int> _requestQueue;
	private static bool _isFetching;

	public PlayerService()
	{
		_players = new Dictionary<int, PlayerObj>();
		_localPlayers = new List<int>();
		_requestQueue = new List<int>();
		_isFetching = false;

		LoadLocalPlayers();
	}

	#region local players
	private static void LoadLocalPlayers()
	{
		string data = PlayerPrefs.GetString(LOCAL_PLAYERS_KEY);
		if(data == null || data.Length == 0)
		{
			return;
		}

		JSONObject ids = new JSONObject(data);
		foreach(JSONObject jId in ids.list)
		{
			int id = int.Parse(jId.str);
			string profile = PlayerPrefs.GetString(PLAYER_KEY + id);
			if(profile == null || profile.Length == 0)
			{
				Debug.Log("No profile for local player " + id);
				continue;
			}

			_localPlayers.Add(id);
			_players[id] = FromJSON(new JSONObject(profile), id);
		}
	}

	private static void SaveLocalPlayers()
	{
		JSONObject ids = new JSONObject(JSONObject.Type.ARRAY);
		foreach(int id in _localPlayers)
		{
			ids.AddField("id", id.ToString());
		}
		PlayerPrefs.SetString(LOCAL_PLAYERS_KEY, ids.Print(false));
		PlayerPrefs.Save();
	}

	private static void SaveProfile(PlayerObj player)
	{
		PlayerPrefs.SetString(PLAYER_KEY + player.id, ToJSON(player).Print(false));
		PlayerPrefs.Save();
	}

	private static void AddLocalPlayer(PlayerObj player)
	{
		if(!_localPlayers.Contains(player.id))
		{
			_localPlayers.Add(player.id);
		}
		_players[player.id] = player;
		SaveProfile(player);
		SaveLocalPlayers();
	}

	/// <summary>
	/// -4, -5, ...: the first negative id no local player has, below the medal pace-setters' -1 to -3.
	/// </summary>
	private static int NextLocalID()
	{
		int id = -4;
		while(_localPlayers.Contains(id))
		{
			id--;
		}
		return id;
	}

	public static List<PlayerObj> GetLocalPlayerObjects()
	{
		List<PlayerObj> players = new List<PlayerObj>();
		foreach(int id in _localPlayers)
		{
			players.Add(_players[id]);
		}
		return players;
	}

	/// <summary>
	/// The id last given to SelectPlayer, or 0 when none was, or when it is no local player any more.
	/// </summary>
	public static int LastSelectedPlayer
	{
		get
		{
			int id = PlayerPrefs.GetInt(LAST_SELECTED_KEY, 0);
			return _localPlayers.Contains(id) ? id : 0;
		}
	}

	/// <summary>
	/// Makes the PlayerModel of that player and remembers it as the last selected one.
	/// </summary>
	public static void SelectPlayer(int id)
	{
		PlayerObj player = Find(id);
		if(player == null)
		{
			Debug.LogError("Select Player Error! No player " + id);
			return;
		}

		new PlayerModel(player);
		PlayerPrefs.SetInt(LAST_SELECTED_KEY, id);
		PlayerPrefs.Save();
		Debug.Log("Player selected: " + id + " " + player.ridername + " + " + player.yakname);
	}

	/// <summary>
	/// Writes the selected player's profile again, so the skin and inventory changed in the market are kept.
	/// </summary>
	public static void SaveSelectedPlayer()
	{
		SaveProfile(Find(PlayerModel.id));
	}
	#endregion

	#region server
	/// <summary>
	/// Creates the player on the server and keeps it as a local profile under the id the server
	/// gives. When the server can't be reached or answers an error, the player is kept locally
	/// under a negative id until AssignLocalPlayerID gets it a server id.
	/// </summary>
	public static IEnumerator CreatePlayer(string riderName, string yakName, Country nationality, List<YakSkinItem> skin, Dictionary<YakSkinItemClass, Color> colors)
	{
		ON_PLAYER_CREATED_START.Dispatch();

		List<YakSkinItem> inventory = new List<YakSkinItem>(skin);
		Color skinColor = GetColor(colors, YakSkinItemClass.PlayerSkin);
		Color hairColor = GetColor(colors, YakSkinItemClass.PlayerHair);
		Color furColor = GetColor(colors, YakSkinItemClass.YakFur);
		Color boneColor = GetColor(colors, YakSkinItemClass.YakBones);

		WWWForm form = new WWWForm();
		form.AddField("data", ToJSON(0, riderName, yakName, nationality, skin, inventory, skinColor, hairColor, furColor, boneColor).Print(false));

		WWW hs_post = new WWW(ROOT + CREATE_PLAYER, form);
		yield return hs_post;

		int id = ReadID(hs_post);
		if(id == 0)
		{
			id = NextLocalID();
			Debug.Log("Player kept offline as " + id);
		}
		else
		{
			Debug.Log("Player created: " + id);
		}

		PlayerObj player = new PlayerObj(id, riderName, yakName, nationality, new List<YakSkinItem>(skin), inventory, skinColor, hairColor, furColor, boneColor);
		AddLocalPlayer(player);

		ON_PLAYER_CREATED.Dispatch(player);
	}

	/// <summary>
	/// Gets the selected offline player (negative id) a server id: its profile and progress move to
	/// the new id. ON_PLAYER_ID_ASSIGNED gives the new id, or 0 when the server could not give one.
	/// </summary>
	public static IEnumerator AssignLocalPlayerID(string riderName, string yakName, Country nationality, List<YakSkinItem> skin, Dictionary<YakSkinItemClass, Color> colors)
	{
		int oldID = PlayerModel.id;
		PlayerObj player = Find(oldID);

		WWWForm form = new WWWForm();
		form.AddField("data", ToJSON(0, riderName, yakName, nationality, skin, player.inventory, GetColor(colors, YakSkinItemClass.PlayerSkin), GetColor(colors, YakSkinItemClass.PlayerHair), GetColor(colors, YakSkinItemClass.YakFur), GetColor(colors, YakSkinItemClass.YakBones)).Print(false));

		WWW hs_post = new WWW(ROOT + CREATE_PLAYER, form);
		yield return hs_post;

		int id = ReadID(hs_post);
		if(id == 0)
		{
			Debug.Log("Assign Player ID Error! " + hs_post.error);
			ON_PLAYER_ID_ASSIGNED.Dispatch(0);
			yield break;
		}

		// Progress is saved under the player's id, so it is written again under the new one.
		PlayerModel.id = id;
		PlayerModel.SaveLocalData();
		PlayerPrefs.DeleteKey(oldID.ToString());
		PlayerPrefs.DeleteKey(PLAYER_KEY + oldID);

		_players.Remove(oldID);
		_players[id] = player;
		_localPlayers[_localPlayers.IndexOf(oldID)] = id;
		SaveProfile(player);
		SaveLocalPlayers();
		if(PlayerPrefs.GetInt(LAST_SELECTED_KEY, 0) == oldID)
		{
			PlayerPrefs.SetInt(LAST_SELECTED_KEY, id);
			PlayerPrefs.Save();
		}

		Debug.Log("Player " + oldID + " assigned id " + id);
		ON_PLAYER_ID_ASSIGNED.Dispatch(id);
	}

	/// <summary>
	/// ON_PLAYER_FETCHED gives the player: at once when it is known, else once the server has
	/// answered. Unknown ids wait in a queue fetched one at a time.
	/// </summary>
	public static void GetPlayer(int id)
	{
		PlayerObj player = Find(id);
		if(player != null)
		{
			ON_PLAYER_FETCHED.Dispatch(player);
			return;
		}

		if(!_requestQueue.Contains(id))
		{
			_requestQueue.Add(id);
		}

		if(!_isFetching)
		{
			_isFetching = true;
			ON_PLAYER_REQUEST_QUEUE_STARTED.Dispatch();
			StartCoroutine(FetchQueue());
		}
	}

	private static IEnumerator FetchQueue()
	{
		while(_requestQueue.Count > 0)
		{
			int id = _requestQueue[0];
			WWW hs_get = new WWW(ROOT + GET_PLAYER + "?id=" + id);
			yield return hs_get;

			_requestQueue.Remove(id);
			string result = hs_get.text.Trim();
			if(hs_get.error != null || result.Length == 0 || result.StartsWith("error"))
			{
				Debug.Log("Get Player Error! " + id + " " + (hs_get.error != null ? hs_get.error : result));
			}
			else
			{
				PlayerObj player = FromJSON(new JSONObject(result), id);
				_players[id] = player;
				ON_PLAYER_FETCHED.Dispatch(player);
			}
		}

		_isFetching = false;
		ON_PLAYER_UPDATED.Dispatch();
	}

	/// <summary>
	/// The id a createplayer reply gives, or 0 when it gives none.
	/// </summary>
	private static int ReadID(WWW hs_post)
	{
		if(hs_post.error != null)
		{
			Debug.Log("Create Player Error! " + hs_post.error);
			return 0;
		}

		int id;
		if(!int.TryParse(hs_post.text.Trim(), out id) || id <= 0)
		{
			Debug.Log("Create Player Error! " + hs_post.text);
			return 0;
		}
		return id;
	}

	/// <summary>
	/// Runs the routine on a host kept across scene loads, so a fetch does not end with the scene
	/// that asked for it.
	/// </summary>
	private static void StartCoroutine(IEnumerator routine)
	{
		GameObject host = new GameObject("PlayerService");
		Object.DontDestroyOnLoad(host);
		host.AddComponent<CoroutinerInstance>().ProcessWork(routine);
	}
	#endregion

	#region lookups
	private static PlayerObj Find(int id)
	{
		PlayerObj player;
		if(_players != null && _players.TryGetValue(id, out player))
		{
			return player;
		}
		return null;
	}

	public static List<YakSkinItem> GetSkin(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.skin : MarketConstants.GetDefaultSkin();
	}

	public static string GetRiderName(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.ridername : "";
	}

	public static string GetYakName(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.yakname : "";
	}

	public static Country GetNationality(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.nationality : Country.Yaktopia;
	}

	public static Color GetSkinColor(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.skincolor : Color.white;
	}

	public static Color GetHairColor(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.haircolor : Color.white;
	}

	public static Color GetFurColor(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.furcolor : Color.white;
	}

	public static Color GetBoneColor(int id)
	{
		PlayerObj player = Find(id);
		return player != null ? player.bonecolor : Color.white;
	}
	#endregion

	#region JSON
	/* A player's JSON: {"id", "ridername", "yakname", "nationality", "skin": [items], "inventory": [items],
	 * "skincolor", "haircolor", "furcolor", "bonecolor": {"r", "g", "b", "a"}}, ids, countries and items
	 * as strings of their integer values. */
	private static JSONObject ToJSON(PlayerObj p)
	{
		return ToJSON(p.id, p.ridername, p.yakname, p.nationality, p.skin, p.inventory, p.skincolor, p.haircolor, p.furcolor, p.bonecolor);
	}

	private static JSONObject ToJSON(int id, string riderName, string yakName, Country nationality, List<YakSkinItem> skin, List<YakSkinItem> inventory, Color skinColor, Color hairColor, Color furColor, Color boneColor)
	{
		JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
		j.AddField("id", id.ToString());
		j.AddField("ridername", riderName);
		j.AddField("yakname", yakName);
		j.AddField("nationality", ((int)nationality).ToString());
		j.AddField("skin", ItemsToJSON(skin));
		j.AddField("inventory", ItemsToJSON(inventory));
		j.AddField("skincolor", ColorToJSON(skinColor));
		j.AddField("haircolor", ColorToJSON(hairColor));
		j.AddField("furcolor", ColorToJSON(furColor));
		j.AddField("bonecolor", ColorToJSON(boneColor));
		return j;
	}

	private static PlayerObj FromJSON(JSONObject j, int id)
	{
		return new PlayerObj(id,
			j.GetField("ridername").str,
			j.GetField("yakname").str,
			(Country)int.Parse(j.GetField("nationality").str),
			ItemsFromJSON(j.GetField("skin")),
			ItemsFromJSON(j.GetField("inventory")),
			ColorFromJSON(j.GetField("skincolor")),
			ColorFromJSON(j.GetField("haircolor")),
			ColorFromJSON(j.GetField("furcolor")),
			ColorFromJSON(j.GetField("bonecolor")));
	}

	private static JSONObject ItemsToJSON(List<YakSkinItem> items)
	{
		JSONObject j = new JSONObject(JSONObject.Type.ARRAY);
		foreach(YakSkinItem item in items)
		{
			j.AddField("item", ((int)item).ToString());
		}
		return j;
	}

	private static List<YakSkinItem> ItemsFromJSON(JSONObject j)
	{
		List<YakSkinItem> items = new List<YakSkinItem>();
		foreach(JSONObject jItem in j.list)
		{
			items.Add((YakSkinItem)int.Parse(jItem.str));
		}
		return items;
	}

	private static JSONObject ColorToJSON(Color c)
	{
		JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
		j.AddField("r", c.r);
		j.AddField("g", c.g);
		j.AddField("b", c.b);
		j.AddField("a", c.a);
		return j;
	}

	private static Color ColorFromJSON(JSONObject j)
	{
		return new Color(j.GetField("r").f, j.GetField("g").f, j.GetField("b").f, j.GetField("a").f);
	}

	private static Color GetColor(Dictionary<YakSkinItemClass, Color> colors, YakSkinItemClass iClass)
	{
		return colors.ContainsKey(iClass) ? colors[iClass] : Color.white;
	}
	#endregion
}
