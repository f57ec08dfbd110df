/*
 * Builds the cat shop list by cloning a template row for each qualifying master cat entry, and on
 * later calls only refreshes owned counts. With shopOnlyFlag set it lists entries whose stage_no
 * is -8; otherwise it lists other entries the player already has, plus stage_no -13 entries
 * unlocked by stars. Each row compares its owned count with catTypecapacityCurrent, and a full row
 * routes to the capacity upgrade through OpenCatTypeMaxUp.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirdShop : MonoBehaviour
{
	public BirdItem birdItemBase;

	public List<BirdItem> birdItemList;

	protected const float itemDistanceX = 130f;

	/// <summary>
	/// Each new row sits this far below the template times the rows already listed, e.g. the third
	/// row lands 220 units below.
	/// </summary>
	protected const float itemDistanceY = -110f;

	public bool shopOnlyFlag;

	public BuyDiamondButton button;

	public MessageWindow catOverWindow;

	private void Start()
	{
		Init();
	}

	private void Init()
	{
		List<Mst_Cat> mstCatAll = SaveData.instance.oRMAccessMst.GetMstCatAll();
		List<Tbl_User_Item> catTypeList = SaveData.instance.oRMAccess.GetCatTypeList();
		// An empty list means the rows have not been built yet; otherwise the existing rows are
		// kept and only their counts are refreshed below.
		if (birdItemList.Count <= 0)
		{
			// The template is activated while cloning so each copy starts active, and is hidden
			// again once the list is built.
			birdItemBase.gameObject.SetActive(true);
			for (int i = 0; i < mstCatAll.Count; i++)
			{
				if (shopOnlyFlag)
				{
					if (mstCatAll[i].stage_no != -8)
					{
						continue;
					}
					BirdItem birdItem = Object.Instantiate(birdItemBase);
					// Clones share the template's parent and get their scale reset to one so they
					// lay out in the same panel.
					birdItem.transform.parent = birdItemBase.transform.parent;
					birdItem.transform.localScale = Vector3.one;
					Vector3 localPosition = birdItemBase.transform.localPosition;
					localPosition.y += itemDistanceY * birdItemList.Count;
					birdItem.transform.localPosition = localPosition;
					birdItem.pricetype = mstCatAll[i].price_type;
					birdItem.price = mstCatAll[i].price;
					birdItem.catType = mstCatAll[i].id;
					int count = SaveData.instance.oRMAccess.GetCatTypeNum(mstCatAll[i].id).Count;
					birdItem.catNum = count;
					birdItem.detail = LocalizationCustom.Get(mstCatAll[i].detail);
					birdItem.nameLabel.text = LocalizationCustom.Get("Hamster" + mstCatAll[i].id);
					birdItem.charaSprite.atlas = MainManager.instance.catAtlasList.GetAtlas(mstCatAll[i].id);
					birdItem.charaSprite.spriteName = CatManager.GetImageName(mstCatAll[i].id, 1);
					birdItem.priceLabel.text = "x" + mstCatAll[i].price;
					birdItem.pricetypeSprite.spriteName = ((mstCatAll[i].price_type != 0) ? "diamond" : "coin");
					birdItem.numLabel.text = count.ToString();
					// A count at or above catTypecapacityCurrent marks the row full: the plus
					// marker shows, the button uses the frame_1_6 sprite, and a click goes to the
					// capacity upgrade instead of buying.
					birdItem.plusObj.SetActive(count >= SaveData.instance.data.catTypecapacityCurrent);
					birdItem.maxFlag = count >= SaveData.instance.data.catTypecapacityCurrent;
					birdItem.buyButton.spriteName = ((count < SaveData.instance.data.catTypecapacityCurrent) ? "frame_1_5" : "frame_1_6");
					birdItemList.Add(birdItem);
					continue;
				}
				// Outside shop-only mode, an entry is listed here only if its id appears in the
				// player's cat type list; the break stops after the first match so this loop adds
				// one row per entry.
				for (int j = 0; j < catTypeList.Count; j++)
				{
					if (mstCatAll[i].stage_no != -8 && mstCatAll[i].id == catTypeList[j].item_id)
					{
						BirdItem birdItem = Object.Instantiate(birdItemBase);
						birdItem.transform.parent = birdItemBase.transform.parent;
						birdItem.transform.localScale = Vector3.one;
						Vector3 localPosition = birdItemBase.transform.localPosition;
						localPosition.y += itemDistanceY * birdItemList.Count;
						birdItem.transform.localPosition = localPosition;
						birdItem.pricetype = mstCatAll[i].price_type;
						birdItem.price = mstCatAll[i].price;
						birdItem.catType = mstCatAll[i].id;
						int count = SaveData.instance.oRMAccess.GetCatTypeNum(mstCatAll[i].id).Count;
						birdItem.catNum = count;
						birdItem.detail = LocalizationCustom.Get(mstCatAll[i].detail);
						birdItem.nameLabel.text = LocalizationCustom.Get("Hamster" + mstCatAll[i].id);
						birdItem.charaSprite.atlas = MainManager.instance.catAtlasList.GetAtlas(mstCatAll[i].id);
						birdItem.charaSprite.spriteName = CatManager.GetImageName(mstCatAll[i].id, 1);
						birdItem.priceLabel.text = "x" + mstCatAll[i].price;
						birdItem.pricetypeSprite.spriteName = ((mstCatAll[i].price_type != 0) ? "diamond" : "coin");
						birdItem.numLabel.text = count.ToString();
						birdItem.plusObj.SetActive(count >= SaveData.instance.data.catTypecapacityCurrent);
						birdItem.buyButton.spriteName = ((count < SaveData.instance.data.catTypecapacityCurrent) ? "frame_1_5" : "frame_1_6");
						birdItem.maxFlag = count >= SaveData.instance.data.catTypecapacityCurrent;
						birdItemList.Add(birdItem);
						break;
					}
				}
				// Entries with stage_no -13 get a further chance to be listed, based on stage
				// stars.
				if (mstCatAll[i].stage_no != -13)
				{
					continue;
				}
				List<int> stageStars = WorldManager.GetStageStars();
				int stageStarsCount = WorldManager.GetStageStarsCount();
				// condition_patterns1 is a one-based stage number: for 5 the code reads
				// stageStars[4], and skips the entry unless the star count is above 4 and that
				// stage has at least 3 stars.
				if (mstCatAll[i].condition_patterns1 - 1 >= stageStarsCount || stageStars[mstCatAll[i].condition_patterns1 - 1] < 3)
				{
					continue;
				}
				BirdItem starCatItem = Object.Instantiate(birdItemBase);
				starCatItem.transform.parent = birdItemBase.transform.parent;
				starCatItem.transform.localScale = Vector3.one;
				Vector3 starCatPosition = birdItemBase.transform.localPosition;
				starCatPosition.y += itemDistanceY * birdItemList.Count;
				starCatItem.transform.localPosition = starCatPosition;
				starCatItem.pricetype = mstCatAll[i].price_type;
				starCatItem.price = mstCatAll[i].price;
				starCatItem.catType = mstCatAll[i].id;
				int starCatCount = SaveData.instance.oRMAccess.GetCatTypeNum(mstCatAll[i].id).Count;
				starCatItem.catNum = starCatCount;
				starCatItem.detail = LocalizationCustom.Get(mstCatAll[i].detail);
				starCatItem.nameLabel.text = LocalizationCustom.Get("Hamster" + mstCatAll[i].id);
				starCatItem.charaSprite.atlas = MainManager.instance.catAtlasList.GetAtlas(mstCatAll[i].id);
				starCatItem.charaSprite.spriteName = CatManager.GetImageName(mstCatAll[i].id, 1);
				starCatItem.priceLabel.text = "x" + mstCatAll[i].price;
				starCatItem.pricetypeSprite.spriteName = ((mstCatAll[i].price_type != 0) ? "diamond" : "coin");
				starCatItem.numLabel.text = starCatCount.ToString();
				starCatItem.plusObj.SetActive(starCatCount >= SaveData.instance.data.catTypecapacityCurrent);
				starCatItem.buyButton.spriteName = ((starCatCount < SaveData.instance.data.catTypecapacityCurrent) ? "frame_1_5" : "frame_1_6");
				starCatItem.maxFlag = starCatCount >= SaveData.instance.data.catTypecapacityCurrent;
				birdItemList.Add(starCatItem);
			}
			birdItemBase.gameObject.SetActive(false);
			return;
		}
		// Refresh pass: only count-dependent fields change, so names, prices and sprites keep the
		// values from the first build.
		for (int k = 0; k < birdItemList.Count; k++)
		{
			int count = SaveData.instance.oRMAccess.GetCatTypeNum(birdItemList[k].catType).Count;
			birdItemList[k].catNum = count;
			birdItemList[k].numLabel.text = count.ToString();
			birdItemList[k].plusObj.SetActive(count >= SaveData.instance.data.catTypecapacityCurrent);
			birdItemList[k].buyButton.spriteName = ((count < SaveData.instance.data.catTypecapacityCurrent) ? "frame_1_5" : "frame_1_6");
			birdItemList[k].maxFlag = count >= SaveData.instance.data.catTypecapacityCurrent;
		}
	}

	public void OpenCatTypeMaxUp()
	{
		// Capacity upgrades go up to 12; the item type is offset from CatTypeCapacity2 by the
		// current capacity, e.g. capacity 1 gives CatTypeCapacity2 and capacity 4 gives three
		// steps past it.
		if (12 > SaveData.instance.data.catTypecapacityCurrent)
		{
			button.itemType = BuyDiamondButton.ItemType.CatTypeCapacity2 + SaveData.instance.data.catTypecapacityCurrent - 1;
			button.OpenBuyWindow();
		}
		else
		{
			OpenCatOverWindow(LocalizationCustom.Get("708"));
		}
	}

	public void OpenCatOverWindow(string text)
	{
		catOverWindow.text = text;
		catOverWindow.Open();
	}
}
