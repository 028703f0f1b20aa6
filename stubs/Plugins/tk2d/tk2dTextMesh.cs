// Stand-in for 2D Toolkit's tk2dTextMesh: keeps its text, font, colour, scale and max chars; Commit() applies them to the shown text, drawing is plain.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] tk2dFontData _font;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int _maxChars = 16;

	string shownText = "";
	bool dirty = true;

	public string text
	{
		get { return _text; }
		set
		{
			_text = value ?? "";
			dirty = true;
		}
	}

	public tk2dFontData font
	{
		get { return _font; }
		set
		{
			_font = value;
			dirty = true;
		}
	}

	public Color color
	{
		get { return _color; }
		set
		{
			_color = value;
			dirty = true;
		}
	}

	public Vector3 scale
	{
		get { return _scale; }
		set
		{
			_scale = value;
			dirty = true;
		}
	}

	public int maxChars
	{
		get { return _maxChars; }
		set
		{
			_maxChars = value;
			dirty = true;
		}
	}

	// Lays out the text as it is now: what shows is cut to maxChars.
	public void Commit()
	{
		string t = _text;
		shownText = t.Length > _maxChars ? t.Substring(0, Mathf.Max(_maxChars, 0)) : t;
		dirty = false;
	}

	// Changes not committed by the caller are applied before the frame is drawn.
	void LateUpdate()
	{
		if (dirty)
		{
			Commit();
		}
	}

	// Bounds the string would take in this mesh's font and scale, centred on the origin: the sum of
	// its characters' advances wide, one line height per line high. Characters the font does not
	// hold take no room.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		float width = 0f, lineWidth = 0f;
		int lines = 1;
		if (str != null)
		{
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				if (c == '\n')
				{
					lines++;
					lineWidth = 0f;
					continue;
				}
				float advance;
				if (_font != null && _font.charAdvances.TryGetValue(c, out advance))
				{
					lineWidth += advance;
				}
				width = Mathf.Max(width, lineWidth);
			}
		}
		float height = _font != null ? _font.lineHeight * lines : 0f;
		return new Bounds(Vector3.zero, new Vector3(width * _scale.x, height * _scale.y, 0f));
	}
}
