using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wheel game; the game server's answer fills the information of each mode.
/// </summary>
public class WheelGame : MonoBehaviour
{
	public enum GameMode
	{
		Normal,
		Premium
	}

	public class GameInformation
	{
		public List<GachaTest.RouletteList> roulette_list = new List<GachaTest.RouletteList>();
	}

	// Indexed by GameMode.
	public static List<GameInformation> GameInformationList = new List<GameInformation>();

	public static bool CheckInformation(GameMode mode)
	{
		return (int)mode < GameInformationList.Count && GameInformationList[(int)mode] != null;
	}
}
