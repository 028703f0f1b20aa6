// Stand-in for the SysFont plug-in's SysFontText: text drawn with the device's system font on a quad; keeps its text and settings, drawing is plain.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SysFontText : MonoBehaviour
{
	public enum PivotAlignment { TopLeft, Center }

	[SerializeField] string _text = "";
	[SerializeField] int _fontSize;
	[SerializeField] bool _isBold;
	[SerializeField] bool _isOutLine;
	[SerializeField] int _maxWidthPixels;
	[SerializeField] SysFont.Alignment _alignment = SysFont.Alignment.Left;
	[SerializeField] PivotAlignment _pivot = PivotAlignment.Center;
	[SerializeField] Color _fontColor = Color.white;
	[SerializeField] Color _outColor = Color.black;

	public string Text
	{
		get { return _text; }
		// Setting the text here only stores it, with null kept as empty; the plug-in's SysFontText
		// also draws the text again with the system font, which this stub never does.
		set { _text = value ?? ""; }
	}

	public int FontSize
	{
		get { return _fontSize; }
		set { _fontSize = value; }
	}

	public bool IsBold
	{
		get { return _isBold; }
		set { _isBold = value; }
	}

	public bool IsOutLine
	{
		get { return _isOutLine; }
		set { _isOutLine = value; }
	}

	public int MaxWidthPixels
	{
		get { return _maxWidthPixels; }
		set { _maxWidthPixels = value; }
	}

	public SysFont.Alignment Alignment
	{
		get { return _alignment; }
		set { _alignment = value; }
	}

	public PivotAlignment Pivot
	{
		get { return _pivot; }
		set { _pivot = value; }
	}

	public Color FontColor
	{
		get { return _fontColor; }
		set { _fontColor = value; }
	}

	public Color OutColor
	{
		get { return _outColor; }
		set { _outColor = value; }
	}
}
