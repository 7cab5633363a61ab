/*
 * Encrypts and decrypts strings with AES, using a fixed key and IV decoded from Base64 constants,
 * for the credentials exchange in XactStorageServiceClient. Encrypt returns Base64 text and
 * Decrypt expects it.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace Xss.Busi
{
    public static class XssEncryptor
    {
        private const string _key = "BASE64_ENCRYPTION_KEY_PLACEHOLDER";
        private const string _iv = "BASE64_ENCRYPTION_IV_PLACEHOLDER";

        /// <summary>
        /// Decoded again on every access; the key and IV must decode to lengths AES accepts (16, 24
        /// or 32 bytes for the key, 16 for the IV).
        /// </summary>
        private static byte[] Key
        {
            get
            {
                return System.Convert.FromBase64String(_key);
            }
        }

        private static byte[] IV
        {
            get
            {
                return System.Convert.FromBase64String(_iv);
            }
        }

        /// <summary>
        /// Writes the text as UTF-8 through a CryptoStream with the default AesManaged settings
        /// (CBC, PKCS7 padding); disposing the writer chain flushes the final padded block before
        /// ms is read.
        /// </summary>
        public static string Encrypt(string data)
        {
            MemoryStream ms = new MemoryStream();

            using (Aes rm = new AesManaged())
            {
                using (ICryptoTransform encryptor = rm.CreateEncryptor(Key, IV))
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter sw = new StreamWriter(cs))
                        {
                            sw.Write(data);
                        }
                    }
                }
            }


            return System.Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Reverses Encrypt: Base64-decodes the input, decrypts it with the same key and IV, and
        /// reads the plaintext as text. Input that is not valid Base64 throws FormatException.
        /// </summary>
        public static string Decrypt(string data)
        {
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(data));

            using (Aes rm = new AesManaged())
            {
                using (ICryptoTransform decryptor = rm.CreateDecryptor(Key, IV))
                {
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader sr = new StreamReader(cs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
