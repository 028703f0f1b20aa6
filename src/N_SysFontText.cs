using UnityEngine;

/// <summary>
/// NGUI widget showing text drawn with the device's system font (SysFont) as its texture. A
/// change is drawn once, at the end of the frame it was made in.
/// </summary>
public class N_SysFontText : UITexture {
	public IN_SysFontWebTexture sysFont = new IN_SysFontWebTexture();
	/// <summary>
	/// Wraps the text at the widget's width; off, the text runs on one line as wide as it needs.
	/// </summary>
	public bool isWrapTxt = true;
	bool isChanged = true;

	public string Text
	{
		get {
			return sysFont.Text;
		}
		set {
			string t = value ?? string.Empty;
			if(sysFont.Text != t) {
				sysFont.Text = t;
				isChanged = true;
			}
		}
	}

	public Color FontColor
	{
		get {
			return color;
		}
		set {
			color = value;
		}
	}

	public int FontSize
	{
		get {
			return sysFont.FontSize;
		}
		set {
			if(sysFont.FontSize != value) {
				sysFont.FontSize = value;
				isChanged = true;
			}
		}
	}

	public bool IsMultiLine
	{
		get {
			return sysFont.IsMultiLine;
		}
		set {
			if(sysFont.IsMultiLine != value) {
				sysFont.IsMultiLine = value;
				isChanged = true;
			}
		}
	}

	void LateUpdate()
	{
		if(isChanged) {
			isChanged = false;
			updateTexture();
		}
	}

	void updateTexture()
	{
		sysFont.MaxWidthPixels = isWrapTxt ? width : 0;
		// The device font draws into sysFont.Texture; an empty text shows no texture.
		mainTexture = sysFont.Text.Length > 0 ? sysFont.Texture : null;
	}
}
