/*
 * Runs a prize wheel: entries are loaded from a shared list, filtered by a roulette number, and
 * drawn as stacked pie slices with an icon at each slice's midpoint. CatStart picks the prize by
 * weight and sets a stopping angle. Update then turns the board each frame, highlights the slice
 * under the pointer, slows down once that angle is passed, and on stop calls EnterItem to show and
 * grant the item. CreateTarget drops the pieces in with tweens and counts them through fallCount,
 * so the start button is enabled once all have landed. Spins come from a bonus count kept in
 * PlayerPrefs, from a ticket, or from a successful share.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouletteManager : MonoBehaviour {
	public CatManager catIconSprite;
	public MessageWindow getItemWindow;
	public MessageWindow getItemWindowfirst;
	public UISprite getItemSprite;
	public UISprite getItemSpritefirst;
	public UILabel getItemNumLabel;
	public UILabel getItemNumLabelfirst;
	public BoxCollider startButtonCollider;
	public GameObject baloon;
	public UILabel baloonLabel;
	public RouletteTarget targetBase;
	public UISprite finger;
	public GameObject board;
	public GameObject lastObj;

	public static bool DispPercentageEqualFlag = true;
	public static string RoulettePrize;
	public static bool RouletteBonusFlag = false;
	/// <summary>
	/// Remaining bonus spins, read from and written to PlayerPrefs on every access, defaulting to
	/// 0. Start and TouchStart map counts 1 to 5 onto roulette numbers 5 down to 1.
	/// </summary>
	public static int RouletteBonusCount
	{
		get { return PlayerPrefs.GetInt(RouletteBonusCountKey, 0); }
		set { PlayerPrefs.SetInt(RouletteBonusCountKey, value); }
	}

	/// <summary>
	/// Seconds left before the last bonus spin may be used. Update shows it as h:mm:ss, and
	/// TouchStart blocks the spin while it is above 0.
	/// </summary>
	public static float RouletteTimer = 0;

	/// <summary>
	/// One row of roulette data: r_id picks which wheel it belongs to and weight becomes the slice
	/// percentage. e_cat, e_id and e_vol become the item category, id and count, and name is used
	/// as the icon sprite name.
	/// </summary>
	[System.Serializable]
	public class RouletteList
	{
		public int id;
		public int r_id;
		public string name;
		public int weight;
		public int e_cat;
		public int e_id;
		public int e_vol;
	}
	/// <summary>
	/// Shared across instances and filled from LoginBonus only when null or empty.
	/// </summary>
	public static List<RouletteList> roulette_list = new List<RouletteList>();
	/// <summary>
	/// Wheel entry built from a RouletteList row; percentage holds the raw weight, read as a share
	/// of 100.
	/// </summary>
	[System.Serializable]
	public class Category
	{
		public int id = 1;
		public int r_id = 1;
		public BuyDiamondWindow.Category category = BuyDiamondWindow.Category.Diamond;
		public int itemId = 1;
		public int itemNum = 1;
		public string name = "";
		public float percentage;
	}
	/// <summary>
	/// Entries of the current wheel in slice order; the same index is used in targetList and
	/// targetNo.
	/// </summary>
	public List<Category> categoryList = new List<Category>();
	public List<RouletteTarget> targetList = new List<RouletteTarget>();
	
	/// <summary>
	/// Index of the slice under the pointer, updated each spinning frame; EnterItem awards this
	/// entry, not prizeNo.
	/// </summary>
	public int targetNo;

	private static bool board3DFlag = true;

	/// <summary>
	/// Entry chosen by CatStart's roll.
	/// </summary>
	public int prizeNo;
	/// <summary>
	/// Degrees the board turns per frame while spinning. rotSpeedBuff keeps the starting value so
	/// Update can switch the cat to walking below a third of it.
	/// </summary>
	public float rotSpeed = 20.0f;
	public float rotSpeedBuff = 20.0f;
	public float randomPercentage;
	/// <summary>
	/// Degrees to turn before slowing starts; rotTotal counts the degrees turned so far in this
	/// spin.
	/// </summary>
	public float rotPrizeZ;
	public float rotTotal;
	/// <summary>
	/// Per-frame speed change, overwritten as -rotSpeed / rotFrame whenever rouletteFlag is set
	/// true. With 20 and 300 that is about -0.067, so the board stops roughly 300 frames after
	/// slowing starts.
	/// </summary>
	public float minusSpeed = -0.1f;
	public float rotFrame = 300;
	public bool minusStart;
	/// <summary>
	/// Pointer rest angle, captured when targets are built; the flick tween adds to it and
	/// ReturnFinger goes back to it.
	/// </summary>
	public float fingerRotZ;
	public float fingerTime = 0.2f;
	public float fingerMove = 25;
	public float timeMin = 0.05f;
	public float moveMin = 10;
	/// <summary>
	/// Radius in local units at which item icons sit from the board centre.
	/// </summary>
	public float distance = 65;
	
	/// <summary>
	/// Board tilt and positions that Change3D uses for the tilted and flat layouts.
	/// </summary>
	private Vector3 board3DRot = new Vector3(66,0,0);
	private Vector3 cat3DPos = new Vector3(0, -62, -1000);
	private Vector3 cat2DPos = new Vector3(0, -145, -1000);
	private Vector3 finger3DPos = new Vector3(-6, 60, 0);
	private Vector3 finger2DPos = new Vector3(-6, 220, 0);
	private Vector3 baloon3DPos = new Vector3(0, -155, 0);
	private Vector3 baloon2DPos = new Vector3(0, -250, 0);

	public bool RouletteFlag;
	/// <summary>
	/// Setting true also derives the slowdown from the current rotSpeed and stores it as the
	/// starting speed, so rotSpeed must be set before this.
	/// </summary>
	public bool rouletteFlag
	{
		get
		{
			return RouletteFlag;
		}
		set
		{
			RouletteFlag = value;

			if(value)
			{
				minusSpeed = -rotSpeed / rotFrame;
				rotSpeedBuff = rotSpeed;
			}
		}
	}
	/// <summary>
	/// Shared flag that lets TouchStart open the wheel; UnityAdsResult sets it and EnterItem clears
	/// it again.
	/// </summary>
	private static bool UnityAdsOK = false;

	public NormalTweetButton tweetButton;
	public const string AndroidURL = "";
	public const string iOSURL = "";

	/// <summary>
	/// Builds the share text, maps the bonus count to a roulette number and lays out the wheel
	/// without animation; counts outside 1 to 5 give number 0.
	/// </summary>
	void Start()
	{
		tweetButton.text = LocalizationCustom.Get("329", LocalizationCustom.LocalizeType.Normal);

		if(!string.IsNullOrEmpty(AndroidURL)) tweetButton.text += "\n\nAndroid\n";
		if(!string.IsNullOrEmpty(iOSURL)) tweetButton.text += "\n\niOS\n";
		tweetButton.text += "\n\n#오버액션토끼 \n#액션토끼";
 
		if(!MainManager.instance.catFlag && catIconSprite != null) catIconSprite.gameObject.SetActive(false);
		var rouletteNum = 0;
		switch(RouletteBonusCount)
		{
		case 1:
			lastObj.SetActive(true);
			rouletteNum = 5;
			break;
		case 2:
			rouletteNum = 4;
			break;
		case 3:
			rouletteNum = 3;
			break;
		case 4:
			rouletteNum = 2;
			break;
		case 5:
			rouletteNum = 1;
			break;
		}
		if(roulette_list == null || roulette_list.Count <= 0)
		{
			roulette_list  = LoginBonus.DeserializeRouletteList<List<RouletteList>>();
		}
		// A normal spin, so CatStart will spend a bonus count.
		ticketRouletFlag = false;
		CreateFirstTarget(rouletteNum);
	}
	void Update()
	{
		baloon.SetActive(!rouletteFlag && rouletteOkFlag);
		// The roulette button only shows in the Cage scene while spins remain, outside visit mode
		// and the tutorial.
		rouletteButtonObject.SetActive(Application.loadedLevelName == "Cage" && RouletteBonusCount > 0 && !VisitManager.VisitMode && !CageManager.tutorialFlag);

		if(startButtonCollider != null)
		{
			startButtonCollider.enabled = !rouletteFlag && rouletteOkFlag;
		}
		baloonLabel.text = LocalizationCustom.Get("330", LocalizationCustom.LocalizeType.Normal);
		
		FirstRouletTimeobj.SetActive(false);
		// More than one spin left shows the count; exactly one shows either the cooldown or a
		// ready label.
		if(RouletteBonusCount > 1)
		{
			rouletteButtonSprite.spriteName = "roulette_icon";
			rouletteButtonLabel.text = LocalizationCustom.Get("711", LocalizationCustom.LocalizeType.Normal) + RouletteBonusCount + LocalizationCustom.Get("712", LocalizationCustom.LocalizeType.Normal);
		}
		else if(RouletteBonusCount == 1)
		{
			rouletteButtonSprite.spriteName = "roulette_icon_2";
			if(RouletteTimer > 0)
			{
				FirstRouletTimeobj.SetActive(FirstRouletTimer);
				rouletteButtonSprite.color = Color.gray;
				// Formats seconds as h:mm:ss, e.g. 3725 gives 1:02:05; hours wrap at 60.
				rouletteButtonLabel.text = ((int)(RouletteTimer / 60 / 60) % 60).ToString("0")
						  	+ ":" + ((int)(RouletteTimer / 60) % 60).ToString("00")
						  	+ ":" + ((int)RouletteTimer % 60).ToString("00");
			}
			else
			{
				rouletteButtonSprite.color = Color.white;
				rouletteButtonLabel.text = LocalizationCustom.Get("734", LocalizationCustom.LocalizeType.Normal);
			}
		}
		loginWindow.text = LocalizationCustom.Get("332", LocalizationCustom.LocalizeType.Normal);

		// Everything below runs only while the wheel spins.
		if(!rouletteFlag) return;
		board.transform.localEulerAngles += Vector3.back * rotSpeed;
		rotTotal += rotSpeed;
		
		// Angle cut to one decimal. A reading of 0 is treated as 360, so the start position reads
		// as fraction 0, the first slice, instead of 1.
		var nowZ = ToRoundDown(board.transform.localEulerAngles.z, 1);
		if(nowZ == 0) nowZ = 360;
		
		var nmin = 0f;
		var nmax = 0f;
		// Board z falls as it turns, so this fraction rises from 0 to 1 over a turn. For example,
		// z 270 gives 0.25, the edge between slices 0 and 1 on a four-slice equal wheel, where the
		// later slice wins because both bounds are inclusive.
		var percentage = 1 - nowZ / 360;
		var equalPercentage = GetEqualPercentage(1f);
		
		var oldTargetNo = targetNo;
		// Walks the same cumulative bounds used to draw the slices, enlarging the icon of the
		// slice that holds the fraction and resetting the others.
		for(int i = 0, count = categoryList.Count; i < count; i++)
		{
			if(categoryList[i] == null) continue;
			
			nmin = nmax;
			if(DispPercentageEqualFlag)
			{
				nmax += equalPercentage;
			}
			else
			{
				nmax += categoryList[i].percentage / 100f;
			}
			
			// The last upper bound is forced to 1 so weights that fall short of 100 leave no gap.
			if(i == count - 1) nmax = 1;
			if(percentage >= nmin && percentage <= nmax)
			{
				targetList[i].itemObject.transform.localScale = targetBase.itemObject.transform.localScale * 1.5f;
				targetNo = i;
			}
			else targetList[i].itemObject.transform.localScale = targetBase.itemObject.transform.localScale;
		}

		// Once the planned angle is reached, slowing starts and continues every frame.
		if(rotTotal >= rotPrizeZ)
		{
			if(!minusStart)
			{
				minusStart = true;
				// On the first frame past the target, the board is turned a further rotSpeed minus
				// the overshoot.
				board.transform.localEulerAngles += Vector3.back * (rotSpeed - (rotTotal - rotPrizeZ));
			}
			rotSpeed += minusSpeed;
		}
		
		// On stop, the angle is set to the cut value used in the last slice test so the shown
		// slice matches targetNo, then the prize is shown.
		if(rotSpeed <= 0)
		{
			rouletteFlag = false;
			rouletteOkFlag = false;
			
			rot = board.transform.localEulerAngles;
			rot.z = (float)nowZ;
			board.transform.localEulerAngles = rot;

			if(catIconSprite != null) catIconSprite.ChangeMotion(CatManager.MotionType.Sleep);

			EnterItem();
		}
		else if(catIconSprite != null && catIconSprite.motionType == CatManager.MotionType.Run && rotSpeed <= rotSpeedBuff / 3f)
		{
			catIconSprite.ChangeMotion(CatManager.MotionType.Walk);
			catIconSprite.SetDirection(1);
		}

		// Each slice change flicks the pointer, with smaller, quicker flicks at higher speed,
		// floored at moveMin degrees and timeMin seconds. At speed 20, 25/20 = 1.25 becomes 10
		// degrees and 0.2/20 = 0.01 becomes 0.05 s. Below speed 1 the divisor is held at 1, giving
		// 25 degrees over 0.2 s.
		if(targetNo != oldTargetNo)
		{
			var speed = rotSpeed < 1f ? 1f : rotSpeed;

			var rotZ = fingerMove / speed;
			var time = fingerTime / speed;
			if(time < timeMin)
			{
				time = timeMin;
			}
			if(rotZ < moveMin)
			{
				rotZ = moveMin;
			}
			iTween.RotateTo(finger.gameObject, iTween.Hash("z", fingerRotZ + rotZ, "islocal", true, "time", time, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject, "oncomplete", "ReturnFinger"));
		}
	}
	/// <summary>
	/// Splits defaultValue evenly over the entries when equal display is on, else returns it as is.
	/// For example, 1 with 8 entries gives 0.125, and 100 gives 12.5.
	/// </summary>
	float GetEqualPercentage(float defaultValue)
	{
		var equalPercentage = defaultValue;
		if(DispPercentageEqualFlag && categoryList != null && categoryList.Count > 0)
		{
			equalPercentage /= categoryList.Count;
		}
		return equalPercentage;
	}
	/// <summary>
	/// Tween completion handler that swings the pointer back to its rest angle, using the same
	/// speed-scaled duration as the flick.
	/// </summary>
	void ReturnFinger()
	{
		var speed = rotSpeed < 1f ? 1f : rotSpeed;
		var time = fingerTime / speed;
		
		if(time < timeMin)
		{
			time = timeMin;
		}
		
		iTween.RotateTo(finger.gameObject, iTween.Hash("z", fingerRotZ, "islocal", true, "time", time, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// When rotSpeed is edited in the inspector mid-spin, setting the flag again recomputes
	/// minusSpeed and rotSpeedBuff from the new speed.
	/// </summary>
	void OnValidate()
	{
		if(rouletteFlag && rotSpeed > 0)
		{
			rouletteFlag = true;
		}
	}

	/// <summary>
	/// Grants the entry at targetNo only if sceneLoadFlag matches whether its category lies in the
	/// Furniture to FurnitureParts range. EnterItem calls with false for other items; EndFinish
	/// calls with true for furniture after the panel closes. The returned num is reported along
	/// with num minus the granted amount.
	/// </summary>
	void GetItem(bool sceneLoadFlag)
	{
		var flag = categoryList[targetNo].category >= BuyDiamondWindow.Category.Furniture && categoryList[targetNo].category <= BuyDiamondWindow.Category.FurnitureParts;
		if(sceneLoadFlag != flag)
		{
			return;
		}
		
		var num = BuyDiamondWindow.GetItem(categoryList[targetNo].category, categoryList[targetNo].itemId, categoryList[targetNo].itemNum, 0, true);
		BuyDiamondWindow.SendUserItemsData((int)categoryList[targetNo].category, (int)FurnitureManager.MethodType.Friends_盤ルーレット, categoryList[targetNo].itemId, categoryList[targetNo].itemNum, num - categoryList[targetNo].itemNum, num, categoryList[targetNo].id, (int)categoryList[targetNo].percentage, SaveData.instance.data.diamondPoint);
	}
	/// <summary>
	/// Cuts dValue to iDigits decimals toward zero: 123.456 with 1 gives 123.4, and -1.25 gives
	/// -1.2.
	/// </summary>
	public static double ToRoundDown(double dValue, int iDigits)
	{
		var dCoef = System.Math.Pow(10, iDigits);

		return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef :
		System.Math.Ceiling(dValue * dCoef) / dCoef;
	}
	/// <summary>
	/// Shrinks the roulette panel vertically over 0.5 s, then EndFinish hides it and grants any
	/// furniture prize.
	/// </summary>
	void EndAnime()
	{
		iTween.ScaleTo(activeFalseObject, iTween.Hash("y", 0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "EndFinish"));
	}
	void EndFinish()
	{
		activeFalseObject.SetActive(false);
		fillterPanelObject.SetActive(false);
		GetItem(true);
	}
	/// <summary>
	/// Builds the wheel like CreateTarget but without drop-in tweens and without setting
	/// createFlag, so a later CreateTarget still rebuilds; rouletteOkFlag is left unchanged.
	/// </summary>
	public void CreateFirstTarget(int rouletteNum)
	{
		if(!createFlag)
		{
			RouletteTarget obj = null;
			targetBase.gameObject.SetActive(true);
			fallCount = 0;
			
			fingerRotZ = finger.transform.localEulerAngles.z;
			// Old slice clones are destroyed before new ones are made, so only one set exists.
			for(int i = 0; i < targetList.Count; i++)
			{
				Destroy(targetList[i].gameObject);
			}
			targetList.Clear();
			// Entries are rebuilt only when data exists; otherwise the previous categoryList is
			// reused.
			if(roulette_list != null && (roulette_list.Count > 0))
			{
				categoryList.Clear();
				Category tempCategory = null;
				for(int i = 0, count = roulette_list.Count; i < count; i++)
				{
					if(roulette_list[i] == null) continue;
					//ルーレット番号がなければcontinue
					if(rouletteNum != roulette_list[i].r_id) continue;
					
					tempCategory = new Category();
					tempCategory.id = roulette_list[i].id;
					tempCategory.r_id = roulette_list[i].r_id;
					tempCategory.category = (BuyDiamondWindow.Category)roulette_list[i].e_cat;
					tempCategory.itemId = roulette_list[i].e_id;
					tempCategory.itemNum = roulette_list[i].e_vol;
					tempCategory.name = roulette_list[i].name;
					tempCategory.percentage = roulette_list[i].weight;
					categoryList.Add(tempCategory);
				}
			}
			
			var nmin = 0f;
			var nmax = 0f;
			var equalPercentage = GetEqualPercentage(1f);
			
			var t = 0.0;
			for(int i = 0, count = categoryList.Count; i < count; i++)
			{
				if(categoryList[i] == null) continue;
				
				// Each slice is a clone of the hidden template, copying its parent and transform.
				obj = Instantiate(targetBase);
				obj.transform.parent = targetBase.transform.parent;
				obj.transform.localPosition = targetBase.transform.localPosition;
				obj.transform.localScale = targetBase.transform.localScale;
				obj.transform.localEulerAngles = targetBase.transform.localEulerAngles;

				nmin = nmax;
				if(DispPercentageEqualFlag)
				{
					nmax += equalPercentage;
				}
				else
				{
					nmax += categoryList[i].percentage / 100f;
				}
				
				if(i == count - 1) nmax = 1;
				// 円グラフ作成
				obj.itemSprite.spriteName = categoryList[i].name;
				// Every frame sprite fills from 0 to its upper bound, and later slices sit one
				// depth lower. Each earlier slice therefore covers the start of the next, so only
				// nmin to nmax stays visible.
				obj.frameSprite.depth = targetBase.frameSprite.depth - i - 1;
				obj.frameSprite.fillAmount = nmax;

				Color col = obj.frameSprite.color;
				// Alternating dark and light fills; both branches overwrite the colour read from
				// the sprite.
				if(i % 2 == 1)
				{
					ColorUtility.TryParseHtmlString("#231A12FF", out col);
				}
				else
				{
					ColorUtility.TryParseHtmlString("#F5EDD4FF", out col);
				}
				
				obj.frameSprite.color = col;
				
				obj.itemNum.text = categoryList[i].itemNum.ToString();
				
				obj.itemNum.enabled = false;
				
				// Icon angle is the slice midpoint in degrees plus 90, converted to radians. For
				// example, slice 0 of 4 equal slices has midpoint 0.125, giving 45 + 90 = 135
				// degrees and a position of about (-46, 46) at distance 65.
				t = (System.Math.PI * (360f * (nmin + (nmax - nmin) / 2f) + 90) / 180f);
				pos.x = (float)System.Math.Cos(t) * distance;
				pos.y = (float)System.Math.Sin(t) * distance;
				pos.z = 0;
				obj.itemObject.gameObject.transform.localPosition = pos;
				
				obj.gameObject.SetActive(true);
				
				targetList.Add(obj);
			}
			
			// The template is hidden again so only clones show.
			targetBase.gameObject.SetActive(false);
		}

		if(catIconSprite != null)
		{
			catIconSprite.ChangeCatCage();
			catIconSprite.SetDefaultScale();
			catIconSprite.ChangeMotion(CatManager.MotionType.Sleep);
		}
		
		// Resets every icon to the template size, clearing any highlight from a previous spin.
		for(int i = 0, count = targetList.Count; i < count; i++)
		{
			if(targetList[i] == null) continue;
			targetList[i].itemObject.transform.localScale = targetBase.itemObject.transform.localScale;
		}
	}

	/// <summary>
	/// Builds the wheel for roulette number rouletteNum once per createFlag cycle, which EnterItem
	/// and TwitterSuccsess clear, then drops every piece in from above. The start button unlocks
	/// only when all these tweens finish.
	/// </summary>
	public void CreateTarget(int rouletteNum)
	{
		if(!createFlag)
		{
			createFlag = true;
			RouletteTarget obj = null;
			targetBase.gameObject.SetActive(true);
			fallCount = 0;
			
			fingerRotZ = finger.transform.localEulerAngles.z;
			for(int i = 0; i < targetList.Count; i++)
			{
				Destroy(targetList[i].gameObject);
			}
			targetList.Clear();
			if(roulette_list != null && (roulette_list.Count > 0))
			{
				categoryList.Clear();
				Category tempCategory = null;
				for(int i = 0, count = roulette_list.Count; i < count; i++)
				{
					if(roulette_list[i] == null) continue;
					//ルーレット番号がなければcontinue
					if(rouletteNum != roulette_list[i].r_id) continue;
					
					tempCategory = new Category();
					tempCategory.id = roulette_list[i].id;
					tempCategory.r_id = roulette_list[i].r_id;
					tempCategory.category = (BuyDiamondWindow.Category)roulette_list[i].e_cat;
					tempCategory.itemId = roulette_list[i].e_id;
					tempCategory.itemNum = roulette_list[i].e_vol;
					tempCategory.name = roulette_list[i].name;
					tempCategory.percentage = roulette_list[i].weight;
					categoryList.Add(tempCategory);
				}
			}
			
			var nmin = 0f;
			var nmax = 0f;
			var equalPercentage = GetEqualPercentage(1f);
			
			var t = 0.0;
			for(int i = 0, count = categoryList.Count; i < count; i++)
			{
				if(categoryList[i] == null) continue;
				
				obj = Instantiate(targetBase);
				obj.transform.parent = targetBase.transform.parent;
				obj.transform.localPosition = targetBase.transform.localPosition;
				obj.transform.localScale = targetBase.transform.localScale;
				obj.transform.localEulerAngles = targetBase.transform.localEulerAngles;

				nmin = nmax;
				if(DispPercentageEqualFlag)
				{
					nmax += equalPercentage;
				}
				else
				{
					nmax += categoryList[i].percentage / 100f;
				}
				
				if(i == count - 1) nmax = 1;
				// 円グラフ作成
				obj.itemSprite.spriteName = categoryList[i].name;
				obj.frameSprite.depth = targetBase.frameSprite.depth - i - 1;
				obj.frameSprite.fillAmount = nmax;

				Color col = obj.frameSprite.color;
				if(i % 2 == 1)
				{
					ColorUtility.TryParseHtmlString("#231A12FF", out col);
				}
				else
				{
					ColorUtility.TryParseHtmlString("#F5EDD4FF", out col);
				}
				
				obj.frameSprite.color = col;
				
				obj.itemNum.text = categoryList[i].itemNum.ToString();
					
				obj.itemNum.enabled = false;
				
				t = (System.Math.PI * (360f * (nmin + (nmax - nmin) / 2f) + 90) / 180f);
				pos.x = (float)System.Math.Cos(t) * distance;
				pos.y = (float)System.Math.Sin(t) * distance;
				pos.z = 0;
				obj.itemObject.gameObject.transform.localPosition = pos;
				
				obj.gameObject.SetActive(true);
				
				targetList.Add(obj);
			}
			
			targetBase.gameObject.SetActive(false);
		}

		// Icons and counts land one after another, 0.1 s apart, while board, pointer and cat
		// parent fall with no delay; each call raises fallCount.
		for(int i = 0, count = targetList.Count; i < count; i++)
		{
			if(targetList[i] == null) continue;
			FallTween(targetList[i].itemSprite.gameObject, (i + 1) * FallDelay, iTween.EaseType.easeOutBounce);
			FallTween(targetList[i].itemNum.gameObject, (i + 1) * FallDelay, iTween.EaseType.easeOutBounce);
		}
		
		FallTween(board.gameObject, 0, iTween.EaseType.easeOutBack);
		FallTween(finger.gameObject, 0, iTween.EaseType.easeOutBack);
		if(catIconSprite != null)
		{
			FallTween(catIconSprite.transform.parent.gameObject, 0, iTween.EaseType.easeOutBack);
			
			catIconSprite.ChangeCatCage();
			catIconSprite.SetDefaultScale();
			catIconSprite.ChangeMotion(CatManager.MotionType.Sleep);
		}
		
		for(int i = 0, count = targetList.Count; i < count; i++)
		{
			if(targetList[i] == null) continue;
			targetList[i].itemObject.transform.localScale = targetBase.itemObject.transform.localScale;
		}
	}
	
	/// <summary>
	/// Moves target to y = FallTop at once and tweens it back to its original local y over
	/// FallTime. The counter lets FallTweenEnd know when all tweens have landed.
	/// </summary>
	void FallTween(GameObject target, float delay, iTween.EaseType easeType)
	{
		fallCount++;
		
		var pos = target.transform.localPosition.y;

		this.pos = target.transform.localPosition;
		this.pos.y = FallTop;
		target.transform.localPosition = this.pos;
		
		iTween.MoveTo(target, iTween.Hash("y", pos, "islocal", true, "time", FallTime, "delay", delay, "easetype", easeType, "oncompletetarget", gameObject, "oncomplete", "FallTweenEnd"));
	}
	/// <summary>
	/// Counts down landed tweens and marks the wheel ready at zero.
	/// </summary>
	void FallTweenEnd()
	{
		fallCount--;
		if(fallCount <= 0)
		{
			rouletteOkFlag = true;
		}
	}
	/// <summary>
	/// Begins a spin: starts the cat running and sets the speed before raising rouletteFlag, so the
	/// slowdown is derived from 20. A bonus count is spent unless this is a ticket spin.
	/// </summary>
	void CatStart()
	{
		if(catIconSprite != null)
		{
			catIconSprite.ChangeMotion(CatManager.MotionType.Run);
			catIconSprite.SetDirection(1);
		}
		
		rotSpeed = 20f;
		rouletteFlag = true;
		if(!ticketRouletFlag)
		{
			RouletteBonusCount--;
		}

		// Rolls 0 to 100 and picks the first entry whose cumulative weight exceeds it, with the
		// last bound forced to 100; weights 50, 30, 20 and a roll of 65 pick index 1.
		randomPercentage = Random.value * 100f;
		
		var nmax = 0f;
		var equalPercentage = GetEqualPercentage(100f);
		
		for(int i = 0, count = categoryList.Count; i < count; i++)
		{
			if(categoryList[i] == null) continue;
			
			nmax += categoryList[i].percentage;
			
			if(i == count - 1) nmax = 100;
			if(randomPercentage < nmax)
			{
				// Equal display places the stop at a random point inside the chosen slot; weighted
				// display uses the roll itself. Each is converted to degrees by 3.6, e.g. four
				// equal slots and index 2 give 180 to 270 degrees.
				if(DispPercentageEqualFlag)
				{
					rotPrizeZ = (i * equalPercentage + Random.value * equalPercentage) * 3.6f;
				}
				else
				{
					rotPrizeZ = randomPercentage * 3.6f;
				}
				
				
				prizeNo = i;
				break;
			}
		}
		
		// Adds 230 extra degrees and the current board angle to the distance that rotTotal must
		// reach.
		rotPrizeZ += 230 + board.transform.localEulerAngles.z;
		rotTotal = 0;
		
		minusStart = false;
	}

	/// <summary>
	/// Toggles between a tilted board and a flat one, moving pointer, balloon and cat to match; the
	/// flag is static, so the choice carries over to other instances.
	/// </summary>
	void Change3D()
	{
		board3DFlag = !board3DFlag;
		if(board3DFlag)
		{
			board.transform.eulerAngles = board3DRot;
			finger.transform.localPosition = finger3DPos;
			baloon.transform.localPosition = baloon3DPos;
			if(catIconSprite != null)
			{
				catIconSprite.transform.parent.transform.localPosition = cat3DPos;
			}
		}
		else
		{
			board.transform.eulerAngles = Vector3.zero;
			finger.transform.localPosition = finger2DPos;
			baloon.transform.localPosition = baloon2DPos;
			if(catIconSprite != null)
			{
				catIconSprite.transform.parent.transform.localPosition = cat2DPos;
			}
		}
	}
	/// <summary>
	/// On the last spin while its cooldown runs, opens the timer window and clears
	/// FirstRouletTimer. Otherwise it opens and builds the wheel when UnityAdsOK is set, or else
	/// opens loginWindow.
	/// </summary>
	void TouchStart()
	{
		if(RouletteBonusCount == 1 && RouletteTimer > 0)
		{
			FirstRouletTimerWindow.Open();
			FirstRouletTimer = false;
		}
		else if(UnityAdsOK)
		{
			activeFalseObject.SetActive(true);
			activeFalseObject.transform.localScale = Vector3.one;
			fillterPanelObject.SetActive(true);
			board.transform.eulerAngles = Vector3.zero;

			lastObj.SetActive(false);
			var rouletteNum = 0;
			switch(RouletteBonusCount)
			{
			case 1:
				lastObj.SetActive(true);
				rouletteNum = 5;
				break;
			case 2:
				rouletteNum = 4;
				break;
			case 3:
				rouletteNum = 3;
				break;
			case 4:
				rouletteNum = 2;
				break;
			case 5:
				rouletteNum = 1;
				break;
			}
			if(roulette_list == null || roulette_list.Count <= 0)
			{
				roulette_list  = LoginBonus.DeserializeRouletteList<List<RouletteList>>();
			}
			ticketRouletFlag = false;
			CreateTarget(rouletteNum);
		}
		else
		{
			loginWindow.openFlag = true;
		}
	}
	// チケットのルーレットスタート
	public void TicketRouletStart()
	{
		// Opens the wheel for roulette number 10 with ticketRouletFlag set, so CatStart spends no
		// bonus count, and blocks the Android back key until EnterItem allows it again.
		activeFalseObject.SetActive(true);
		activeFalseObject.transform.localScale = Vector3.one;
		fillterPanelObject.SetActive(true);
		board.transform.eulerAngles = Vector3.zero;
		
		lastObj.SetActive(false);
		if(roulette_list == null || roulette_list.Count <= 0)
		{
			roulette_list  = LoginBonus.DeserializeRouletteList<List<RouletteList>>();
		}
		ticketRouletFlag = true;
		AndroidBackButtonCustom.noBackKeyFlag = true;
		CreateTarget(10);
	}
	/// <summary>
	/// Sets UnityAdsOK before calling TouchStart so that call reaches the wheel-building branch,
	/// then closes loginWindow.
	/// </summary>
	void UnityAdsResult()
	{
		UnityAdsOK = true;
		TouchStart();
		loginWindow.openFlag = false;
	}
	/// <summary>
	/// Clears createFlag so CreateTarget rebuilds, here for roulette number 2.
	/// </summary>
	void TwitterSuccsess()
	{
		activeFalseObject.SetActive(true);
		activeFalseObject.transform.localScale = Vector3.one;
		fillterPanelObject.SetActive(true);
		board.transform.eulerAngles = Vector3.zero;
		createFlag = false;
		getItemWindowfirst.Close();
		CreateTarget(2);
	}

	/// <summary>
	/// True for a ticket spin; CatStart then leaves RouletteBonusCount unchanged.
	/// </summary>
	private bool ticketRouletFlag;
	
	/// <summary>
	/// Shows the item under the pointer and grants it unless it is furniture. It then resets the
	/// per-spin flags, so the next open rebuilds the wheel and needs UnityAdsOK again.
	/// </summary>
	void EnterItem()
	{
		BuyDiamondWindow.SetSpriteName(getItemSprite, categoryList[targetNo].category, categoryList[targetNo].itemId);
		getItemNumLabel.text = "x" + categoryList[targetNo].itemNum;
		
		getItemWindow.openFlag = true;
		GetItem(false);
		UnityAdsOK = false;
		createFlag = false;
		AndroidBackButtonCustom.noBackKeyFlag = false;
	}

	private const string RouletteBonusCountKey = "RouletteBonusCountKey";
	public const string RouletteTimerKey = "RouletteTimerKey";

	public GameObject FirstRouletTimeobj;

	/// <summary>
	/// Stored inverted: a PlayerPrefs value of 0 or a missing key reads as true, and setting false
	/// stores 1.
	/// </summary>
	public static bool FirstRouletTimer
	{
		get { return PlayerPrefs.GetInt(FirstRouletTimerKey, 0) == 0; }
		set { PlayerPrefs.SetInt(FirstRouletTimerKey, value ? 0 : 1); }
	}

	public const string FirstRouletTimerKey = "FirstRouletTimerKey";
	/// <summary>
	/// True once all drop-in tweens have landed. Together with a stopped wheel it enables the start
	/// button and balloon, and it is cleared when a spin ends.
	/// </summary>
	public bool rouletteOkFlag;
	/// <summary>
	/// Set when CreateTarget builds the wheel and cleared by EnterItem or TwitterSuccsess; while
	/// set, CreateTarget only replays the tweens.
	/// </summary>
	public bool createFlag;
	
	/// <summary>
	/// Scratch vectors reused by the layout, FallTween and the final snap.
	/// </summary>
	Vector3 pos;
	Vector3 rot;
	
	/// <summary>
	/// Drop-in tween settings: duration in seconds, start height in local units, and per-icon delay
	/// step.
	/// </summary>
	const float FallTime = 2.0f;
	const float FallTop = 400;
	const float FallDelay = 0.1f;

	private int fallCount;
	
	public GameObject activeFalseObject;

	public GameObject fillterPanelObject;
	
	public GameObject rouletteButtonObject;
	public UISprite rouletteButtonSprite;
	public UILabel rouletteButtonLabel;

	public MessageWindow loginWindow;
	public MessageWindow FirstRouletTimerWindow;
}
