using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Visiting another player's cage; the game server's answer fills the visited cage's items.
/// </summary>
public class VisitManager : MonoBehaviour
{
	public class Item
	{
		public ORMAccess.CategoryType category;

		public int id;
	}

	public static bool VisitMode;

	public static List<Item> itemList = new List<Item>();

	public static Item GetItemInfo(ORMAccess.CategoryType category)
	{
		return itemList.Find(item => item.category == category);
	}
}
