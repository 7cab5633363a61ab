/*
 * Encrypts and decrypts byte arrays with AES in CBC mode with PKCS7 padding, using a provider
 * built by CreateProvider. Encrypt writes the provider's 16-byte IV ahead of the ciphertext.
 * Decrypt reads those first 16 bytes back as the IV and decrypts the rest. Both calls must be
 * given the same key size and key.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Shared.Util
{
    public static class AesCbcEncryption
    {
        public static byte[] Encrypt(AesCbcKeySizeEnum keySize, byte[] key, byte[] plainText)
        {
            using (var provider = CreateProvider(keySize, key))
            using (var encryptor = provider.CreateEncryptor())
            using (var ms = new MemoryStream())
            {
                // The IV goes into the stream before any ciphertext, so the output is laid out as
                // IV then ciphertext, which is the layout Decrypt reads.
                ms.Write(provider.IV, 0, provider.IV.Length);
                // Disposing the CryptoStream at the end of this block writes the final padded
                // block into ms, so the array is taken only after it.
                using (var cryptoStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainText, 0, plainText.Length);
                }
                
                return ms.ToArray();
            }
        }
        
        public static byte[] Decrypt(AesCbcKeySizeEnum keySize, byte[] key, byte[] encryptedBytes)
        {
            using (var ms = new MemoryStream(encryptedBytes))
            {
                // 128 / 8 = 16 bytes, one AES block, matching the BlockSize set in CreateProvider.
                var iv = new byte[128/8];
                ms.Read(iv, 0 , iv.Length);
                using (var provider = CreateProvider(keySize, key))
                {
                    provider.IV = iv;
                    using (var decryptor = provider.CreateDecryptor())
                    using (var cryptoStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    using (var decryptedStream = new MemoryStream())
                    {
                        // The CryptoStream reads ms from its current position, which is just past
                        // the IV read above.
                        cryptoStream.CopyTo(decryptedStream);
                        return decryptedStream.ToArray();
                    }
                }
            }
        }

        private static AesCryptoServiceProvider CreateProvider(AesCbcKeySizeEnum keySize, byte[] key)
        {
            var provider = new AesCryptoServiceProvider();
            // The enum's integer value is used as the key size in bits, so the key must have that
            // length, for example 32 bytes for 256.
            provider.KeySize = (int)keySize;
            provider.BlockSize = 128;
            provider.Key = key;
            provider.Mode = CipherMode.CBC;
            provider.Padding = PaddingMode.PKCS7;
            return provider;
        }
    }
}
