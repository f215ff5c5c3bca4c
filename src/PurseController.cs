/*
 * Keeps a text field showing the player's coin total, reformatting only when the value changes.
 */
using UnityEngine;

public class PurseController : MonoBehaviour {

	[SerializeField]
	private tk2dTextMesh TextField;

	/// <summary>
	/// Starts at 0, so a total of 0 is not written until the count changes.
	/// </summary>
	private float _lastCoins;

	private void Start(){
		if(PlayerModel.initiated){
			TextField.text = FormatCoins(PlayerModel.coins);
		}
	}

	private void Update(){
		if(!PlayerModel.initiated){
			return;
		}
		if(_lastCoins != PlayerModel.coins){
			_lastCoins = PlayerModel.coins;
			TextField.text = FormatCoins(_lastCoins);
		}
	}


	/// <summary>
	/// Adds one thousands separator for 4 to 6 characters, e.g. 12345 becomes "12,345". Other
	/// lengths are returned as they are.
	/// </summary>
	private string FormatCoins(float coins){
		string str = coins.ToString();
		if(str.Length == 4){
			return str.Insert(1, ",");
		}
		if(str.Length == 5){
			return str.Insert(2, ",");
		}
		if(str.Length == 6){
			return str.Insert(3, ",");
		}
		return str;
	}


}
