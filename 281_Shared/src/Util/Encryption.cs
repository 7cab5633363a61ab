/*
 * Symmetric string encryption with Triple DES. The password's UTF-8 bytes are hashed with MD5 to
 * form a 16-byte key, the cipher runs in ECB mode, and the result travels as Base64. Encrypt and
 * Decrypt must use the same password; the one-argument overloads both use the class constant, so
 * text from one decrypts with the other.
 */
using System;
using System.Security.Cryptography;
using System.Text;


namespace Shared.Util
{
    public class Encryption
    {
        private const string PASSWORD = "PLACEHOLDER_ENCRYPTION_PASSWORD";

        public static string Encrypt(string original)
        {
            return Encrypt(original, PASSWORD);
        }

        public static string Encrypt(string original, string password)
        {
            // Null passes through as null. An empty string still encrypts to one padded 8-byte
            // block, which is 12 Base64 characters.
            if (original == null)
                return null;

            using (var md5CryptoService = new MD5CryptoServiceProvider())
            {                
                using (var tripleDesCryptoService = new TripleDESCryptoServiceProvider())
                {
                    var key = md5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(password));
                    tripleDesCryptoService.Key = key;
                    // ECB uses no IV, so the same text and password always produce the same
                    // output.
                    tripleDesCryptoService.Mode = CipherMode.ECB;

                    var originalBytes = Encoding.UTF8.GetBytes(original);
                    return Convert.ToBase64String(tripleDesCryptoService.CreateEncryptor().TransformFinalBlock(originalBytes, 0, originalBytes.Length));
                }
            }

        }

        public static string Decrypt(string encryptedString)
        {
            return Decrypt(encryptedString, PASSWORD);
        }

        public static string Decrypt(string encryptedString, string password)
        {

            if (encryptedString == null)
                return null;

            using (var md5CryptoService = new MD5CryptoServiceProvider())
            {             
                using (var tripleDesCryptoService = new TripleDESCryptoServiceProvider())
                {
                    var key = md5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(password));
                    tripleDesCryptoService.Key = key;
                    tripleDesCryptoService.Mode = CipherMode.ECB;

                    // Input that is not valid Base64 throws a FormatException here.
                    var encryptedStringBytes = Convert.FromBase64String(encryptedString);
                    return Encoding.UTF8.GetString(tripleDesCryptoService.CreateDecryptor().TransformFinalBlock(encryptedStringBytes, 0, encryptedStringBytes.Length));
                }
            }
        }
    }
}
