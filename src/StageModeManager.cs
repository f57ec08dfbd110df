using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of the stage being played: colours to clear, score and time limit.
/// </summary>
public class StageModeManager : MonoBehaviour
{
	public class TimeGauge
	{
		public float maxTime;
	}

	public List<int> colorRestTotals = new List<int>();

	public int scoreStar1;

	public TimeGauge timeGauge = new TimeGauge();

	/// <summary>
	/// Sets cat to the master cat that stage stageNo gives; with none, cat is left as it is.
	/// </summary>
	public static void InitMstCat(ref Mst_Cat cat, int stageNo)
	{
		Mst_Cat found = SaveData.instance.mst_catList.Find(mstCat => mstCat.stage_no == stageNo);
		if (found != null)
		{
			cat = found;
		}
	}
}
