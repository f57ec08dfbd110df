/*
 * Gives each test the same starting world. Start clears the engine, loads a level, seeds Random
 * with 1 and resets the game's static flags, lists and counters. It then drops SaveData.instance
 * and builds a MainManager with an AudioSource, atlases and one AudioClip per SoundType. Add,
 * Child and Window build GameObjects the way a scene would, while Set and Get reach inspector
 * fields through Field. Sounds reads the clips played on the AudioSource that Start attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine's and the game's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for the tests: a fresh start with MainManager first, and the objects
/// and fields a scene would hold.
/// </summary>
static class Scene
{
	/// <summary>
	/// Call this before any helper that reads MainManager.instance or SaveData; tests that call it
	/// again mid-test get a second clean world.
	/// </summary>
	public static MainManager Start(string level = "Cage")
	{
		Engine.Reset();
		Application.LoadLevel(level);
		// Seeding 1 keeps random draws, such as the no-life offer and the roulette, repeatable.
		UnityEngine.Random.InitState(1);
		Global.country = "JP";
		WorldManager.worldMode = WorldManager.Mode.GameStart;
		WorldManager.SetStageNumber(1);
		WorldManager.stageTotal = new[] { 400, 400, 100 };
		StageData.EndlessEventFlag = StageData.OldMapEventFlag = false;
		StageSelectManager.ReadyActive = false;
		CageManager.ShopOpenFlag = CageManager.tutorialFlag = CatSelectWindow.CatSelectOpenFlag = false;
		VisitManager.VisitMode = false;
		VisitManager.itemList.Clear();
		WheelGame.GameInformationList.Clear();
		EventRankingManager.eventReward = null;
		MainManager.adList = new MainManager.AdList();
		DiamondShop.TapjoyAndCARewardList.ForEach(reward => reward.show = false);
		GameServer.received.Clear();
		RouletteManager.roulette_list.Clear();
		RouletteManager.RouletteTimer = 0;
		// UnityAdsOK is private, so it is reset by reflection; TouchStart is expected to open the
		// login window only while it is false.
		typeof(RouletteManager).GetField("UnityAdsOK", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Heart.BuyHeartAnimeFlag = false;
		AndroidBackButtonCustom.noBackKeyFlag = false;
		// Cleared so the new MainManager loads its own SaveData.
		SaveData.instance = null;
		MainManager main = Add<MainManager>(null, "MainManager");
		main.gameObject.AddComponent<AudioSource>();
		main.catAtlasList = Add<CatAtlasList>(null, "CatAtlasList");
		// Order matters: CatAtlasFollowsCatNumber compares against index 0 and 1.
		main.catAtlasList.catAtlasList.Add(Add<UIAtlas>(null, "AtlasDog1"));
		main.catAtlasList.catAtlasList.Add(Add<UIAtlas>(null, "AtlasDog2"));
		main.catAtlasList.itemAtlas = Add<UIAtlas>(null, "AtlasItem");
		main.catAtlasList.normalSprite = Add<UISprite>(null, "Normal");
		main.catAtlasList.normalSprite.atlas = Add<UIAtlas>(null, "AtlasNormal");
		foreach (string sound in Enum.GetNames(typeof(MainManager.SoundType)))
		{
			// Each clip is named after its SoundType entry, which is what Sounds returns, for
			// example HeatSound.
			main.soundList.Add(new AudioClip { name = sound });
		}
		return main;
	}

	public static T Add<T>(GameObject parent = null, string name = null) where T : Component
	{
		// Without a name the object is called after its component type.
		return Child(parent, name ?? typeof(T).Name).AddComponent<T>();
	}

	public static GameObject Child(GameObject parent, string name = "Child")
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	public static MessageWindow Window(string name = "Window", bool open = false)
	{
		MessageWindow window = Add<MessageWindow>(null, name);
		window.titleLabel = Add<UILabel>(window.gameObject, "Title");
		window.messageLabel = Add<UILabel>(window.gameObject, "Message");
		// Only the flag is set, so a window can start shown without calling Open.
		window.openFlag = open;
		return window;
	}

	// A field the scene sets in the inspector, private ones too.
	public static void Set(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	public static T Get<T>(object target, string field)
	{
		return (T)Field(target, field).GetValue(target);
	}

	/// <summary>
	/// Walks up the base types because DeclaredOnly limits each GetField to fields declared on that
	/// exact type, which lets private fields of base classes be found. Static fields match too. An
	/// unknown name throws ArgumentException carrying the field name.
	/// </summary>
	private static FieldInfo Field(object target, string field)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (info != null)
			{
				return info;
			}
		}
		throw new ArgumentException(field);
	}

	public static List<string> Sounds()
	{
		// Returns the names of the clips played on MainManager's AudioSource, oldest first.
		return MainManager.instance.GetComponent<AudioSource>().played.Select(clip => clip.name).ToList();
	}
}
