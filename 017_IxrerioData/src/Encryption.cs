/*
 * Encrypts and decrypts byte arrays with AES, deriving the key and IV from the string given at
 * construction through Rfc2898DeriveBytes, which also takes that string's UTF-8 bytes as salt.
 * Both methods repeat the same derivation, so output of EncryptBytes is reversed only by
 * DecryptBytes on an instance built with the same string.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Ixrerio.Data
{
    public class Encryption
    {
        private string _key;

        /// <summary>
        /// creates an instance of the class
        /// </summary>
        public Encryption(string key)
        {
            _key = key;
        }

        public byte[] EncryptBytes(byte[] dataToEncrypt)
        {
            byte[] clearBytes = dataToEncrypt;
            // Rfc2898DeriveBytes rejects a salt shorter than 8 bytes, so a key under 8 UTF-8 bytes
            // makes both methods throw.
            byte[] saltBytes = Encoding.UTF8.GetBytes(_key);
            byte[] encryptedData = null;

            using (AesManaged aesManaged = new AesManaged())
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(_key, saltBytes);
                aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
                aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;
                // Key and IV come in sequence from one derivation stream: 256 bits of key first,
                // then 128 bits of IV. DecryptBytes must keep this order to get the same pair.
                aesManaged.Key = rfc2898DeriveBytes.GetBytes(aesManaged.KeySize / 8);
                aesManaged.IV = rfc2898DeriveBytes.GetBytes(aesManaged.BlockSize / 8);

                using (ICryptoTransform encryptor = aesManaged.CreateEncryptor())
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(clearBytes, 0, clearBytes.Length);
                            cryptoStream.Flush();
                            // Closing writes the final padded block before the buffer is read.
                            // With the default PKCS7 padding, 20 input bytes become 32, and an
                            // empty array becomes 16.
                            cryptoStream.Close();
                            encryptedData = memoryStream.ToArray();
                        }
                    }
                }
            }

            return encryptedData;
        }

        public byte[] DecryptBytes(byte[] dataToDecrypt)
        {
            byte[] clearBytes = dataToDecrypt;
            byte[] saltBytes = Encoding.UTF8.GetBytes(_key);
            byte[] decryptedData = null;

            using (AesManaged aesManaged = new AesManaged())
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(_key, saltBytes);
                aesManaged.BlockSize = aesManaged.LegalBlockSizes[0].MaxSize;
                aesManaged.KeySize = aesManaged.LegalKeySizes[0].MaxSize;
                aesManaged.Key = rfc2898DeriveBytes.GetBytes(aesManaged.KeySize / 8);
                aesManaged.IV = rfc2898DeriveBytes.GetBytes(aesManaged.BlockSize / 8);

                using (ICryptoTransform decryptor = aesManaged.CreateDecryptor())
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);
                        cryptoStream.Write(clearBytes, 0, clearBytes.Length);
                        cryptoStream.Flush();
                        // Close finishes decryption and checks the padding, so a wrong key or
                        // damaged input typically throws here rather than returning bytes.
                        cryptoStream.Close();
                        decryptedData = memoryStream.ToArray();
                    }
                }
            }

            return decryptedData;
        }
    }
}
