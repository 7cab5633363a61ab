using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Core.Busi
{
	public class OTGFProvider
	{
		/// <summary>
		/// Encrypts a buffer with a key derived from unGibberator.
		/// </summary>
		/// <param name="input">a buffer of already initialized data to be encrypted.</param>
		/// <param name="unGibberator">key.</param>
		/// <returns>a new buffer of encrypted data.</returns>
		public static byte[] DoOTGF(byte[] input, string unGibberator)
		{
			Rfc2898DeriveBytes RfcudeBytes = new Rfc2898DeriveBytes(unGibberator, Encoding.UTF8.GetBytes(unGibberator));

			// create an encryption object using default settings.
			using(Aes encryption = new AesManaged())
			{
				encryption.Key = RfcudeBytes.GetBytes(encryption.KeySize / 8);
				encryption.IV = RfcudeBytes.GetBytes(encryption.BlockSize / 8);

				using(var encryptor = encryption.CreateEncryptor())
				using(var outputStream = new MemoryStream())
				using(var encryptCryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
				{
					encryptCryptoStream.Write(input, 0, input.Length);
					encryptCryptoStream.Flush();
					encryptCryptoStream.FlushFinalBlock();
					encryptCryptoStream.Close();
					return outputStream.ToArray();
				}
			}
		}


		/// <summary>
		/// Encrypts a buffer with a key derived from unGibberator and writes the result to outputStream.
		/// </summary>
		/// <param name="input">a buffer of already initialized data to be encrypted.</param>
		/// <param name="unGibberator">key.</param>
		/// <param name="outputStream">the stream that receives the encrypted data.</param>
		/// <returns>false if outputStream is null, otherwise true.</returns>
		public static bool DoOTGF(byte[] input, string unGibberator, Stream outputStream)
		{
			if (outputStream == null)
			{
				return false;
			}

			Rfc2898DeriveBytes RfcudeBytes = new Rfc2898DeriveBytes(unGibberator, Encoding.UTF8.GetBytes(unGibberator));

			// create an encryption object using default settings.
			using(Aes encryption = new AesManaged())
			{
				encryption.Key = RfcudeBytes.GetBytes(encryption.KeySize / 8);
				encryption.IV = RfcudeBytes.GetBytes(encryption.BlockSize / 8);

				using (ICryptoTransform encryptor = encryption.CreateEncryptor())
				using (CryptoStream encryptCryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
				{
					encryptCryptoStream.Write(input, 0, input.Length);
					encryptCryptoStream.Flush();
					encryptCryptoStream.FlushFinalBlock();
					encryptCryptoStream.Close();
					return true;
				}
			}
		}


		/// <summary>
		/// Decrypts a buffer with a key derived from unGibberator.
		/// </summary>
		/// <param name="input">
		/// a buffer of already 'encrypted' (through DoOTGF) data to be decrypted.
		/// </param>
		/// <param name="unGibberator">key.</param>
		/// <returns>a new buffer of decrypted data.</returns>
		public static byte[] DeOTGF(byte[] input, string unGibberator)
		{
			Rfc2898DeriveBytes RfcudeBytes = new Rfc2898DeriveBytes(unGibberator, Encoding.UTF8.GetBytes(unGibberator));

			// create an encryption object using default settings.
			using(Aes encryption = new AesManaged())
			{
				byte[] key = RfcudeBytes.GetBytes(encryption.KeySize / 8);
				byte[] iv = RfcudeBytes.GetBytes(encryption.BlockSize / 8);
				encryption.Key = key;
				encryption.IV = iv;

				using(var decryptor = encryption.CreateDecryptor())
				using(var outputStream = new MemoryStream())
				using(var decryptCryptoStream = new CryptoStream(outputStream, decryptor, CryptoStreamMode.Write))
				{
					decryptCryptoStream.Write(input, 0, input.Length);
					decryptCryptoStream.Flush();
					decryptCryptoStream.FlushFinalBlock();
					decryptCryptoStream.Close();
					return outputStream.ToArray();
				}
			}
		}


		/// <summary>
		/// encrypts fileName in place.
		/// </summary>
		/// <param name="fileName">
		/// the file to encrypt.
		/// </param>
		/// <param name="unGibberator">key.</param>
		public static void DoOTGFInPlace(string fileName, string unGibberator)
		{
			Rfc2898DeriveBytes RfcudeBytes = new Rfc2898DeriveBytes(unGibberator, Encoding.UTF8.GetBytes(unGibberator));
			byte[] input = File.ReadAllBytes(fileName);

			// create an encryption object using default settings.
			using(Aes encryption = new AesManaged())
			{
				byte[] key = RfcudeBytes.GetBytes(encryption.KeySize / 8);
				byte[] iv = RfcudeBytes.GetBytes(encryption.BlockSize / 8);
				encryption.Key = key;
				encryption.IV = iv;


				// get an object that encrypts data
				using(var encryptor = encryption.CreateEncryptor())
				using(var outputStream = new MemoryStream())
				using(var encryptCryptoStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write))
				{
					encryptCryptoStream.Write(input, 0, input.Length);
					encryptCryptoStream.Flush();
					encryptCryptoStream.FlushFinalBlock();
					encryptCryptoStream.Close();
					File.WriteAllBytes(fileName, outputStream.ToArray());
				}
			}
		}
	}
}
