using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The buy-with-diamonds window, and the grants and purchase records every shop goes through.
/// </summary>
public class BuyDiamondWindow : MonoBehaviour
{
	// Furniture to FurnitureParts are the furniture kinds.
	public enum Category
	{
		Cat,
		Item01,
		Coin,
		Diamond,
		Furniture,
		Food,
		Bowl,
		Bed,
		FurnitureParts
	}

	public MessageWindow window;

	public UISprite itemSprite;

	public UILabel numLabel;

	public UILabel priceLabel;

	public DiamondShop diamondShop;

	private BuyDiamondButton.ItemType itemType;

	public void Open(BuyDiamondButton.ItemType itemType)
	{
		this.itemType = itemType;
		SetSpriteName(itemSprite, Category.Item01, (int)itemType);
		numLabel.text = "x" + BuyDiamondButton.itemList[(int)itemType].addNum;
		priceLabel.text = "x" + BuyDiamondButton.GetPriceButton(itemType);
		window.Open();
	}

	/// <summary>
	/// The confirm button: pays diamonds and grants the item, or sends a player who is short to
	/// the diamond shop.
	/// </summary>
	private void Buy()
	{
		BuyDiamondButton.Item item = BuyDiamondButton.itemList[(int)itemType];
		window.Close();
		if (SaveData.instance.data.diamondPoint < item.price)
		{
			diamondShop.OpenOrConnect();
			return;
		}
		SaveData.instance.data.diamondPoint -= item.price;
		int num = GetItem(Category.Item01, (int)itemType, item.addNum, 0, true);
		SendUserItemsData((int)Category.Item01, 0, (int)itemType, item.addNum, num - item.addNum, num, item.price, SaveData.instance.data.diamondPoint + item.price, SaveData.instance.data.diamondPoint);
	}

	/// <summary>
	/// Grants num of the item and returns how many the user now has. Currencies and stage items
	/// go into the save's counters (Item01's id is a BuyDiamondButton.ItemType), the rest in as
	/// item rows.
	/// </summary>
	public static int GetItem(Category category, int id, int num, int border, bool save = false)
	{
		int count = 0;
		switch (category)
		{
		case Category.Coin:
			count = SaveData.instance.data.coinNum += num;
			break;
		case Category.Diamond:
			count = SaveData.instance.data.diamondPoint += num;
			break;
		case Category.Item01:
			count = BuyDiamondButton.GetItemPossession((BuyDiamondButton.ItemType)id) += num;
			break;
		default:
			for (int i = 0; i < num; i++)
			{
				count = SaveData.instance.oRMAccess.Insert((int)category, id, border);
			}
			break;
		}
		if (save)
		{
			SaveData.instance.Save();
		}
		return count;
	}

	/// <summary>
	/// Sends one purchase record to the game server: what was got, the count before and after,
	/// and what was paid with the balance before and after.
	/// </summary>
	public static void SendUserItemsData(int category, int method, int itemId, int num, int numBefore, int numAfter, int price, int priceBefore, int priceAfter)
	{
		GameServer.Post(JObject.FromObject(new { category, method, itemId, num, numBefore, numAfter, price, priceBefore, priceAfter }));
	}

	public static void SetSpriteName(UISprite sprite, Category category, int id, bool pixelPerfect = true)
	{
		CatAtlasList catAtlasList = MainManager.instance.catAtlasList;
		switch (category)
		{
		case Category.Cat:
			sprite.atlas = catAtlasList.GetAtlas(id);
			sprite.spriteName = CatManager.GetImageName(id, 1);
			break;
		case Category.Item01:
			sprite.atlas = catAtlasList.itemAtlas;
			sprite.spriteName = BuyDiamondButton.itemList[id].itemSpriteName;
			break;
		case Category.Coin:
		case Category.Diamond:
			sprite.atlas = catAtlasList.itemAtlas;
			sprite.spriteName = category.ToString().ToLower();
			break;
		default:
			sprite.atlas = catAtlasList.itemAtlas;
			sprite.spriteName = category.ToString().ToLower() + "_" + id;
			break;
		}
		if (pixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
	}
}
