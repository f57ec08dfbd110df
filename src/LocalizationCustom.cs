/*
 * Looks up display text by id in a JSON table of string arrays; the table is read from Resources
 * on first use and then kept in a static dictionary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Text by id from the table in Resources/localization, Japanese or English by Global.country.
/// </summary>
public class LocalizationCustom
{
	public enum LocalizeType
	{
		Normal,
		Button
	}

	private static Dictionary<string, string[]> table;

	public static string Get(string id, LocalizeType type = LocalizeType.Normal)
	{
		if (table == null)
		{
			TextAsset textAsset = Resources.Load("localization", typeof(TextAsset)) as TextAsset;
			table = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(textAsset.text);
		}
		string[] texts;
		if (!table.TryGetValue(id, out texts))
		{
			// An id missing from the table comes back unchanged as its own text.
			return id;
		}
		// Each entry holds the Japanese text at index 0 and the English text at index 1.
		return texts[Japanese(type) ? 0 : 1];
	}

	public static bool Japanese(LocalizeType type)
	{
		return Global.country == "JP";
	}
}
