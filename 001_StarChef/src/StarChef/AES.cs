using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace StarChef
{
	/// <summary>
	/// A primitive example of AES encryption
	/// </summary> 
	public static class AES
	{
		/// <summary>
		/// Encrypt bytes
		/// </summary> 
		public static byte[] Encrypt(byte[] plainTextBytes, string password )
		{
			// Zero IV
			byte[] Salt	= new byte[16];

			// Key is the password's UTF-8 bytes, zero-padded and limited to 32 bytes
			var KEY =new byte[32];
			// Example: "abc" gives 3 key bytes followed by 29 zeros. Bytes past 32 are dropped, so
			// passwords that share their first 32 bytes give the same key.
			byte [] passBytes = System.Text.Encoding.UTF8.GetBytes(password);
			System.Array.Clear(KEY, 0, KEY.Length);
			System.Array.Copy(passBytes, KEY, Math.Min(passBytes.Length, KEY.Length));

			System.Array.Clear(Salt, 0, Salt.Length);
			byte[] cipherBytes = null;
			using (var ms = new MemoryStream())
			{
				using (var alg = new RijndaelManaged())
				{
					alg.Mode = CipherMode.CBC;
					alg.Padding = PaddingMode.PKCS7;
					alg.Key = KEY;
					alg.IV = Salt;

					using (var cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
					{
						cs.Write( plainTextBytes, 0, plainTextBytes.Length);
						cs.FlushFinalBlock();
						// FlushFinalBlock has already written the padded tail, so the array is
						// complete before cs is disposed.
						cipherBytes = ms.ToArray();
					}
				}
			}

			return cipherBytes;
		}

		// ENCRYPTION / DECRYPTION OVERLOADS //
		// ========================= //

		public static byte[] Decrypt(byte[] data, string key )
		{
			byte[] cleardata = null;

			// Be safe, skip missing or corrupt data.
			if( data != null && data.Length >= 8 ) {
				// Initialize byte buffer
				cleardata = new Byte[data.Length];

				// Zero IV
				byte[] salt = new Byte[16];

				// Key is the key's UTF-8 bytes, zero-padded and limited to 32 bytes
				var KEY =new byte[32];
				// The key must be derived byte for byte as in Encrypt.
				byte [] passBytes = System.Text.Encoding.UTF8.GetBytes(key);
				System.Array.Clear(KEY, 0, KEY.Length);
				System.Array.Copy(passBytes, KEY, Math.Min(passBytes.Length, KEY.Length));

				System.Array.Clear(salt, 0, salt.Length);

				using (var alg = new RijndaelManaged())
				{
					alg.Mode = CipherMode.CBC;
					alg.Padding = PaddingMode.PKCS7;
					alg.Key = KEY;
					alg.IV = salt;

					using (var dec = alg.CreateDecryptor())
					{
						using (var ms = new MemoryStream(data))
						{
							using (var cs = new CryptoStream(ms, dec, CryptoStreamMode.Read))
							{
								// The count returned by Read isn't kept. The array keeps the
								// ciphertext length, so everything past the plaintext stays zero.
								cs.Read(cleardata, 0, cleardata.Length);
							}
						}
					}
				}
			}

			return cleardata; // Whatever we have...
		}
	}
}
