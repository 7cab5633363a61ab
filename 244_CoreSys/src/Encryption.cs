/*
 * Wraps a DES provider set up with a caller-supplied key and IV to encrypt and decrypt bytes and
 * UTF-8 text. The string methods convert through UTF-8 and delegate to the byte methods. Those
 * push the data through a CryptoStream into a memory stream and return its contents.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class Encryption
    {
        private readonly DESCryptoServiceProvider _provider = new DESCryptoServiceProvider();
        private readonly UTF8Encoding _encoding = new UTF8Encoding();

        /// <summary>
        /// DES needs an 8-byte key and an 8-byte IV; other lengths make these setters throw.
        /// </summary>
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
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, _provider.CreateEncryptor(_provider.Key, _provider.IV),
                CryptoStreamMode.Write);
            cs.Write(bytesIn, 0, bytesIn.Length);
            cs.Close();
            ms.Close();
            // Closing the crypto stream first flushes the final padded block into the memory
            // stream. ToArray still works after the memory stream is closed.
            return ms.ToArray();
        }

        [NotNull]
        public string Decrypt([CanBeNull] byte[] input)
        {
            byte[] result = DecryptBytes(input);
            return _encoding.GetString(result, 0, result.Length);
        }

        [NotNull]
        public byte[] DecryptBytes([CanBeNull] byte[] input)
        {
            if (input == null || input.Length == 0)
            {
                // Null or empty input returns an empty array without decrypting, so Decrypt yields
                // an empty string for it.
                return new byte[0];
            }

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, _provider.CreateDecryptor(_provider.Key, _provider.IV),
                CryptoStreamMode.Write);
            cs.Write(input, 0, input.Length);
            // Close can throw a CryptographicException when the key or IV does not match the data
            // or the padding is invalid.
            cs.Close();
            ms.Close();
            return ms.ToArray();
        }
    }
}
