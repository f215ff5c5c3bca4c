/*
 * Holds one player's profile and the progress that lasts between sessions. Profile fields come
 * only from the constructor. Coins, end state, collected coin keys, best records and death counts
 * are loaded from PlayerPrefs as a JSON string stored under the player's id and kept in fields.
 * SaveLocalData writes them back by rebuilding the JSON from those fields. The constructor always
 * calls LoadLocalData, so LocalData and the collections exist before any other member runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class PlayerObj
{
	private string		_riderName;
	private string		_yakName;
	private int			_id;
	private List<YakSkinItem>		_skin;
	private List<YakSkinItem> 		_inventory;
	private Country 	_nationality;	
	private Color 		_skinColor;
	private Color		_hairColor;
	private Color		_furColor;
	private Color		_boneColor;
	private Dictionary<YakSkinItemClass, Color> _colors;
	
	/* Local Data */
	private JSONObject 	LocalData;
	private List<string> _collectedCoins;
	private Dictionary<Mountain, float> _records;
	private Dictionary<Death, float> _deaths;
	private int _coins;
	private int _seenEnding; 

	/* Constructor */
	public PlayerObj(int id, string riderName, string yakName, Country nationality, List<YakSkinItem> skin, List<YakSkinItem> inventory, Color skinColor, Color hairColor, Color furColor, Color boneColor)
	{
		this._id = id;
		this._riderName = riderName;
		this._yakName = yakName;
		this._nationality = nationality;
		this._skin = skin;
		this._inventory = inventory;
		this._skinColor = skinColor;
		this._hairColor = hairColor;
		this._furColor = furColor;
		this._boneColor = boneColor;
		// Colour lookup by item class, covering the four classes set here.
		this._colors = new Dictionary<YakSkinItemClass, Color>();
		this._colors.Add(YakSkinItemClass.PlayerSkin, skinColor);
		this._colors.Add(YakSkinItemClass.PlayerHair, hairColor);
		this._colors.Add(YakSkinItemClass.YakFur, furColor);
		this._colors.Add(YakSkinItemClass.YakBones, boneColor);
		
		LoadLocalData (this._id);
	}

	/* Local Data */

	public void SaveLocalData(){		
		//Currency
		LocalData.SetField("coins", _coins);
		LocalData.SetField("seenending", _seenEnding);

		//Get rid of outdated info
		LocalData.RemoveField("collectedcoins");
		// The array fields are removed and rebuilt from memory so that entries no longer held in
		// the fields are not kept. Skin and inventory are removed and not written back, so this
		// record does not store them.
		LocalData.RemoveField("records");
		LocalData.RemoveField("skin");
		LocalData.RemoveField("inventory");
		LocalData.RemoveField("deaths");

		//Collected Coins
		JSONObject coins = new JSONObject(JSONObject.Type.ARRAY);
		foreach(string coin in _collectedCoins){
			coins.AddField("coin", coin);
		}		
		LocalData.AddField("collectedcoins", coins);

		//Records
		JSONObject records = new JSONObject(JSONObject.Type.ARRAY);
		foreach(Mountain mountain in _records.Keys){
			JSONObject record = new JSONObject(JSONObject.Type.OBJECT);
			// Mountain and death keys are stored as their integer value in string form, which
			// LoadLocalData reads back with int.Parse.
			record.AddField("mountain", ((int)mountain).ToString());
			record.AddField("record", _records[mountain]);
			records.Add(record);
		}
		LocalData.AddField("records", records);


		//Deaths
		JSONObject deaths = new JSONObject(JSONObject.Type.ARRAY);
		foreach(Death death in _deaths.Keys){
			JSONObject reports = new JSONObject(JSONObject.Type.OBJECT);
			reports.AddField("death", ((int)death).ToString());
			reports.AddField("count", _deaths[death]);
			deaths.Add(reports);
		}
		LocalData.AddField("deaths", deaths);

		// The key is the current id property, so changing id after loading writes under the new
		// key. PlayerPrefs.Save flushes the preferences to disk.
		PlayerPrefs.SetString (id.ToString(), LocalData.Print(false));
		PlayerPrefs.Save ();
	}

	private void LoadLocalData(int id){
		string data = PlayerPrefs.GetString (id.ToString());
		// When saved data exists, it is parsed, any missing top-level field gets an empty default,
		// and the values are copied into fields.
		if(data != null && data.Length > 0){
			this.LocalData = new JSONObject(data, -2, false, false);

			if(LocalData.GetField("seenending") == null){
				LocalData.AddField("seenending", new JSONObject(JSONObject.Type.NUMBER));
			}

			if(LocalData.GetField("coins") == null){
				LocalData.AddField("coins", new JSONObject(JSONObject.Type.NUMBER));
			}

			if(LocalData.GetField("collectedcoins") == null){
				LocalData.AddField("collectedcoins", new JSONObject(JSONObject.Type.ARRAY));
			}

			if(LocalData.GetField("records") == null){
				LocalData.AddField("records", new JSONObject(JSONObject.Type.ARRAY));
			}

			if(LocalData.GetField("deaths") == null){
				LocalData.AddField("deaths", new JSONObject(JSONObject.Type.ARRAY));
			}

			// Numbers are read as floats and truncated to int.
			_coins = (int)LocalData.GetField("coins").f;
			_seenEnding = (int)LocalData.GetField("seenending").f;
			
			
			//Collected coins
			_collectedCoins = new List<string>();	
			foreach(JSONObject jCoin in LocalData.GetField("collectedcoins").list){
				_collectedCoins.Add(jCoin.str);
			}


			//Records
			_records = new Dictionary<Mountain, float>();
			foreach(JSONObject jRecord in LocalData.GetField("records").list){
				Mountain mountain = (Mountain)int.Parse(jRecord.GetField("mountain").str);
				float record = jRecord.GetField("record").f;
				_records.Add(mountain, record);
			}

			_deaths = new Dictionary<Death, float>();
			foreach(JSONObject jDeath in LocalData.GetField("deaths").list){
				Death death = (Death)int.Parse(jDeath.GetField("death").str);
				float count = jDeath.GetField("count").f;
				_deaths.Add(death, count);
			}
		}
		else{
			// With no saved data, an empty JSON is built with coins, collected coins and records.
			// It is stored under the id without calling PlayerPrefs.Save, and every field is
			// zeroed.
			LocalData = new JSONObject();

			//Coins	
			JSONObject Coins = new JSONObject(JSONObject.Type.NUMBER);
			LocalData.AddField("coins", Coins);

			//Collected Coins
			JSONObject CollectedCoins = new JSONObject(JSONObject.Type.ARRAY);
			LocalData.AddField("collectedcoins", CollectedCoins);

			//Best Records
			JSONObject BestRecords = new JSONObject(JSONObject.Type.ARRAY);
			LocalData.AddField("records", BestRecords);

			//Init PlayerPrefs
			PlayerPrefs.SetString (id.ToString(), LocalData.Print(false));	
	
			//Initialize all data			
			_records = new Dictionary<Mountain, float>();
			_deaths = new Dictionary<Death, float>();
			_collectedCoins = new List<string>();
			_coins = 0;
			_seenEnding = 0;
		}
	}

	/* Variables */
	public Dictionary<YakSkinItemClass, Color> colors{
		get{return _colors;}
	}

	public Color furcolor{
		get{return _furColor;}
	}
	
	public Color bonecolor{
		get{return _boneColor;}
	}
	
	public Color haircolor{
		get{return _hairColor;}
	}
	
	public Color skincolor{
		get{return _skinColor;}
	}
	
	public List<YakSkinItem> skin{
		get{ return _skin;}
	}

	public List<YakSkinItem> inventory{
		get{ return _inventory;}
	}

	public string ridername{
		get{ return _riderName;}
	}

	public string yakname{
		get{ return _yakName;}
	}

	public Country nationality{
		get{ return _nationality;}
	}

	public int id{		
		get{ return _id; }
		set{_id = value;}
	}

	public int coins{
		get{return _coins;}
		set{_coins = value;}
	}

	public int seenEnding{
		get{
			return _seenEnding;
		}
	}

	public void OnGameComplete(int state){
		// Only the field changes here; the value reaches storage on the next SaveLocalData.
		_seenEnding = state;
	}


	/* Collected coins */
	public List<string> collectedcoins{
		get{return _collectedCoins;}
	}


	/* Records */
	public void SetRecord(Mountain m, float record){	
		_records[m] = record;
		// Each new record is saved immediately.
		SaveLocalData();
	}
	
	public float GetRecord(Mountain m){
		// A mountain with no record reads as 0, which HasSetNewRecord treats as having no record.
		return _records.ContainsKey(m) ? Helpers.Round(_records[m], 2) : 0;
	}

	//deaths
	public void RecordDeath(Death d){
		if(!_deaths.ContainsKey(d)){
			// Starting a missing death type at 0 lets the first increment work; counts are not
			// saved here.
			_deaths[d] = 0;
		}

		_deaths[d] ++;
	}

	public float PlayerDeaths(Death type){
		if(!_deaths.ContainsKey(type)){
			// Reading an unknown type inserts a 0 entry, which a later save writes out.
			_deaths[type] = 0;
		}
		return _deaths[type] ;
	}
	
};
