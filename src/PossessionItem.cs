/*
 * Shows an item's icon and owned count. Start takes the sprite name from the item-list entry at
 * the enum's integer value and names the GameObject after it, and Update refreshes the count every
 * frame.
 */
using UnityEngine;

public class PossessionItem : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
		int index = (int)this.itemType;
		this.itemSprite.spriteName = BuyDiamondButton.itemList[index].itemSpriteName;
		this.possessionLabel.text = "x" + BuyDiamondButton.GetItemPossession(this.itemType);
		base.gameObject.name = BuyDiamondButton.itemList[index].itemSpriteName;
	}

	private void Update()
	{
		this.possessionLabel.text = "x" + BuyDiamondButton.GetItemPossession(this.itemType);
	}

	public BuyDiamondButton.ItemType itemType;

	public UISprite itemSprite;

	public UILabel possessionLabel;
}
