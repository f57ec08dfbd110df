using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world being played and its current stage.
/// </summary>
public class WorldManager : MonoBehaviour
{
	public enum Mode
	{
		GameStart,
		Normal,
		Difficult
	}

	public static Mode worldMode;

	// How many stages each mode has, by Mode.
	public static int[] stageTotal = { 400, 400, 100 };

	private static int stageNumber = 1;

	/// <summary>
	/// The stars of each cleared stage of the current mode, stage 1 first.
	/// </summary>
	public static List<int> GetStageStars()
	{
		return (worldMode == Mode.Difficult) ? SaveData.instance.stageStarsData.difficult : SaveData.instance.data.stageStars;
	}

	public static int GetStageStarsCount()
	{
		return GetStageStars().Count;
	}

	public static int GetStageNumber()
	{
		return stageNumber;
	}

	public static void SetStageNumber(int number)
	{
		stageNumber = number;
	}

	public static string GetStageName()
	{
		return worldMode.ToString();
	}

	public static int GetStageTotal()
	{
		return stageTotal[(int)worldMode];
	}
}
