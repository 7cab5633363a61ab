/*
 * Copies the input stream to the output stream unchanged for both encryption and decryption, in
 * chunks of up to 1024 bytes, and raises the matching progress event with each chunk's byte count
 * after it is written.
 */
using System.IO;

namespace Core.Sys
{
    /// <summary>
    /// A simple NO-OP encrypt/decryptor that copies the input to the output.
    /// Can also be used for simple testing purposes.
    /// </summary>
	public class NullEncryptionImplementation : IEncryptor, IDecryptor
	{
        protected void OnDecryptProgress(int bytes)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            EncryptionProgressEventHandler handler = DecryptProgress;
            if (handler != null) handler(this, new EncryptionProgressEventArgs(bytes));
        }
        protected void OnEncryptProgress(int bytes)
        {
            EncryptionProgressEventHandler handler = EncryptProgress;
            if (handler != null) handler(this, new EncryptionProgressEventArgs(bytes));
        }

        #region IDecryptor Members

		public event EncryptionProgressEventHandler DecryptProgress;

		public void Decrypt([NotNull] Stream input, Stream output)
        {
            var buffer = new byte[1024];
            int readLength;
            // Read returns 0 only at end of stream, which ends the loop, and only readLength bytes
            // are written; for example, 2500 bytes copy as 1024, 1024 and 452.
            while ((readLength = input.Read(buffer, 0, 1024)) > 0)
            {
                output.Write(buffer, 0, readLength);
                OnDecryptProgress(readLength);
            }
        }

        #endregion

        #region IEncryptor Members

		public event EncryptionProgressEventHandler EncryptProgress;

		public void Encrypt(Stream input, Stream output)
        {
            var buffer = new byte[1024];
            int readLength;
            while ((readLength = input.Read(buffer, 0, 1024)) > 0)
            {
                output.Write(buffer, 0, readLength);
                OnEncryptProgress(readLength);
            }
        }

        #endregion
    }
}
