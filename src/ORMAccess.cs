using System.Collections.Generic;

/// <summary>
/// The user's item rows: cats, food, bowls, beds and other furniture, one row per piece.
/// </summary>
public class ORMAccess
{
	// Numbered as the matching BuyDiamondWindow.Category, so a granted item keeps its kind.
	public enum CategoryType
	{
		Cat = BuyDiamondWindow.Category.Cat,
		Food = BuyDiamondWindow.Category.Food,
		Bowl = BuyDiamondWindow.Category.Bowl,
		Bed = BuyDiamondWindow.Category.Bed
	}

	public enum UseFlagType
	{
		Cage1 = 1
	}

	// A new game starts with cat 1, a bowl, food and a bed set in cage 1.
	public List<Tbl_User_Item> tbl_user_itemList = new List<Tbl_User_Item>
	{
		new Tbl_User_Item { category_id = (int)CategoryType.Cat, item_id = 1, use_flag = (int)UseFlagType.Cage1 },
		new Tbl_User_Item { category_id = (int)CategoryType.Bowl, item_id = 1, use_flag = (int)UseFlagType.Cage1 },
		new Tbl_User_Item { category_id = (int)CategoryType.Food, item_id = 1, use_flag = (int)UseFlagType.Cage1 },
		new Tbl_User_Item { category_id = (int)CategoryType.Bed, item_id = 1, use_flag = (int)UseFlagType.Cage1 }
	};

	/// <summary>
	/// One row for each cat type the user owns.
	/// </summary>
	public List<Tbl_User_Item> GetCatTypeList()
	{
		List<Tbl_User_Item> list = new List<Tbl_User_Item>();
		foreach (Tbl_User_Item item in tbl_user_itemList)
		{
			if (item.category_id == (int)CategoryType.Cat && !list.Exists(found => found.item_id == item.item_id))
			{
				list.Add(item);
			}
		}
		return list;
	}

	public List<Tbl_User_Item> GetCatTypeNum(int type)
	{
		return tbl_user_itemList.FindAll(item => item.category_id == (int)CategoryType.Cat && item.item_id == type);
	}

	public Tbl_User_Item GetDataItemOne(CategoryType category, UseFlagType useFlag)
	{
		return tbl_user_itemList.Find(item => item.category_id == (int)category && item.use_flag == (int)useFlag);
	}

	public Tbl_User_Item GetDataItemOne(CategoryType category, int itemId, int border)
	{
		return tbl_user_itemList.Find(item => item.category_id == (int)category && item.item_id == itemId && item.border == border);
	}

	/// <summary>
	/// Adds one piece and returns how many of that item the user now has.
	/// </summary>
	public int Insert(int category, int itemId, int border)
	{
		tbl_user_itemList.Add(new Tbl_User_Item { category_id = category, item_id = itemId, border = border });
		return tbl_user_itemList.FindAll(item => item.category_id == category && item.item_id == itemId).Count;
	}
}
