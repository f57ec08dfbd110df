/*
 * Shows the player's chance points as up to five heart sprites and animates spending and buying
 * them. Start clones five hearts from a template, and Update shows or hides them each frame
 * against SaveData's chancePoint and marks free play. PlayAnimation flies a copy of the top heart
 * to a target. When that flight ends, iTween calls PlayParticle, which later calls the caller's
 * named method on the caller's object. A separate path, requested through the static
 * BuyHeartAnimeFlag, slides purchased hearts into place, and the static HeartAnimeNum counts the
 * slides still running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Heart : MonoBehaviour
{
	private void Start()
	{
		// Builds five hearts and five frames, all placed at the template's local position under
		// the template's parent; heartFrameTemp keeps only the last frame created.
		for (int i = 0; i < 5; i++)
		{
			this.heartList.Add(UnityEngine.Object.Instantiate<UISprite>(this.heartBase));
			this.heartFrameTemp = UnityEngine.Object.Instantiate<UISprite>(this.heartFrame);
			this.pos = this.heartBase.transform.localPosition;
			this.heartList[i].transform.parent = this.heartBase.transform.parent;
			this.heartList[i].transform.localScale = this.heartBase.transform.localScale;
			this.heartList[i].transform.localRotation = this.heartBase.transform.localRotation;
			this.heartList[i].transform.localPosition = this.pos;
			this.heartList[i].name = "heart_" + (i + 1);
			this.heartFrameTemp.transform.parent = this.heartBase.transform.parent;
			this.heartFrameTemp.transform.localScale = this.heartBase.transform.localScale;
			this.heartFrameTemp.transform.localRotation = this.heartBase.transform.localRotation;
			this.heartFrameTemp.transform.localPosition = this.pos;
			this.heartFrameTemp.name = "heart_frame_" + (i + 1);
			// A heart stays hidden when its 1-based slot exceeds the saved chance points, e.g.
			// chancePoint 2 leaves heart_3 to heart_5 hidden.
			if (SaveData.instance.data.chancePoint < i + 1)
			{
				this.heartList[i].gameObject.SetActive(false);
			}
		}
		// The templates are hidden once cloned so only the copies show.
		this.heartBase.gameObject.SetActive(false);
		this.heartFrame.gameObject.SetActive(false);
		this.InitBuyHeart();
	}

	public void Free()
	{
		// Nothing in this class clears free, so once set it stays set for the life of the object.
		this.free = true;
	}

	private void Update()
	{
		if (SaveData.instance != null && SaveData.instance.data != null)
		{
			// stageFree follows the saved timer every frame, so it turns off as soon as the timer
			// is no longer above zero.
			this.stageFree = (SaveData.instance.data.stageFreeTimer > 0f);
		}
		for (int i = 0; i < 5; i++)
		{
			if (SaveData.instance.data.chancePoint < i + 1)
			{
				this.heartList[i].gameObject.SetActive(false);
			}
			else
			{
				this.heartList[i].gameObject.SetActive(true);
				// Copies this heart's x to the free marker; the loop runs upward, so the marker
				// ends beside the highest visible heart, e.g. heart_3 when chancePoint is 3.
				this.pos = this.heartFree.transform.localPosition;
				this.pos.x = this.heartList[i].transform.localPosition.x;
				this.heartFree.transform.localPosition = this.pos;
			}
		}
		if (this.free || this.stageFree)
		{
			// During free play the first heart is forced visible, even when chancePoint is 0.
			this.heartList[0].gameObject.SetActive(true);
		}
		if (this.heartFree != null)
		{
			this.heartFree.gameObject.SetActive(this.free || this.stageFree);
		}
		this.UpdateBuyHeart();
	}

	public void PlayAnimation(GameObject targetObject, string targetFunc, GameObject fallTarget, bool free)
	{
		this.targetObject = targetObject;
		this.targetFunc = targetFunc;
		this.fallTarget = fallTarget;
		if (!this.animeFilter.activeSelf)
		{
			this.animeFilter.SetActive(true);
		}
		// Picks the topmost filled heart, clamped to the list: chancePoint 0 gives index 0 and
		// chancePoint 7 gives index 4.
		int index = SaveData.instance.data.chancePoint - 1;
		if (index < 0)
		{
			index = 0;
		}
		else if (index >= this.heartList.Count)
		{
			index = this.heartList.Count - 1;
		}
		this.moveHeart = UnityEngine.Object.Instantiate<UISprite>(this.heartList[index]);
		this.moveHeart.transform.parent = this.heartList[index].transform.parent;
		this.moveHeart.transform.localScale = this.heartList[index].transform.localScale;
		this.moveHeart.transform.localRotation = this.heartList[index].transform.localRotation;
		this.moveHeart.transform.localPosition = this.heartList[index].transform.localPosition;
		this.moveHeart.name = "heart_" + (index + 1) + "_copy";
		this.moveHeart.gameObject.SetActive(true);
		// In free play the flying copy uses sprite "life_0" and the row heart stays visible;
		// otherwise the row heart is made fully transparent, so the point looks spent.
		if (free || this.stageFree)
		{
			this.moveHeart.spriteName = "life_0";
		}
		else
		{
			this.heartList[index].alpha = 0f;
		}
		this.pos = this.moveHeart.transform.localPosition;
		// z -500 puts the loop particle in front of the sprites, and parenting it to the copy
		// makes it follow the flight.
		this.pos.z = -500f;
		this.heartLoopParticle.transform.localPosition = this.pos;
		this.heartLoopParticle.transform.parent = this.moveHeart.transform;
		this.heartLoopParticle.Play();
		this.moveHeart.depth = 30;
		// Flies to the target's world x and y in 1.25 s while the scale tween below triples the
		// size; on completion iTween calls PlayParticle on this GameObject.
		iTween.MoveTo(this.moveHeart.gameObject, iTween.Hash(new object[]
		{
			"x",
			fallTarget.transform.position.x,
			"y",
			fallTarget.transform.position.y,
			"time",
			1.25f,
			"oncomplete",
			"PlayParticle",
			"oncompletetarget",
			base.gameObject,
			"easetype",
			iTween.EaseType.easeInOutCubic
		}));
		iTween.ScaleTo(this.moveHeart.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.moveHeart.transform.localScale.x * 3f,
			"y",
			this.moveHeart.transform.localScale.y * 3f,
			"z",
			this.moveHeart.transform.localScale.z * 3f,
			"time",
			1.25f,
			"easetype",
			iTween.EaseType.easeInCubic
		}));
	}

	public void PlayParticle()
	{
		this.StartParticle(this.moveHeart.gameObject);
		MainManager.instance.PlaySound(MainManager.SoundType.HeatSound);
		// Spins to 720 degrees in 0.3 s and then calls targetFunc by name on targetObject, while
		// the separate 1.5 s tween shrinks the heart to zero, so the callback fires before the
		// shrink ends.
		iTween.RotateTo(this.moveHeart.gameObject, iTween.Hash(new object[]
		{
			"z",
			720,
			"time",
			0.3f,
			"oncomplete",
			this.targetFunc,
			"oncompletetarget",
			this.targetObject
		}));
		iTween.ScaleTo(this.moveHeart.gameObject, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"z",
			0,
			"time",
			1.5f
		}));
	}

	private void StartParticle(GameObject target)
	{
		// Places the burst particle under the target's parent at the target's local position,
		// pushed forward to z -500.
		this.heartParticle.transform.parent = target.transform.parent;
		this.pos = target.transform.localPosition;
		this.pos.z = -500f;
		this.heartParticle.transform.localPosition = this.pos;
		this.heartParticle.Play();
	}

	public static bool BuyHeartAnimeFlag
	{
		get
		{
			return Heart.buyHeartAnimeFlag;
		}
		set
		{
			// A true value is kept only in the "Cage" and "StageSelect000" scenes and dropped
			// elsewhere; false always clears the flag.
			if (value)
			{
				if (Application.loadedLevelName == "Cage" || Application.loadedLevelName == "StageSelect000")
				{
					Heart.buyHeartAnimeFlag = true;
				}
			}
			else
			{
				Heart.buyHeartAnimeFlag = false;
			}
		}
	}

	private void InitBuyHeart()
	{
		// Clears the pending count and hides every buy heart so none shows before a purchase.
		Heart.HeartAnimeNum = 0;
		for (int i = 0; i < this.buyHeartList.Count; i++)
		{
			if (this.buyHeartList[i] != null)
			{
				this.buyHeartList[i].gameObject.SetActive(false);
			}
		}
	}

	private void UpdateBuyHeart()
	{
		if (Heart.BuyHeartAnimeFlag)
		{
			// The flag is cleared before the animation starts, so each request plays only once.
			Heart.BuyHeartAnimeFlag = false;
			this.BuyHeartAnime();
		}
	}

	private void BuyHeartAnime()
	{
		// addNum from the Life item entry sets both how many hearts slide and the pending count.
		int addNum = BuyDiamondButton.itemList[(int)BuyDiamondButton.ItemType.Life].addNum;
		Heart.HeartAnimeNum = addNum;
		for (int i = 0; i < addNum; i++)
		{
			if (this.buyHeartList.Count > i)
			{
				if (this.buyHeartList[i] != null)
				{
					this.buyHeartList[i].gameObject.SetActive(true);
					this.pos = this.heartBase.transform.localPosition;
					// Each heart starts one more heart height below the template: with height 40
					// and template y 100, hearts start at 60, 20 and -20, then move to local y 0,
					// each starting 0.2 s after the one before.
					this.pos.y -= this.heartBase.height * (i + 1);
					this.buyHeartList[i].gameObject.transform.localPosition = this.pos;
					iTween.MoveTo(this.buyHeartList[i].gameObject, iTween.Hash(new object[]
					{
						"y",
						0f,
						"islocal",
						true,
						"time",
						0.5f,
						"delay",
						i * 0.2f,
						"easetype",
						iTween.EaseType.easeInCirc,
						"oncomplete",
						"PlaySound",
						"oncompletetarget",
						base.gameObject
					}));
				}
			}
		}
	}

	private void PlaySound()
	{
		// Called by iTween as each slide ends: plays the sound, restarts the burst particle and
		// counts one slide down, never below zero.
		MainManager.instance.PlaySound(MainManager.SoundType.HeatSound);
		this.buyHeartParticle.Clear();
		this.buyHeartParticle.Play();
		Heart.HeartAnimeNum--;
		if (Heart.HeartAnimeNum <= 0)
		{
			Heart.HeartAnimeNum = 0;
		}
	}

	public GameObject animeFilter;

	public UISprite heartBase;

	public UISprite heartFrame;

	public UISprite heartFree;

	private GameObject fallTarget;

	public ParticleSystem heartParticle;

	public ParticleSystem heartLoopParticle;

	/// <summary>
	/// Scratch vector shared by every method for position math; each use writes it before reading
	/// it.
	/// </summary>
	private Vector3 pos;

	private UISprite heartFrameTemp;

	private UISprite moveHeart;

	public bool free;

	public bool stageFree;

	private GameObject targetObject;

	private string targetFunc;

	/// <summary>
	/// The five cloned hearts, where index i stands for chance point i + 1.
	/// </summary>
	private List<UISprite> heartList = new List<UISprite>();

	[SerializeField]
	private ParticleSystem buyHeartParticle;

	[SerializeField]
	private List<UISprite> buyHeartList = new List<UISprite>();

	/// <summary>
	/// Buy-heart slides not yet finished; set by BuyHeartAnime and lowered by PlaySound.
	/// </summary>
	public static int HeartAnimeNum = 0;

	private static bool buyHeartAnimeFlag;
}
