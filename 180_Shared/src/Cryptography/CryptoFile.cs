/*
 * Replaces the file abstraction's reads and writes with AES-encrypted versions under one key.
 * Writes always produce the header-plus-ciphertext format. Reads first try to decrypt, and when
 * the file lacks the header they fall back to the plain base behaviour, so encrypted and plain
 * files can both be read.
 */
using System;
using System.IO;
using System.IO.Abstractions;

namespace Shared.Cryptography
{
    public class CryptoFile : FileWrapper
    {
        private byte[] _encryptionKey;

        public CryptoFile(byte[] encryptionKey)
        {
            // A key is required here; CryptoFileSystem creates this class only when it has a key.
            if (encryptionKey == null)
            {
                throw new ArgumentNullException("encryptionKey");
            }

            _encryptionKey = encryptionKey;
        }

        public override void WriteAllBytes(string path, byte[] bytes)
        {
            // Each call builds a new encryptor and header helper, so no state is shared between
            // operations.
            var encryptor = new Encryptor(_encryptionKey, new CryptoHeaderUtil());
            encryptor.WriteEncryptedBytes(path, bytes);
        }

        public override byte[] ReadAllBytes(string path)
        {
            var decryptor = new Decryptor(_encryptionKey, new CryptoHeaderUtil());
            var decryptedBytes = decryptor.ReadEncryptedBytes(path);

            // Null means the header marker was absent, so the file is read again from the start as
            // plain bytes.
            return decryptedBytes ?? base.ReadAllBytes(path);
        }

        public override Stream OpenWrite(string path)
        {
            var encryptor = new Encryptor(_encryptionKey, new CryptoHeaderUtil());
            return encryptor.OpenWrite(path);
        }

        public override Stream OpenRead(string path)
        {
            var decryptor = new Decryptor(_encryptionKey, new CryptoHeaderUtil());
            var stream = decryptor.OpenRead(path);

            return stream ?? base.OpenRead(path);
        }
    }
}
