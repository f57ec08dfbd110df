// The start: does the engine's part for the pet shop in the cage. It creates what the scene would
// hold (MainManager first), runs frames, taps the first pet row as NGUI delivers OnClick, and
// prints what the shop then shows.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Creates a GameObject with the given name, puts it under parent or at the root when parent is
	/// null, and returns the component T added to it; every part of the test scene is built this
	/// way.
	/// </summary>
	static T Add<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Builds a closed MessageWindow with its two labels; since openFlag reads the object's active
	/// state, a window the shop flow opens later can be checked through openFlag.
	/// </summary>
	static MessageWindow Window(string name)
	{
		MessageWindow window = Add<MessageWindow>(null, name);
		window.titleLabel = Add<UILabel>(window.gameObject, "Title");
		window.messageLabel = Add<UILabel>(window.gameObject, "Message");
		window.Close();
		return window;
	}

	static void Main()
	{
		Application.LoadLevel("Cage");
		// Any code that tests for JP takes the non-Japanese text from here on.
		Global.country = "US";
		// Its Awake is what sets MainManager.instance and SaveData.instance, so it has to exist
		// before anything below reads either.
		MainManager main = Add<MainManager>(null, "MainManager");
		main.gameObject.AddComponent<AudioSource>();
		main.catAtlasList = Add<CatAtlasList>(null, "CatAtlasList");
		main.catAtlasList.catAtlasList.Add(Add<UIAtlas>(null, "AtlasCat1"));
		main.catAtlasList.itemAtlas = Add<UIAtlas>(null, "AtlasItem");
		// One clip per SoundType name, in the enum's order, so PlaySound's index (int)type lands
		// on a clip for every SoundType.
		foreach (string sound in Enum.GetNames(typeof(MainManager.SoundType)))
		{
			main.soundList.Add(new AudioClip { name = sound });
		}
		// The player's save holds 500 coins.
		SaveData.instance.data.coinNum = 500;

		BirdShop shop = Add<BirdShop>(null, "BirdShop");
		shop.shopOnlyFlag = true;
		// Starts empty; the loop below prints whatever the shop holds after the first step.
		shop.birdItemList = new List<BirdItem>();
		shop.catOverWindow = Window("CatOverWindow");
		shop.button = Add<BuyDiamondButton>(shop.gameObject, "CapacityButton");
		shop.button.buyDiamondWindow = Add<BuyDiamondWindow>(null, "BuyDiamondWindow");

		BirdBuyWindow buyWindow = Add<BirdBuyWindow>(null, "BirdBuyWindow");
		buyWindow.charaSprite = Add<UISprite>(buyWindow.gameObject, "Chara");
		buyWindow.coinTypeSprite = Add<UISprite>(buyWindow.gameObject, "CoinType");
		buyWindow.priceLabel = Add<UILabel>(buyWindow.gameObject, "Price");
		buyWindow.detailLabel = Add<UILabel>(buyWindow.gameObject, "Detail");
		buyWindow.buySuccessLabel = Add<UILabel>(buyWindow.gameObject, "BuySuccess");
		buyWindow.window = Window("BuyWindow");
		buyWindow.buySuccessWindow = Window("BuySuccessWindow");
		buyWindow.coinWindow = Window("CoinWindow");
		buyWindow.ticketWindow = Window("TicketWindow");
		buyWindow.diamondwindow = Add<DiamondShop>(null, "DiamondShop");
		buyWindow.diamondwindow.window = Window("DiamondShopWindow");

		GameObject grid = new GameObject("Grid");
		grid.transform.parent = shop.transform;
		// The only row under Grid, and also the shop's birdItemBase.
		BirdItem row = Add<BirdItem>(grid, "BirdItem");
		row.nameLabel = Add<UILabel>(row.gameObject, "Name");
		row.charaSprite = Add<UISprite>(row.gameObject, "Chara");
		row.numLabel = Add<UILabel>(row.gameObject, "Num");
		row.priceLabel = Add<UILabel>(row.gameObject, "Price");
		row.pricetypeSprite = Add<UISprite>(row.gameObject, "PriceType");
		row.buyButton = Add<UISprite>(row.gameObject, "BuyButton");
		row.plusObj = new GameObject("Plus");
		row.plusObj.transform.parent = row.transform;
		row.buyWindow = buyWindow;
		row.buyShop = shop;
		shop.birdItemBase = row;

		Engine.Step();
		Console.WriteLine("Pet shop (coins: " + SaveData.instance.data.coinNum + ")");
		foreach (BirdItem item in shop.birdItemList)
		{
			Console.WriteLine("  " + item.nameLabel.text + "  " + item.priceLabel.text + " " + item.pricetypeSprite.spriteName + "  owned " + item.numLabel.text + (item.maxFlag ? "  full" : string.Empty));
		}
		// Needs at least one row in birdItemList, or indexing 0 throws.
		Console.WriteLine("Tap: " + shop.birdItemList[0].nameLabel.text);
		shop.birdItemList[0].SendMessage("OnClick");
		Engine.Step();
		// The buy counts as done only when the success window is open; owned is the number of Cat
		// rows whose item_id is the row's catType, since ORMAccess keeps one row per piece.
		Console.WriteLine((buyWindow.buySuccessWindow.openFlag ? buyWindow.buySuccessLabel.text : "Not bought") + " (coins: " + SaveData.instance.data.coinNum + ", " + shop.birdItemList[0].nameLabel.text + " owned: " + SaveData.instance.oRMAccess.GetCatTypeNum(shop.birdItemList[0].catType).Count + ")");
	}
}
