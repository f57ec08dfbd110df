// Stand-in for the game's server: SendUserItemsData posts to it, and it keeps each record it
// receives so that a run can read them back.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public static class GameServer
{
	public static readonly List<JObject> received = new List<JObject>();

	public static void Post(JObject record)
	{
		received.Add(record);
	}
}
