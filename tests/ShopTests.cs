/*
 * Exercises the pet shop list, its buy window and the type-capacity upgrade, each on a world fresh
 * from Scene.Start. It also covers a life bought through the diamond window, the coin shop's
 * diamond-for-coin exchange and the item counters. Shop, DiamondWindow and CoinShop wire a hidden
 * row or item template plus every window a purchase or shortfall may open. Purchases go through
 * SendMessage with the handler names the UI uses. Results are checked against SaveData, a reload
 * through SaveData.Load, window openFlag values and GameServer.received.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// The pet shop as the scene holds it: a hidden row template, the buy window and its
	// top-up windows, and the capacity upgrade button.
	static BirdShop Shop(bool shopOnly)
	{
		BirdShop shop = Scene.Add<BirdShop>();
		shop.shopOnlyFlag = shopOnly;
		shop.birdItemList = new List<BirdItem>();
		shop.catOverWindow = Scene.Window("CatOver");
		shop.button = Scene.Add<BuyDiamondButton>();
		shop.button.buyDiamondWindow = DiamondWindow();
		BirdBuyWindow buy = Scene.Add<BirdBuyWindow>();
		buy.charaSprite = Scene.Add<UISprite>(buy.gameObject);
		buy.coinTypeSprite = Scene.Add<UISprite>(buy.gameObject);
		buy.priceLabel = Scene.Add<UILabel>(buy.gameObject);
		buy.detailLabel = Scene.Add<UILabel>(buy.gameObject);
		buy.buySuccessLabel = Scene.Add<UILabel>(buy.gameObject);
		// The buy window starts open so a purchase can be seen to close it.
		buy.window = Scene.Window("Buy", true);
		buy.buySuccessWindow = Scene.Window("Success");
		buy.coinWindow = Scene.Window("Coin");
		buy.ticketWindow = Scene.Window("Ticket");
		buy.diamondwindow = shop.button.buyDiamondWindow.diamondShop;
		BirdItem row = Scene.Add<BirdItem>(Scene.Child(shop.gameObject, "Grid"));
		// Rows are expected to start at this y and step down by 110: 100, -10, -120.
		row.transform.localPosition = new Vector3(0, 100, 0);
		row.nameLabel = Scene.Add<UILabel>(row.gameObject);
		row.charaSprite = Scene.Add<UISprite>(row.gameObject);
		row.numLabel = Scene.Add<UILabel>(row.gameObject);
		row.priceLabel = Scene.Add<UILabel>(row.gameObject);
		row.pricetypeSprite = Scene.Add<UISprite>(row.gameObject);
		row.buyButton = Scene.Add<UISprite>(row.gameObject);
		row.plusObj = Scene.Child(row.gameObject, "Plus");
		row.buyWindow = buy;
		row.buyShop = shop;
		shop.birdItemBase = row;
		// The template is hidden before the first step; the tests expect it to stay hidden after
		// rows are made.
		row.gameObject.SetActive(false);
		return shop;
	}

	static BuyDiamondWindow DiamondWindow()
	{
		BuyDiamondWindow window = Scene.Add<BuyDiamondWindow>();
		window.window = Scene.Window("BuyDiamond");
		window.itemSprite = Scene.Add<UISprite>(window.gameObject);
		window.numLabel = Scene.Add<UILabel>(window.gameObject);
		window.priceLabel = Scene.Add<UILabel>(window.gameObject);
		window.diamondShop = Scene.Add<DiamondShop>();
		window.diamondShop.window = Scene.Window("DiamondShop");
		return window;
	}

	/// <summary>
	/// Counts owned cats of one type from the item table.
	/// </summary>
	static int Cats(int type)
	{
		return SaveData.instance.oRMAccess.GetCatTypeNum(type).Count;
	}

	[Fact]
	public void ShopOnlyListShowsShopCatsAndRefreshes()
	{
		Scene.Start();
		Global.country = "US";
		BirdShop shop = Shop(true);
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, 3, 1, 0);
		Engine.Step();
		List<BirdItem> rows = shop.birdItemList;
		Assert.Equal(new[] { 2, 3, 4 }, rows.Select(row => row.catType));
		// Global.country US gives the English name and detail; the first cat is priced 200 coins.
		Assert.Equal(new[] { "Blackie", "x200", "coin", "cat_2_1", "Clingy" }, new[] { rows[0].nameLabel.text, rows[0].priceLabel.text, rows[0].pricetypeSprite.spriteName, rows[0].charaSprite.spriteName, rows[0].detail });
		Assert.Equal(new[] { "diamond", "diamond" }, new[] { rows[1].pricetypeSprite.spriteName, rows[2].pricetypeSprite.spriteName });
		Assert.Equal(new[] { 100f, -10f, -120f }, rows.Select(row => row.transform.localPosition.y));
		Assert.Equal(new[] { "0", "1", "0" }, rows.Select(row => row.numLabel.text));
		// One type-3 cat at the starting capacity marks its row full, with a different button
		// frame and the plus marker.
		Assert.Equal(new[] { false, true, false }, rows.Select(row => row.maxFlag));
		Assert.Equal("frame_1_6", rows[1].buyButton.spriteName);
		Assert.True(rows[1].plusObj.activeSelf);
		Assert.False(shop.birdItemBase.gameObject.activeSelf);

		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, 2, 1, 0);
		SaveData.instance.data.catTypecapacityCurrent = 2;
		// Init again after adding a type-2 cat and raising capacity to 2. The same three rows are
		// expected to be reused with counts 1, 1, 0 and none full.
		shop.SendMessage("Init");
		Assert.Equal(3, rows.Count);
		Assert.Equal(new[] { "1", "1", "0" }, rows.Select(row => row.numLabel.text));
		Assert.Equal(new[] { false, false, false }, rows.Select(row => row.maxFlag));
	}

	[Fact]
	public void NormalListShowsOwnedTypesAndEarnedStarCats()
	{
		Scene.Start();
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, 2, 1, 0);
		SaveData.instance.data.stageStars.AddRange(new[] { 3, 3, 3, 3, 2 });
		BirdShop shop = Shop(false);
		Engine.Step();
		// Expected rows: one type-2 cat and stars 3, 3, 3, 3, 2 give only type 1.
		Assert.Equal(new[] { 1 }, shop.birdItemList.Select(row => row.catType));

		Scene.Start();
		SaveData.instance.data.stageStars.AddRange(new[] { 0, 0, 0, 0, 3 });
		shop = Shop(false);
		Engine.Step();
		// A 3 on the fifth stage alone adds type 5, priced 500.
		Assert.Equal(new[] { 1, 5 }, shop.birdItemList.Select(row => row.catType));
		Assert.Equal("x500", shop.birdItemList[1].priceLabel.text);
	}

	[Fact]
	public void BuyingWithCoinsGrantsAndLogsBalances()
	{
		Scene.Start();
		SaveData.instance.data.coinNum = 500;
		BirdShop shop = Shop(true);
		Engine.Step();
		BirdBuyWindow buy = shop.birdItemBase.buyWindow;
		shop.birdItemList[0].SendMessage("OnClick");
		// The first row costs 200, so 500 coins leave 300 and one type-2 cat.
		Assert.Equal(300, SaveData.instance.data.coinNum);
		Assert.Equal(1, Cats(2));
		Assert.Equal("購入しました！", buy.buySuccessLabel.text);
		Assert.True(buy.buySuccessWindow.openFlag);
		Assert.False(buy.window.openFlag);
		// The record's values in property order; the last three are the price and the balance
		// before and after (200, 500, 300).
		Assert.Equal(new[] { 41, 4, 2, 1, 0, 1, 200, 500, 300 }, GameServer.received[0].Properties().Select(property => (int)property.Value));
		// Reloading shows both the coins and the cat were saved.
		SaveData.instance = SaveData.Load();
		Assert.Equal(300, SaveData.instance.data.coinNum);
		Assert.Equal(1, Cats(2));
	}

	[Fact]
	public void DiamondAndTicketBuysAndShortfalls()
	{
		Scene.Start();
		BirdShop shop = Shop(true);
		Engine.Step();
		BirdBuyWindow buy = shop.birdItemBase.buyWindow;
		foreach (BirdItem row in shop.birdItemList)
		{
			row.SendMessage("OnClick");
		}
		// With no money, each row opens the shortfall window for its own currency, and nothing is
		// logged.
		Assert.True(buy.coinWindow.openFlag);
		Assert.True(buy.diamondwindow.window.openFlag);
		Assert.True(buy.ticketWindow.openFlag);
		Assert.Equal("diamond", buy.coinTypeSprite.spriteName);
		Assert.Empty(GameServer.received);

		SaveData.instance.data.diamondPoint = 25;
		SaveData.instance.data.collectionTicket = 5;
		shop.birdItemList[1].SendMessage("OnClick");
		shop.birdItemList[2].SendMessage("OnClick");
		// 25 diamonds less 20 leave 5, and 5 tickets less 5 leave 0; each buy grants one cat.
		Assert.Equal(new[] { 5, 0, 1, 1 }, new[] { SaveData.instance.data.diamondPoint, SaveData.instance.data.collectionTicket, Cats(3), Cats(4) });
		Assert.Equal("お迎えしました！", buy.buySuccessLabel.text);
		Assert.Equal(new[] { 25, 5 }, GameServer.received.Select(record => (int)record["priceBefore"]));
		// The two buys log different method values.
		Assert.Equal(new[] { 0, 8 }, GameServer.received.Select(record => (int)record["method"]));
	}

	[Fact]
	public void FullTypeOpensCapacityUpgradeUntilTwelve()
	{
		Scene.Start();
		SaveData.instance.data.diamondPoint = 60;
		BirdShop shop = Shop(false);
		Engine.Step();
		BuyDiamondWindow window = shop.button.buyDiamondWindow;
		shop.birdItemList[0].SendMessage("OnClick");
		// A full row in the normal list offers a capacity upgrade: one slot for 50 diamonds.
		Assert.True(window.window.openFlag);
		Assert.Equal(new[] { "cat_capacity", "x1", "x50" }, new[] { window.itemSprite.spriteName, window.numLabel.text, window.priceLabel.text });
		window.SendMessage("Buy");
		// Buying raises capacity from 1 to 2 and takes 60 to 10 diamonds; the record and the
		// reload confirm it.
		Assert.Equal(new[] { 2, 10 }, new[] { SaveData.instance.data.catTypecapacityCurrent, SaveData.instance.data.diamondPoint });
		Assert.Equal(new[] { 33, 1, 2 }, new[] { (int)GameServer.received[0]["itemId"], (int)GameServer.received[0]["numBefore"], (int)GameServer.received[0]["numAfter"] });
		Assert.Equal(2, SaveData.Load().data.catTypecapacityCurrent);

		shop.birdItemList[0].maxFlag = true;
		// At capacity 12 a full row opens catOverWindow with the no-more message instead.
		SaveData.instance.data.catTypecapacityCurrent = 12;
		shop.birdItemList[0].SendMessage("OnClick");
		Assert.True(shop.catOverWindow.openFlag);
		Assert.Equal("これ以上増やせません", shop.catOverWindow.text);
	}

	[Fact]
	public void LifeBoughtWithDiamondsOrSentToDiamondShop()
	{
		Scene.Start();
		NoLifeWindow noLife = Scene.Add<NoLifeWindow>();
		noLife.adIcon = Scene.Child(noLife.gameObject, "AdIcon");
		noLife.lifePointBuyButton = Scene.Add<BuyDiamondButton>();
		noLife.lifePointBuyButton.itemType = BuyDiamondButton.ItemType.Life;
		BuyDiamondWindow window = noLife.lifePointBuyButton.buyDiamondWindow = DiamondWindow();
		SaveData.instance.data.chancePoint = 0;
		SaveData.instance.data.diamondPoint = 15;
		noLife.SendMessage("Life");
		// Opening the life purchase hides the ad icon and offers 5 lives for 10 diamonds.
		Assert.False(noLife.adIcon.activeSelf);
		Assert.Equal(new[] { "life_1", "x5", "x10" }, new[] { window.itemSprite.spriteName, window.numLabel.text, window.priceLabel.text });
		window.SendMessage("Buy");
		// 15 diamonds less 10 leave 5, and the record logs 15 to 5.
		Assert.Equal(new[] { 5, 5 }, new[] { SaveData.instance.data.chancePoint, SaveData.instance.data.diamondPoint });
		Assert.Equal(new[] { 15, 5 }, new[] { (int)GameServer.received[0]["priceBefore"], (int)GameServer.received[0]["priceAfter"] });

		noLife.SendMessage("Life");
		window.SendMessage("Buy");
		Assert.Equal(5, SaveData.instance.data.chancePoint);
		Assert.False(window.window.openFlag);
		// With 5 diamonds against a price of 10, Buy closes the window, opens the diamond shop and
		// grants nothing.
		Assert.True(window.diamondShop.window.openFlag);
	}

	// The coin shop's grid of packs, its confirm window and the short-of-diamonds prompt.
	static CoinShop CoinShop()
	{
		CoinShop shop = Scene.Add<CoinShop>();
		shop.buySuccessWindow = Scene.Window("Success");
		shop.tapJoyObject = Scene.Child(shop.gameObject, "Tapjoy");
		BuyCheckWindow check = Scene.Add<BuyCheckWindow>();
		check.messageWindow = Scene.Window("Check");
		check.currencySprite = Scene.Add<UISprite>(check.gameObject);
		// buyCheckWindow is private, so it is set by reflection.
		Scene.Set(shop, "buyCheckWindow", check);
		DiamondShopItem item = Scene.Add<DiamondShopItem>(Scene.Child(shop.gameObject, "Grid"));
		item.itemSprite = Scene.Add<UISprite>(item.gameObject);
		item.saleSprite = Scene.Add<UISprite>(item.gameObject);
		item.addNumLabel = Scene.Add<UILabel>(item.gameObject);
		item.velueLabel = Scene.Add<UILabel>(item.gameObject);
		item.description = Scene.Child(item.gameObject, "Description");
		item.descriptionLabel = Scene.Add<UILabel>(item.description);
		item.buyCoinCheckWindow = Scene.Add<BuyCoinCheckWindow>();
		item.buyCoinCheckWindow.checkWindow = Scene.Window("CoinCheck");
		shop.CoinShopItemBase = item;
		return shop;
	}

	[Fact]
	public void CoinShopExchangesDiamondsForCoins()
	{
		Scene.Start();
		// Showing reward entry 5 is expected to show the Tapjoy object.
		DiamondShop.TapjoyAndCARewardList[5].show = true;
		CoinShop shop = CoinShop();
		Engine.Step();
		Transform grid = shop.CoinShopItemBase.transform.parent;
		// Child 0 of the grid is the template, so the packs start at child 1.
		List<DiamondShopItem> items = Enumerable.Range(1, grid.childCount - 1).Select(i => grid.GetChild(i).GetComponent<DiamondShopItem>()).ToList();
		Assert.Equal(5, items.Count);
		Assert.Equal(new[] { "x1000", "x10", "coin", "+0%" }, new[] { items[0].addNumLabel.text, items[0].velueLabel.text, items[0].itemSprite.spriteName, items[0].descriptionLabel.text });
		// The fourth pack's expected spot in the grid layout.
		Assert.Equal(new Vector3(205, -173, 0).ToString(), items[3].transform.localPosition.ToString());
		Assert.True(shop.tapJoyObject.activeSelf);
		Assert.False(shop.CoinShopItemBase.gameObject.activeSelf);

		SaveData.instance.data.diamondPoint = 60;
		items[1].SendMessage("OnClick");
		Assert.True(items[1].buyCoinCheckWindow.checkWindow.openFlag);
		items[1].buyCoinCheckWindow.SendMessage("BuyCoin");
		// Pack 2 costs 50 diamonds for 5250 coins: 60 leave 10, and coins go 0 to 5250.
		Assert.Equal(new[] { 10, 5250 }, new[] { SaveData.instance.data.diamondPoint, SaveData.instance.data.coinNum });
		Assert.True(shop.buySuccessWindow.openFlag);
		Assert.Equal(new[] { 0, 5250, 60, 10 }, new[] { (int)GameServer.received[0]["numBefore"], (int)GameServer.received[0]["numAfter"], (int)GameServer.received[0]["priceBefore"], (int)GameServer.received[0]["priceAfter"] });
		Assert.Equal(new[] { "CashExchange" }, Scene.Sounds());

		items[1].buyCoinCheckWindow.SendMessage("BuyCoin");
		BuyCheckWindow check = Scene.Get<BuyCheckWindow>(shop, "buyCheckWindow");
		// A second buy with 10 diamonds left opens the check window showing the diamond currency
		// and leaves coins unchanged.
		Assert.True(check.messageWindow.openFlag);
		Assert.Equal("diamond", check.currencySprite.spriteName);
		Assert.Equal(5250, SaveData.instance.data.coinNum);
	}

	[Fact]
	public void PossessionAndStageItemShowSavedCountsAndPrices()
	{
		Scene.Start();
		SaveData.instance.data.bombPoint = 2;
		PossessionItem possession = Scene.Add<PossessionItem>();
		possession.itemType = BuyDiamondButton.ItemType.BombOne;
		possession.itemSprite = Scene.Add<UISprite>(possession.gameObject);
		possession.possessionLabel = Scene.Add<UILabel>(possession.gameObject);
		Engine.Step();
		// The counter takes the item's sprite name for its object name and shows the saved bomb
		// count.
		Assert.Equal(new[] { "block_16_1", "x2", "block_16_1" }, new[] { possession.itemSprite.spriteName, possession.possessionLabel.text, possession.name });
		SaveData.instance.data.bombPoint = 3;
		Engine.Step();
		// The count is re-read on every step.
		Assert.Equal("x3", possession.possessionLabel.text);

		StageItem item = Scene.Add<StageItem>();
		item.itemType = BuyDiamondButton.ItemType.Bomb;
		item.numLabel = Scene.Add<UILabel>(item.gameObject);
		item.lockSprite = Scene.Add<UISprite>(item.gameObject);
		item.price = Scene.Child(item.gameObject, "Price");
		item.priceLabel = Scene.Add<UILabel>(item.price);
		item.lockSprite.gameObject.SetActive(false);
		Engine.Step();
		Assert.True(item.numLabel.gameObject.activeSelf);
		// With the lock hidden, the bomb item shows its count and hides its price.
		Assert.False(item.price.activeSelf);
		item.lockSprite.gameObject.SetActive(true);
		Engine.Step();
		Assert.False(item.numLabel.gameObject.activeSelf);
		Assert.True(item.price.activeSelf);
		// With the lock shown, the count gives way to the price, 30.
		Assert.Equal("x30", item.priceLabel.text);
		item.itemType = BuyDiamondButton.ItemType.MovePlus;
		SaveData.instance.data.movePlus = 1;
		Engine.Step();
		Assert.True(item.numLabel.gameObject.activeSelf);
		// MovePlus with one owned shows its count even with the lock active.
		Assert.Equal("x1", item.numLabel.text);
		SaveData.instance.data.movePlus = 0;
		Engine.Step();
		// At zero owned, the count hides again.
		Assert.False(item.numLabel.gameObject.activeSelf);
	}
}
