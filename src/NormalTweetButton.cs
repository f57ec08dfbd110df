using UnityEngine;

/// <summary>
/// A button that tweets its text.
/// </summary>
public class NormalTweetButton : MonoBehaviour
{
	public string text;
}
