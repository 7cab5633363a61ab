namespace Core.Sys
{
    using System.IO;

    /// <summary>
    /// Encrypts a stream into another stream
    /// </summary>
    public interface IEncryptor
    {
        /// <summary>
        /// Reads from input and writes the encrypted data to output.
        /// </summary>
        void Encrypt(Stream input, Stream output);

        event EncryptionProgressEventHandler EncryptProgress;
    }

    /// <summary>
    /// Decrypts a stream into another stream
    /// </summary>
    public interface IDecryptor
    {
        /// <summary>
        /// Reads from input and writes the decrypted data to output.
        /// </summary>
        void Decrypt(Stream input, Stream output);

        event EncryptionProgressEventHandler DecryptProgress;
    }
}
