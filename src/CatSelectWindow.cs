using UnityEngine;

/// <summary>
/// The cat select window of the cage.
/// </summary>
public class CatSelectWindow : MonoBehaviour
{
	// Set before loading the Cage scene to open this window on arrival.
	public static bool CatSelectOpenFlag;

	public MessageWindow window;

	private void Start()
	{
		if (CatSelectOpenFlag)
		{
			CatSelectOpenFlag = false;
			window.Open();
		}
	}
}
