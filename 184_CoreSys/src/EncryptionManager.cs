/*
 * Chooses an encryption implementation and recognises encrypted data by its last four bytes: FF FE
 * FF FE marks the format AESImplementation writes, and FF FF FF FF the one DESImplementation
 * writes. GetEncryptor maps an EncryptionType to an implementation. GetDecryptor returns an
 * EncryptionManager whose Decrypt detects the input's format and hands the work to the matching
 * implementation, falling back to NullEncryptionImplementation when neither trailer matches. The
 * byte-array, stream and file-name checks share the same trailer comparison.
 */
using System.IO;

namespace Core.Sys
{
    /// <summary>
    /// Summary description for EncryptionManager.
    /// </summary>
    public class EncryptionManager : IDecryptor
    {
        #region Factory Methods
        public static IDecryptor GetDecryptor()
        {
            // The returned manager picks the real implementation separately on each Decrypt call,
            // based on the input's trailer.
            return new EncryptionManager();
        }

        public static IEncryptor GetEncryptor(EncryptionType type)
        {
            switch (type)
            {
                case EncryptionType.DES: return new DESImplementation();
                case EncryptionType.AES: return new AESImplementation();
                // Any EncryptionType other than DES or AES gets NullEncryptionImplementation.
                default: return new NullEncryptionImplementation();
            }
        }
        #endregion

        #region Methods
        public static bool IsEncrypted(byte[] bytes)
        {
            return IsAESEncrypted(bytes) || IsDESEncrypted(bytes);
        }

        public static bool IsEncrypted(Stream stream)
        {
            return IsAESEncrypted(stream) || IsDESEncrypted(stream);
        }

        public static bool IsAESEncrypted(byte[] bytes)
        {
            // Arrays of 4 bytes or fewer return false, so a bare trailer with nothing before it is
            // not treated as encrypted.
            if(bytes.Length > 4)
            {
                int position = checked(unchecked(bytes.Length) - 4);
                return bytes[position] == 0xff &&
                bytes[position + 1] == 0xfe &&
                bytes[position + 2] == 0xff &&
                bytes[position + 3] == 0xfe;
            }
            else
            {
                return false;
            }
        }

        public static bool IsDESEncrypted(byte[] bytes)
        {
            if(bytes.Length > 4)
            {
                int position = checked(unchecked(bytes.Length) - 4);
                return bytes[position] == 0xff && 
                    bytes[position + 1] == 0xff &&
                    bytes[position + 2] == 0xff &&
                    bytes[position + 3] == 0xff;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the last 4 bytes and restores Position, so a later Decrypt starts where the caller
        /// left the stream. For a stream of 4 bytes or fewer the array stays all zero, which fails
        /// the comparison and returns false. The stream must be seekable.
        /// </summary>
        public static bool IsAESEncrypted(Stream stream)
        {
            long pos = stream.Position;

            byte[] bytes = new byte[4];

            if(stream.Length > 4)
            {
                stream.Position = checked(stream.Length - 4);
                stream.Read(bytes, 0, 4);
                stream.Position = pos;
            }

            return bytes[0] == 0xff &&
                bytes[1] == 0xfe && 
                bytes[2] == 0xff &&
                bytes[3] == 0xfe;
        }

        public static bool IsDESEncrypted(Stream stream)
        {
            long pos = stream.Position;

            byte[] bytes = new byte[4];

            if(stream.Length > 4)
            {
                stream.Position = checked(stream.Length - 4);
                stream.Read(bytes, 0, 4);
                stream.Position = pos;
            }

            return bytes[0] == 0xff && bytes[1] == 0xff && bytes[2] == 0xff && bytes[3] == 0xff;
        }

        public static bool IsAESEncrypted(string filename)
        {
            // Opens the file read-only and closes it after the trailer check.
            FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);

            bool status = IsAESEncrypted(stream);

            stream.Close();

            return status;
        }

        public static bool IsDESEncrypted(string filename)
        {
            FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            
            bool status = IsDESEncrypted(stream);
            
            stream.Close();
            
            return status;
        }
        #endregion

        #region IDecryptor Members

        public event EncryptionProgressEventHandler DecryptProgress;

        public void Decrypt(Stream input, Stream output)
        {

            IDecryptor d;
                        
            // The AES trailer is tested first; the two trailers differ in bytes 1 and 3, so at
            // most one of them can match.
            if (EncryptionManager.IsAESEncrypted(input))
            {
                d = new AESImplementation();
            }
            else if (EncryptionManager.IsDESEncrypted(input))
            {
                d = new DESImplementation();
            }
            else
            {
                d = new NullEncryptionImplementation();
            }

            // Attaches the handlers subscribed to this manager at this moment; handlers added
            // after this line do not reach the inner decryptor, and with no subscribers the added
            // delegate is null, which changes nothing.
            d.DecryptProgress += this.DecryptProgress;
            d.Decrypt(input, output);
        }

        #endregion
    }

    public class EvalTypeHolder
    {
        public EvalTypeHolder()
        {
        }
    }
}
