/// <summary>
/// Which event the stages belong to; the game server's answer sets them.
/// </summary>
public class StageData
{
	public static bool EndlessEventFlag;

	public static bool OldMapEventFlag;
}
