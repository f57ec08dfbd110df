/*
 * Lays out a row of Prize clones for the configured wheel game mode, one for each usable entry in
 * that mode's roulette list, and then hides the template.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrizeList : MonoBehaviour
{
	private void Start()
	{
		// Nothing is built when the template is missing or the mode's information check fails.
		if (this.prize == null || !WheelGame.CheckInformation(this.gameMode))
		{
			return;
		}
		int idx = (int)this.gameMode;
		Prize clone = null;
		this.prizeList.Clear();
		for (int i = 0; i < WheelGame.GameInformationList[idx].roulette_list.Count; i++)
		{
			if (WheelGame.GameInformationList[idx].roulette_list[i] != null && WheelGame.GameInformationList[idx].roulette_list[i].piece_id > 0)
			{
				clone = UnityEngine.Object.Instantiate<Prize>(this.prize);
				clone.transform.name = "Prize" + (i + 1);
				clone.transform.parent = this.prize.transform.parent;
				clone.transform.localScale = this.prize.transform.localScale;
				clone.transform.localEulerAngles = this.prize.transform.localEulerAngles;
				this.pos = this.prize.transform.localPosition;
				// The offset uses the count already added, not i, so skipped entries leave no gap:
				// valid entries 0 and 2 sit at 0 and 70 and are named Prize1 and Prize3.
				this.pos.x += DistanceX * this.prizeList.Count;
				clone.transform.localPosition = this.pos;
				clone.roulette_list = WheelGame.GameInformationList[idx].roulette_list[i];
				this.prizeList.Add(clone);
			}
		}
		this.prize.gameObject.SetActive(false);
	}

	private void Update()
	{
	}

	[SerializeField]
	private WheelGame.GameMode gameMode;

	[SerializeField]
	private Prize prize;

	[SerializeField]
	private List<Prize> prizeList = new List<Prize>();

	private const float DistanceX = 70f;

	private Vector3 pos;
}
