/*
 * Builds and shows a stage's goal text before play. Open returns early for endless events and for
 * listed tutorial stages the save has not reached yet. Otherwise it appends one localized line for
 * each goal that BlockManager and StageModeManager report, sizes the background to the text and
 * opens the MessageWindow if any text was added. Update clears the window's open flag after a
 * fixed time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class MissionWindow : MonoBehaviour
{
	private void Start()
	{
	}

	public void Open()
	{
		if (StageData.EndlessEventFlag)
		{
			return;
		}
		int stageNumber = WorldManager.GetStageNumber();
		for (int i = 0; i < this.TutorialStageList.Count; i++)
		{
			// A listed stage is skipped while its number exceeds the count of entries in
			// stageStars, e.g. stage 5 returns here with four entries and continues with five.
			if (this.TutorialStageList[i] == stageNumber && this.TutorialStageList[i] > SaveData.instance.data.stageStars.Count)
			{
				return;
			}
		}
		for (int j = 0; j < this.TutorialDifficultStageList.Count; j++)
		{
			// The same check for hard mode, against the difficult star list.
			if (this.TutorialDifficultStageList[j] == stageNumber && this.TutorialDifficultStageList[j] > SaveData.instance.stageStarsData.difficult.Count)
			{
				return;
			}
		}
		if (this.blockManager.plateTotal > 0)
		{
			// Lines are appended, so any text already in the label stays in front of the goals.
			this.window.text += LocalizationCustom.Get("366", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.clearBlockExist > 0)
		{
			// A blank line goes between goals only after the first, so the text never starts with
			// newlines.
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("367", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.enemyTotal > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("368", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.flowerNeed > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("369", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.colorflowerNeed > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("808", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.ribbonTotal > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("370", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.loopPlateTotal > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("371", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.blockManager.cloverNeed > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("667", LocalizationCustom.LocalizeType.Normal);
		}
		int colorRestTotal = 0;
		// The color goal counts when the remaining totals across all colors add up to more than
		// zero.
		for (int k = 0; k < this.stageModeManager.colorRestTotals.Count; k++)
		{
			colorRestTotal += this.stageModeManager.colorRestTotals[k];
		}
		if (colorRestTotal > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("372", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.stageModeManager.scoreStar1 > 0)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			this.window.text += LocalizationCustom.Get("373", LocalizationCustom.LocalizeType.Normal);
		}
		if (this.stageModeManager.timeGauge.maxTime > 0f)
		{
			if (!string.IsNullOrEmpty(this.window.text))
			{
				this.window.text += "\n\n";
			}
			// The time-limit line starts with the [FF0000] color tag, so the label shows it in
			// red.
			this.window.text = this.window.text + "[FF0000]" + LocalizationCustom.Get("374", LocalizationCustom.LocalizeType.Normal);
		}
		Regex regex = new Regex("\n");
		int count = regex.Matches(this.window.text).Count;
		// Height grows by 15 per newline: three goals give four newlines and a height of 260.
		this.backGround.height = count * 15 + 200;
		// The birds move 7.5 on every call, the top pair up and the bottom pair down, so calling
		// Open twice moves them twice.
		this.bird1.transform.localPosition += Vector3.up * 7.5f;
		this.bird2.transform.localPosition += Vector3.up * 7.5f;
		this.bird3.transform.localPosition += Vector3.down * 7.5f;
		this.bird4.transform.localPosition += Vector3.down * 7.5f;
		// The sound plays and the window opens only when at least one goal line was written.
		if (!string.IsNullOrEmpty(this.window.text))
		{
			MainManager.instance.PlaySound(MainManager.SoundType.Mission);
			this.window.Open();
		}
	}

	private void Update()
	{
		// timer counts from when the component starts updating, not from Open, so openFlag is
		// cleared once 2 s have passed since then.
		this.timer += Time.deltaTime;
		if (this.window.openFlag && this.timer >= closeTime)
		{
			this.window.openFlag = false;
		}
	}

	public MessageWindow window;

	public BlockManager blockManager;

	public StageModeManager stageModeManager;

	public UILabel bossLabel;

	public UISprite backGround;

	public GameObject bird1;

	public GameObject bird2;

	public GameObject bird3;

	public GameObject bird4;

	private float timer;

	private const float closeTime = 2f;

	/// <summary>
	/// Stage numbers whose goal text is held back until stageStars holds at least that many
	/// entries.
	/// </summary>
	private readonly List<int> TutorialStageList = new List<int>
	{
		1,
		2,
		3,
		4,
		5,
		6,
		7,
		8,
		10,
		15,
		37,
		336,
		378,
		403
	};

	private readonly List<int> TutorialDifficultStageList = new List<int>
	{
		1
	};
}
