/*
 * Drives a bed furniture piece: plays a sound about once a second while its cage reports a
 * sleeping cat, and starts or resets a scale tween.
 */
using UnityEngine;

public class BedManager : FurnitureManager
{
	public TweenScale tweenScale;

	private float sePlayTime;

	private void Start()
	{
		Init();
		ChangeSprite(itemNo);
	}

	private new void Update()
	{
		if (stationaryMove != null && stationaryMove.cageManager != null && stationaryMove.cageManager.CheckBedSleepCat())
		{
			// The timer starts at zero, so the first sound plays only after a full second of
			// sleep.
			if (sePlayTime > 1f)
			{
				MainManager.instance.PlaySound(MainManager.SoundType.FatHouse);
				sePlayTime = 0f;
			}
			sePlayTime += Time.deltaTime;
		}
	}

	public void Reset()
	{
		tweenScale.enabled = true;
		MainManager.instance.PlaySound(MainManager.SoundType.FatHouse);
	}

	public void End()
	{
		base.transform.localScale = Vector3.one;
		tweenScale.from = Vector3.one;
		tweenScale.enabled = false;
	}
}
