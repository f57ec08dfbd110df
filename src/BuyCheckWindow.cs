using UnityEngine;

/// <summary>
/// The prompt shown when a balance is short, with the icon of the missing currency.
/// </summary>
public class BuyCheckWindow : MonoBehaviour
{
	public MessageWindow messageWindow;

	public UISprite currencySprite;

	public void SetCurrencyType(BuyDiamondButton.CurrencyType type)
	{
		currencySprite.spriteName = type.ToString().ToLower();
	}
}
