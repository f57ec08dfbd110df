using UnityEngine;

/// <summary>
/// The ranking event; the ranking server's answer fills its rewards.
/// </summary>
public class EventRankingManager : MonoBehaviour
{
	public class EventRewardBean
	{
		public int ptNeededEnd;

		public int presentCatId;

		public int presentId;

		public int presentVolume;
	}

	public class EventReward
	{
		public EventRewardBean[] EventRewardBeanList;
	}

	public static EventReward eventReward;
}
