/*
 * Shows a food bowl whose fill level runs from 0 to 3: tapping refills it, EatFood lowers it, and
 * the food sprite follows the level.
 */
using UnityEngine;

public class BowlManager : FurnitureManager
{
	public CageManager cageManager;

	public UISprite foodSprite;

	public GameObject bowlObject;

	private int foodCount;

	private int foodNo = 1;

	private void Start()
	{
		Init();
		if (VisitManager.VisitMode)
		{
			VisitManager.Item itemInfo = VisitManager.GetItemInfo(ORMAccess.CategoryType.Food);
			// Food number -1 is used when no food item is found.
			foodNo = ((itemInfo != null) ? itemInfo.id : (-1));
		}
		else
		{
			Tbl_User_Item dataItemOne = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Food, ORMAccess.UseFlagType.Cage1);
			foodNo = ((dataItemOne != null) ? dataItemOne.item_id : (-1));
		}
		ChangeSprite(itemNo);
	}

	public void ChangeSprite(int itemNo)
	{
		this.itemNo = itemNo;
		bowlObject.SetActive(itemNo != -1);
		itemSprite.spriteName = "bowl_" + itemNo;
		ChangeFoodSprite(foodNo);
		UpdatePositionDatabase();
	}

	public void ChangeFoodSprite(int foodNo)
	{
		this.foodNo = foodNo;
		if (foodCount <= 0)
		{
			foodCount = 0;
			foodSprite.alpha = 0f;
		}
		else if (foodCount >= 1 && foodCount <= 3)
		{
			foodSprite.alpha = 1f;
			// The sprite suffix is 4 minus the level, so a full bowl shows food_N_1 and a level of
			// 1 shows food_N_3.
			foodSprite.spriteName = "food_" + foodNo + "_" + (4 - foodCount);
		}
		else if (foodCount >= 4)
		{
			// Levels above 3 are clamped to 3 and redrawn; negative levels from EatFood are reset
			// to 0 and hidden.
			foodCount = 3;
			ChangeFoodSprite(foodNo);
		}
	}

	private void TouchEventDown()
	{
		if (!cageManager.CheckWindowOpen())
		{
			if (foodCount < 3)
			{
				MainManager.instance.PlaySound(MainManager.SoundType.SetFood);
			}
			foodCount = 3;
			ChangeFoodSprite(foodNo);
			cageManager.ClickBowl();
		}
	}

	public void EatFood()
	{
		foodCount--;
		ChangeFoodSprite(foodNo);
	}

	public bool CanEat()
	{
		return foodCount > 0;
	}
}
