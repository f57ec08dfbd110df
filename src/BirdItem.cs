/*
 * Holds one shop row for a cat type and, when clicked, copies its price, counts and labels into
 * the shared buy window and starts the purchase at once.
 */
using UnityEngine;

public class BirdItem : MonoBehaviour
{
	public UILabel nameLabel;

	public UISprite charaSprite;

	public UILabel numLabel;

	public UILabel priceLabel;

	public UISprite pricetypeSprite;

	public BirdBuyWindow buyWindow;

	public BirdShop buyShop;

	public UISprite buyButton;

	public bool maxFlag;

	public GameObject plusObj;

	[HideInInspector]
	public int catType;

	[HideInInspector]
	public int catNum;

	[HideInInspector]
	public int pricetype;

	[HideInInspector]
	public int price;

	[HideInInspector]
	public string detail;

	private void OnClick()
	{
		// At capacity, the click asks the shop to offer a capacity upgrade instead of buying.
		if (maxFlag)
		{
			buyShop.OpenCatTypeMaxUp();
			return;
		}
		buyWindow.charaSprite.atlas = charaSprite.atlas;
		buyWindow.charaSprite.spriteName = charaSprite.spriteName;
		buyWindow.pricetype = pricetype;
		buyWindow.coinTypeSprite.spriteName = ((pricetype != 0) ? "diamond" : "coin");
		buyWindow.price = price;
		buyWindow.catNum = catNum;
		buyWindow.catType = catType;
		buyWindow.priceLabel.text = priceLabel.text;
		buyWindow.detailLabel.text = detail;
		buyWindow.window.titleLabel.text = nameLabel.text;
		// BuyStart attempts the purchase itself, so no confirmation step sits between the click
		// and the deduction.
		buyWindow.BuyStart();
	}
}
