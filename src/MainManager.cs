using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first object of every scene: loads the save and serves sound, ad settings and the cat
/// atlases.
/// </summary>
public class MainManager : MonoBehaviour
{
	public enum SoundType
	{
		FatHouse,
		SetFood,
		HeatSound,
		Mission,
		CashExchange
	}

	public class AdList
	{
		public class Ad
		{
			public int id;

			public int percentage;
		}

		public List<Ad> ad = new List<Ad>();
	}

	public static MainManager instance;

	// The ad settings; the game server's answer fills them.
	public static AdList adList = new AdList();

	public CatAtlasList catAtlasList;

	public bool catFlag;

	public MessageWindow tapJoyMessageWindow;

	// One clip per SoundType, in its order.
	public List<AudioClip> soundList = new List<AudioClip>();

	private void Awake()
	{
		instance = this;
		// Read once per run; later scenes keep the save in memory.
		if (SaveData.instance == null)
		{
			SaveData.instance = SaveData.Load();
		}
	}

	public void PlaySound(SoundType type)
	{
		GetComponent<AudioSource>().PlayOneShot(soundList[(int)type]);
	}

	public AdList.Ad GetAdFlag(int id)
	{
		return adList.ad.Find(ad => ad.id == id);
	}

	public string GetTweetButtonLabel()
	{
		return LocalizationCustom.Get("tweet", LocalizationCustom.LocalizeType.Button);
	}
}
