/*
 * Shows a popup for something unlocked after a stage: an item, a feature or a cat. CheckUnlockItem
 * maps the reached stage number to an item, adds to its saved counter, presets the default
 * stage-select item and saves. CheckUnlockCat finds the stage's cat and shows it only when the
 * save database already holds a row for it. Both paths end in OpenUnlockWindow, which fills the
 * shared sprite and label fields and reopens the window. GoCage and GoShop set a static flag
 * before loading the Cage scene.
 */
using UnityEngine;

public class UnlockManager : MonoBehaviour
{
	/// <summary>
	/// Scratch vector that lets ChangeUnlockItemSpriteAtlas change only the z of the sprite's local
	/// position.
	/// </summary>
	private Vector3	vecTemp;
	public	MessageWindow	unlockWindow;

	public	UISprite	unlockItemSprite;
	public	UILabel	unlockItemName;

	public	UILabel	unlockPowerText;
	public	UILabel	unlockTitleText;

	public	UIAtlas	localizeAtlas;
	public	UIAtlas	atlas;

	public 	GameObject	okButton;
	public	GameObject	strokeButton;
	public	GameObject	shopeButton;
	public	GameObject	itemBackGround;

	// 新しい猫をアンロックしたかどうか
	private bool	newCatFlag = true;


	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	// ロック解除
	public	void	OpenUnlockWindow(string unlockItemSpriteName, string unlockItemItemName, string unlockPowerText, int maxLine, bool localize = false)
	{
		// ローカライズ指定されていたらローカライズフォルダのアトラスを参照
		if(localize)
		{
			// With localize set, the localized atlas is always used. Otherwise the sprite goes
			// back to the default atlas, unless its current atlas name contains "AtlasDog" or
			// "AtlasBird", in which case that atlas is kept.
			unlockItemSprite.atlas	= localizeAtlas;
		}
		else if(!unlockItemSprite.atlas.name.Contains("AtlasDog") && !unlockItemSprite.atlas.name.Contains("AtlasBird"))
		{
			unlockItemSprite.atlas	= atlas;
		}

		// 名前が指定されていたらスプライト名を変更
		if(unlockItemSpriteName != string.Empty)
		{
			// An empty name keeps the sprite already set; the cat paths pass string.Empty because
			// ChangeUnlockItemSpriteAtlas has already chosen it.
			unlockItemSprite.spriteName	= unlockItemSpriteName;
		}


		unlockItemName.text	= unlockItemItemName;

		this.unlockPowerText.text	= unlockPowerText;
		this.unlockPowerText.maxLineCount	= maxLine;
		// The fixed width of 395 and maxLine together decide how the description wraps; item cases
		// pass 2 lines for non-Japanese text and 1 otherwise.
		this.unlockPowerText.width	= 395;


		// An already open window is deactivated first, so Open starts from a closed state and
		// shows the new content.
		if(unlockWindow.openFlag)
		{
			unlockWindow.gameObject.SetActive(false);
		}
		unlockWindow.Open();
	}

	private	void	ChangeUnlockItemSpriteAtlas(int catNo)
	{
		// Picks the sprite for catNo under the Cat category, with false passed as the last
		// argument.
		BuyDiamondWindow.SetSpriteName(unlockItemSprite, BuyDiamondWindow.Category.Cat, catNo, false);

		// Only z becomes -500 while the caller's x and y are kept, e.g. (-90, -45, -50) set by
		// UnlockCat becomes (-90, -45, -500).
		vecTemp	= unlockItemSprite.transform.localPosition;
		vecTemp.z	= -500;
		unlockItemSprite.transform.localPosition	= vecTemp;
	}

