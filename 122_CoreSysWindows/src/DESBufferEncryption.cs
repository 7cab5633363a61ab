/*
 * Encrypts or decrypts a byte buffer with DES, using the key string's UTF-8 bytes as both key and
 * IV. Library padding is off, so EncryptDecrypt zero-fills the last chunk itself, and decrypting
 * keeps those zeros.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
	/// <summary> Encrypts and decrypts buffers with DES, padding the last block with zeros. </summary>
	public class DESBufferEncryption
	{
		/// <summary> Encrypt decrypt. </summary>
		[NotNullAttribute]
		static byte[] EncryptDecrypt([NotNullAttribute] ICryptoTransform transform, [NotNullAttribute] byte[] inBuffer, int blockSize)
		{
			int length = inBuffer.Length;
			int modulus = length%blockSize;
			// BlockSize is given in bits, so blockSize is 64 and data goes through in 64-byte
			// chunks; for example, a 13-byte input gives modulus 13 and totalLength 64, and an
			// empty input returns an empty array.
			int totalLength = (modulus == 0 ? length : length + (blockSize - modulus));
			byte[] outBuffer = new byte[totalLength];
			var memTemp = new byte[blockSize];
			int i = 0;

			while ( i < length )
			{
				int restLength = Math.Min(blockSize, length - i);
				for ( int j = 0; j < restLength; j++ )
					memTemp[j] = inBuffer[i + j];
				for ( int j = restLength; j < blockSize; j++ )
					memTemp[j] = 0;
				// One transform handles every chunk in order, so its chaining state carries across
				// calls.
				transform.TransformBlock(memTemp, 0, blockSize, outBuffer, i);
				i += restLength;
			}
			return outBuffer;
		}

		/// <summary> Encrypt. </summary>
		[NotNullAttribute]
		public static byte[] Encrypt([NotNullAttribute] byte[] inBuffer, [NotNullAttribute] string key)
		{
			var provider = DES.Create();
			provider.Padding = PaddingMode.None;
			// The UTF-8 bytes must number exactly 8, or the DES setters throw.
			provider.Key = provider.IV = Encoding.UTF8.GetBytes(key);
			return EncryptDecrypt(provider.CreateEncryptor(), inBuffer, provider.BlockSize);
		}

		/// <summary> Decrypt. </summary>
		[NotNullAttribute]
		public static byte[] Decrypt([NotNullAttribute] byte[] inBuffer, [NotNullAttribute] string key)
		{
			var provider = DES.Create();
			provider.Padding = PaddingMode.None;
			provider.IV = provider.Key = Encoding.UTF8.GetBytes(key);
			using ( var pTransform = provider.CreateDecryptor() )
				return EncryptDecrypt(pTransform, inBuffer, provider.BlockSize);
		}
	}
}
