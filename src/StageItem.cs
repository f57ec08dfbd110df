/*
 * Keeps an item slot in step with the player's saved item counts on every frame while update is
 * true. The count for itemType is written to numLabel, and each single-use type shares the counter
 * of its base item. The price display is shown exactly when that count label is hidden.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージアイテムクラス
/// </summary>
public class StageItem : MonoBehaviour
{
	// ダイヤモンド購入クラス
	public BuyDiamondButton buyButton;
	// アイテム数
	public UILabel numLabel;
	// アイテム画像
	public UISprite itemSprite;
	// ロック画像
	public UISprite lockSprite;
	// ＋画像
	public UISprite plusSprite;
	// チェック画像
	public UISprite checkSprite;
	// 購入ボタン表示物
	public GameObject price;
	// 購入価格
	public UILabel priceLabel;
	// アイテム種類
	public BuyDiamondButton.ItemType itemType = BuyDiamondButton.ItemType.Max;
	// 更新するか
	public bool update = true;

	/// <summary>
	/// 開始処理
	/// </summary>
	void Start ()
	{
	
	}
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		if (!update) {
			return;
		}

		// Max means no item is assigned, so nothing is refreshed.
		if (itemType != BuyDiamondButton.ItemType.Max) {
			int num = 0;
			// A type not listed here keeps num at 0 and so always shows the price.
			switch (itemType) {
			case BuyDiamondButton.ItemType.Bomb:
			case BuyDiamondButton.ItemType.BombOne:
				num = SaveData.instance.data.bombPoint;
				break;
			case BuyDiamondButton.ItemType.Cross:
			case BuyDiamondButton.ItemType.CrossOne:
				num = SaveData.instance.data.crossPoint;
				break;
			case BuyDiamondButton.ItemType.Rainbow:
			case BuyDiamondButton.ItemType.RainbowOne:
				num = SaveData.instance.data.rainbowPoint;
				break;
			case BuyDiamondButton.ItemType.Slow:
			case BuyDiamondButton.ItemType.SlowOne:
				num = SaveData.instance.data.slowPoint;
				break;
			case BuyDiamondButton.ItemType.MovePlus:
				num = SaveData.instance.data.movePlus;
				break;
			}
			// アイテム数を設定
			numLabel.text = "x" + num;
			// ロック中はマイナスアイテムなのでアイテム数ラベル表示しない
			// NOTE: Moveプラスアイテム(itemType == BuyDiamondButton.ItemType.MovePlus)は例外で、ロック中も０以上なら表示する
			numLabel.gameObject.SetActive(0 < num && (!lockSprite.gameObject.activeSelf || itemType == BuyDiamondButton.ItemType.MovePlus));
			// 表示物の制御
			{
				// This reads the label state set just above, so the price appears whenever the
				// count is hidden, including a count of zero.
				price.gameObject.SetActive(!numLabel.gameObject.activeSelf);
				priceLabel.text = "x" + BuyDiamondButton.GetPriceButton(itemType);
			}
		}
	}
}
