using System.IO;
using System.Reflection;
using UnityEngine;

public partial class StringPack
{
	/// <summary>
	/// Fills the STRING_ fields with the texts of the client's language (ClientInfo.GetLanguageName),
	/// read from stringpack_<language>.txt in the data folder: one "NAME=text" line per field,
	/// "NAME[i]=text" for a slot of an array field, "\n" for a line break. A field with no line keeps
	/// its text; with no file every field does.
	/// </summary>
	public static void Initialize()
	{
		string path = Path.Combine(Application.persistentDataPath, string.Format("stringpack_{0}.txt", ClientInfo.Instance.GetLanguageName()));
		if (!File.Exists(path))
		{
			Debug.Log("StringPack::Initialize - no texts at " + path);
			return;
		}

		foreach (string line in File.ReadAllLines(path))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0)
				continue;

			string name = line.Substring(0, eq).Trim();
			string text = line.Substring(eq + 1).Replace("\\n", "\n");

			int slot = -1;
			int bracket = name.IndexOf('[');
			if (bracket > 0 && name.EndsWith("]"))
			{
				if (!int.TryParse(name.Substring(bracket + 1, name.Length - bracket - 2), out slot) || slot < 0)
					continue;
				name = name.Substring(0, bracket);
			}

			FieldInfo field = typeof(StringPack).GetField(name, BindingFlags.Public | BindingFlags.Static);
			if (field == null || field.IsLiteral || field.IsInitOnly)
				continue;

			if (slot < 0 && field.FieldType == typeof(string))
			{
				field.SetValue(null, text);
			}
			else if (slot >= 0 && field.FieldType == typeof(string[]))
			{
				string[] texts = (string[])field.GetValue(null);
				if (texts != null && slot < texts.Length)
					texts[slot] = text;
			}
		}
	}
}
