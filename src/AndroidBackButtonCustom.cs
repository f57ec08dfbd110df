using UnityEngine;

/// <summary>
/// Android's back key; it is ignored while noBackKeyFlag is set.
/// </summary>
public class AndroidBackButtonCustom : MonoBehaviour
{
	public static bool noBackKeyFlag;
}
