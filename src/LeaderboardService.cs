/*
 * Fetches leaderboard records and a player's rank from a web server through coroutines and reports
 * every outcome through static Signals. Static entry points dispatch a start signal, then run a
 * coroutine on the single registered instance, so one instance must have run Awake first. Each
 * request polls until the download finishes, errors or exceeds a time limit, then dispatches a
 * fetched, fail or timed-out signal. CancelCalls stops every running request and tells listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class LeaderboardService : MonoBehaviour
{

	private const string ROOT = "http://scores.leaderboard-host.example/";
	private const string GET_RECORD = "getrecordtph.php";
	private const string GET_RANK = "getranktph.php";
	private const string GET_FB_RECORDS = "getfacebookfriends.php";
	/// <summary>
	/// Seconds of accumulated frame time before a request is treated as timed out.
	/// </summary>
	private const float TIMEOUT_LIMIT = 14f;

	/// <summary>
	/// Shared by every request, and each fetch clears it first, so a new fetch empties a list that
	/// listeners from an earlier fetch may still hold.
	/// </summary>
	private static List<Record> _list;

	public void Awake()
	{
		// The first instance to wake wins; later ones keep neither the instance slot nor a fresh
		// list.
		if (_instance != null)
			return;

		_instance = this;

		_list = new List<Record> ();
	}

	private static LeaderboardService _instance;

	public static Signal ON_RECORDS_FETCH_START = new Signal();

	public static Signal ON_RECORD_FETCHED = new Signal(typeof(Record));
	public static Signal ON_RECORDS_FETCHED = new Signal(typeof(JSONObject));
	public static Signal ON_RECORDS_FETCH_FAIL = new Signal();

	public static Signal ON_RANK_FETCHED = new Signal(typeof(int));
	public static Signal ON_RANK_FETCH_FAIL = new Signal();
	public static Signal ON_RANK_FETCH_START = new Signal();
	public static Signal ON_CONNECTION_TIMED_OUT = new Signal ();

	public static Signal ON_CANCEL_CALLS = new Signal ();

	public static void CancelCalls()
	{
		// Stops every request coroutine at once, since all of them run on this instance.
		_instance.StopAllCoroutines ();
		ON_CANCEL_CALLS.Dispatch ();
	}

	public static void GetRecords(Mountain m, float record, int id)
	{
		ON_RECORDS_FETCH_START.Dispatch ();
		_instance.StartCoroutine (GetRecordsFromServer (m, record, id));
	}

	public static void GetFriendsRecords(World w, Mountain m, List<string> friendIDs)
	{
	}

	static IEnumerator GetFBRecordsFromServer(World world, Mountain mountain, List<string> friends)
	{
		_list.Clear ();

		string URL = ROOT + GET_FB_RECORDS;

		// Friend IDs are sent as one comma-joined string, such as "a,b,c".
		Debug.Log ("GET FB RECORDS " + string.Join (",", friends.ToArray ()) + " / " + ((int)mountain).ToString() + " / " + ((int)world).ToString());
		WWWForm form = new WWWForm ();
		form.AddField ("mountain", ((int)mountain).ToString());
		form.AddField ("world", ((int)world).ToString());
		form.AddField ("friends", string.Join (",", friends.ToArray ()));
		form.AddField ("playerid", PlayerModel.id);

		WWW hs_post = new WWW (URL, form);
		yield return hs_post;
		if (hs_post.error != null)
		{

			Debug.LogError ("Get Ghost Error! " + hs_post.error);
			ON_RECORDS_FETCH_FAIL.Dispatch ();
		}
		else
		{
			Debug.Log("ON RETURN " + hs_post.text );
			// A body of "0" means no records; in that case no signal is dispatched.
			if (hs_post.text != "0")
			{
				JSONObject records = new JSONObject(hs_post.text);
				foreach (JSONObject obj in records.list) {
					// Every field arrives as a string; the invariant culture makes "12.5" parse as
					// twelve and a half on any device locale.
					Record r = new Record (Convert.ToInt32 (obj.GetField ("id").str), float.Parse (obj.GetField ("time").str, CultureInfo.InvariantCulture), Convert.ToInt32 (obj.GetField ("rank").str), obj.GetField("fbid").str);
					Debug.Log ("RECORD: " + r.id + r.time);
					_list.Add (r);
				}

				ON_RECORDS_FETCHED.Dispatch(_list);
			}
		}
	}

	public static void GetRank(float record, Mountain mountain, int id)
	{
		ON_RANK_FETCH_START.Dispatch ();
		_instance.StartCoroutine (GetRankFromServer (record, mountain, id));
	}

	static IEnumerator GetRankFromServer(float record, Mountain mountain, int id)
	{
		WWW hs_post = new WWW(ROOT + GET_RANK + "?record=" + record.ToString(CultureInfo.InvariantCulture) + "&mountain=" + (int)mountain + "&id=" + id);
		float timeoutCounter = 0f;

		// Counts frame time rather than wall time: at 60 frames per second each pass adds about
		// 0.0167, so the limit is reached after about 840 frames.
		while (!hs_post.isDone && hs_post.error == null && timeoutCounter < TIMEOUT_LIMIT)
		{
			timeoutCounter += Time.deltaTime;
			yield return 0;
		}
	    
		if (hs_post.error != null)
		{
			Debug.Log ("Get Rank Error: " + hs_post.error);
			ON_RANK_FETCH_FAIL.Dispatch (-1);
		}
		else if (timeoutCounter >= TIMEOUT_LIMIT)
		{
			Debug.Log ("GET RANK TIMED OUT");
			ON_CONNECTION_TIMED_OUT.Dispatch ();
			// Gives the timeout signal a second to be shown before the failure signal follows.
			yield return new WaitForSeconds (1f);
			ON_RANK_FETCH_FAIL.Dispatch (-1);
		}
		else
		{
			// The download is already done here, so this yield only resumes on the next frame.
			yield return hs_post;
			// The server answers "-1" when no rank is available.
			if (hs_post.text != "-1")
			{
				ON_RANK_FETCHED.Dispatch (int.Parse (hs_post.text));
			}
			else
			{
				ON_RANK_FETCH_FAIL.Dispatch (-1);
			}
		}
	}


	static IEnumerator GetRecordsFromServer(Mountain mountain, float record, int id)
	{
		Debug.Log ("GET RECORDS FROM SERVER: ?mountain=" + (int)mountain + "&record=" + record.ToString(CultureInfo.InvariantCulture) + "&id=" + id);
		// Cleared here even though this path dispatches the parsed JSON rather than the list.
		_list.Clear ();

		WWW hs_post = new WWW(ROOT + GET_RECORD + "?mountain=" + (int)mountain + "&record=" + record.ToString(CultureInfo.InvariantCulture) + "&id=" + id);
		float timeoutCounter = 0f;

		while (!hs_post.isDone && hs_post.error == null && timeoutCounter < TIMEOUT_LIMIT)
		{
			timeoutCounter += Time.deltaTime;
			yield return 0;
		}

		if (hs_post.error != null)
		{
			Debug.Log ("Get Ghost Error! " + hs_post.error);
			ON_RECORDS_FETCH_FAIL.Dispatch ();
		}
		else if (timeoutCounter >= TIMEOUT_LIMIT)
		{
			ON_CONNECTION_TIMED_OUT.Dispatch ();
			yield return new WaitForSeconds (1f);
			ON_RECORDS_FETCH_FAIL.Dispatch ();
		}
		else
		{
			yield return hs_post;
			// A body of "0" means no records and is reported as a failure.
			if (hs_post.text != "0")
			{
				JSONObject records = new JSONObject (hs_post.text);

				ON_RECORDS_FETCHED.Dispatch (records);
			}
			else
			{
				ON_RECORDS_FETCH_FAIL.Dispatch ();
			}
		}
	}
}
