using UnityEngine;

/// <summary>
/// The blocks of the stage being played and the goals they set.
/// </summary>
public class BlockManager : MonoBehaviour
{
	// The items a stage can be started with.
	public enum Type
	{
		Bomb,
		CrossRelease,
		SameColorRelease,
		AddTime
	}

	public int plateTotal;

	public int clearBlockExist;

	public int enemyTotal;

	public int flowerNeed;

	public int colorflowerNeed;

	public int ribbonTotal;

	public int loopPlateTotal;

	public int cloverNeed;
}
