using UnityEngine;

/// <summary>
/// The stage map and the cat icon that marks the chosen stage.
/// </summary>
public class StageMapManager : MonoBehaviour
{
	public GameObject catIcon;

	public void MoveCatIconPoint(Vector3 pos)
	{
		catIcon.transform.localPosition = pos;
	}
}
