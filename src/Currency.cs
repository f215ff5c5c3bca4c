using UnityEngine;

/// <summary>
/// A coin pack sold through the store: identifier is the store's product id, coins what it buys.
/// </summary>
public class Currency
{
	public int id;
	public string identifier;
	public int coins;

	public Currency(int Id, string Identifier, int Coins)
	{
		id = Id;
		identifier = Identifier;
		coins = Coins;
	}
}
