/*
 * Holds a signature image as encrypted bytes in an external-file attribute, along with a sync time
 * and default-use and import flags. The bytes are encrypted on write and decrypted again on each
 * read.
 */
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;

using Core.Sys;

namespace Ixrerio.Data
{
    public class SignatureDoc : XactDoc
    {
        /// <summary>
        /// One static instance shared by every SignatureDoc, so bytes written by any instance
        /// decrypt under any other.
        /// </summary>
        private static readonly Encryption Encryptor = new Encryption("ENCRYPTION_KEY_PLACEHOLDER");

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIGNATURE_DOC");
        internal static readonly XMLTag ATTR_TIME_LAST_SYNCED = XMLTagStrings.GetTag("timeLastSynced");
        internal static readonly XMLTag ATTR_FILE_BYTES = XMLTagStrings.GetExternalFileTag("fileBytes");
        internal static readonly XMLTag ATTR_USE_BY_DEFAULT = XMLTagStrings.GetTag("useByDefault");
        internal static readonly XMLTag ATTR_IS_IMPORT = XMLTagStrings.GetTag("isImport");

        [CanBeNull]
        public byte[] Signature
        {
            get
            {
                // Decrypts on every read and returns a new array each time; damaged stored bytes
                // surface as an exception from DecryptBytes.
                byte[] rawData = ReadByteArray(ATTR_FILE_BYTES);

                if (rawData != null)
                    return Encryptor.DecryptBytes(rawData);

                return null;
            }
            // Null is passed through without encryption.
            set => WriteGraphic(ATTR_FILE_BYTES, value == null ? null : Encryptor.EncryptBytes(value));
        }
        public XWDateTime TimeLastSynced { get => ReadDateTime(ATTR_TIME_LAST_SYNCED); set => Write(ATTR_TIME_LAST_SYNCED, value); }
        public bool UseByDefault { get => ReadBool(ATTR_USE_BY_DEFAULT); set => Write(ATTR_USE_BY_DEFAULT, value); }
        // Named by Ixrerio.MP.Proj's signature capture (an imported signature rather than a drawn one); kept like UseByDefault.
        public bool IsImport { get => ReadBool(ATTR_IS_IMPORT); set => Write(ATTR_IS_IMPORT, value); }

        /// <summary>
        /// Only this constructor sets UseByDefault; the copy and parent constructors leave it at
        /// the stored or default value.
        /// </summary>
        public SignatureDoc() : base(TAG_NAME) { UseByDefault = true; }
        public SignatureDoc(SignatureDoc peer) : base(peer) { }
        public SignatureDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public void Assign(SignatureDoc peer)
        {
            base.Assign(peer);
        }
    }
}
