using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The master data, read from Resources/mst_cat.
/// </summary>
public class ORMAccessMst
{
	public List<Mst_Cat> GetMstCatAll()
	{
		TextAsset textAsset = Resources.Load("mst_cat", typeof(TextAsset)) as TextAsset;
		return JsonConvert.DeserializeObject<List<Mst_Cat>>(textAsset.text);
	}
}
