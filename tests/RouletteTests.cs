/*
 * Drives the heart bar, the no-life offer window, the prize strip and the bonus roulette through
 * the test engine. Builders (Hearts, NoLife, Prizes, Roulette) wire every inspector field a
 * component reads, private ones through Scene.Set. They leave the component unstarted, so the
 * first Engine.Step does its setup. Tests then change SaveData or static flags between steps and
 * Engine.Run calls. Results are read from sprite and label state, window openFlag values, played
 * sounds and GameServer.received.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Takes the callbacks that the heart bar hands on.
class Receiver : MonoBehaviour
{
	/// <summary>
	/// Counts calls to Done, which the heart bar invokes by name on the GameObject handed to
	/// PlayAnimation.
	/// </summary>
	public int calls;

	void Done()
	{
		calls++;
	}
}

public class RouletteTests
{
	/// <summary>
	/// The base heart sits at x 40; FreeHeartKeepsTheFirstHeartAndMarker expects the free marker to
	/// end up at that same x. The three sprites put in the private buyHeartList are the ones
	/// BoughtHeartsAnimateOnceInTheCage watches.
	/// </summary>
	static Heart Hearts()
	{
		Heart heart = Scene.Add<Heart>();
		heart.animeFilter = Scene.Child(heart.gameObject, "Filter");
		heart.animeFilter.SetActive(false);
		heart.heartBase = Scene.Add<UISprite>(heart.gameObject, "Heart");
		heart.heartBase.transform.localPosition = new Vector3(40, 0, 0);
		heart.heartFrame = Scene.Add<UISprite>(heart.gameObject, "Frame");
		heart.heartFree = Scene.Add<UISprite>(heart.gameObject, "Free");
		heart.heartParticle = Scene.Add<ParticleSystem>();
		heart.heartLoopParticle = Scene.Add<ParticleSystem>();
		Scene.Set(heart, "buyHeartParticle", Scene.Add<ParticleSystem>());
		Scene.Set(heart, "buyHeartList", Enumerable.Range(0, 3).Select(i => Scene.Add<UISprite>(heart.gameObject, "Buy")).ToList());
		return heart;
	}

	/// <summary>
	/// heartList is filled by Heart itself, so only its active sprites count as hearts on show.
	/// </summary>
	static List<UISprite> Shown(Heart heart)
	{
		return Scene.Get<List<UISprite>>(heart, "heartList").Where(sprite => sprite.gameObject.activeSelf).ToList();
	}

	[Fact]
	public void HeartBarShowsLivesAndFliesAHeartToTheCallback()
	{
		Scene.Start();
		SaveData.instance.data.chancePoint = 3;
		Heart heart = Hearts();
		Engine.Step();
		// Three chance points give three hearts in order, and no free marker while no free timer
		// runs.
		Assert.Equal(new[] { "heart_1", "heart_2", "heart_3" }, Shown(heart).Select(sprite => sprite.name));
		Assert.False(heart.heartFree.gameObject.activeSelf);

		Receiver receiver = Scene.Add<Receiver>();
		GameObject target = Scene.Child(null, "Target");
		target.transform.localPosition = new Vector3(200, -300, 0);
		// Starting the flight to target fades the last shown heart out at once and starts the loop
		// particle; Done is expected only when the flight lands.
		heart.PlayAnimation(receiver.gameObject, "Done", target, false);
		Assert.Equal(0f, Shown(heart)[2].alpha);
		Assert.True(heart.heartLoopParticle.isPlaying);
		// Timing as the asserts set it: no callback by 1.2 s, the sound and hit particle by 1.4 s,
		// and exactly one callback by 1.8 s.
		Engine.Run(1.2f);
		Assert.Equal(0, receiver.calls);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "HeatSound" }, Scene.Sounds());
		Assert.True(heart.heartParticle.isPlaying);
		Engine.Run(0.4f);
		Assert.Equal(1, receiver.calls);
		// The loop particle's parent is expected to have travelled to target's position (200,
		// -300).
		Assert.Equal(new[] { 200f, -300f }, new[] { heart.heartLoopParticle.transform.parent.position.x, heart.heartLoopParticle.transform.parent.position.y });
	}

	[Fact]
	public void FreeHeartKeepsTheFirstHeartAndMarker()
	{
		Scene.Start();
		SaveData.instance.data.chancePoint = 0;
		Heart heart = Hearts();
		Engine.Step();
		Assert.Empty(Shown(heart));
		// A running stage free timer shows one heart and the marker even with zero chance points.
		SaveData.instance.data.stageFreeTimer = 10f;
		Engine.Step();
		Assert.Single(Shown(heart));
		Assert.True(heart.heartFree.gameObject.activeSelf);
		// While free, the flight leaves the only heart fully opaque instead of fading it.
		heart.PlayAnimation(heart.gameObject, "Done", heart.gameObject, false);
		Assert.Equal(1f, Shown(heart)[0].alpha);
		SaveData.instance.data.stageFreeTimer = 0f;
		SaveData.instance.data.chancePoint = 1;
		// With the timer spent but one point left, Free() still keeps the marker, now moved to the
		// base heart's x of 40.
		heart.Free();
		Engine.Step();
		Assert.True(heart.heartFree.gameObject.activeSelf);
		Assert.Equal(40f, heart.heartFree.transform.localPosition.x);
	}

	[Fact]
	public void BoughtHeartsAnimateOnceInTheCage()
	{
		Scene.Start("Stage");
		Heart heart = Hearts();
		Engine.Step();
		// In the Stage level the flag is expected to read back false at once; only the Cage level
		// lets it start the animation.
		Heart.BuyHeartAnimeFlag = true;
		Assert.False(Heart.BuyHeartAnimeFlag);
		Application.LoadLevel("Cage");
		Heart.BuyHeartAnimeFlag = true;
		Engine.Step();
		List<UISprite> bought = Scene.Get<List<UISprite>>(heart, "buyHeartList");
		// On the Cage step the counter starts at 5 and all three bought sprites show.
		Assert.Equal(5, Heart.HeartAnimeNum);
		Assert.All(bought, sprite => Assert.True(sprite.gameObject.activeSelf));
		Engine.Run(1f);
		Assert.Equal(3, Scene.Sounds().Count);
		// After one second each of the three sprites has played one sound and taken one off the
		// counter (5 - 3 = 2).
		Assert.Equal(2, Heart.HeartAnimeNum);
		Assert.Equal(0f, bought[2].transform.localPosition.y);
		Engine.Run(1f);
		// No new sounds in the next second, so the animation runs once per flag.
		Assert.Equal(3, Scene.Sounds().Count);
	}

	/// <summary>
	/// tapJoy is stored on MainManager.instance before the window exists, since the ad icon follows
	/// that window from the first step.
	/// </summary>
	static NoLifeWindow NoLife(MessageWindow tapJoy = null)
	{
		MainManager.instance.tapJoyMessageWindow = tapJoy;
		NoLifeWindow noLife = Scene.Add<NoLifeWindow>();
		noLife.noLifeWindow = Scene.Window("NoLife");
		noLife.titleLabel = Scene.Add<UILabel>(noLife.gameObject);
		noLife.tweetButtonLabel = Scene.Add<UILabel>(noLife.gameObject);
		noLife.moreObject = Scene.Child(noLife.gameObject, "More");
		noLife.tapJoyObject = Scene.Child(noLife.gameObject, "Tapjoy");
		noLife.adIcon = Scene.Child(noLife.gameObject, "AdIcon");
		return noLife;
	}

	[Fact]
	public void NoLifeOfferOpensOncePerInstallByAdChance()
	{
		Scene.Start();
		SaveData.instance.data.chancePoint = 0;
		// The offer is drawn against the percentage of ad id 22; 0 keeps it shut and 100 opens it,
		// so these cases don't depend on the random seed.
		MainManager.adList.ad.Add(new MainManager.AdList.Ad { id = 22, percentage = 0 });
		NoLifeWindow noLife = NoLife();
		Engine.Step();
		Assert.False(noLife.noLifeWindow.openFlag);
		MainManager.adList.ad[0].percentage = 100;
		noLife = NoLife();
		Engine.Step();
		Assert.True(noLife.noLifeWindow.openFlag);
		Assert.Equal(new[] { "ライフが回復するまでの\nひまつぶしに", "ツイート" }, new[] { noLife.titleLabel.text, noLife.tweetButtonLabel.text });
		Assert.True(noLife.moreObject.activeSelf);
		Assert.True(NoLifeWindow.NoLifeFlag);
		// NoLifeFlag is static and stays set, so another window with the same odds no longer
		// opens.
		noLife = NoLife();
		Engine.Step();
		Assert.False(noLife.noLifeWindow.openFlag);

		// A fresh world with Global.country US gives the English title and hides moreObject.
		Scene.Start();
		Global.country = "US";
		SaveData.instance.data.chancePoint = 0;
		MainManager.adList.ad.Add(new MainManager.AdList.Ad { id = 22, percentage = 100 });
		noLife = NoLife();
		Engine.Step();
		Assert.Equal("No Life!!", noLife.titleLabel.text);
		Assert.False(noLife.moreObject.activeSelf);
	}

	[Fact]
	public void AdIconHidesWhileTapjoyWindowIsOpen()
	{
		Scene.Start();
		MessageWindow tapJoy = Scene.Window("Tapjoy");
		NoLifeWindow noLife = NoLife(tapJoy);
		Engine.Step();
		// The ad icon shows while the Tapjoy window is shut, hides while it is open and returns
		// after it closes, each change seen on the next step.
		Assert.True(noLife.adIcon.activeSelf);
		tapJoy.Open();
		Engine.Step();
		Assert.False(noLife.adIcon.activeSelf);
		tapJoy.Close();
		Engine.Step();
		Assert.True(noLife.adIcon.activeSelf);
	}

	/// <summary>
	/// One template Prize whose private sprite and label fields are set by reflection; the list is
	/// expected to copy it per piece and hide it.
	/// </summary>
	static PrizeList Prizes()
	{
		PrizeList list = Scene.Add<PrizeList>();
		Prize prize = Scene.Add<Prize>(list.gameObject);
		Scene.Set(prize, "prizeSprite", Scene.Add<UISprite>(prize.gameObject));
		Scene.Set(prize, "prizeNumLabel", Scene.Add<UILabel>(prize.gameObject));
		Scene.Set(prize, "checkSprite", Scene.Add<UISprite>(prize.gameObject));
		Scene.Set(list, "prize", prize);
		return list;
	}

	[Fact]
	public void PrizeStripLaysOutPiecesOfTheMode()
	{
		Scene.Start();
		PrizeList list = Prizes();
		Engine.Step();
		// With no WheelGame information the template stays active.
		Assert.True(Scene.Get<Prize>(list, "prize").gameObject.activeSelf);

		Scene.Start();
		// Entry 0 stays null; Premium mode is expected to read entry 1.
		WheelGame.GameInformationList.Add(null);
		WheelGame.GameInformationList.Add(new WheelGame.GameInformation());
		// The null entry and the piece_id 0 entry get no prize. The others are named by their
		// 1-based list position (Prize1, Prize4) and laid 70 apart on x.
		WheelGame.GameInformationList[1].roulette_list.AddRange(new[]
		{
			new GachaTest.RouletteList { piece_id = 1, e_cat = (int)BuyDiamondWindow.Category.Coin, e_vol = 100 },
			null,
			new GachaTest.RouletteList { piece_id = 0, e_cat = (int)BuyDiamondWindow.Category.Diamond, e_vol = 1 },
			new GachaTest.RouletteList { piece_id = 2, e_cat = (int)BuyDiamondWindow.Category.Bed, e_id = 3, e_vol = 2 }
		});
		list = Prizes();
		Scene.Set(list, "gameMode", WheelGame.GameMode.Premium);
		Engine.Step();
		Engine.Step();
		List<Prize> prizes = Scene.Get<List<Prize>>(list, "prizeList");
		Assert.Equal(new[] { "Prize1", "Prize4" }, prizes.Select(prize => prize.name));
		Assert.Equal(new[] { 0f, 70f }, prizes.Select(prize => prize.transform.localPosition.x));
		// The bed piece shows its id in the sprite name, its volume as x2, and an unchecked mark
		// at alpha 0.
		Assert.Equal(new[] { "bed_3", "x2", "0" }, new[] { Scene.Get<UISprite>(prizes[1], "prizeSprite").spriteName, Scene.Get<UILabel>(prizes[1], "prizeNumLabel").text, Scene.Get<UISprite>(prizes[1], "checkSprite").alpha.ToString() });
		Assert.False(Scene.Get<Prize>(list, "prize").gameObject.activeSelf);
	}
}

public class BonusRouletteTests
{
	/// <summary>
	/// RouletteBonusCount is set before the manager is added because the first step picks the wheel
	/// from it: 5, 3 and 1 give different slices in the tests below.
	/// </summary>
	static RouletteManager Roulette(int bonusCount)
	{
		RouletteManager.RouletteBonusCount = bonusCount;
		RouletteManager roulette = Scene.Add<RouletteManager>();
		GameObject go = roulette.gameObject;
		roulette.board = Scene.Child(go, "Board");
		RouletteTarget target = roulette.targetBase = Scene.Add<RouletteTarget>(roulette.board);
		target.itemObject = Scene.Child(target.gameObject, "Item");
		target.itemSprite = Scene.Add<UISprite>(target.itemObject);
		target.itemNum = Scene.Add<UILabel>(target.itemObject);
		target.frameSprite = Scene.Add<UISprite>(target.gameObject);
		// The slice copies count down from this depth, giving 9, 8, 7 and 6.
		target.frameSprite.depth = 10;
		roulette.finger = Scene.Add<UISprite>(go, "Finger");
		GameObject cat = Scene.Child(Scene.Child(go, "CatParent"), "Cat");
		// This 0.6 scale is checked again after the spin to show the cat is restored.
		cat.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		roulette.catIconSprite = cat.AddComponent<CatManager>();
		roulette.catIconSprite.sprite = Scene.Add<UISprite>(roulette.catIconSprite.gameObject);
		roulette.tweetButton = Scene.Add<NormalTweetButton>(go);
		roulette.getItemWindow = Scene.Window("GetItem");
		roulette.getItemWindowfirst = Scene.Window("GetItemFirst");
		roulette.getItemSprite = Scene.Add<UISprite>(go);
		roulette.getItemNumLabel = Scene.Add<UILabel>(go);
		roulette.startButtonCollider = go.AddComponent<BoxCollider>();
		roulette.baloon = Scene.Child(go, "Baloon");
		roulette.baloonLabel = Scene.Add<UILabel>(roulette.baloon);
		roulette.lastObj = Scene.Child(go, "Last");
		roulette.lastObj.SetActive(false);
		roulette.FirstRouletTimeobj = Scene.Child(go, "Timer");
		roulette.activeFalseObject = Scene.Child(null, "Wheel");
		roulette.fillterPanelObject = Scene.Child(null, "Filter");
		roulette.rouletteButtonObject = Scene.Child(null, "Button");
		roulette.rouletteButtonSprite = Scene.Add<UISprite>(roulette.rouletteButtonObject);
		roulette.rouletteButtonLabel = Scene.Add<UILabel>(roulette.rouletteButtonObject);
		roulette.loginWindow = Scene.Window("Login");
		roulette.FirstRouletTimerWindow = Scene.Window("FirstTimer");
		return roulette;
	}

	static string[] Wheel(RouletteManager roulette)
	{
		return roulette.targetList.Select(target => target.itemSprite.spriteName).ToArray();
	}

	[Fact]
	public void SpinDrawsByWeightStopsAndGrantsTheSliceUnderThePointer()
	{
		Scene.Start();
		MainManager.instance.catFlag = true;
		RouletteManager roulette = Roulette(5);
		Engine.Step();
		Assert.Equal(new[] { "coin", "diamond", "block_16_1", "bowl_2" }, Wheel(roulette));
		// Each slice's frame fills a growing share of the circle, and later slices sit lower in
		// depth.
		Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1f }, roulette.targetList.Select(target => target.frameSprite.fillAmount));
		Assert.Equal(new[] { 9, 8, 7, 6 }, roulette.targetList.Select(target => target.frameSprite.depth));
		Assert.StartsWith("ボーナスルーレット", roulette.tweetButton.text);
		Assert.Equal("cat_1_1", roulette.catIconSprite.sprite.spriteName);

		roulette.SendMessage("TouchStart");
		// UnityAdsOK is false after Scene.Start, so touching first asks for the ad via the login
		// window; UnityAdsResult closes it and lifts the board to y 400.
		Assert.True(roulette.loginWindow.openFlag);
		roulette.SendMessage("UnityAdsResult");
		Assert.False(roulette.loginWindow.openFlag);
		Assert.Equal(400f, roulette.board.transform.localPosition.y);
		Engine.Run(2.3f);
		Assert.False(roulette.rouletteOkFlag);
		// The board slides back to 0 between 2.3 s and 2.5 s, and only then is a spin allowed.
		Engine.Run(0.2f);
		Assert.True(roulette.rouletteOkFlag);
		Assert.Equal(0f, roulette.board.transform.localPosition.y);

		UnityEngine.Random.InitState(7);
		// The expected draw uses System.Random with the same seed, relying on the engine's Random
		// following it.
		float draw = (float)new System.Random(7).NextDouble() * 100f;
		roulette.SendMessage("CatStart");
		// The draw on 0-100 picks by weight 40/30/20/10; for example, a draw of 55 gives prize 1.
		Assert.Equal(draw < 40 ? 0 : draw < 70 ? 1 : draw < 90 ? 2 : 3, roulette.prizeNo);
		// A bonus spin spends one count, 5 to 4.
		Assert.Equal(4, RouletteManager.RouletteBonusCount);
		Assert.Equal(CatManager.MotionType.Run, roulette.catIconSprite.motionType);
		Engine.Run(1f);
		Assert.True(roulette.rouletteFlag);
		// While the board turns, every item icon stays upright.
		Assert.True(roulette.targetList.All(target => target.itemObject.transform.eulerAngles.ToString() == Vector3.zero.ToString()));
		Engine.Run(8f);
		Assert.False(roulette.rouletteFlag);
		Assert.Equal(CatManager.MotionType.Sleep, roulette.catIconSprite.motionType);
		Assert.Equal(new Vector3(0.6f, 0.6f, 1f), roulette.catIconSprite.transform.localScale);
		float share = 1f - roulette.board.transform.localEulerAngles.z / 360f;
		// The slice under the pointer comes from the board's final angle. For example, z = 100
		// gives share 0.722, and 0.722 × 4 = 2.89 gives slice 2.
		Assert.Equal((int)(share * 4), roulette.targetNo);
		RouletteManager.Category prize = roulette.categoryList[roulette.targetNo];
		Assert.True(roulette.getItemWindow.openFlag);
		Assert.Equal("x" + prize.itemNum, roulette.getItemNumLabel.text);
		Assert.Single(GameServer.received);
		// Exactly one server record is logged, carrying the won slice's item id.
		Assert.Equal(prize.itemId, (int)GameServer.received[0]["itemId"]);
		Assert.False(roulette.createFlag);
	}

	[Fact]
	public void CurrencyPrizesGrantAtOnceAndFurnitureAfterTheWindow()
	{
		Scene.Start();
		RouletteManager roulette = Roulette(5);
		Engine.Step();
		roulette.targetNo = 1;
		roulette.SendMessage("EnterItem");
		// A currency slice is granted at once; the record logs category 3 and the count going 0 to
		// 1.
		Assert.Equal(1, SaveData.instance.data.diamondPoint);
		Assert.Equal(new[] { 3, 0, 1 }, new[] { "category", "numBefore", "numAfter" }.Select(key => (int)GameServer.received[0][key]));

		roulette.targetNo = 3;
		roulette.SendMessage("EnterItem");
		Assert.Equal("bowl_2", roulette.getItemSprite.spriteName);
		// A furniture slice only shows its sprite at first and logs nothing yet.
		Assert.Single(GameServer.received);
		roulette.SendMessage("EndAnime");
		Engine.Run(0.6f);
		Assert.False(roulette.activeFalseObject.activeSelf);
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Bowl, 2, 0));
		// After EndAnime and 0.6 s the wheel hides, the bowl is in the item table and a second
		// record is logged.
		Assert.Equal(2, GameServer.received.Count);
	}

	[Fact]
	public void TicketAndTweetSpinsUseTheirWheels()
	{
		Scene.Start();
		RouletteManager roulette = Roulette(3);
		Engine.Step();
		Assert.Equal("block_19_1", Wheel(roulette)[2]);
		// The ticket spin swaps in its own wheel and blocks the Android back key.
		roulette.TicketRouletStart();
		Assert.Equal(new[] { "coin", "diamond", "cat_4_1", "bed_3" }, Wheel(roulette));
		Assert.True(AndroidBackButtonCustom.noBackKeyFlag);
		roulette.SendMessage("CatStart");
		// A ticket spin leaves the bonus count at 3.
		Assert.Equal(3, RouletteManager.RouletteBonusCount);

		roulette.getItemWindowfirst.Open();
		roulette.SendMessage("TwitterSuccsess");
		// A successful tweet replaces the last slice, closes the first get-item window and shows
		// the filter panel.
		Assert.Equal("food_2", Wheel(roulette)[3]);
		Assert.False(roulette.getItemWindowfirst.openFlag);
		Assert.True(roulette.fillterPanelObject.activeSelf);
	}

	[Fact]
	public void LastSpinWaitsForItsTimer()
	{
		Scene.Start();
		RouletteManager roulette = Roulette(1);
		// 3725 s is 1 h 2 min 5 s, shown below as 1:02:05.
		RouletteManager.RouletteTimer = 3725;
		Engine.Step();
		Assert.True(roulette.lastObj.activeSelf);
		Assert.Equal(new[] { "coin", "diamond", "move_plus", "cat_3_1" }, Wheel(roulette));
		Assert.Equal(new[] { "roulette_icon_2", "1:02:05" }, new[] { roulette.rouletteButtonSprite.spriteName, roulette.rouletteButtonLabel.text });
		Assert.Equal(Color.gray, roulette.rouletteButtonSprite.color);
		Assert.True(roulette.rouletteButtonObject.activeSelf && roulette.FirstRouletTimeobj.activeSelf);
		roulette.SendMessage("TouchStart");
		// With the timer running, touching opens the timer window instead of asking for the ad.
		Assert.True(roulette.FirstRouletTimerWindow.openFlag);
		Assert.False(RouletteManager.FirstRouletTimer);
		Assert.False(roulette.loginWindow.openFlag);

		RouletteManager.RouletteTimer = 0;
		Engine.Step();
		// Once the timer reaches 0, the button shows the last-spin label.
		Assert.Equal("ラスト1回", roulette.rouletteButtonLabel.text);
		RouletteManager.RouletteBonusCount = 3;
		Engine.Step();
		Assert.Equal(new[] { "roulette_icon", "あと3回" }, new[] { roulette.rouletteButtonSprite.spriteName, roulette.rouletteButtonLabel.text });
		CageManager.tutorialFlag = true;
		Engine.Step();
		// The tutorial hides the roulette button.
		Assert.False(roulette.rouletteButtonObject.activeSelf);
	}

	[Fact]
	public void Change3DFlipsTheBoard()
	{
		Scene.Start();
		RouletteManager roulette = Roulette(5);
		Engine.Step();
		roulette.SendMessage("Change3D");
		Assert.Equal(Vector3.zero.ToString(), roulette.board.transform.eulerAngles.ToString());
		// The first Change3D lays the board flat and puts the finger at y 220.
		Assert.Equal(220f, roulette.finger.transform.localPosition.y);
		roulette.SendMessage("Change3D");
		Assert.Equal(new Vector3(66, 0, 0).ToString(), roulette.board.transform.eulerAngles.ToString());
		// The second tilts the board 66° on x and lowers the cat's parent to y -62.
		Assert.Equal(-62f, roulette.catIconSprite.transform.parent.localPosition.y);
	}
}
