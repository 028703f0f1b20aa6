// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: a sprite collection that keeps its sprite definitions and looks them up by name.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	static tk2dSpriteCollectionData placeholder;

	// The collection a sprite uses when none is assigned: its art is missing, so it is a blank one
	// shared by all such sprites, and sprite ids taken from one of them hold for the others.
	internal static tk2dSpriteCollectionData Placeholder
	{
		get
		{
			if (placeholder == null)
			{
				GameObject go = new GameObject("tk2dSpriteCollectionData");
				DontDestroyOnLoad(go);
				placeholder = go.AddComponent<tk2dSpriteCollectionData>();
			}
			return placeholder;
		}
	}

	// A name the collection does not hold yet stands for missing art: it gets a blank definition,
	// so the id stays the same on each lookup and the name reads back.
	internal int GetSpriteIdByName(string name)
	{
		if (name == null)
		{
			return -1;
		}
		for (int i = 0; i < spriteDefinitions.Count; i++)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		spriteDefinitions.Add(tk2dSpriteDefinition.Blank(name));
		return spriteDefinitions.Count - 1;
	}

	internal bool IsValidSpriteId(int id)
	{
		return id >= 0 && id < spriteDefinitions.Count;
	}

	internal tk2dSpriteDefinition GetDefinition(int id)
	{
		return IsValidSpriteId(id) ? spriteDefinitions[id] : null;
	}
}
