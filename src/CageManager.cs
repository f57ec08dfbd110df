using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cage scene: its cats, bowl and windows.
/// </summary>
public class CageManager : MonoBehaviour
{
	public static bool tutorialFlag;

	// Set before loading the Cage scene to open the shop on arrival.
	public static bool ShopOpenFlag;

	public List<CatManager> catList = new List<CatManager>();

	public BowlManager bowlManager;

	public List<MessageWindow> windowList = new List<MessageWindow>();

	public MessageWindow shopWindow;

	private void Start()
	{
		if (ShopOpenFlag)
		{
			ShopOpenFlag = false;
			shopWindow.Open();
		}
	}

	public bool CheckBedSleepCat()
	{
		return catList.Exists(cat => cat.motionType == CatManager.MotionType.Sleep);
	}

	public bool CheckWindowOpen()
	{
		return windowList.Exists(window => window.openFlag);
	}

	/// <summary>
	/// Food was put out: each cat that is awake eats one portion while any is left.
	/// </summary>
	public void ClickBowl()
	{
		foreach (CatManager cat in catList)
		{
			if (cat.motionType != CatManager.MotionType.Sleep && bowlManager.CanEat())
			{
				bowlManager.EatFood();
			}
		}
	}
}
