using UnityEngine;

namespace Cross
{
	/// <summary>
	/// Builds textures from image bytes bundled as TextAssets.
	/// </summary>
	public class TextureCustom
	{
		public static Texture2D ToTexture2D(TextAsset bytes, FilterMode filterMode)
		{
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(bytes.bytes);
			texture.filterMode = filterMode;
			return texture;
		}
	}
}
