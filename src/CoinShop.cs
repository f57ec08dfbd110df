/*
 * Builds a grid of coin packs from the static table at startup by cloning a template item, and
 * turns diamonds into coins on purchase. Each clone holds its table entry and a reference to this
 * shop, so the item can hand that entry back to BuyCoin, which either completes the exchange or
 * opens the diamond purchase check.
 */
using UnityEngine;
using System.Collections.Generic;

//コインショップ
public class CoinShop : MonoBehaviour
{
	//コインアイテムのベース
	public DiamondShopItem CoinShopItemBase;

	public static List<DiamondShop.DiamondInfo> coinInfoList = new List<DiamondShop.DiamondInfo>()
	{
		new DiamondShop.DiamondInfo(string.Empty, 10, string.Empty, string.Empty, 1000, "+0%", "+0%", "+0%", "coin", 0, string.Empty, false, 0),
		new DiamondShop.DiamondInfo(string.Empty, 50, string.Empty, string.Empty, 5250, "+5%", "+5%", "+5%", "coin", 0, string.Empty, false, 0),
		new DiamondShop.DiamondInfo(string.Empty, 100, string.Empty, string.Empty, 11000, "+10%", "+10%", "+10%", "coin", 0, string.Empty, false, 0),
		new DiamondShop.DiamondInfo(string.Empty, 250, string.Empty, string.Empty, 30000, "+20%", "+20%", "+20%", "coin", 0, string.Empty, false, 0),
		new DiamondShop.DiamondInfo(string.Empty, 500, string.Empty, string.Empty, 65000, "+30%", "+30%", "+30%", "coin", 0, string.Empty, false, 0),
	};

	//成功メッセージウィンドウ
	public MessageWindow buySuccessWindow;

	//ダイヤショップウィンドウ
	public MessageWindow diamondShopWindow;

	//game_coin_shop_tapjoyのParentオブジェクト
	public GameObject tapJoyObject;

	/// <summary>
	/// Row step, applied once per pair of entries.
	/// </summary>
	private const float DistanceY = -173f;

	/// <summary>
	/// Column step; the grid has two columns.
	/// </summary>
	private const float DistanceX = 205f;

	private Vector3 pos;

	//ダイヤの購入確認ウィンドウ
	[SerializeField]
	private BuyCheckWindow buyCheckWindow;

	//初期化
	private void Start()
	{
		DiamondShopItem clone = null;
		Vector3 v = Vector3.zero;
		// The template is enabled so clones start active; it is hidden again once the loop ends.
		CoinShopItemBase.gameObject.SetActive(true);
		for (int i = 0, max = coinInfoList.Count; i < max; i++)
		{
			// A null entry is skipped, but its grid slot stays empty because position still comes
			// from i.
			if (coinInfoList[i] == null) { continue; }

			clone = Instantiate(CoinShopItemBase);
			clone.transform.parent = CoinShopItemBase.transform.parent;
			clone.transform.localScale = CoinShopItemBase.transform.localScale;
			clone.transform.localEulerAngles = CoinShopItemBase.transform.localEulerAngles;

			pos = CoinShopItemBase.transform.localPosition;
			// Example: i = 3 gives row 3/2 = 1 and column 3%2 = 1, so the clone sits 205 right and
			// 173 down from the template.
			pos.y += DistanceY * (i / 2);
			pos.x += DistanceX * (i % 2);
			clone.transform.localPosition = pos;
			v = pos;

			clone.name = "CoinShopItem_" + (i + 1);
			clone.index = coinInfoList[i].index;
			clone.itemSprite.spriteName = coinInfoList[i].itemSpriteName;

			clone.saleSprite.gameObject.SetActive(coinInfoList[i].saleFlag);

			clone.addNumLabel.text = "x" + coinInfoList[i].num;
			clone.velueLabel.text = "x" + coinInfoList[i].valueJP.ToString();

			// && binds tighter than ||, so this reads as Japan with a Japanese description, or
			// elsewhere with an English one.
			if (Global.country == "JP" && !string.IsNullOrEmpty(coinInfoList[i].descriptionJP) || (Global.country != "JP" && !string.IsNullOrEmpty(coinInfoList[i].descriptionEN)))
			{
				clone.description.SetActive(true);
				clone.descriptionLabel.text = Global.country == "JP" ? coinInfoList[i].descriptionJP : coinInfoList[i].descriptionEN;
			}
			else
			{
				clone.description.SetActive(false);
			}
			// The label is hidden whenever its text ends up empty, including text carried over
			// from the template.
			clone.descriptionLabel.gameObject.SetActive(!string.IsNullOrEmpty(clone.descriptionLabel.text));

			clone.diamondInfo = coinInfoList[i];

			clone.coinShop = this;
		}

		CoinShopItemBase.gameObject.SetActive(false);
		// Entry 5 of the shared reward list decides whether the Tapjoy offer is shown.
		tapJoyObject.SetActive(DiamondShop.TapjoyAndCARewardList[5].show);
	}

	/// <summary>
	/// 計算したコインを反映する
	/// </summary>
	public void BuyCoin(DiamondShop.DiamondInfo diamondInfo)
	{
		buySuccessWindow.text = LocalizationCustom.Get("638", LocalizationCustom.LocalizeType.Normal);

		// Coins are granted only when the diamond balance covers the full price.
		if (SaveData.instance.data.diamondPoint >= diamondInfo.valueJP)
		{
			SaveData.instance.data.diamondPoint -= diamondInfo.valueJP;
			SaveData.instance.data.coinNum += diamondInfo.num;

			buySuccessWindow.openFlag = true;

			// The before values are rebuilt by undoing the change: coins minus num, diamonds plus
			// valueJP.
			BuyDiamondWindow.SendUserItemsData(1, 0, 0, diamondInfo.num,
				SaveData.instance.data.coinNum - diamondInfo.num,
				SaveData.instance.data.coinNum,
				diamondInfo.valueJP,
				SaveData.instance.data.diamondPoint + diamondInfo.valueJP,
				SaveData.instance.data.diamondPoint);

			MainManager.instance.PlaySound(MainManager.SoundType.CashExchange);
		}
		else
		{
			// Without an assigned check window, a short balance does nothing.
			if (buyCheckWindow != null)
			{
				buyCheckWindow.SetCurrencyType(BuyDiamondButton.CurrencyType.Diamond);
				buyCheckWindow.messageWindow.openFlag = true;
			}
		}
	}
}
