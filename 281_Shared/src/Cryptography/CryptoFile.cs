using System;
using System.IO;
using System.IO.Abstractions;

namespace Shared.Cryptography
{
    /// <summary>
    /// File access that encrypts on write and decrypts on read, falling back to plain reads for
    /// files without the crypto header.
    /// </summary>
    public class CryptoFile : FileWrapper
    {
        private readonly byte[] _encryptionKey;

        /// <summary>
        /// fileSystem: the file system this File belongs to (System.IO.Abstractions 19's FileWrapper takes it).
        /// </summary>
        public CryptoFile(IFileSystem fileSystem, byte[] encryptionKey) : base(fileSystem)
        {
            if (encryptionKey == null) 
                throw new ArgumentNullException(nameof(encryptionKey));
        
            _encryptionKey = encryptionKey;
        }

        public override void WriteAllBytes(string path, byte[] bytes)
        {
            var encryptor = new Encryptor(_encryptionKey, new CryptoHeaderUtil());
            encryptor.WriteEncryptedBytes(path, bytes);
        }

        public override byte[] ReadAllBytes(string path)
        {
            var decryptor = new Decryptor(_encryptionKey, new CryptoHeaderUtil());

            // A file lacking the header is read as plain bytes, so unencrypted files stay
            // readable.
            return decryptor.ReadEncryptedBytes(path) ??
                   base.ReadAllBytes(path);  //this file is not encrypted.  use default IO.File() method
        }

        public override FileSystemStream OpenWrite(string path)
        {
            var encryptor = new Encryptor(_encryptionKey, new CryptoHeaderUtil());
            // Writes always encrypt; there is no plain-write path.
            return new CryptoFileStream(encryptor.OpenWrite(path), path);
        }

        public override FileSystemStream OpenRead(string path)
        {
            var decryptor = new Decryptor(_encryptionKey, new CryptoHeaderUtil());
            var stream = decryptor.OpenRead(path);

            return stream != null ? new CryptoFileStream(stream, path) :
                   base.OpenRead(path);//this file is not encrypted.  use default IO.File() method
        }

        /// <summary>
        /// The encrypting / decrypting stream as the FileSystemStream that System.IO.Abstractions 19's File hands out.
        /// </summary>
        private class CryptoFileStream : FileSystemStream
        {
            public CryptoFileStream(Stream stream, string path) : base(stream, path, false)
            {
            }
        }
    }
}
