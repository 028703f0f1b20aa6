// Stand-in for NGUI's helpers NGUITools (children and layers) and NGUIText (markup stripping).
using System.Text;
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab (a new empty object when there is none) under parent, at its origin, unrotated, unscaled, on its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Puts go and everything below it on the layer.
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		SetChildLayer(go.transform, layer);
	}

	// Puts everything below t (not t itself) on the layer.
	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}
}

public static class NGUIText
{
	static readonly string[] Styles = { "b", "i", "u", "s", "c", "sub", "sup", "-" };

	// The text without its markup: [rrggbb] and [rrggbbaa] colours, [-], [b] [i] [u] [s] [c] [sub] [sup], [url=...] and their [/...] ends.
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			int end = text[i] == '[' ? text.IndexOf(']', i + 1) : -1;
			if (end > i && IsSymbol(text.Substring(i + 1, end - i - 1)))
			{
				i = end + 1;
				continue;
			}
			sb.Append(text[i]);
			i++;
		}
		return sb.ToString();
	}

	static bool IsSymbol(string tag)
	{
		string name = tag.StartsWith("/") ? tag.Substring(1) : tag;
		if (name.StartsWith("url=") && tag == name) return true;
		if (name == "url") return tag != name;
		if (tag == name && (tag.Length == 6 || tag.Length == 8) && IsHex(tag)) return true;
		foreach (string style in Styles)
			if (name == style && (style != "-" || tag == name)) return true;
		return false;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
			if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
		return true;
	}
}
