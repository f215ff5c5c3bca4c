using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MarketTests
{
	/// <summary>Boots, makes a player through PlayerService (offline) holding the coins, then starts again: a returning player on the title screen.</summary>
	private static void ReturningPlayer(int coins)
	{
		Harness.NewPlayer();
		PlayerModel.AddCoins(coins);
		Harness.Restart();
	}

	/// <summary>The texts the named objects show, one a line.</summary>
	private static string Texts(params string[] names)
	{
		return string.Join("\n", names.Select(n => n + ": " + Program.Text(n)));
	}

	[Fact]
	public void BuyTakesThePriceOnlyWithEnoughCoinsAndIsKept()
	{
		Harness.Fresh();
		ReturningPlayer(300);
		Harness.Run("click MarketButton", "frames 90");
		Assert.Equal("Hair", Program.Text("ItemDetail"));
		// A class switched, an item tried on (worn, not owned) and bought.
		Harness.Run("click PlayerEyesSwitch", "click NextItemButton");
		Assert.Equal("ItemDetail: Eyes\nItemLabel: Eyes A\nPriceLabel: 100", Texts("ItemDetail", "ItemLabel", "PriceLabel"));
		Assert.Contains(YakSkinItem.Eyes_A, PlayerModel.skin);
		Assert.False(PlayerModel.OwnsItem(YakSkinItem.Eyes_A));
		Harness.Run("click BuyItemButton", "frames 1");
		Assert.Equal("PriceLabel: Equipped\nTextField: 200", Texts("PriceLabel", "TextField"));
		// Eyes G costs 250: refused, nothing taken.
		for (int i = 0; i < 6; i++) Harness.Run("click NextItemButton");
		Harness.Run("click BuyItemButton", "frames 1");
		Assert.Equal("ItemLabel: Eyes G\nPriceLabel: 250\nTextField: 200", Texts("ItemLabel", "PriceLabel", "TextField"));
		Assert.False(PlayerModel.OwnsItem(YakSkinItem.Eyes_G));

		Harness.Restart();
		Harness.Run("click MarketButton", "frames 90", "click PlayerEyesSwitch");
		Assert.Equal("ItemLabel: Eyes A\nPriceLabel: Equipped\nTextField: 200", Texts("ItemLabel", "PriceLabel", "TextField"));
	}

	[Fact]
	public void EquipWearsAnOwnedItemOnlyAndIsKept()
	{
		Harness.Fresh();
		ReturningPlayer(100);
		Harness.Run("click MarketButton", "frames 90", "click PlayerEyesSwitch", "click NextItemButton", "click BuyItemButton");
		// Eyes B is not owned: no equip. Eyes 0 is owned: worn.
		Harness.Run("click NextItemButton", "click EquipItemButton");
		Assert.Equal("PriceLabel: 100", Texts("PriceLabel"));
		Harness.Run("click PreviousItemButton", "click PreviousItemButton");
		Assert.Equal("ItemLabel: Eyes 0\nPriceLabel: Owned", Texts("ItemLabel", "PriceLabel"));
		Harness.Run("click EquipItemButton");
		Assert.Equal("PriceLabel: Equipped", Texts("PriceLabel"));

		Harness.Restart();
		Harness.Run("click MarketButton", "frames 90", "click PlayerEyesSwitch");
		Assert.Equal("ItemLabel: Eyes 0\nPriceLabel: Equipped", Texts("ItemLabel", "PriceLabel"));
		Harness.Run("click NextItemButton");
		Assert.Equal("PriceLabel: Owned", Texts("PriceLabel"));
	}

	[Fact]
	public void BankListsTheCoinPacksOnceAndAPurchasePaysOnlyWhenTheStorePays()
	{
		Harness.Fresh();
		ReturningPlayer(0);
		// A second visit: the first visit's store listener is gone, so each pack is listed once.
		Harness.Run("click MarketButton", "frames 90", "click BackButton", "frames 90", "click MarketButton", "frames 90", "click BankButton");
		Assert.Equal("Coin Item 0/CoinsField: = 100\nCoin Item 3/CoinsField: = 1500", Texts("Coin Item 0/CoinsField", "Coin Item 3/CoinsField"));
		Assert.Equal(4, GameObject.Find("ContentContainer").transform.childCount);

		Assert.Contains("PurchaseFailedEvent", Harness.Run("click Coin Item 0/BuyButton", "frames 1"));
		Assert.Equal("0", Program.Text("TextField"));

		StoreKitBinding.paid = true;
		try { Harness.Run("click Coin Item 0/BuyButton", "frames 1"); }
		finally { StoreKitBinding.paid = false; }
		Assert.Equal("100", Program.Text("TextField"));
	}

	[Fact]
	public void CurrencyIsTheLocalListThenTheServers()
	{
		Harness.Fresh();
		Harness.Boot();
		Assert.Equal(4, MarketConstants.GetCurrencies().Count);
		Assert.Equal(100, MarketConstants.GetCurrencies()["com.lorranor.yak.coins100"].coins);

		// The server's list: two of the packs, at other amounts.
		string file = Path.Combine(Path.GetTempPath(), "currency-" + System.Guid.NewGuid());
		File.WriteAllText(file, "[{\"id\":\"1\",\"identifier\":\"com.lorranor.yak.coins100\",\"coins\":\"120\"},{\"id\":\"2\",\"identifier\":\"com.lorranor.yak.coins250\",\"coins\":\"300\"}]");
		System.Diagnostics.Process server = Harness.StartServer(file);
		Harness.Restart();
		Assert.Equal(new[] { "com.lorranor.yak.coins100", "com.lorranor.yak.coins250" }, MarketConstants.GetCurrencyIdentifiers());
		Assert.Equal(120, MarketConstants.GetCurrencies()["com.lorranor.yak.coins100"].coins);
		server.Kill();

		// A list that is no currency list is not kept: the next start, server down, has the last good one.
		File.WriteAllText(file, "[{\"error\":\"maintenance\"}]");
		server = Harness.StartServer(file);
		Harness.Restart();
		server.Kill();
		Harness.NoServer();
		Harness.Restart();
		Assert.Equal(new[] { "com.lorranor.yak.coins100", "com.lorranor.yak.coins250" }, MarketConstants.GetCurrencyIdentifiers());
	}
}
