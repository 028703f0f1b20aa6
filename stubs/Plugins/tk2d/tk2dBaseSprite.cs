// Stand-in for 2D Toolkit's tk2dBaseSprite: keeps its collection, sprite id, colour, scale and sorting order; drawing is plain.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour, tk2dRuntime.ISpriteCollectionForceBuild
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int renderLayer;

	public tk2dSpriteCollectionData Collection
	{
		get
		{
			// With no collection assigned, this stub hands back the shared placeholder collection
			// and keeps it, so the getter never gives null; 2D Toolkit returns the field as it is.
			if (collection == null)
			{
				collection = tk2dSpriteCollectionData.Placeholder;
			}
			return collection;
		}
		set
		{
			if (collection != value)
			{
				collection = value;
				Build();
			}
		}
	}

	public int spriteId
	{
		get { return _spriteId; }
		set
		{
			if (_spriteId != value)
			{
				_spriteId = value;
				Build();
			}
		}
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection.GetDefinition(_spriteId); }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set
		{
			if (_scale != value)
			{
				_scale = value;
				Build();
			}
		}
	}

	public int SortingOrder
	{
		get { return renderLayer; }
		set
		{
			if (renderLayer != value)
			{
				renderLayer = value;
				Renderer r = GetComponent<Renderer>();
				if (r != null)
				{
					r.sortingOrder = value;
				}
			}
		}
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		spriteId = GetSpriteIdByName(spriteName);
	}

	public bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection)
	{
		return Collection == spriteCollection;
	}

	public void ForceBuild()
	{
		Build();
	}

	// Rebuilds the mesh for the current sprite; drawing is plain.
	public virtual void Build()
	{
	}
}
