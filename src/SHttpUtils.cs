using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Helpers of the store and payment screens: the request checksum, child lookup by name and
/// moving a window's objects to a camera's layer. The child lookups also serve as GameObject
/// extensions.
/// </summary>
public static class SHttpUtils
{
	/// <summary>
	/// Lower-case hex MD5 of the UTF-8 request text, sent beside it so the server can check it.
	/// </summary>
	public static string checkSum(string szRequest)
	{
		StringBuilder sb = new StringBuilder();
		using (MD5 md5 = MD5.Create())
		{
			foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(szRequest)))
				sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// The first object named name under parent, searched depth first; null when there is none.
	/// </summary>
	public static GameObject GetChildComponent(this GameObject parent, string name)
	{
		if (parent == null)
			return null;

		Transform found = FindChild(parent.transform, name);
		return found != null ? found.gameObject : null;
	}

	public static T GetChildComponent<T>(this GameObject parent, string name) where T : Component
	{
		GameObject child = GetChildComponent(parent, name);
		return child != null ? child.GetComponent<T>() : null;
	}

	static Transform FindChild(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
				return child;

			Transform found = FindChild(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void ChangeLayersRecursively(Transform trans, int layer)
	{
		trans.gameObject.layer = layer;
		for (int i = 0; i < trans.childCount; i++)
		{
			ChangeLayersRecursively(trans.GetChild(i), layer);
		}
	}
}
