using UnityEngine;

/// <summary>
/// One pack of the coin shop; a tap asks for confirmation before buying.
/// </summary>
public class DiamondShopItem : MonoBehaviour
{
	public int index;

	public UISprite itemSprite;

	public UISprite saleSprite;

	public UILabel addNumLabel;

	public UILabel velueLabel;

	public GameObject description;

	public UILabel descriptionLabel;

	public DiamondShop.DiamondInfo diamondInfo;

	public CoinShop coinShop;

	public BuyCoinCheckWindow buyCoinCheckWindow;

	private void OnClick()
	{
		buyCoinCheckWindow.SetTarget(this);
	}

	public void BuyCoin()
	{
		coinShop.BuyCoin(diamondInfo);
	}
}
