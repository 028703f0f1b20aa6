// Stand-in for 2D Toolkit's tk2dSpriteDefinition: one sprite of a collection, its name and its corner geometry.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	public Vector3[] positions;
	public Vector2[] uvs;
	public Vector3[] normals;
	public Vector4[] tangents;

	// A sprite whose art is missing: four corners, all at the origin, like a blank placeholder.
	internal static tk2dSpriteDefinition Blank(string name)
	{
		tk2dSpriteDefinition def = new tk2dSpriteDefinition();
		def.name = name;
		def.positions = new Vector3[4];
		def.uvs = new Vector2[4];
		return def;
	}
}
