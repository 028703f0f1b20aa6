/*
 * Holds, with no behaviour of its own, everything about one piece of text rendered to a texture:
 * per-platform font names, size and style, alignment, size limits, measured pixel sizes and the
 * resulting Texture2D.
 */
using UnityEngine;

public class IN_SysFontWebTexture
{
    public int              iSorting        = 0;
    public string           AppleFontName;
    public string           AndroidFontName;
    public string           FontName;
    public int              FontSize;
    public bool             IsBold;
    public bool             IsItalic;    
    public SysFont.Alignment Alignment;
    public bool             IsMultiLine;
    public int              MaxWidthPixels;
    public int              MaxHeightPixels;
    public int              WidthPixels;
    public int              HeightPixels;
    public int              TextWidthPixels;
    public int              TextHeightPixels;
    public bool             IsOutLine;
    public Texture2D        Texture;
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public string           Text            = string.Empty;

}
