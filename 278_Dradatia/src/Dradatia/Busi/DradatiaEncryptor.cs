/*
 * Encrypts strings with AES into base64 text and decrypts them back, using the same Key and IV
 * properties for both directions. Encrypt writes the text through a CryptoStream into memory and
 * base64-encodes the bytes. Decrypt undoes each step in reverse order, so Decrypt(Encrypt(s))
 * returns s.
 */
namespace Dradatia.Busi
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    // Helving online code:
    // http://msdn.microsoft.com/en-us/library/system.security.cryptography.aes.aspx
    public static class DradatiaEncryptor
    {
        /// <summary>
        /// Decoded anew on every read, so each call gets its own array.
        /// </summary>
        private static byte[] Key { get { return Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA="); } }
        private static byte[] IV { get { return Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAA=="); } }

        /// <summary>
        /// Encrypts data.
        /// </summary>
        /// <param name="data">Data to encrypt.</param>
        /// <returns>
        /// Encrypted data in base64.
        /// </returns>
        public static string Encrypt(string data)
        {
            using (var memoryStream = new MemoryStream())
            {
                // AesManaged defaults to CBC mode with PKCS7 padding, and Decrypt relies on the
                // same defaults to read what Encrypt wrote.
                using (var aesAlg = new AesManaged())
                {
                    using (var encryptor = aesAlg.CreateEncryptor(Key, IV))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using (var writer = new StreamWriter(cryptoStream))
                            {
                                writer.Write(data);
                            }
                        }
                    }
                }
                
                // Read only after the inner using blocks end, because disposing the writer and
                // CryptoStream flushes the final padded block into memoryStream. ToArray still
                // works although that disposal has closed the stream.
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Decrypts data.
        /// </summary>
        /// <param name="data">Data to decrypt in base64.</param>
        /// <returns>
        /// Plaintext, decoded with UTF-8 encoding.
        /// </returns>
        public static string Decrypt(string data)
        {
            // Input that is not valid base64 throws FormatException here. Ciphertext that does not
            // decrypt under this Key and IV fails with a CryptographicException when the padding
            // is checked.
            using (var memoryStream = new MemoryStream(Convert.FromBase64String(data)))
            {
                using (var aesAlg = new AesManaged())
                {
                    using (var decryptor = aesAlg.CreateDecryptor(Key, IV))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            // With no encoding given, StreamReader reads UTF-8, which matches the
                            // default UTF-8 output of the StreamWriter in Encrypt.
                            using (var reader = new StreamReader(cryptoStream))
                            {
                                return reader.ReadToEnd();
                            }
                        }
                    }
                }
            }
        }
    }
}
