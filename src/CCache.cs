using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Byte cache by key (the texture cache of MGASClient is keyed by URL). Entries are kept in memory;
/// a persistent cache also writes each one to a file under persistentDataPath/name, named by the
/// MD5 of its key, so it is found again after a restart.
/// </summary>
public class CCache : CBaseDisposable
{
	Dictionary<string, byte[]> m_memory = new Dictionary<string, byte[]>();
	string m_folder = null;

	public CCache(string name, bool persistent)
	{
		if (persistent)
		{
			m_folder = Path.Combine(Application.persistentDataPath, name);
			if (!Directory.Exists(m_folder))
				Directory.CreateDirectory(m_folder);
		}
	}

	protected override void FreeManagedObjects()
	{
		if (m_memory != null)
		{
			m_memory.Clear();
			m_memory = null;
		}
	}

	public bool isCached(string key)
	{
		if (m_memory.ContainsKey(key))
			return true;

		return m_folder != null && File.Exists(PathOf(key));
	}

	/// <summary>
	/// The stored bytes, or null when the key was never cached or its file cannot be read.
	/// </summary>
	public byte[] load(string key)
	{
		byte[] data;
		if (m_memory.TryGetValue(key, out data))
			return data;

		if (m_folder == null)
			return null;

		try
		{
			data = File.ReadAllBytes(PathOf(key));
		}
		catch (IOException)
		{
			return null;
		}

		m_memory[key] = data;
		return data;
	}

	public void cache(string key, byte[] data)
	{
		if (data == null)
			return;

		m_memory[key] = data;

		if (m_folder != null)
			File.WriteAllBytes(PathOf(key), data);
	}

	string PathOf(string key)
	{
		StringBuilder name = new StringBuilder();
		using (MD5 md5 = MD5.Create())
		{
			foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(key)))
				name.Append(b.ToString("x2"));
		}
		return Path.Combine(m_folder, name.ToString());
	}
}
