/*
 * Loads the coin packages into MarketConstants, first from a copy saved in PlayerPrefs and then
 * from the server. Awake seeds that copy from a bundled resource when it is missing or too short,
 * fills the model from it, then starts FetchCurrencyFromServer. That coroutine replaces the model
 * and the saved copy, and dispatches ON_CURRENCY_FETCHED, only when the server gives a reply other
 * than an error or 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CurrencyService : MonoBehaviour
{
	#region constants
	private const string ROOT = "http://scores.game-server.example/";
	private const string GET_CURRENCY = "getcurrency.php";
	#endregion

	#region signals
	public static Signal ON_CURRENCY_FETCHED = new Signal();
	#endregion

	#region private methods
	void Awake()
	{
		new MarketConstants();

		// GetString returns an empty string for a missing key, so a first run, or any saved value
		// under 10 characters, takes the bundled file instead.
		if(PlayerPrefs.GetString("currency").Length < 10)
		{
			Debug.Log("Saving initial local currency");
			TextAsset t = Resources.Load("currency/currency") as TextAsset;
			PlayerPrefs.SetString("currency", t.text);
		}

		AddToModel(PlayerPrefs.GetString("currency"));
		StartCoroutine("FetchCurrencyFromServer");
	}

	/// <summary>
	/// Expects a JSON array of objects whose id and coins fields are strings holding integers, such
	/// as id "3" with coins "500", since each is read through str and int.Parse.
	/// </summary>
	void AddToModel(string data)
	{
		JSONObject j = new JSONObject(data);
		foreach(JSONObject o in j.list)
		{
			Currency c = new Currency(int.Parse(o.GetField("id").str), o.GetField("identifier").str, int.Parse(o.GetField("coins").str));
			MarketConstants.AddCurrency(c);
		}
	}

	IEnumerator FetchCurrencyFromServer()
	{
		Debug.Log("FETCH CURRENCY FROM SERVER");
		// Start the post and wait for it to return
		WWW hs_post = new WWW(ROOT + GET_CURRENCY);
		yield return hs_post;
		
		if(hs_post.error != null)
		{
			Debug.Log("Server error: " + hs_post.error);
			Debug.Log("Using locally stored currency");
		}

		else if(hs_post.text != "0")
		{
			Debug.Log("Getting Currency from Server");
			MarketConstants.ClearCurrencies();
			AddToModel(hs_post.text);
			// Stored only once it has parsed, so a bad reply can't break the next start.
			PlayerPrefs.SetString("currency", hs_post.text);
			ON_CURRENCY_FETCHED.Dispatch();
		}

		else
		{
			Debug.Log("Using Locally Loaded Products");
		}
	}
	#endregion
}
