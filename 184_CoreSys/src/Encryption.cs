using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Core.Sys
{
	/// <summary>
	/// An encapsulation of the Data encryption standard
	/// usage : Encryption encode = new Encryption(key, IV);
	/// byte[] encodedData = encode.Encrypt("Hello, world!");
	/// string decodedStr = encode.Decrypt(encodedData);
	/// </summary>
	/// 
	public class Encryption
	{
		private DESCryptoServiceProvider _provider = new DESCryptoServiceProvider();
		private UTF8Encoding _encoding = new UTF8Encoding();

		public Encryption([NotNull] byte[] key, [NotNull] byte[] iv)
		{
			_provider.Key = key; 
			_provider.IV = iv;
		}

		[NotNull]
		public byte[] Encrypt([NotNull] string input)
		{
			return EncryptBytes(_encoding.GetBytes(input));
		}

		[NotNull]
		public byte[] EncryptBytes([NotNull] byte[] bytesIn)
		{
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream crypt = new CryptoStream(memoryStream,
				_provider.CreateEncryptor(_provider.Key, _provider.IV),
				CryptoStreamMode.Write);

			// write encrypted data bytes to the crypt stream,
			// which is attached to the memory stream:
			crypt.Write(bytesIn, 0, bytesIn.Length);

			// close the crypt stream:
			crypt.Close();
			memoryStream.Close();

			return memoryStream.ToArray();
		}

		[NotNull]
		public string Decrypt([CanBeNull]byte[] input)
		{
			var outBytes = DecryptBytes(input);
			return _encoding.GetString(outBytes, 0, outBytes.Length);
		}

		[NotNull]
		public byte[] DecryptBytes([CanBeNull]byte[] input)
		{
			if (input == null || input.Length == 0) return new byte[] { };

			MemoryStream memoryStream = new MemoryStream();
			CryptoStream crypt = new CryptoStream(memoryStream,
				_provider.CreateDecryptor(_provider.Key, _provider.IV),
				CryptoStreamMode.Write);

			// write decrypted data bytes to the crypt stream,
			// which is attached to the memory stream:

			crypt.Write(input, 0, input.Length);

			// close the crypt stream:

			crypt.Close();
			memoryStream.Close();

			return memoryStream.ToArray();
		}
	}
}
