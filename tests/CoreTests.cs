/*
 * Checks core wiring on a fresh world from Scene.Start. Save data must survive clearing
 * SaveData.instance and adding a new MainManager. BackgroundLoader must load, swap and hide its
 * texture by number, and CatAtlasList must pick an atlas from a cat number. AdColonyManager and
 * iOSOnlyObject must act on their first Engine.Step.
 */
using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void SaveRoundTripsThroughPlayerPrefs()
	{
		Scene.Start();
		SaveData.instance.data.coinNum = 123;
		SaveData.instance.stageStarsData.difficult.Add(2);
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, 3, 1, 0, true);
		// Clearing the instance makes the MainManager added next load SaveData anew, so the
		// asserts read stored values rather than the objects written above.
		SaveData.instance = null;
		Scene.Add<MainManager>();
		Assert.Equal(123, SaveData.instance.data.coinNum);
		Assert.Equal(new[] { 2 }, SaveData.instance.stageStarsData.difficult);
		Assert.Single(SaveData.instance.oRMAccess.GetCatTypeNum(3));
		Assert.Equal(5, SaveData.instance.oRMAccess.tbl_user_itemList.Count);
	}

	[Fact]
	public void BackgroundLoadsSwapsAndHides()
	{
		Scene.Start();
		BackgroundLoader loader = Scene.Add<BackgroundLoader>();
		loader.gameObject.AddComponent<Renderer>().sharedMaterial = new Material();
		loader.material = new Material();
		loader.bgName = "bg";
		loader.bgNo = 1;
		// init is set last so the first step sees material, name and number together; the loader
		// is then expected to put a 4x2 bilinear texture on the renderer.
		loader.init = true;
		Engine.Step();
		Texture first = loader.GetComponent<Renderer>().sharedMaterial.mainTexture;
		Assert.Equal(new[] { 4, 2 }, new[] { first.width, first.height });
		Assert.Equal(FilterMode.Bilinear, first.filterMode);
		loader.Set(2);
		// The replaced texture has been destroyed, which Unity's overloaded == reports as null.
		Assert.True(first == null);
		Assert.Equal(4, loader.GetComponent<Renderer>().sharedMaterial.mainTexture.height);
		Assert.Null(loader.material.mainTexture);
		loader.Set(9);
		Assert.False(loader.gameObject.activeSelf);
	}

	[Fact]
	public void CatAtlasFollowsCatNumber()
	{
		CatAtlasList atlases = Scene.Start().catAtlasList;
		atlases.anotherColor = Scene.Add<UIAtlas>();
		atlases.atlasBirdSpecial1 = Scene.Add<UIAtlas>();
		atlases.atlasBirdSpecial2 = Scene.Add<UIAtlas>();
		atlases.atlasBirdSpecial3 = Scene.Add<UIAtlas>();
		// Expected mapping: 10 and 300 use the first list atlas, 11 the second, 501 anotherColor,
		// and 1010, 1011 and 5000 the three special atlases in turn.
		Assert.Same(atlases.catAtlasList[0], atlases.GetAtlas(10));
		Assert.Same(atlases.catAtlasList[1], atlases.GetAtlas(11));
		Assert.Same(atlases.catAtlasList[0], atlases.GetAtlas(300));
		Assert.Same(atlases.anotherColor, atlases.GetAtlas(501));
		Assert.Same(atlases.atlasBirdSpecial1, atlases.GetAtlas(1010));
		Assert.Same(atlases.atlasBirdSpecial2, atlases.GetAtlas(1011));
		Assert.Same(atlases.atlasBirdSpecial3, atlases.GetAtlas(5000));
		atlases.catAtlasList.Clear();
		// With the list empty, 501 gives null even though anotherColor is still set.
		Assert.Null(atlases.GetAtlas(501));
	}

	[Fact]
	public void AdColonyStartsAndIOSObjectHides()
	{
		Scene.Start();
		// The static ids are set before the manager is added so its first step can read them.
		AdColonyManager.AppId = "app";
		AdColonyManager.ZoneId = "zone";
		Scene.Add<AdColonyManager>();
		iOSOnlyObject iOSOnly = Scene.Add<iOSOnlyObject>();
		Engine.Step();
		Assert.Equal("app", AdColony.appId);
		// The zone id is expected to reach AdColony twice.
		Assert.Equal(new[] { "zone", "zone" }, AdColony.zoneIds);
		Assert.False(iOSOnly.gameObject.activeSelf);
	}
}
