using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The daily login bonus and its roulette list, read from Resources/roulette_list.
/// </summary>
public class LoginBonus : MonoBehaviour
{
	public static T DeserializeRouletteList<T>()
	{
		TextAsset textAsset = Resources.Load("roulette_list", typeof(TextAsset)) as TextAsset;
		return JsonConvert.DeserializeObject<T>(textAsset.text);
	}
}