	// アンロック項目があるかチェックする
	public	void CheckUnlockItem()
	{
		// 通常モードか難しいモードでなかったら抜け
		if((WorldManager.worldMode != WorldManager.Mode.Normal) &&
			(WorldManager.worldMode != WorldManager.Mode.Difficult))
		{
			// Only Normal and Difficult modes go on to the stage check.
			return;
		}

		// 進んだステージ番号
		int	stageNo	= WorldManager.GetStageNumber();

		string	powerText = string.Empty;
		string	itemName = string.Empty;

		int	maxLine	= 1;

		// A stage number with no matching case opens nothing and saves nothing.
		switch(stageNo)
		{
		// ステージ進行でアイテムをアンロック
		// 虹色ブロック
		case 17:
			itemName	= LocalizationCustom.Get("438", LocalizationCustom.LocalizeType.Normal);
			powerText	= LocalizationCustom.Get("439", LocalizationCustom.LocalizeType.Normal);
			
			if(!LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal))
			{
				maxLine	= 2;
			}

			// The counter is raised before the window opens and is written by the Save call at the
			// end of the case.
			++SaveData.instance.data.rainbowPoint;

			// Makes the new item the one preselected on stage select.
			StageSelectManager.ItemDefaultUseNo	= BlockManager.Type.SameColorRelease;

			unlockTitleText.text	= LocalizationCustom.Get("702", LocalizationCustom.LocalizeType.Normal);
			OpenUnlockWindow("block_19_1", itemName, powerText, maxLine);

			SaveData.instance.Save();
			break;
		// ボム
		case 7:
			itemName	= LocalizationCustom.Get("440", LocalizationCustom.LocalizeType.Normal);
			powerText	= LocalizationCustom.Get("441", LocalizationCustom.LocalizeType.Normal);
			
			if(!LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal))
			{
				maxLine	= 2;
			}

			++SaveData.instance.data.bombPoint;

			StageSelectManager.ItemDefaultUseNo	= BlockManager.Type.Bomb;


			unlockTitleText.text	= LocalizationCustom.Get("702", LocalizationCustom.LocalizeType.Normal);
			OpenUnlockWindow("block_16_1", itemName, powerText, maxLine);

			SaveData.instance.Save();
			break;
		// 十字削除
		case 12:
			itemName	= LocalizationCustom.Get("442", LocalizationCustom.LocalizeType.Normal);
			powerText	= LocalizationCustom.Get("443", LocalizationCustom.LocalizeType.Normal);
			
