using UnityEngine;

/// <summary>
/// The wheel game's prizes.
/// </summary>
public class GachaTest : MonoBehaviour
{
	// A roulette entry that is also a piece of a set; piece_id 0 is no piece.
	[System.Serializable]
	public class RouletteList : RouletteManager.RouletteList
	{
		public int piece_id;
	}
}
