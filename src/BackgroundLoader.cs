using UnityEngine;

/// <summary>
/// Loads a background texture from a bundled TextAsset named bgName followed by bgNo, and hides the
/// object when no such asset exists.
/// </summary>
public class BackgroundLoader : MonoBehaviour
{
	public bool init;

	public int bgNo;

	public string bgName;

	public Material material;

	public TextAsset bytes;

	private void Start()
	{
		if (!init)
		{
			return;
		}
		init = false;
		Set();
	}

	public void Set()
	{
		// Before loading the next asset, the previous one, the texture built from it and its
		// material copy are released, so repeated Set calls do not pile up textures or materials.
		if (bytes != null)
		{
			Resources.UnloadAsset(bytes);
			Object.DestroyImmediate(gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture);
			Object.DestroyImmediate(gameObject.GetComponent<Renderer>().sharedMaterial);
		}
		bytes = Resources.Load(bgName + bgNo, typeof(TextAsset)) as TextAsset;
		if (bytes != null)
		{
			// Each load gets its own material copy, so destroying its texture leaves the shared
			// template material untouched.
			gameObject.GetComponent<Renderer>().sharedMaterial = Object.Instantiate(material);
			gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture = Cross.TextureCustom.ToTexture2D(bytes, FilterMode.Bilinear);
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void Set(int bgNo)
	{
		this.bgNo = bgNo;
		Set();
	}
}
