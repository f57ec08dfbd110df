/*
 * Exercises the stage-map screens through a simulated scene: stage icons, the map-jump menu, the
 * mission window and the unlock announcements. Each test starts from Scene.Start, seeds shared
 * static or save state such as WorldManager.worldMode, Global.country and the per-stage star list,
 * builds components with the helper factories, and asserts on sprite names, labels, positions and
 * open flags. Timed behaviour is driven explicitly with Engine.Step and Engine.Run. Menus, windows
 * and the camera are then checked partway through and after their tweens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageMapTests
{
	/// <summary>
	/// Builds a StageIcon with every sprite slot it touches. TouchMessage lets
	/// SendMessage("OnClick") reach it, and sprite height starts at 120. It also gets its own
	/// select and map managers, so each icon opens its own ready window.
	/// </summary>
	static StageIcon Icon(int stageIndex)
	{
		StageIcon icon = Scene.Add<StageIcon>();
		icon.stageIndex = stageIndex;
		icon.gameObject.AddComponent<TouchMessage>();
		icon.num1 = Scene.Add<UISprite>(icon.gameObject);
		icon.num2 = Scene.Add<UISprite>(icon.gameObject);
		icon.num3 = Scene.Add<UISprite>(icon.gameObject);
		icon.num4 = Scene.Add<UISprite>(icon.gameObject);
		icon.sprite = Scene.Add<UISprite>(icon.gameObject);
		icon.sprite.height = 120;
		icon.lockIcon = Scene.Add<UISprite>(icon.gameObject);
		icon.star1 = Scene.Add<UISprite>(icon.gameObject);
		icon.star2 = Scene.Add<UISprite>(icon.gameObject);
		icon.star3 = Scene.Add<UISprite>(icon.gameObject);
		icon.stageSelectManager = Scene.Add<StageSelectManager>();
		icon.stageSelectManager.readyWindow = Scene.Window("Ready");
		icon.stageMapManager = Scene.Add<StageMapManager>();
		icon.stageMapManager.catIcon = Scene.Child(null, "CatIcon");
		return icon;
	}

	/// <summary>
	/// Appends one entry per stage to the saved star list, in stage order. The first value belongs
	/// to stage 1, and a stage with no entry is treated as not yet reached.
	/// </summary>
	static void Stars(params int[] stars)
	{
		SaveData.instance.data.stageStars.AddRange(stars);
	}

	[Fact]
	public void IconShowsDigitsLockStarsAndOpensReadyOnce()
	{
		Scene.Start().catFlag = true;
		Global.country = "US";
		// Stages 1–3 are saved with 3, 3 and 2 stars, so icon 3 expects two filled stars
		// ("star_2") and one empty ("star_1").
		Stars(3, 3, 2);
		StageIcon icon = Icon(3);
		icon.Init();
		Assert.Equal(new[] { "num_3", "cat_1_1", "star_2", "star_2", "star_1" }, new[] { icon.num1.spriteName, icon.sprite.spriteName, icon.star1.spriteName, icon.star2.spriteName, icon.star3.spriteName });
		Assert.Same(MainManager.instance.catAtlasList.catAtlasList[0], icon.sprite.atlas);
		// The cat picture is sized 102 wide while keeping the 120 height set by the helper.
		Assert.Equal(new[] { 102, 120 }, new[] { icon.sprite.width, icon.sprite.height });
		Assert.Equal(100f, icon.sprite.transform.localPosition.z);
		Assert.True(icon.catFlag && icon.openFlag && icon.unlockFlag);
		Assert.False(icon.lockIcon.gameObject.activeSelf);

		// A tap opens the ready window titled with the stage number, records the chosen stage,
		// labels the analytics button and moves the map's cat marker onto the tapped icon.
		icon.SendMessage("OnClick");
		Assert.True(StageSelectManager.ReadyActive);
		MessageWindow ready = icon.stageSelectManager.readyWindow;
		Assert.Equal(new[] { "3", "Got at stage 3" }, new[] { ready.titleLabel.text, ready.text });
		Assert.Equal(3, WorldManager.GetStageNumber());
		Assert.Equal("StageSelect_GameStart_3", icon.stageSelectManager.playAnalyticsButton.label);
		Assert.Equal(icon.transform.localPosition.ToString(), icon.stageMapManager.catIcon.transform.localPosition.ToString());
		// A second icon tapped while the ready window is still open must not change the chosen
		// stage, which stays 3.
		StageIcon other = Icon(2);
		other.Init();
		other.SendMessage("OnClick");
		Assert.Equal(3, WorldManager.GetStageNumber());
		icon.stageSelectManager.SendMessage("CloseReadyWindow");
		Assert.False(StageSelectManager.ReadyActive);
		Assert.False(ready.openFlag);
	}

	[Fact]
	public void LockedIconHidesDigitsStarsAndTaps()
	{
		Scene.Start();
		// Only two stages have entries, so stage 3 is locked. It is blacked out with no digits or
		// stars, and a tap opens nothing.
		Stars(1, 0);
		StageIcon icon = Icon(3);
		icon.Init();
		Assert.False(icon.unlockFlag);
		Assert.True(icon.lockIcon.gameObject.activeSelf);
		Assert.Equal(Color.black, icon.sprite.color);
		Assert.False(icon.num1.gameObject.activeSelf || icon.star1.gameObject.activeSelf);
		icon.SendMessage("OnClick");
		Assert.False(StageSelectManager.ReadyActive);
		// Index 0 has no saved entry, and the star total is expected to fall back to zero.
		icon.stageIndex = 0;
		icon.Init();
		Assert.Equal(0, icon.starTotal);
	}

	[Fact]
	public void DigitsPlaceOneToFourPlaces()
	{
		Scene.Start();
		WorldManager.worldMode = WorldManager.Mode.Normal;
		// Normal mode caps stages at 2000, so 2001 later hides the icon entirely.
		WorldManager.stageTotal[1] = 2000;
		StageIcon icon = Icon(42);
		icon.ResetIcon();
		Assert.Equal(new[] { "num_2", "num_4" }, new[] { icon.num1.spriteName, icon.num2.spriteName });
		// Digits are laid out least significant first, 24 units apart and centred. Two digits sit
		// at 12 and -12, and four digits sit at 36, 12, -12 and -36, which puts num4 at -36.
		Assert.Equal(new[] { 12f, -12f }, new[] { icon.num1.transform.localPosition.x, icon.num2.transform.localPosition.x });
		Assert.False(icon.num3.gameObject.activeSelf);
		icon.stageIndex = 1234;
		icon.ResetIcon();
		Assert.Equal(new[] { "num_4", "num_3", "num_2", "num_1" }, new[] { icon.num1.spriteName, icon.num2.spriteName, icon.num3.spriteName, icon.num4.spriteName });
		Assert.Equal(-36f, icon.num4.transform.localPosition.x);
		icon.stageIndex = 2001;
		icon.ResetIcon();
		Assert.False(icon.gameObject.activeSelf);
	}

	[Fact]
	public void GameStartIconsPickCatBossOrFrameAndFixedPlaces()
	{
		Scene.Start().catFlag = true;
		// Stage 5 has 2 stars here. Its cat icon stays closed and blacked out.
		Stars(3, 3, 3, 3, 2);
		StageIcon icon = Icon(5);
		icon.Init();
		Assert.Equal("cat_5_1", icon.sprite.spriteName);
		Assert.False(icon.openFlag);
		Assert.Equal(Color.black, icon.sprite.color);
		icon.stageIndex = 25;
		icon.Init();
		// Stage 25 shows a locked frame from the normal atlas, while stage 130 shows a frame
		// sprite sized 110×120.
		Assert.Equal(new[] { "frame_6_stage_lock", "AtlasNormal" }, new[] { icon.sprite.spriteName, icon.sprite.atlas.name });
		icon.stageIndex = 130;
		icon.Init();
		Assert.Equal("frame_6_7", icon.sprite.spriteName);
		Assert.Equal(new[] { 110, 120 }, new[] { icon.sprite.width, icon.sprite.height });
		icon.stageIndex = 1;
		icon.Init();
		// Icon positions are fixed per stage and compared through their formatted text. Stage 1
		// sits at (-49, -401) and stage 402 at (116, -414).
		Assert.Equal(new Vector3(-49, -401, 0).ToString(), icon.transform.localPosition.ToString());
		icon.stageIndex = 402;
		icon.Init();
		Assert.Equal(new Vector3(116, -414, 0).ToString(), icon.transform.localPosition.ToString());
	}

	[Fact]
	public void DifficultAndEventIconsShowTheirCatsAndTreasure()
	{
		Scene.Start().catFlag = true;
		// In Difficult mode the same stage 5 shows a different cat, which is flagged as a cat but
		// not opened.
		WorldManager.worldMode = WorldManager.Mode.Difficult;
		StageIcon icon = Icon(5);
		icon.Init();
		Assert.Equal("cat_6_1", icon.sprite.spriteName);
		Assert.True(icon.catFlag);
		Assert.False(icon.openFlag);

		WorldManager.worldMode = WorldManager.Mode.Normal;
		StageData.OldMapEventFlag = true;
		// Reward tiers are read by ptNeededEnd. Stage 4 matches the diamond tier and shows
		// "diamond" with amount 3, and stage 6 matches the cat tier and shows an opened cat.
		EventRankingManager.eventReward = new EventRankingManager.EventReward
		{
			EventRewardBeanList = new[]
			{
				new EventRankingManager.EventRewardBean { ptNeededEnd = 4, presentCatId = (int)BuyDiamondWindow.Category.Diamond, presentVolume = 3 },
				new EventRankingManager.EventRewardBean { ptNeededEnd = 6, presentCatId = (int)BuyDiamondWindow.Category.Cat, presentId = 1, presentVolume = 1 }
			}
		};
		icon.stageIndex = 4;
		icon.Init();
		Assert.True(icon.treasureFlag);
		Assert.Equal(new[] { "diamond", "3" }, new[] { icon.sprite.spriteName, icon.treasureNum.ToString() });
		icon.stageIndex = 6;
		icon.Init();
		Assert.True(icon.catFlag && icon.openFlag);
		Assert.Equal("イベントでもらえるねこ", icon.GetDescriptionText());
	}

	[Fact]
	public void MapJumpListsMapsAndScrollsTheCamera()
	{
		Scene.Start();
		// The first ten entries hold nine 3-star stages, giving "9/10" for map 1. Map 2 covers
		// stages 11–15, and only two of them are 3-star, giving "2/5".
		Stars(3, 3, 1, 3, 3, 3, 3, 3, 3, 3, 3, 3);
		MoveMap map = Scene.Add<MoveMap>();
		map.bgCamera = Scene.Child(null, "Camera");
		// This button is the template, child 0. Create clones one button per map as children 1 and
		// 2 and hides the template.
		MoveMapButton button = Scene.Add<MoveMapButton>(map.gameObject);
		Scene.Set(button, "mapNumLabel", Scene.Add<UILabel>(button.gameObject));
		Scene.Set(button, "maxNumLabel", Scene.Add<UILabel>(button.gameObject));
		TweenPosition menu = Scene.Add<TweenPosition>();
		menu.to = new Vector3(0, 300, 0);
		menu.duration = 0.25f;
		UISprite filter = Scene.Add<UISprite>();
		Scene.Set(map, "moveMapButton", button);
		Scene.Set(map, "tweenPosition", menu);
		Scene.Set(map, "tweenScale", Scene.Add<TweenScale>());
		Scene.Set(map, "filter", filter);
		Engine.Step();
		map.Create(2, 10, 15);
		MoveMapButton[] buttons = { map.transform.GetChild(1).GetComponent<MoveMapButton>(), map.transform.GetChild(2).GetComponent<MoveMapButton>() };
		Assert.Equal(new[] { "1", "9/10", "2", "2/5" }, buttons.SelectMany(b => new[] { Scene.Get<UILabel>(b, "mapNumLabel").text, Scene.Get<UILabel>(b, "maxNumLabel").text }));
		// Map 1's button sits 90 below map 2's, at -90 against 0.
		Assert.Equal(new[] { -90f, 0f }, buttons.Select(b => b.transform.localPosition.y));
		Assert.False(button.gameObject.activeSelf);

		// Opening slides the menu to its tween target of 300 and shows the dim filter.
		map.Disp();
		Engine.Run(0.5f);
		Assert.Equal(300f, menu.transform.localPosition.y);
		Assert.True(filter.gameObject.activeSelf);
		// Choosing map 2 scrolls the background camera toward 800, passing 400 after 0.1 s. Once
		// the scroll finishes, the menu has returned to 0 and the filter is hidden.
		buttons[1].Click();
		Engine.Step(0.1f);
		Assert.Equal(400f, map.bgCamera.transform.localPosition.y);
		Engine.Run(0.5f);
		Assert.Equal(800f, map.bgCamera.transform.localPosition.y);
		Assert.Equal(0f, menu.transform.localPosition.y);
		Assert.False(filter.gameObject.activeSelf);
	}

	/// <summary>
	/// Builds a MissionWindow whose window, managers, background and four bird markers are all
	/// plain scene objects that the assertions can read back.
	/// </summary>
	static MissionWindow Mission()
	{
		MissionWindow mission = Scene.Add<MissionWindow>();
		mission.window = Scene.Window("Mission");
		mission.blockManager = Scene.Add<BlockManager>();
		mission.stageModeManager = Scene.Add<StageModeManager>();
		mission.backGround = Scene.Add<UISprite>();
		mission.bird1 = Scene.Child(null);
		mission.bird2 = Scene.Child(null);
		mission.bird3 = Scene.Child(null);
		mission.bird4 = Scene.Child(null);
		return mission;
	}

	[Fact]
	public void MissionWindowListsGoalsAndClosesAfterTwoSeconds()
	{
		Scene.Start();
		Global.country = "US";
		WorldManager.SetStageNumber(9);
		MissionWindow mission = Mission();
		// Four plates, one colour target and a 60 s limit give three goals. They are joined by
		// blank lines, and the time goal carries the NGUI colour tag [FF0000].
		mission.blockManager.plateTotal = 4;
		mission.stageModeManager.colorRestTotals.Add(2);
		mission.stageModeManager.timeGauge.maxTime = 60f;
		Engine.Step();
		mission.Open();
		Assert.Equal("Flip every panel\n\nClear the blocks of the given colours\n\n[FF0000]Clear it within the time limit", mission.window.text);
		// Three goals size the background to 260 and lift the first bird to y 7.5.
		Assert.Equal(260, mission.backGround.height);
		Assert.Equal(7.5f, mission.bird1.transform.localPosition.y);
		Assert.Equal(new[] { "Mission" }, Scene.Sounds());
		// The window is still open at 1.5 s and closed by 2.1 s, so it closes itself at around two
		// seconds.
		Engine.Run(1.5f);
		Assert.True(mission.window.openFlag);
		Engine.Run(0.6f);
		Assert.False(mission.window.openFlag);
	}

	[Fact]
	public void MissionWindowSkipsNewTutorialsAndStagesWithoutGoals()
	{
		Scene.Start();
		MissionWindow mission = Mission();
		mission.blockManager.plateTotal = 4;
		// Stage 3 with no stars saved leaves the mission text empty.
		WorldManager.SetStageNumber(3);
		mission.Open();
		Assert.Equal(string.Empty, mission.window.text);
		Stars(3, 3, 3);
		// With no plates, or while the endless event flag is set, Open neither shows the window
		// nor plays its sound.
		mission.blockManager.plateTotal = 0;
		mission.Open();
		Assert.False(mission.window.openFlag);
		Assert.Empty(Scene.Sounds());
		StageData.EndlessEventFlag = true;
		mission.blockManager.plateTotal = 4;
		mission.Open();
		Assert.False(mission.window.openFlag);
	}

	/// <summary>
	/// Builds an UnlockManager whose item sprite starts on an atlas named "AtlasItem". The stroke,
	/// shop and background objects are named so their active state can be checked.
	/// </summary>
	static UnlockManager Unlock()
	{
		UnlockManager unlock = Scene.Add<UnlockManager>();
		unlock.unlockWindow = Scene.Window("Unlock");
		unlock.unlockItemSprite = Scene.Add<UISprite>();
		unlock.atlas = Scene.Add<UIAtlas>(null, "AtlasItem");
		unlock.unlockItemSprite.atlas = unlock.atlas;
		unlock.unlockItemName = Scene.Add<UILabel>();
		unlock.unlockPowerText = Scene.Add<UILabel>();
		unlock.unlockTitleText = Scene.Add<UILabel>();
		unlock.strokeButton = Scene.Child(null, "Stroke");
		unlock.shopeButton = Scene.Child(null, "Shop");
		unlock.itemBackGround = Scene.Child(null, "Back");
		return unlock;
	}

	[Fact]
	public void UnlockGrantsStageItemsAndSaves()
	{
		Scene.Start();
		WorldManager.worldMode = WorldManager.Mode.Normal;
		UnlockManager unlock = Unlock();
		WorldManager.SetStageNumber(12);
		// Clearing Normal stage 12 grants one cross item, makes it the default item, opens the
		// window and writes the save. Reloading the save proves the write happened.
		unlock.CheckUnlockItem();
		Assert.Equal(1, SaveData.instance.data.crossPoint);
		Assert.Equal(BlockManager.Type.CrossRelease, StageSelectManager.ItemDefaultUseNo);
		Assert.True(unlock.unlockWindow.openFlag);
		Assert.Equal(new[] { "block_14_1", "十字削除", "アイテム解放", "縦と横の列を消す", "1" }, new[] { unlock.unlockItemSprite.spriteName, unlock.unlockItemName.text, unlock.unlockTitleText.text, unlock.unlockPowerText.text, unlock.unlockPowerText.maxLineCount.ToString() });
		Assert.Equal(1, SaveData.Load().data.crossPoint);
		Global.country = "US";
		WorldManager.SetStageNumber(17);
		unlock.CheckUnlockItem();
		// For country "US", stage 17 grants a rainbow item, and its power text is allowed two
		// lines instead of one.
		Assert.Equal(new[] { 1, 2 }, new[] { SaveData.Load().data.rainbowPoint, unlock.unlockPowerText.maxLineCount });

		WorldManager.worldMode = WorldManager.Mode.GameStart;
		WorldManager.SetStageNumber(7);
		// In GameStart mode stage 7 grants nothing, so the bomb count stays 0.
		unlock.CheckUnlockItem();
		Assert.Equal(0, SaveData.instance.data.bombPoint);
	}

	[Fact]
	public void CatFaceShowsOnlyWithCatsBeforeTheCage()
	{
		Scene.Start();
		WorldManager.worldMode = WorldManager.Mode.Normal;
		WorldManager.SetStageNumber(2);
		UnlockManager unlock = Unlock();
		// The cat-face notice at stage 2 needs the cat flag on and the cage not yet started.
		// Either condition failing keeps the window closed.
		unlock.CheckUnlockItem();
		Assert.False(unlock.unlockWindow.openFlag);
		MainManager.instance.catFlag = true;
		SaveData.instance.data.cageStartFlag = true;
		unlock.CheckUnlockItem();
		Assert.False(unlock.unlockWindow.openFlag);
		SaveData.instance.data.cageStartFlag = false;
		unlock.CheckUnlockItem();
		Assert.Equal("cat_face", unlock.unlockItemSprite.spriteName);
		Assert.True(unlock.unlockWindow.openFlag);
	}

	[Fact]
	public void UnlockAnnouncesStoredStageCatsAndShopCats()
	{
		Scene.Start();
		WorldManager.worldMode = WorldManager.Mode.Normal;
		UnlockManager unlock = Unlock();
		WorldManager.SetStageNumber(4);
		// Stage 3 announces a stored cat and stage 4 does not. The cat sprite switches to the dog
		// atlas and is pulled forward to z -500, with the stroke button shown.
		unlock.CheckUnlockCat();
		Assert.False(unlock.unlockWindow.openFlag);
		WorldManager.SetStageNumber(3);
		unlock.CheckUnlockCat();
		Assert.True(unlock.unlockWindow.openFlag);
		Assert.True(unlock.strokeButton.activeSelf);
		Assert.Equal(new[] { "ねこ解放", "cat_1_1", "AtlasDog1" }, new[] { unlock.unlockTitleText.text, unlock.unlockItemSprite.spriteName, unlock.unlockItemSprite.atlas.name });
		Assert.Equal(-500f, unlock.unlockItemSprite.transform.localPosition.z);

		// Shop unlocks show the shop button and the cat for the given id, here cat_2_1.
		unlock.UnlockCatShop(2);
		Assert.True(unlock.shopeButton.activeSelf);
		Assert.Equal(new[] { "ショップに新しいねこ", "cat_2_1" }, new[] { unlock.unlockTitleText.text, unlock.unlockItemSprite.spriteName });
	}
}
