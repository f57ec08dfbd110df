using UnityEngine;

/// <summary>
/// A cat on screen: its sprite follows its motion, and it faces left or right.
/// </summary>
public class CatManager : MonoBehaviour
{
	public enum MotionType
	{
		Sleep,
		Walk,
		Run
	}

	// How often the held-item check has run; the feeling prompt resets it.
	public static int CheckHaveItemCount;

	public UISprite sprite;

	public int catNo = 1;

	public MotionType motionType;

	private Vector3 defaultScale = Vector3.one;

	// The scale the cat has in the scene is its default one.
	private void Awake()
	{
		defaultScale = transform.localScale;
	}

	public static string GetImageName(int no, int frame)
	{
		return "cat_" + no + "_" + frame;
	}

	// Each motion has its own frame: Sleep 1, Walk 2, Run 3.
	public void ChangeMotion(MotionType type)
	{
		motionType = type;
		sprite.spriteName = GetImageName(catNo, (int)type + 1);
	}

	/// <summary>
	/// 1 faces the default way, -1 the other.
	/// </summary>
	public void SetDirection(int direction)
	{
		transform.localScale = new Vector3(defaultScale.x * direction, defaultScale.y, defaultScale.z);
	}

	public void SetDefaultScale()
	{
		transform.localScale = defaultScale;
	}

	/// <summary>
	/// Shows the cat the user has set in cage 1.
	/// </summary>
	public void ChangeCatCage()
	{
		catNo = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, ORMAccess.UseFlagType.Cage1).item_id;
		sprite.atlas = MainManager.instance.catAtlasList.GetAtlas(catNo);
		sprite.spriteName = GetImageName(catNo, (int)motionType + 1);
	}
}
