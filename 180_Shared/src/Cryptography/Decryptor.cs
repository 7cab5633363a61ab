/*
 * Opens a file written by Encryptor and exposes its decrypted content. When the file does not
 * start with the expected header, it returns null instead of a stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Shared.Cryptography
{
    public class Decryptor
    {
        private byte[] _encryptionKey;
        private CryptoHeaderUtil _headerUtil;

        public Decryptor(byte[] encryptionKey, CryptoHeaderUtil headerUtil)
        {
            _encryptionKey = encryptionKey;
            _headerUtil = headerUtil;
        }

        public byte[] ReadEncryptedBytes(string path)
        {
            using (var ms = new MemoryStream())
            {
                // A null stream means no header was found, and null is passed up so callers can
                // treat the file as plain.
                using (var cs = OpenRead(path))
                {
                    if (cs == null)
                    {
                        return null;
                    }

                    cs.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        public Stream OpenRead(string path)
        {
            var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            var iv = _headerUtil.ReadHeader(fileStream);

            if (iv == null)
            {
                // No stream is handed back in this case, so the file stream is closed here.
                fileStream.Dispose();
                return null;
            }

            // Uses the stored key, CBC mode and the IV read from the header, matching Encryptor.
            // The returned CryptoStream reads from just after the header and owns the file stream.
            Aes provider = Aes.Create();
            provider.Key = _encryptionKey;
            provider.Mode = CipherMode.CBC;
            provider.IV = iv;

            var decryptor = provider.CreateDecryptor();
            return new CryptoStream(fileStream, decryptor, CryptoStreamMode.Read);
        }
    }
}
