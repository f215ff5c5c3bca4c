/*
 * Immutable record for one purchasable coin pack: its id, store identifier, price label and coin
 * count, all set once in the constructor.
 */
using UnityEngine;

public class BankItem {
	
	private int _coins;
	private string _label;
	private string _identifer;
	private int _id;

	public BankItem(int Id, string Identifier, string Label, int Coins){
		_id 		= Id;
		_identifer 	= Identifier;
		_label 		= Label;
		_coins 		= Coins;
	}

	public int id{
		get	{ return _id; }
	}
	public int coins{
		get{ return _coins; }
	}
	public string label{
		get	{ return _label; }
	}
	public string identifier{
		get { return _identifer; }
	}
}
