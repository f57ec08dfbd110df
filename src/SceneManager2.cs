using UnityEngine;

/// <summary>
/// Loads scenes by name.
/// </summary>
public class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance;

	private void Awake()
	{
		instance = this;
	}

	public void Load(string scene)
	{
		Application.LoadLevel(scene);
	}
}
