// Stand-in for NGUI's widgets and panel (UIWidget, UILabel, UISprite, UITexture, UIPanel, UISpriteAnimation): they keep what is set on them; drawing is plain.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Top }

	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;

	[SerializeField] Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	// The colour's alpha, as NGUI keeps it.
	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	// Left, bottom, right and top of the widget around its pivot, in its own units.
	public Vector4 drawingDimensions
	{
		get
		{
			float top = pivot == Pivot.Top ? 0f : height * 0.5f;
			return new Vector4(-width * 0.5f, top - height, width * 0.5f, top);
		}
	}

	// No atlas and no pixels: the size stays as it is.
	public virtual void MakePixelPerfect() { }

	// Nothing is drawn, so there is no geometry to rebuild.
	public void Invalidate(bool includeChildren) { }
}

public class UILabel : UIWidget
{
	public int fontSize = 16;
	public int spacingX;

	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;

	[SerializeField] float mFill = 1f;

	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public Vector2 clipOffset;
	// Centre (x, y) and size (z, w) of the clipped area; a zero size means the panel does not clip.
	public Vector4 baseClipRegion;

	[SerializeField] float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// How far content spanning min..max must move to sit inside the clipped area.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		if (baseClipRegion.z <= 0f || baseClipRegion.w <= 0f) return Vector3.zero;
		float cx = baseClipRegion.x + clipOffset.x;
		float cy = baseClipRegion.y + clipOffset.y;
		float hw = baseClipRegion.z * 0.5f;
		float hh = baseClipRegion.w * 0.5f;
		return new Vector3(Constrain(min.x, max.x, cx - hw, cx + hw), Constrain(min.y, max.y, cy - hh, cy + hh), 0f);
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		if (max - min > areaMax - areaMin)
		{
			// Larger than the area: no gap may show at either edge.
			if (min > areaMin) return areaMin - min;
			if (max < areaMax) return areaMax - max;
			return 0f;
		}
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public string namePrefix = "";

	// There is no atlas to take frames from, so a play is only a start time.
	float mStartTime;

	// Starts the animation again from its first frame.
	public void Reset()
	{
		mStartTime = Time.time;
	}
}
