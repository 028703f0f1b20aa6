using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES used by MGASClient to derive a request's signing key. Encrypt only: the result must be the
/// same for the same text and key on both ends, so the key is SHA-256 of the key text and the IV
/// the MD5 of it (AES-256, CBC, PKCS7), given as Base64.
/// </summary>
public class AESCryptographyHelper
{
	public static string Encrypt(string plainText, string key)
	{
		byte[] keyBytes = Encoding.UTF8.GetBytes(key);

		using (Aes aes = Aes.Create())
		using (SHA256 sha = SHA256.Create())
		using (MD5 md5 = MD5.Create())
		{
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = sha.ComputeHash(keyBytes);
			aes.IV = md5.ComputeHash(keyBytes);

			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(plainText);
				return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
			}
		}
	}
}
