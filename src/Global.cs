/// <summary>
/// The player's country code; "JP" picks Japanese text.
/// </summary>
public class Global
{
	public static string country = "JP";
}
