/*
 * Keeps the player's progress in one object that Json.NET turns into a single PlayerPrefs string;
 * fields marked JsonIgnore are left out, and Load fills the master cat list again on every load.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's save: balances, progress and the user's items. Save writes it to PlayerPrefs and
/// Load reads it back, or starts a new game.
/// </summary>
public class SaveData
{
	public class Data
	{
		public int coinNum;

		public int diamondPoint;

		public int collectionTicket;

		/// <summary>
		/// A new game starts with 5 lives.
		/// </summary>
		public int chancePoint = 5;

		public float stageFreeTimer;

		/// <summary>
		/// Every CatTypeCapacity item adds 1 to this one counter, so CatTypeCapacity2 takes it from
		/// 1 to 2.
		/// </summary>
		public int catTypecapacityCurrent = 1;

		public List<int> stageStars = new List<int>();

		public int bombPoint;

		public int crossPoint;

		public int rainbowPoint;

		public int slowPoint;

		public int movePlus;

		public bool cageStartFlag;
	}

	public class StageStarsData
	{
		public List<int> difficult = new List<int>();
	}

	private const string SaveDataKey = "SaveData";

	public static SaveData instance;

	public Data data = new Data();

	public StageStarsData stageStarsData = new StageStarsData();

	public ORMAccess oRMAccess = new ORMAccess();

	[JsonIgnore]
	public ORMAccessMst oRMAccessMst = new ORMAccessMst();

	[JsonIgnore]
	public List<Mst_Cat> mst_catList;

	[JsonIgnore]
	public List<Tbl_User_Item> tbl_user_catList
	{
		// Built anew on each read, so adding to or removing from the returned list leaves the
		// save's rows unchanged.
		get
		{
			return oRMAccess.tbl_user_itemList.FindAll(item => item.category_id == (int)ORMAccess.CategoryType.Cat);
		}
	}

	public static SaveData Load()
	{
		string json = PlayerPrefs.GetString(SaveDataKey, string.Empty);
		// Replace swaps in the saved lists; without it, Json.NET would append the saved item rows
		// to the four rows ORMAccess starts with.
		SaveData saveData = string.IsNullOrEmpty(json) ? new SaveData() : JsonConvert.DeserializeObject<SaveData>(json, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
		saveData.mst_catList = saveData.oRMAccessMst.GetMstCatAll();
		return saveData;
	}

	public void Save()
	{
		PlayerPrefs.SetString(SaveDataKey, JsonConvert.SerializeObject(this));
	}
}
