using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The diamond shop window. Diamonds are bought from the store, which is not part of this game.
/// </summary>
public class DiamondShop : MonoBehaviour
{
	public class DiamondInfo
	{
		public int index;

		public string itemSpriteName;

		public bool saleFlag;

		public int num;

		public int valueJP;

		public string descriptionJP;

		public string descriptionEN;

		public DiamondInfo(string productId, int valueJP, string valueEN, string valueText, int num, string descriptionJP, string descriptionEN, string descriptionOther, string itemSpriteName, int index, string saleText, bool saleFlag, int bonusNum)
		{
			this.valueJP = valueJP;
			this.num = num;
			this.descriptionJP = descriptionJP;
			this.descriptionEN = descriptionEN;
			this.itemSpriteName = itemSpriteName;
			this.index = index;
			this.saleFlag = saleFlag;
		}
	}

	public class TapjoyAndCAReward
	{
		public bool show;
	}

	// Which reward offers to show; the game server's answer fills them.
	public static List<TapjoyAndCAReward> TapjoyAndCARewardList = new List<TapjoyAndCAReward>
	{
		new TapjoyAndCAReward(),
		new TapjoyAndCAReward(),
		new TapjoyAndCAReward(),
		new TapjoyAndCAReward(),
		new TapjoyAndCAReward(),
		new TapjoyAndCAReward()
	};

	public MessageWindow window;

	public void OpenOrConnect()
	{
		window.Open();
	}
}
