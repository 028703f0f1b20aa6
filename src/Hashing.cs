using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes of the web clients: MD5 sums of cached files (compared with the server's crc) and the
/// HMAC-SHA256 signature of MGASClient's requests.
/// </summary>
public class Hashing
{
	public static string Md5Sum(byte[] bytes)
	{
		using (MD5 md5 = MD5.Create())
		{
			return ToHex(md5.ComputeHash(bytes));
		}
	}

	public static string Md5Sum(string text)
	{
		return Md5Sum(Encoding.UTF8.GetBytes(text));
	}

	/// <summary>
	/// A signing key made from a value unique to the request: hex SHA-256 of its UTF-8 text.
	/// </summary>
	public static string GetHashKeyByUniqueValue(string value)
	{
		using (SHA256 sha = SHA256.Create())
		{
			return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
		}
	}

	/// <summary>
	/// Base64 HMAC-SHA256 of text under key (both UTF-8).
	/// </summary>
	public static string GetHashHMACSHA256OfString(string text, string key)
	{
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
		{
			return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
		}
	}

	static string ToHex(byte[] hash)
	{
		StringBuilder sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
