/*
 * Completes a cat purchase from values a caller has put into its public fields: it checks the
 * balance of the chosen currency, deducts the price, grants one cat of that type, logs the change
 * and swaps the purchase window for a success message.
 */
using UnityEngine;

public class BirdBuyWindow : MonoBehaviour
{
	public UISprite charaSprite;

	public UISprite coinTypeSprite;

	public UILabel priceLabel;

	public UILabel detailLabel;

	public UILabel buySuccessLabel;

	public MessageWindow window;

	public MessageWindow buySuccessWindow;

	public MessageWindow coinWindow;

	public DiamondShop diamondwindow;

	public MessageWindow ticketWindow;

	[HideInInspector]
	public int catNum;

	[HideInInspector]
	public int catType;

	[HideInInspector]
	public int pricetype;

	[HideInInspector]
	public int price;

	public void BuyStart()
	{
		// pricetype 0 pays in coins, 1 in diamonds and 2 in collection tickets; any other value
		// does nothing.
		if (pricetype == 0)
		{
			if (SaveData.instance.data.coinNum >= price)
			{
				SaveData.instance.data.coinNum -= price;
				BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, catType, 1, 0, true);
				// The log gets the owned count before and after (catNum, catNum + 1) and the
				// balance before and after; the before balance is rebuilt by adding the price
				// back, e.g. 500 coins minus 120 logs 500 and 380.
				BuyDiamondWindow.SendUserItemsData(41, 4, catType, 1, catNum, catNum + 1, price, SaveData.instance.data.coinNum + price, SaveData.instance.data.coinNum);
				buySuccessLabel.text = LocalizationCustom.Get("638");
				buySuccessWindow.Open();
				window.Close();
			}
			else
			{
				coinWindow.Open();
			}
		}
		else if (pricetype == 1)
		{
			if (SaveData.instance.data.diamondPoint >= price)
			{
				SaveData.instance.data.diamondPoint -= price;
				BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, catType, 1, 0, true);
				BuyDiamondWindow.SendUserItemsData(41, 0, catType, 1, catNum, catNum + 1, price, SaveData.instance.data.diamondPoint + price, SaveData.instance.data.diamondPoint);
				buySuccessLabel.text = LocalizationCustom.Get("270");
				buySuccessWindow.Open();
				window.Close();
			}
			else
			{
				diamondwindow.OpenOrConnect();
			}
		}
		else if (pricetype == 2)
		{
			if (SaveData.instance.data.collectionTicket >= price)
			{
				SaveData.instance.data.collectionTicket -= price;
				BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, catType, 1, 0);
				BuyDiamondWindow.SendUserItemsData(41, 8, catType, 1, catNum, catNum + 1, price, SaveData.instance.data.collectionTicket + price, SaveData.instance.data.collectionTicket);
				buySuccessLabel.text = LocalizationCustom.Get("270");
				buySuccessWindow.Open();
				window.Close();
			}
			else
			{
				ticketWindow.Open();
			}
		}
	}
}
