/*
 * Shows one map's number and its three-star count over its stage count, and passes its map number
 * to MoveMap when clicked.
 */
using UnityEngine;

public class MoveMapButton : MonoBehaviour
{
	public void Create(int mapNum, int stageNum, int maxNum)
	{
		this.mapNum = mapNum;
		this.mapNumLabel.text = string.Empty + mapNum;
		this.maxNumLabel.text = maxNum + "/" + stageNum;
	}

	public void Click()
	{
		Debug.Log("Click");
		this.moveMap.ClickButton(this.mapNum);
	}

	[HideInInspector]
	public MoveMap moveMap;

	[SerializeField]
	private UILabel mapNumLabel;

	[SerializeField]
	private UILabel maxNumLabel;

	private int mapNum;
}
