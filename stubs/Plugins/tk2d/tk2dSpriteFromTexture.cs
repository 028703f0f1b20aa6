// Stand-in for 2D Toolkit's tk2dSpriteFromTexture: a sprite made from one texture; keeps the texture, drawing is plain.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
	[SerializeField] Texture _texture;

	public Texture texture
	{
		get { return _texture; }
		set { _texture = value; }
	}
}
