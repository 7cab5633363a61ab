/*
 * Opens a file that starts with the CryptoHeaderUtil header and returns its contents decrypted
 * with AES in CBC mode, using the key given here and the IV stored in the header. Files without
 * the header yield null, so callers can read them as plain files.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Shared.Cryptography
{
    public class Decryptor
    {
        private readonly byte[] _encryptionKey;
        private readonly CryptoHeaderUtil _headerUtil;

        public Decryptor(byte[] encryptionKey, CryptoHeaderUtil headerUtil)
        {
            _encryptionKey = encryptionKey;
            _headerUtil = headerUtil;
        }

        /// <summary>
        /// Reads the whole decrypted file into memory. The using statement accepts the null stream,
        /// and null is passed straight back.
        /// </summary>
        public byte[] ReadEncryptedBytes(string path)
        {
            using (MemoryStream ms = new MemoryStream())
            using (var cryptoStream = OpenRead(path))
            {
                //this file is not encrypted (perhaps legacy), return null to use default methods to read the data
                if (cryptoStream == null)
                {
                    return null;
                }

                cryptoStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public Stream OpenRead(string path)
        {
            FileStream inputStream = new FileStream(path, FileMode.Open, FileAccess.Read);

            var iv = _headerUtil.ReadHeader(inputStream);
            if (iv == null)
            {
                // Closes the file so the caller can reopen it from the start as plain data.
                inputStream.Close();
                return null;
            }

            Aes aes = Aes.Create();
            aes.Key = _encryptionKey;
            aes.Mode = CipherMode.CBC;
            aes.IV = iv;

            ICryptoTransform decryptor = aes.CreateDecryptor();
            // Disposing the returned CryptoStream also closes the file stream beneath it.
            CryptoStream output = new CryptoStream(inputStream, decryptor, CryptoStreamMode.Read);

            return output;
        }
    }
}