			if(!LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal))
			{
				maxLine	= 2;
			}

			++SaveData.instance.data.crossPoint;
	
			StageSelectManager.ItemDefaultUseNo	= BlockManager.Type.CrossRelease;


			unlockTitleText.text	= LocalizationCustom.Get("702", LocalizationCustom.LocalizeType.Normal);
			OpenUnlockWindow("block_14_1", itemName, powerText, maxLine);

			SaveData.instance.Save();
			break;
		// 時間延長(移動数延長に変更)
		case 99999999:
			itemName	= LocalizationCustom.Get("444", LocalizationCustom.LocalizeType.Normal);
			powerText	= LocalizationCustom.Get("445", LocalizationCustom.LocalizeType.Normal);
			
			if(!LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal))
			{
				maxLine	= 2;
			}
			
			++SaveData.instance.data.movePlus;

			StageSelectManager.ItemDefaultUseNo	= BlockManager.Type.AddTime;

			unlockTitleText.text	= LocalizationCustom.Get("702", LocalizationCustom.LocalizeType.Normal);
			OpenUnlockWindow("move_plus", itemName, powerText, maxLine);

			SaveData.instance.Save();
			break;
		// ステージ選択のアイテム開放
		case 999998:
			itemName = LocalizationCustom.Get("446", LocalizationCustom.LocalizeType.Normal);
			powerText = LocalizationCustom.Get("447", LocalizationCustom.LocalizeType.Normal);

			if(!LocalizationCustom.Japanese(LocalizationCustom.LocalizeType.Normal))
			{
				maxLine	= 2;
			}

			// Unlike the other item cases, no counter changes and no title is set, so
			// unlockTitleText keeps its earlier text.
			OpenUnlockWindow("stage_icon_2", itemName, powerText, maxLine);

			SaveData.instance.Save();
			break;
		// ねこの顔
		case 2:
			// 猫フラグがない、ケージ開始済み、または通常モードでない場合は抜け
			if(!MainManager.instance.catFlag || SaveData.instance.data.cageStartFlag || (WorldManager.worldMode != WorldManager.Mode.Normal))
			{
				return;
			}

			itemName	= LocalizationCustom.Get("448", LocalizationCustom.LocalizeType.Normal);
			powerText	= LocalizationCustom.Get("449", LocalizationCustom.LocalizeType.Normal);

			// maxLine stays 1 here, and the title uses the same key as the item name.
			unlockTitleText.text	= LocalizationCustom.Get("448", LocalizationCustom.LocalizeType.Normal);
			OpenUnlockWindow("cat_face", itemName, powerText, maxLine);

			SaveData.instance.Save();
			break;
		}
	}

	// ステージの猫がコレクションに登録済みならアンロック表示する
	public	void	CheckUnlockCat()
	{
		// 通常モードでなかったら抜け
		if(WorldManager.worldMode != WorldManager.Mode.Normal)
		{
			return;
		}

		// 進んだステージ番号
		int	stageNo	= WorldManager.GetStageNumber();

		// ステージの猫マスター
		Mst_Cat mstCat = null;

		// ステージの猫マスターの取得
		StageModeManager.InitMstCat(ref mstCat, stageNo);
		
		
		// A null master means nothing was found for this stage, so no popup appears.
		if(mstCat != null)
		{
			// Looks up the Cat category by the cat's image id with border 0; a non-null row means
			// the cat is already in the collection.
			Tbl_User_Item column	= SaveData.instance.oRMAccess.GetDataItemOne(	ORMAccess.CategoryType.Cat,	// カテゴリ
																					mstCat.image_id,				// 画像No
																					0);								// ボーダーNo

			// DBに登録されていたらアンロック表示
			if(column != null)
			{
				UnlockCat(mstCat.image_id);
			}
		}
	}
	

	public	void	UnlockCat(int catNo)
	{
		// The stroke button is switched on only here and the shop button only in UnlockCatShop;
		// nothing in this class switches either off.
		strokeButton.SetActive(true);

		// GoCage reads this flag to decide whether the cat select window should open in the Cage
		// scene.
		newCatFlag	= true;

		// 座標を少し下にずらす
		unlockItemSprite.transform.localPosition	= new Vector3(-90, -45, -50);
		// Resizes the sprite to 94 by 110 for the cat picture.
		unlockItemSprite.SetDimensions(94,					// 横の大きさ
												110);				// 縦の大きさ
		
		string	powerText	= string.Empty;
		string	itemName	= string.Empty;

		unlockTitleText.text	= LocalizationCustom.Get("703", LocalizationCustom.LocalizeType.Normal);

		if(itemName != null)
		{
			itemName  = LocalizationCustom.Get("838", LocalizationCustom.LocalizeType.Normal);
		}
		powerText  = LocalizationCustom.Get("451", LocalizationCustom.LocalizeType.Normal);

		// Runs after the position is set, because it keeps x and y and changes only z.
		ChangeUnlockItemSpriteAtlas(catNo);

		itemBackGround.SetActive(false);

		// The empty sprite name keeps the cat sprite chosen above, and the description is allowed
		// 2 lines.
		OpenUnlockWindow(string.Empty, itemName, powerText, 2);
	}

	public	void	UnlockCatShop(int catNo)
	{
		shopeButton.SetActive(true);

		newCatFlag	= true;

		// 座標を少し下にずらす
		unlockItemSprite.transform.localPosition	= new Vector3(-90, -45, -50);
		unlockItemSprite.SetDimensions(94,					// 横の大きさ
												110);				// 縦の大きさ
		
		string	powerText	= string.Empty;
		string	itemName	= string.Empty;

		unlockTitleText.text	= LocalizationCustom.Get("837", LocalizationCustom.LocalizeType.Normal);

		if(itemName != null)
		{
			itemName  = LocalizationCustom.Get("838", LocalizationCustom.LocalizeType.Normal);
		}
		powerText  =  LocalizationCustom.Get("839", LocalizationCustom.LocalizeType.Normal);

		itemBackGround.SetActive(false);

		// Here the background is hidden before the sprite is chosen, the reverse of UnlockCat;
		// both steps finish before the window opens.
		ChangeUnlockItemSpriteAtlas(catNo);

		OpenUnlockWindow(string.Empty, itemName, powerText, 2);
	}

	private	void	GoCage()
	{
		if(newCatFlag)
		{
			// A static flag is used because it has to outlive the scene load that follows.
			CatSelectWindow.CatSelectOpenFlag	= true;
		}
		
		SceneManager2.instance.Load("Cage");
	}

	private void GoShop()
	{
		// Set before the load so the Cage scene can see that the shop should open.
		CageManager.ShopOpenFlag	= true;

		SceneManager2.instance.Load("Cage");
	}
}
