/*
 * A file system whose File member encrypts and decrypts through CryptoFile when a key is
 * configured, and otherwise behaves like the ordinary file system.
 */
using Shared.Interfaces;
using System.IO.Abstractions;
using Shared.Managers;

namespace Shared.Cryptography
{
    public class CryptoFileSystem : FileSystem
    {
        private byte[] _encryptionKey;
        private FileBase _cryptoFileBase;

        /// <summary>
        /// Takes the key from a preferences object made by the shared factory.
        /// </summary>
        public CryptoFileSystem()
            : this(FactoryManager.PreferenceFactory.Create())
        {
        }

        public CryptoFileSystem(IPreferences preferences)
        {
            _encryptionKey = preferences.AttachmentEncryptionKey;
        }

        public CryptoFileSystem(byte[] encryptionKey)
        {
            _encryptionKey = encryptionKey;
        }

        public override FileBase File
        {
            // With no key, base.File is returned. Otherwise a single CryptoFile is created on
            // first use and reused after that.
            get { return _encryptionKey == null ? base.File : _cryptoFileBase ?? (_cryptoFileBase = new CryptoFile(_encryptionKey)); }
        }
    }
}
