/*
 * Encrypts a string with AES under a key and IV fixed in this class, returning Base64, and Decrypt
 * reverses it. Each call rebuilds both key and IV from Base64, and text decrypts only if it was
 * encrypted with the same pair.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Xss.Busi
{
	public static class XssEncryptor
	{
		private static Byte[] Key {
			get { return Convert.FromBase64String("REPLACE_WITH_BASE64_AES_KEY"); }
		}

		private static Byte[] Iv {
			get { return Convert.FromBase64String("LD5BEt13vXZvpSbEF77liA=="); }
		}

		public static String Encrypt(String data)
		{
			var memoryStream = new MemoryStream();
			using (var aes = new AesManaged()) {
				using (var encryptor = aes.CreateEncryptor(XssEncryptor.Key, XssEncryptor.Iv)) {
					using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
						using (var writer = new StreamWriter(cryptoStream)) {
							writer.Write(data);
						}
					}
				}
			}

			// The memory stream is read here, after disposing the writer has flushed the final
			// padded block through the crypto stream; ToArray still works on the closed memory
			// stream.
			return Convert.ToBase64String(memoryStream.ToArray());
		}

		public static String Decrypt(String data)
		{
			var memoryStream = new MemoryStream(Convert.FromBase64String(data));
			using (var aes = new AesManaged()) {
				using (var decryptor = aes.CreateDecryptor(XssEncryptor.Key, XssEncryptor.Iv)) {
					using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
						using (var reader = new StreamReader(cryptoStream)) {
							return reader.ReadToEnd();
						}
					}
				}
			}
		}
	}
}
