using UnityEngine;

/// <summary>
/// The furniture shop window.
/// </summary>
public class ShopWindow : MonoBehaviour
{
	public MessageWindow window;

	public GameObject tab;

	public void SetTabOpen()
	{
		window.Open();
		tab.SetActive(true);
	}
}
