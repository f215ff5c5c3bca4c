/*
 * Static facade over a single PlayerObj: the constructor stores itself as the shared instance, and
 * every static member reads or changes that instance's data. A PlayerModel must be constructed
 * before use, because only initiated and GetRecord check for a missing instance. Changes to coins,
 * skin and end state persist through PlayerObj.SaveLocalData, while RecordDeath leaves saving to a
 * later call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PlayerModel
{
	private PlayerObj Data;
	private static PlayerModel _instance;

	public PlayerModel (PlayerObj data)
	{	
		// Each construction replaces the previous shared instance.
		_instance = this;
		this.Data = data;
	}

	/* Static varaibles */
	public static PlayerModel instance{
		get{ return _instance;}
	}

	public static bool initiated{
		get{ return _instance != null;}
	}
	
	/* Player info getters */
	public static string riderName{
		get{ return _instance.Data.ridername;}
	}

	public static string yakName{
		get{ return _instance.Data.yakname; }
	}

	public static List<YakSkinItem> items{
		get{ return _instance.Data.inventory;}
	}

	public static List<YakSkinItem> skin{
		get{ return _instance.Data.skin;}
	}

	public static void SwapItem(YakSkinItem item, bool Save = false){
		YakSkinItemClass _class = MarketConstants.GetSkinItemClass(item);
		// Every skin slot whose item class matches the new item's class is replaced, not just the
		// first.
		for(int i = 0; i < _instance.Data.skin.Count; i++){
			if(MarketConstants.GetSkinItemClass(_instance.Data.skin[i]) == _class){
				_instance.Data.skin[i] = item;
			}
		}

		if(Save){
			PlayerModel.SaveLocalData();
		}
	}

	/// <summary>
	/// With save false, only the worn skin changes; inventory and coins are left alone and nothing
	/// is written. With save true, unowned items join the inventory, the cost is subtracted and the
	/// data is saved once.
	/// </summary>
	public static void UpdateSkin(List<YakSkinItem> itemlist, int cost, bool save = true){
		foreach(YakSkinItem item in itemlist){
			PlayerModel.SwapItem(item);
			if(!OwnsItem(item) && save){
				_instance.Data.inventory.Add(item);
			}			
		}
		if(save){
			_instance.Data.coins -= cost;
			PlayerModel.SaveLocalData();
		}
	}

	public static int id{
		get{ return _instance.Data.id;}
		set{_instance.Data.id = value;}
	}

	public static Color skinColor{
		get{return _instance.Data.skincolor;}
	}
	
	public static Color hairColor{
		get{return _instance.Data.haircolor;}
	}

	public static Color furColor{
		get{return _instance.Data.furcolor;}
	}

	public static Color boneColor{
		get{return _instance.Data.bonecolor;}
	}

	public static Dictionary<YakSkinItemClass, Color> colors{
		get{return _instance.Data.colors;}
	}
	
	public static Country nationality{
		get{return _instance.Data.nationality;}
	}

	public static bool OwnsItem(YakSkinItem item){
		return _instance.Data.inventory.Contains(item);
	}

	public static float GetRecord(Mountain m){
		if(_instance == null)
			return 0;
		else 
			return _instance.Data.GetRecord(m);
	}

	public static void OnGameComplete(int state){
		_instance.Data.OnGameComplete(state);
		PlayerModel.SaveLocalData();
	}

	public static int HasSeenEnding{
		get{
			return _instance.Data.seenEnding;
		}
	}

	public static bool HasSetNewRecord(Mountain m, float record){
		float oldRecord = _instance.Data.GetRecord(m);
		// Lower is better and 0 means no record yet. An old 95 against a new 90 stores 90 and
		// returns true; an old 90 against 95 returns false. Storing goes through SetRecord, which
		// saves.
		if(oldRecord > record || oldRecord == 0){
			_instance.Data.SetRecord(m, record);
			return true;		
		}
		return false;
	}

	public static float coins{
		get{ return _instance.Data.coins;}
	}	

	private static List<string> collectedcoins{
		get{return _instance.Data.collectedcoins;}
	}

	public static bool HasCoinBeenCollected(float coinID){	
		return _instance.Data.collectedcoins.Contains(GenerateCoinHash(coinID));
	}

	public static void AddCoins(List<float> coins){

		//make sure no duplicates
		foreach(float coin in coins){
			// A coin already collected in this world and mountain is skipped. A repeated ID within
			// the same list counts once, because its key is added before the next check.
			if(!HasCoinBeenCollected(coin)){
				string hash = GenerateCoinHash(coin);
				PlayerModel.collectedcoins.Add(hash);
				
				//increment coins
				_instance.Data.coins ++;
			}
		}
		// Saved once after the loop, even when no coin was new.
		SaveLocalData();
	}

	public static void AddCoins(int amount){
		_instance.Data.coins += amount;
		SaveLocalData();
	}


	public static void RecordDeath(Death d){
		_instance.Data.RecordDeath(d);
	}

	public static float PlayerDeaths(Death type){
		return _instance.Data.PlayerDeaths(type);
	}

	public static float TotalDeaths(){
		return _instance.Data.PlayerDeaths(Death.BoxCollision) + _instance.Data.PlayerDeaths(Death.Deathpoint) + _instance.Data.PlayerDeaths(Death.HitHead);
	}

	public static void SaveLocalData(){
		_instance.Data.SaveLocalData();
	}

	/* Utility */
	private static string GenerateCoinHash(float coin){
		// The key joins the world number, the mountain number and the coin ID as text, so the same
		// coin ID in another mountain counts separately.
		return ((int)ProgressModel.CurrentWorld).ToString() + ((int)ProgressModel.CurrentMountain).ToString() + coin.ToString();
	}

};
