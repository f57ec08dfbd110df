/*
 * Drives a message window and a shop tab: each frame it rewrites the window text from localization
 * entry "483", opens and closes the window on request, and forwards tab opening to the assigned
 * shop window.
 */
using UnityEngine;

public class FeelingCheckWindow : MonoBehaviour
{
	private void Update()
	{
		if (this.messageWindow != null)
		{
			this.messageWindow.text = LocalizationCustom.Get("483", LocalizationCustom.LocalizeType.Normal);
		}
	}

	public void OpenWindow()
	{
		if (this.messageWindow != null)
		{
			this.messageWindow.Open();
		}
	}

	public void CloseWindow()
	{
		// The shared counter is reset even when messageWindow is null, so the reset never depends
		// on the window existing.
		CatManager.CheckHaveItemCount = 0;
		if (this.messageWindow != null)
		{
			this.messageWindow.Close();
		}
	}

	public void SetTabOpen()
	{
		if (this.furnitureShopWindow == null)
		{
			return;
		}
		this.furnitureShopWindow.SetTabOpen();
	}

	[SerializeField]
	private MessageWindow messageWindow;

	public ShopWindow furnitureShopWindow;
}
