// Stand-in for the AdColony ad SDK: Configure records what it was given; no ads are served.
public static class AdColony
{
	public static string appVersion;

	public static string appId;

	public static string[] zoneIds;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		AdColony.appVersion = appVersion;
		AdColony.appId = appId;
		AdColony.zoneIds = zoneIds;
	}
}
