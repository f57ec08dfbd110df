using UnityEngine;

/// <summary>
/// A furniture piece of the cage, drawn from the user's item of its kind set in cage 1,
/// or from the visited cage's items in visit mode.
/// </summary>
public class FurnitureManager : MonoBehaviour
{
	// How an item was got, as the purchase records name it.
	public enum MethodType
	{
		Friends_盤ルーレット
	}

	public ORMAccess.CategoryType categoryType;

	public int itemNo;

	public UISprite itemSprite;

	public StationaryMove stationaryMove;

	private Tbl_User_Item item;

	public void Init()
	{
		// A visited cage shows the host's piece and keeps no row of the visitor's save.
		if (VisitManager.VisitMode)
		{
			item = null;
			VisitManager.Item itemInfo = VisitManager.GetItemInfo(categoryType);
			itemNo = (itemInfo != null) ? itemInfo.id : (-1);
			return;
		}
		item = SaveData.instance.oRMAccess.GetDataItemOne(categoryType, ORMAccess.UseFlagType.Cage1);
		itemNo = (item != null) ? item.item_id : (-1);
	}

	public void ChangeSprite(int no)
	{
		itemNo = no;
		itemSprite.spriteName = categoryType.ToString().ToLower() + "_" + no;
		UpdatePositionDatabase();
	}

	/// <summary>
	/// Keeps where the piece stands on its item row.
	/// </summary>
	public void UpdatePositionDatabase()
	{
		if (item != null)
		{
			item.pos_x = transform.localPosition.x;
			item.pos_y = transform.localPosition.y;
		}
	}

	// A piece that was moved keeps its new place.
	protected void Update()
	{
		if (item != null && (item.pos_x != transform.localPosition.x || item.pos_y != transform.localPosition.y))
		{
			UpdatePositionDatabase();
		}
	}
}
