using UnityEngine;

/// <summary>
/// A button that buys an item with diamonds, and the item catalogue.
/// </summary>
public class BuyDiamondButton : MonoBehaviour
{
	// CatTypeCapacity2 to CatTypeCapacity12 raise the capacity of a cat type from n - 1 to n.
	public enum ItemType
	{
		Life = 1,
		Bomb,
		BombOne,
		Cross,
		CrossOne,
		Rainbow,
		RainbowOne,
		Slow,
		SlowOne,
		MovePlus,
		CatTypeCapacity2 = 33,
		CatTypeCapacity3,
		CatTypeCapacity4,
		CatTypeCapacity5,
		CatTypeCapacity6,
		CatTypeCapacity7,
		CatTypeCapacity8,
		CatTypeCapacity9,
		CatTypeCapacity10,
		CatTypeCapacity11,
		CatTypeCapacity12,
		Max
	}

	public enum CurrencyType
	{
		Coin,
		Diamond
	}

	public class Item
	{
		public string itemSpriteName;

		public int addNum;

		public int price;

		public Item(string itemSpriteName, int addNum, int price)
		{
			this.itemSpriteName = itemSpriteName;
			this.addNum = addNum;
			this.price = price;
		}
	}

	// Indexed by ItemType.
	public static Item[] itemList = CreateItemList();

	public ItemType itemType;

	public BuyDiamondWindow buyDiamondWindow;

	private static Item[] CreateItemList()
	{
		Item[] list = new Item[(int)ItemType.Max + 1];
		list[(int)ItemType.Life] = new Item("life_1", 5, 10);
		list[(int)ItemType.Bomb] = new Item("block_16_1", 3, 30);
		list[(int)ItemType.BombOne] = new Item("block_16_1", 1, 12);
		list[(int)ItemType.Cross] = new Item("block_14_1", 3, 30);
		list[(int)ItemType.CrossOne] = new Item("block_14_1", 1, 12);
		list[(int)ItemType.Rainbow] = new Item("block_19_1", 3, 30);
		list[(int)ItemType.RainbowOne] = new Item("block_19_1", 1, 12);
		list[(int)ItemType.Slow] = new Item("slow", 3, 30);
		list[(int)ItemType.SlowOne] = new Item("slow", 1, 12);
		list[(int)ItemType.MovePlus] = new Item("move_plus", 1, 10);
		for (ItemType type = ItemType.CatTypeCapacity2; type <= ItemType.CatTypeCapacity12; type++)
		{
			list[(int)type] = new Item("cat_capacity", 1, 50);
		}
		return list;
	}

	public void OpenBuyWindow()
	{
		buyDiamondWindow.Open(itemType);
	}

	public static int GetPriceButton(ItemType type)
	{
		return itemList[(int)type].price;
	}

	/// <summary>
	/// The save's counter for the item; a one-use kind shares its kind's counter, and every
	/// capacity upgrade counts the current capacity.
	/// </summary>
	public static ref int GetItemPossession(ItemType type)
	{
		switch (type)
		{
		case ItemType.Life:
			return ref SaveData.instance.data.chancePoint;
		case ItemType.Bomb:
		case ItemType.BombOne:
			return ref SaveData.instance.data.bombPoint;
		case ItemType.Cross:
		case ItemType.CrossOne:
			return ref SaveData.instance.data.crossPoint;
		case ItemType.Rainbow:
		case ItemType.RainbowOne:
			return ref SaveData.instance.data.rainbowPoint;
		case ItemType.Slow:
		case ItemType.SlowOne:
			return ref SaveData.instance.data.slowPoint;
		case ItemType.MovePlus:
			return ref SaveData.instance.data.movePlus;
		default:
			return ref SaveData.instance.data.catTypecapacityCurrent;
		}
	}
}
