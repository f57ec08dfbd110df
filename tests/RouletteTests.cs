using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Takes the callbacks that the heart bar hands on.
class Receiver : MonoBehaviour
{
	public int calls;

	void Done()
	{
		calls++;
	}
}

public class RouletteTests
{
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
		Assert.Equal(new[] { "heart_1", "heart_2", "heart_3" }, Shown(heart).Select(sprite => sprite.name));
		Assert.False(heart.heartFree.gameObject.activeSelf);

		Receiver receiver = Scene.Add<Receiver>();
		GameObject target = Scene.Child(null, "Target");
		target.transform.localPosition = new Vector3(200, -300, 0);
		heart.PlayAnimation(receiver.gameObject, "Done", target, false);
		Assert.Equal(0f, Shown(heart)[2].alpha);
		Assert.True(heart.heartLoopParticle.isPlaying);
		Engine.Run(1.2f);
		Assert.Equal(0, receiver.calls);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "HeatSound" }, Scene.Sounds());
		Assert.True(heart.heartParticle.isPlaying);
		Engine.Run(0.4f);
		Assert.Equal(1, receiver.calls);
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
		SaveData.instance.data.stageFreeTimer = 10f;
		Engine.Step();
		Assert.Single(Shown(heart));
		Assert.True(heart.heartFree.gameObject.activeSelf);
		heart.PlayAnimation(heart.gameObject, "Done", heart.gameObject, false);
		Assert.Equal(1f, Shown(heart)[0].alpha);
		SaveData.instance.data.stageFreeTimer = 0f;
		SaveData.instance.data.chancePoint = 1;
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
		Heart.BuyHeartAnimeFlag = true;
		Assert.False(Heart.BuyHeartAnimeFlag);
		Application.LoadLevel("Cage");
		Heart.BuyHeartAnimeFlag = true;
		Engine.Step();
		List<UISprite> bought = Scene.Get<List<UISprite>>(heart, "buyHeartList");
		Assert.Equal(5, Heart.HeartAnimeNum);
		Assert.All(bought, sprite => Assert.True(sprite.gameObject.activeSelf));
		Engine.Run(1f);
		Assert.Equal(3, Scene.Sounds().Count);
		Assert.Equal(2, Heart.HeartAnimeNum);
		Assert.Equal(0f, bought[2].transform.localPosition.y);
		Engine.Run(1f);
		Assert.Equal(3, Scene.Sounds().Count);
	}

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
		noLife = NoLife();
		Engine.Step();
		Assert.False(noLife.noLifeWindow.openFlag);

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
		Assert.True(noLife.adIcon.activeSelf);
		tapJoy.Open();
		Engine.Step();
		Assert.False(noLife.adIcon.activeSelf);
		tapJoy.Close();
		Engine.Step();
		Assert.True(noLife.adIcon.activeSelf);
	}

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
		Assert.True(Scene.Get<Prize>(list, "prize").gameObject.activeSelf);

		Scene.Start();
		WheelGame.GameInformationList.Add(null);
		WheelGame.GameInformationList.Add(new WheelGame.GameInformation());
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
		Assert.Equal(new[] { "bed_3", "x2", "0" }, new[] { Scene.Get<UISprite>(prizes[1], "prizeSprite").spriteName, Scene.Get<UILabel>(prizes[1], "prizeNumLabel").text, Scene.Get<UISprite>(prizes[1], "checkSprite").alpha.ToString() });
		Assert.False(Scene.Get<Prize>(list, "prize").gameObject.activeSelf);
	}
}
