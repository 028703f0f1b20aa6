// Stand-in for 2D Toolkit's tk2dFontData: a bitmap font's line height and the advance of each character it holds.
using System.Collections.Generic;
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
	public float lineHeight;
	public Dictionary<char, float> charAdvances = new Dictionary<char, float>();
}
