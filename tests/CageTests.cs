/*
 * Tests for the cage's bed, bowl and window scripts, run on the stub frame loop. Each test calls
 * Scene.Start, builds its objects with Scene.Add, Scene.Window and the Cage and Bowl helpers, and
 * sets the shared statics it needs. It then steps frames with Engine.Step or Engine.Run, or calls
 * touch handlers through SendMessage. Finally it checks sprite names, played sounds and window
 * flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CageTests
{
	/// <summary>
	/// Builds a cage with one cat per motion given, each cat on a child object of the cage and
	/// holding a UISprite. The shop window is set even when no motions are given, so an empty cage
	/// still works for the bowl and unlock tests.
	/// </summary>
	static CageManager Cage(params CatManager.MotionType[] cats)
	{
		CageManager cage = Scene.Add<CageManager>();
		foreach (CatManager.MotionType motion in cats)
		{
			CatManager cat = Scene.Add<CatManager>(cage.gameObject);
			cat.sprite = Scene.Add<UISprite>(cat.gameObject);
			cat.ChangeMotion(motion);
			cage.catList.Add(cat);
		}
		cage.shopWindow = Scene.Window("Shop");
		return cage;
	}

	[Fact]
	public void BedSoundsAboutOnceASecondWhileACatSleeps()
	{
		Scene.Start();
		BedManager bed = Scene.Add<BedManager>();
		bed.categoryType = ORMAccess.CategoryType.Bed;
		bed.itemSprite = Scene.Add<UISprite>(bed.gameObject);
		bed.tweenScale = bed.gameObject.AddComponent<TweenScale>();
		// A UITweener samples on every frame while it is enabled, so it starts switched off here.
		// The last assertion expects it to be off again after End.
		bed.tweenScale.enabled = false;
		bed.tweenScale.to = new Vector3(1.2f, 0.8f, 1);
		bed.stationaryMove = Scene.Add<StationaryMove>();
		bed.stationaryMove.cageManager = Cage(CatManager.MotionType.Walk);
		// At the default step of 1/60 s this runs about 180 frames. With the only cat walking, no
		// sound may play in that time.
		Engine.Run(3f);
		Assert.Equal("bed_1", bed.itemSprite.spriteName);
		Assert.Empty(Scene.Sounds());
		bed.stationaryMove.cageManager.catList[0].ChangeMotion(CatManager.MotionType.Sleep);
		Engine.Run(2.5f);
		// Two sounds in 2.5 seconds of sleep is the "about once a second" that the test name asks
		// for.
		Assert.Equal(2, Scene.Sounds().Count);

		bed.stationaryMove.cageManager = null;
		// With no cage left to ask, Reset is still expected to give one more sound within half a
		// second and to leave the bed scaled away from one.
		bed.Reset();
		Engine.Run(0.5f);
		Assert.Equal(3, Scene.Sounds().Count);
		// Scales are compared through ToString, which rounds each axis to one decimal, so small
		// float drift from the tween can't fail the check.
		Assert.NotEqual(Vector3.one.ToString(), bed.transform.localScale.ToString());
		bed.End();
		Assert.Equal(Vector3.one.ToString(), bed.transform.localScale.ToString());
		Assert.False(bed.tweenScale.enabled);
	}

	static BowlManager Bowl(CageManager cage)
	{
		BowlManager bowl = Scene.Add<BowlManager>();
		bowl.categoryType = ORMAccess.CategoryType.Bowl;
		bowl.bowlObject = Scene.Child(bowl.gameObject, "Bowl");
		bowl.itemSprite = Scene.Add<UISprite>(bowl.bowlObject);
		bowl.foodSprite = Scene.Add<UISprite>(bowl.bowlObject);
		bowl.cageManager = cage;
		// The bowl and the cage are linked both ways, since each test reaches one from the other.
		cage.bowlManager = bowl;
		return bowl;
	}

	[Fact]
	public void BowlRefillsAndAwakeCatsEat()
	{
		Scene.Start();
		CageManager cage = Cage(CatManager.MotionType.Walk, CatManager.MotionType.Sleep, CatManager.MotionType.Run);
		BowlManager bowl = Bowl(cage);
		Engine.Step();
		Assert.Equal("bowl_1", bowl.itemSprite.spriteName);
		Assert.Equal(0f, bowl.foodSprite.alpha);

		// SendMessage finds TouchEventDown even when it is private, the same way a touch would
		// reach it.
		bowl.SendMessage("TouchEventDown");
		Assert.Equal(new[] { "SetFood" }, Scene.Sounds());
		Assert.Equal("food_1_3", bowl.foodSprite.spriteName);
		Assert.True(bowl.CanEat());
		bowl.EatFood();
		Assert.False(bowl.CanEat());
		Assert.Equal(0f, bowl.foodSprite.alpha);

		// Once a window is open in the cage, a touch is expected to leave the bowl empty and add
		// no sound, so the count stays at the one from the first touch.
		cage.windowList.Add(Scene.Window("Open", true));
		bowl.SendMessage("TouchEventDown");
		Assert.False(bowl.CanEat());
		Assert.Single(Scene.Sounds());
	}

	[Fact]
	public void BowlShowsVisitedFoodOrHidesWithoutBowl()
	{
		Scene.Start();
		VisitManager.VisitMode = true;
		VisitManager.itemList.Add(new VisitManager.Item { category = ORMAccess.CategoryType.Food, id = 4 });
		VisitManager.itemList.Add(new VisitManager.Item { category = ORMAccess.CategoryType.Bowl, id = 3 });
		BowlManager bowl = Bowl(Cage());
		Engine.Step();
		Assert.Equal("bowl_3", bowl.itemSprite.spriteName);
		Tbl_User_Item own = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Bowl, ORMAccess.UseFlagType.Cage1);
		float ownX = own.pos_x;
		// In visit mode, moving the bowl and stepping a frame must leave the saved item's pos_x as
		// it was.
		bowl.transform.localPosition = new Vector3(ownX + 10f, 20f, 0f);
		Engine.Step();
		Assert.Equal(ownX, own.pos_x);
		bowl.SendMessage("TouchEventDown");
		bowl.SendMessage("TouchEventDown");
		Assert.Equal("food_4_1", bowl.foodSprite.spriteName);
		Assert.Single(Scene.Sounds());

		// The second start runs with no user items saved. The bowl is then expected to have item
		// number -1 and its bowl object hidden.
		Scene.Start();
		SaveData.instance.oRMAccess.tbl_user_itemList.Clear();
		bowl = Bowl(Cage());
		Engine.Step();
		Assert.Equal(-1, bowl.itemNo);
		Assert.False(bowl.bowlObject.activeSelf);
	}

	[Fact]
	public void FeelingPromptShowsTextResetsCountAndOpensShopTab()
	{
		Scene.Start();
		Global.country = "US";
		FeelingCheckWindow feeling = Scene.Add<FeelingCheckWindow>();
		MessageWindow window = Scene.Window();
		Scene.Set(feeling, "messageWindow", window);
		feeling.furnitureShopWindow = Scene.Add<ShopWindow>();
		feeling.furnitureShopWindow.window = Scene.Window("Shop");
		feeling.furnitureShopWindow.tab = Scene.Child(null, "Tab");
		feeling.furnitureShopWindow.tab.SetActive(false);
		feeling.OpenWindow();
		Engine.Step();
		Assert.Equal("Check how your cat feels?", window.text);
		// The count is set to a nonzero value first, so that CloseWindow's reset to 0 can be seen.
		CatManager.CheckHaveItemCount = 3;
		feeling.CloseWindow();
		Assert.Equal(0, CatManager.CheckHaveItemCount);
		Assert.False(window.openFlag);
		feeling.SetTabOpen();
		Assert.True(feeling.furnitureShopWindow.window.openFlag);
		Assert.True(feeling.furnitureShopWindow.tab.activeSelf);
	}

	[Fact]
	public void UnlockButtonsLoadCageAndOpenTheAskedWindow()
	{
		Scene.Start("StageSelect000");
		Scene.Add<SceneManager2>();
		UnlockManager unlock = Scene.Add<UnlockManager>();
		// The stub's Application.LoadLevel only records the level name, so the Cage scene is
		// checked by name alone.
		unlock.SendMessage("GoCage");
		Assert.Equal("Cage", Application.loadedLevelName);
		CatSelectWindow select = Scene.Add<CatSelectWindow>();
		select.window = Scene.Window("CatSelect");
		CageManager cage = Cage();
		// After GoCage, the first frame of a new cage is expected to open the cat select window,
		// keep the shop closed and clear CatSelectOpenFlag.
		Engine.Step();
		Assert.True(select.window.openFlag);
		Assert.False(cage.shopWindow.openFlag);
		Assert.False(CatSelectWindow.CatSelectOpenFlag);

		unlock.SendMessage("GoShop");
		cage = Cage();
		Engine.Step();
		Assert.True(cage.shopWindow.openFlag);
		Assert.False(CageManager.ShopOpenFlag);
	}
}
