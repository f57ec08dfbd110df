using UnityEngine;

/// <summary>
/// The stage select screen and its ready window.
/// </summary>
public class StageSelectManager : MonoBehaviour
{
	public class PlayAnalyticsButton
	{
		public string label;
	}

	// True while a ready window is open.
	public static bool ReadyActive;

	// The item chosen first when a stage starts.
	public static BlockManager.Type ItemDefaultUseNo;

	public PlayAnalyticsButton playAnalyticsButton = new PlayAnalyticsButton();

	public MessageWindow readyWindow;

	/// <summary>
	/// Opens the ready window for the icon's stage with the given text, or with the stage's
	/// description when that is null.
	/// </summary>
	public void OpenReadyWindow(StageIcon icon, string text)
	{
		icon.SetStageData();
		readyWindow.titleLabel.text = icon.stageIndex.ToString();
		readyWindow.text = text ?? icon.GetDescriptionText();
		readyWindow.Open();
	}

	private void CloseReadyWindow()
	{
		readyWindow.Close();
		ReadyActive = false;
	}
}
