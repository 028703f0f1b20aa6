using UnityEngine;

/// <summary>
/// A picture that failed to load comes back from WWW as the engine's 8x8 question-mark texture;
/// isBogus tells it (or a missing one) from a real picture.
/// </summary>
public static class TextureBogusExtensions
{
	public static bool isBogus(this Texture2D tex)
	{
		return tex == null || (tex.width == 8 && tex.height == 8);
	}
}
