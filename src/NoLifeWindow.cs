/*
 * Shows a one-time no-life message with ad and purchase options. When chance points are zero,
 * Start may open the window after a random roll against the ad settings, and records in
 * PlayerPrefs that it has opened. Update hides the ad icon while the Tapjoy message window is open
 * and shows it again afterwards.
 */
using System;
using UnityEngine;

public class NoLifeWindow : MonoBehaviour
{
	private void Start()
	{
		// Once the flag is saved, every later Start returns here, skipping the app button too.
		if (NoLifeWindow.NoLifeFlag)
		{
			return;
		}
		this.tapJoyObject.SetActive(DiamondShop.TapjoyAndCARewardList[0].show);
		this.adFlag = MainManager.instance.GetAdFlag(22);
		// Opens with a percentage chance: Range(0, 100) returns 0 to 99, so a percentage of 30
		// opens it on 30 of the 100 values.
		if (SaveData.instance.data.chancePoint <= 0 && this.adFlag != null && UnityEngine.Random.Range(0, 100) < this.adFlag.percentage)
		{
			this.noLifeWindow.openFlag = true;
			NoLifeWindow.NoLifeFlag = true;
			if (LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal))
			{
				this.titleLabel.text = "ライフが回復するまでの\nひまつぶしに";
			}
			else
			{
				this.titleLabel.text = "No Life!!";
			}
			// The more button follows the Button localization type, separately from the title.
			if (LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Button))
			{
				this.moreObject.SetActive(true);
			}
			else
			{
				this.moreObject.SetActive(false);
			}
			this.tweetButtonLabel.text = MainManager.instance.GetTweetButtonLabel();
		}
		if (this.appButton != null)
		{
			this.appButton.SetActive(true);
		}
	}

	private void Update()
	{
		if (MainManager.instance.tapJoyMessageWindow != null)
		{
			if (this.adIcon.activeSelf && MainManager.instance.tapJoyMessageWindow.openFlag)
			{
				this.FinishAdIcon();
				this.tapJoyFlag = true;
			}
			if (this.tapJoyFlag && !this.adIcon.activeSelf && !MainManager.instance.tapJoyMessageWindow.openFlag)
			{
				this.InitAdIcon();
				this.tapJoyFlag = false;
			}
		}
	}

	private void Life()
	{
		this.FinishAdIcon();
		this.lifePointBuyButton.OpenBuyWindow();
	}

	private void InitAdIcon()
	{
		this.adIcon.SetActive(true);
	}

	private void FinishAdIcon()
	{
		this.adIcon.SetActive(false);
	}

	public BuyDiamondButton lifePointBuyButton;

	public MessageWindow noLifeWindow;

	public UILabel titleLabel;

	public UILabel facebookButtonLabel;

	public UILabel tweetButtonLabel;

	public GameObject moreObject;

	public GameObject tapJoyObject;

	public GameObject appButton;

	private const string NoLifeFlagKey = "NoLifeFlagKey";

	public static bool NoLifeFlag
	{
		get
		{
			// Stored as 1 or 0 in PlayerPrefs, so the flag survives restarts.
			return PlayerPrefs.GetInt(NoLifeFlagKey, 0) == 1;
		}
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt(NoLifeFlagKey, 1);
			}
			else
			{
				PlayerPrefs.SetInt(NoLifeFlagKey, 0);
			}
		}
	}

	private bool tapJoyFlag;

	private MainManager.AdList.Ad adFlag;

	public GameObject adIcon;
}
