/*
 * Sets up one stage button on the stage-select map from its stage index, the save data and the
 * current world mode. Init builds the icon in stages. The first stage sets visibility, the digit
 * sprites and any cat or reward picture. The second locks or unlocks the icon. The third sets the
 * stars. The last places the icon for early stages. The cat flags from the first stage and the
 * unlock flag from the second carry into the later stages. An unlocked icon is wired to call
 * LoadStage when tapped. SetStageData hands the stage to WorldManager and moves the map's cat
 * marker onto this icon.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステージアイコンクラス
/// </summary>
public class StageIcon : MonoBehaviour
{
	// ステージ選択クラス
	public StageSelectManager stageSelectManager;
	// ステージマップクラス
	public StageMapManager stageMapManager;
	// カメラドラッグクラス
	public UIDragCamera dragCamera;
	// ステージ番号インデクス
	public int stageIndex = 0;
	// 猫画像インデックス
	public int catNo = 1;
	// ステージ画像インデックス
	public int imageIndex = 0;
	// ステージ表示用(1桁目)
	public UISprite num1;
	// ステージ表示用
	public UISprite num2;
	// ステージ表示用
	public UISprite num3;
	// ステージ表示用(4桁目)
	public UISprite num4;
	// 宝箱以外のアイコン
	public UISprite sprite;
	// 猫アイコンか
	public bool catFlag = false;
	// 猫取得できているのか
	public bool openFlag = false;
	// 宝箱か
	public bool treasureFlag = false;
	// 説明文
	public string descriptionText = string.Empty;
	// 説明文ID
	private string descriptionTextId = string.Empty;
	// 宝箱の種類
	public BuyDiamondWindow.Category treasureCategory = BuyDiamondWindow.Category.Item01;
	// ItemId
	public int treasureId = 0;
	// アイテム数
	public int treasureNum = 0;

	// ロックアイコン
	public UISprite lockIcon;

	// クリアフラグ
	bool clearFlag = false;

	// スターアイコン
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;
	
	// ステージ1の位置
	Vector3 StageOnePositionDefault = new Vector3 (-49.0f, -401.0f, 0.0f);
	Vector3 StageTwoPositionDefault = new Vector3 (88.0f, -357.0f, 0.0f);
	/// <summary>
	/// StageOnePosition and StageTwoPosition are for later stages whose index mod 400 is 1 or 2,
	/// e.g. 401 and 402; the Default pair serves stages 1 and 2 only.
	/// </summary>
	Vector3 StageOnePosition = new Vector3 (227.0f, -519.0f, 0.0f);
	Vector3 StageTwoPosition = new Vector3 (116.0f, -414.0f, 0.0f);

	/// <summary>
	/// 開始処理
	/// </summary>
	void Start () {
		
	}

	/// <summary>
	/// ステージアイコンの初期化処理を行う
	/// </summary>
	public void Init () {
		// Order matters: InitLock reads catFlag and openFlag set by InitStageIndex, and InitStar
		// reads the unlockFlag set by InitLock.
		InitStageIndex ();
		InitLock ();
		InitStar ();
		InitStageOneIcon ();
	}

	/// <summary>
	/// ステージアイコンをリセットする
	/// </summary>
	public void ResetIcon () {
		// Refreshes only visibility, digits and the cat or reward picture; lock state, stars and
		// position keep their earlier values.
		InitStageIndex ();
	}

	/// <summary>
	/// ステージロード
	/// </summary>
	void LoadStage () {
		// ReadyActive is static, so once set it blocks a second ready window from any icon until
		// other code clears it.
		if (StageSelectManager.ReadyActive) {
			return;
		}
		StageSelectManager.ReadyActive = true;
		stageSelectManager.OpenReadyWindow (this, null);
	}

	/// <summary>
	/// ステージ番号を設定する
	/// </summary>
	public void SetStageData () {
		WorldManager.SetStageNumber (stageIndex);
		// For stage 12 the label becomes "StageSelect_" + stage name + "_12".
		stageSelectManager.playAnalyticsButton.label = "StageSelect_" + WorldManager.GetStageName () + "_" + stageIndex.ToString ();
		stageMapManager.MoveCatIconPoint (transform.localPosition);
	}

	/// <summary>
	/// 次項目表示管理: 4桁目
	/// </summary>
	/// <param name="active">表示フラグ</param>
	void Num4SetActive (bool active)
	{
		// num4 may be unassigned, so every use of it is null-checked.
		if (num4 != null) {
			num4.gameObject.SetActive (active);
		}
	}

	/// <summary>
	/// ステージ番号による初期化
	/// </summary>
	void InitStageIndex () {
		// ステージ番号がステージ数より大きければ非表示
		if (stageIndex > WorldManager.GetStageTotal ()) {
			// An index above GetStageTotal hides the icon and skips the rest of this method.
			gameObject.SetActive (false);
			return;
		} else {
			gameObject.SetActive (true);
		}
		
		// ステージ番号画像
		if (stageIndex < 10) {
			Num4SetActive(false);
			num3.gameObject.SetActive (false);
			num2.gameObject.SetActive (false);
			num1.gameObject.SetActive (true);
			num1.transform.localPosition = new Vector3 (0.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
		} else if (stageIndex < 100) {
			Num4SetActive(false);
			num3.gameObject.SetActive (false);
			num2.gameObject.SetActive (true);
			num1.gameObject.SetActive (true);
			num2.transform.localPosition = new Vector3 (-12.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3 (12.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
		} else if (stageIndex < 1000) {
			Num4SetActive(false);
			num3.gameObject.SetActive (true);
			num2.gameObject.SetActive (true);
			num1.gameObject.SetActive (true);
			num3.transform.localPosition = new Vector3 (-24.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num2.transform.localPosition = new Vector3 (0.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3 (24.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
		} else {
			Num4SetActive(true);
			num3.gameObject.SetActive (true);
			num2.gameObject.SetActive (true);
			num1.gameObject.SetActive (true);
			if(num4 != null){
				num4.transform.localPosition = new Vector3 (-36.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);		
			}
			num3.transform.localPosition = new Vector3 (-12.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num2.transform.localPosition = new Vector3 (12.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3 (36.0f, num1.transform.localPosition.y, num1.transform.localPosition.z);
		}
		// Digits are peeled off from the right, e.g. 205 gives num1 = num_5, num2 = num_0 and num3
		// = num_2.
		int num = stageIndex;
		if (num > 0){
			num1.spriteName = "num_" + num % 10;
			num /= 10;
		}
		if (num > 0){
			num2.spriteName = "num_" + num % 10;
			num /= 10;
		}
		if (num > 0) {
			num3.spriteName = "num_" + num % 10;
			num /= 10;
		}
		if (num4 != null && num > 0) {
			num4.spriteName = "num_" + num % 10;
			num /= 10;
		}

		// 宝箱画像
		catFlag = false;
		openFlag = false;
		if (WorldManager.worldMode == WorldManager.Mode.GameStart) {
			if(MainManager.instance.catFlag){
				catNo = 1;
				// The scan stops at the first master cat whose stage_no equals this index.
				// openFlag is set when an owned cat with the same item_id has state04 equal to 0
				// or at least 100.
				for (int idx = 0, max = SaveData.instance.mst_catList.Count; idx < max; idx++) {
					if (SaveData.instance.mst_catList [idx] == null) {
						continue;
					}
					if (SaveData.instance.mst_catList [idx].stage_no == stageIndex) {
						catFlag = true;
						catNo = SaveData.instance.mst_catList [idx].image_id;
						descriptionTextId = SaveData.instance.mst_catList [idx].description;
						for (int i = 0; i < SaveData.instance.tbl_user_catList.Count; i++) {
							if (SaveData.instance.tbl_user_catList [i] == null) {
								continue;
							}
							if (SaveData.instance.tbl_user_catList [i].item_id == SaveData.instance.mst_catList [idx].image_id) {
								if (SaveData.instance.tbl_user_catList [i].state04 == 0 || SaveData.instance.tbl_user_catList [i].state04 >= 100) {
									openFlag = true;
									break;
								}
							}
						}
						break;
					} else if (SaveData.instance.mst_catList [idx].stage_no == -13 && SaveData.instance.mst_catList [idx].condition_patterns1 == stageIndex) {
						catFlag = true;
						catNo = SaveData.instance.mst_catList [idx].image_id;
						descriptionTextId = SaveData.instance.mst_catList [idx].description;
						List<int> clearStars = WorldManager.GetStageStars ();
						int stageSum = WorldManager.GetStageStarsCount ();
						if (stageIndex - 1 < stageSum) {
							if (clearStars [stageIndex - 1] >= 3) {
								openFlag = true;
							}
						}
					}
				}
			}
			// Cat pictures go to z = 100 and are sized 85% as wide as tall, e.g. a height of 120
			// gives 102 x 120.
			if (catFlag) {
				// ロード画像
				BuyDiamondWindow.SetSpriteName (sprite, BuyDiamondWindow.Category.Cat, catNo, false);
				sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, 100.0f);
				sprite.SetDimensions ((int)(sprite.height * 0.85f), sprite.height);
			} else if (stageIndex == 25 || stageIndex == 50 || (stageIndex > 50 && (((stageIndex - 50) % 25) == 0))) {
				//對象ボス: 鍵
				sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
				// Stages 25, 50, 75, 100 and every later multiple of 25 get the lock frame instead
				// of a themed frame.
				sprite.spriteName = "frame_6_stage_lock";
				sprite.MakePixelPerfect ();
			} else {
				// ロード画像
				sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
				// The frame comes from the 25-stage bands in GetIconSpriteName and is then forced
				// to 110 x 120.
				sprite.spriteName = GetIconSpriteName (stageIndex);
				sprite.SetDimensions (110, 120);
			}
		} else if (StageData.OldMapEventFlag) {
			catNo = 1;
			// The icon stands for an event reward. The first EventRewardBeanList entry whose
			// ptNeededEnd equals this index supplies the category, id and count. Without reward
			// data the method returns with no reward set.
			if (EventRankingManager.eventReward == null
				|| EventRankingManager.eventReward.EventRewardBeanList == null) {
				return;
			}
			for (int idx = 0, max = EventRankingManager.eventReward.EventRewardBeanList.Length; idx < max; idx++) {
				if (EventRankingManager.eventReward.EventRewardBeanList[idx] == null) {
					continue;
				}
				if (EventRankingManager.eventReward.EventRewardBeanList[idx].ptNeededEnd == stageIndex) {
					treasureCategory = (BuyDiamondWindow.Category)EventRankingManager.eventReward.EventRewardBeanList[idx].presentCatId;
					treasureId = EventRankingManager.eventReward.EventRewardBeanList[idx].presentId;
					treasureNum = EventRankingManager.eventReward.EventRewardBeanList[idx].presentVolume;
					treasureFlag = true;
					// 表示画像設定して画面位置変更
					BuyDiamondWindow.SetSpriteName (sprite, treasureCategory, EventRankingManager.eventReward.EventRewardBeanList[idx].presentId, false);
					// Reward pictures are made square from their height.
					sprite.SetDimensions (sprite.height, sprite.height);
					if (treasureCategory == BuyDiamondWindow.Category.Cat) {
						var localPos = sprite.transform.localPosition;
						localPos.z = 100.0f;
						sprite.transform.localPosition = localPos;
					}
					// 猫の場合はここでセットする
					if (treasureCategory == BuyDiamondWindow.Category.Cat) {
						// For a cat reward the description id is fixed. openFlag only checks that
						// an owned cat has this item_id, without the state04 test used on the
						// normal map.
						catFlag = true;
						catNo = EventRankingManager.eventReward.EventRewardBeanList[idx].presentId;
						descriptionTextId = "396";
						// ここで保持している猫リストより取得しているか確認
						for (int i = 0; i < SaveData.instance.tbl_user_catList.Count; i++) {
							if (SaveData.instance.tbl_user_catList [i] == null) {
								continue;
							}
							if (SaveData.instance.tbl_user_catList [i].item_id == catNo) {
								openFlag = true;
								break;
							}
						}
					}
					break;
				}
			}
		} else if (WorldManager.worldMode == WorldManager.Mode.Difficult) {
			if(MainManager.instance.catFlag){
				catNo = 1;
				for (int idx = 0, max = SaveData.instance.mst_catList.Count; idx < max; idx++) {
					if (SaveData.instance.mst_catList [idx] == null) {
						continue;
					}
					// In Difficult mode a master cat matches when its stage_no minus 2000 equals
					// this index. When nothing matches, the picture is left unchanged.
					if (SaveData.instance.mst_catList [idx].stage_no - 2000 == stageIndex) {
						catFlag = true;
						catNo = SaveData.instance.mst_catList [idx].image_id;
						descriptionTextId = SaveData.instance.mst_catList [idx].description;
						for (int i = 0; i < SaveData.instance.tbl_user_catList.Count; i++) {
							if (SaveData.instance.tbl_user_catList [i] == null) {
								continue;
							}
							if (SaveData.instance.tbl_user_catList [i].item_id == SaveData.instance.mst_catList [idx].image_id) {
								if (SaveData.instance.tbl_user_catList [i].state04 == 0 || SaveData.instance.tbl_user_catList [i].state04 >= 100) {
									openFlag = true;
									break;
								}
							}
						}
						break;
					}
				}
			}
			if (catFlag) {
				// ロード画像
				BuyDiamondWindow.SetSpriteName (sprite, BuyDiamondWindow.Category.Cat, catNo, false);
				sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, 100.0f);
				// Here cat pictures are square rather than 85% as wide.
				sprite.SetDimensions (sprite.height, sprite.height);
			}
		}
	}
	/// <summary>
	/// ステージアンロック状態かどうか
	/// </summary>
	public bool unlockFlag { get; private set; }
	/// <summary>
	/// ロックを初期化する
	/// </summary>
	void InitLock () {
		// ステージのクリア状況を取得
		List <int> clearStars = WorldManager.GetStageStars ();
		int stageSum = WorldManager.GetStageStarsCount ();

		sprite.color = Color.white;

		// Stage 1 starts unlocked. Any other stage unlocks when the previous stage, at
		// clearStars[stageIndex - 2], has at least one star. If that index is outside the list,
		// the initial value stands, so stage 5 with 3 entries stays locked.
		unlockFlag = false;
		unlockFlag |= (stageIndex == 1);

		// アンロック状態を調べて設定

		// 前ステージをクリアしているか
		if (stageIndex - 1 - 1 >= 0 && stageIndex - 1 - 1 < stageSum) {
			unlockFlag = clearStars [stageIndex - 1 - 1] > 0;
		}

		// クリア状態を調べて設定
		clearFlag = false;
		// A stage counts as cleared with at least one star in its own entry.
		if (stageIndex - 1 >= 0 && stageIndex - 1 < stageSum) {
			clearFlag = clearStars [stageIndex - 1] > 0;
		}
		if (unlockFlag) {
			lockIcon.gameObject.SetActive (false);
			// On an unlocked icon the click is enabled and the first send target is pointed at
			// LoadStage on this object. That entry is created if the list is empty.
			TouchMessage touch = GetComponent<TouchMessage>();
			if (touch != null) {
				touch.onClickFlag = true;
				if (touch.sendObjects.Count <= 0) {
					touch.sendObjects.Add (new TouchMessage.SendObject());
				}
				touch.sendObjects [0].sendObject = gameObject;
				touch.sendObjects [0].methodName = "LoadStage";
			}
		} else {
			// ロック中
			lockIcon.gameObject.SetActive (true);
			// Locking blackens the sprite and hides every digit, overriding what InitStageIndex
			// turned on.
			sprite.color = Color.black;
			num1.gameObject.SetActive (false);
			num2.gameObject.SetActive (false);
			num3.gameObject.SetActive (false);
			if (num4 != null) {
				num4.gameObject.SetActive (false);
			}
			TouchMessage touch = GetComponent<TouchMessage>();
			if (touch != null) {
				touch.onClickFlag = false;
			}
		}
		// 猫の場合はロック中は黒くする
		if (catFlag && !openFlag && stageIndex != 1) {
			sprite.color = Color.black;
		}
	}

	/// <summary>
	/// スター数
	/// </summary>
	public int starTotal { get; private set; }
	/// <summary>
	/// スター情報を初期化する
	/// </summary>
	void InitStar () {
		// スター情報を取得
		List <int> clearStars = WorldManager.GetStageStars ();
		int stageSum = WorldManager.GetStageStarsCount ();

		starTotal = 0;
		// starTotal is this stage's star count, or 0 when the index is outside the list.
		if (stageIndex - 1 >= 0 && stageIndex - 1 < stageSum) {
			starTotal = clearStars [stageIndex - 1];
		}

		// スターの状態によって画像を切り替え
		if (unlockFlag) {
			// Each star lights (star_2) once starTotal reaches its position, e.g. 2 stars light
			// star1 and star2. On a locked icon the sprite names are left unchanged and all three
			// stars are hidden.
			star1.spriteName = starTotal >= 1 ? "star_2" : "star_1";
			star2.spriteName = starTotal >= 2 ? "star_2" : "star_1";
			star3.spriteName = starTotal >= 3 ? "star_2" : "star_1";
		}

		star1.gameObject.SetActive (unlockFlag);
		star2.gameObject.SetActive (unlockFlag);
		star3.gameObject.SetActive (unlockFlag);
	}

	/// <summary>
	/// 説明文を取得する
	/// </summary>
	/// <returns>説明文</returns>
	public string GetDescriptionText ()
	{
		// The text is replaced only when an id was found; otherwise the public field is returned
		// as it is, possibly from an earlier call or set elsewhere.
		if (!string.IsNullOrEmpty (descriptionTextId)) {
			descriptionText = LocalizationCustom.Get (descriptionTextId, LocalizationCustom.LocalizeType.Normal);
		}
		return descriptionText;
	}

	/// <summary>
	/// ステージ1の位置を初期化する
	/// </summary>
	void InitStageOneIcon ()
	{
		// Only the normal map moves icons; other modes keep their scene position.
		if (WorldManager.worldMode != WorldManager.Mode.GameStart) {
			return;
		}
		// ステージ1の場合は
		if (stageIndex == 1) {
			transform.localPosition = StageOnePositionDefault;
		} else if (stageIndex == 2) {
			transform.localPosition = StageTwoPositionDefault;
		} else if (stageIndex % 400 == 1) {
			transform.localPosition = StageOnePosition;
		} else if (stageIndex % 400 == 2) {
			transform.localPosition = StageTwoPosition;
		}
	}

	/// <summary>
	/// Maps stage numbers to frame names in bands of 25, e.g. 130 falls in 126–150 and gives
	/// frame_6_7; numbers below 0 or above 325 keep frame_6_1.
	/// </summary>
	private string GetIconSpriteName (int stageNo)
	{
		var spriteName = "frame_6_1";
		if (stageNo >= 0 && stageNo <= 25) {
			spriteName = "frame_6_2";
		} else if (stageNo >= 26 && stageNo <= 50) {
			spriteName = "frame_6_3";
		} else if (stageNo >= 51 && stageNo <= 75) {
			spriteName = "frame_6_4";
		} else if (stageNo >= 76 && stageNo <= 100) {
			spriteName = "frame_6_5";
		} else if (stageNo >= 101 && stageNo <= 125) {
			spriteName = "frame_6_8";
		} else if (stageNo >= 126 && stageNo <= 150) {
			spriteName = "frame_6_7";
		} else if (stageNo >= 151 && stageNo <= 175) {
			spriteName = "frame_6_6";
		} else if (stageNo >= 176 && stageNo <= 200) {
			spriteName = "frame_6_4";
		} else if (stageNo >= 201 && stageNo <= 225) {
			spriteName = "frame_6_2";
		} else if (stageNo >= 226 && stageNo <= 250) {
			spriteName = "frame_6_5";
		} else if (stageNo >= 251 && stageNo <= 275) {
			spriteName = "frame_6_1";
		} else if (stageNo >= 276 && stageNo <= 300) {
			spriteName = "frame_6_3";
		} else if (stageNo >= 301 && stageNo <= 325) {
			spriteName = "frame_6_8";
		}
		return spriteName;
	}
}
