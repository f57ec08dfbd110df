/*
 * Remembers which shop item to buy, opens a confirmation window, and forwards BuyCoin to that
 * item.
 */
using UnityEngine;

public class BuyCoinCheckWindow : MonoBehaviour
{
	public MessageWindow checkWindow;

	private DiamondShopItem target;

	public void SetTarget(DiamondShopItem target)
	{
		this.target = target;
		checkWindow.Open();
	}

	private void BuyCoin()
	{
		this.target.BuyCoin();
	}
}
