/*
 * Supplies a file system whose File member encrypts written files and decrypts read ones, with a
 * key taken from preferences or given directly. When the key is null, File falls back to the plain
 * File of the base file system.
 */
using System.IO.Abstractions;
using Shared.Interfaces;
using Shared.Managers;

namespace Shared.Cryptography
{
    public class CryptoFileSystem : FileSystem
    {
        private byte[] _encryptionKey;
        private IFile _cryptoFileBase;

        public CryptoFileSystem() : this(FactoryManager.PreferenceFactory.Create()){
        }

        public CryptoFileSystem(IPreferences preferences)
        {
            _encryptionKey = preferences.AttachmentEncryptionKey;
        }

        public CryptoFileSystem(byte[] encryptionKey)
        {
            _encryptionKey = encryptionKey;
        }

        public override IFile File
        {
            get
            {
                if (_encryptionKey != null)
                {
                    // The encrypting File is created on first access and reused after that.
                    return _cryptoFileBase ?? (_cryptoFileBase = new CryptoFile(this, _encryptionKey));
                }
                return base.File;
            }
        }
    }
}
