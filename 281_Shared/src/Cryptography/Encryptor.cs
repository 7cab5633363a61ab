/*
 * Creates AES-CBC encrypted files: OpenWrite writes a header carrying the fresh random IV,
 * unencrypted, at the start of the file, then returns a stream that encrypts everything written to
 * it. The key must be a valid AES length, or the Key setter throws.
 */
using System.IO;
using System.Security.Cryptography;


namespace Shared.Cryptography
{
    public class Encryptor
    {
        private byte[] _encryptionKey = null;
        private CryptoHeaderUtil _headerUtil = null;


        public Encryptor(byte [] encryptionKey, CryptoHeaderUtil headerUtil)
        {
            _encryptionKey = encryptionKey;
            _headerUtil = headerUtil;
        }


        public void WriteEncryptedBytes(string path, byte [] bytes)
        {
            using (Stream fileStream = OpenWrite(path))
            {
                fileStream.Write(bytes, 0, bytes.Length);
            }
        }

        public Stream OpenWrite(string path)
        {
            Aes aesAlg = Aes.Create();
            aesAlg.Key = _encryptionKey;
            aesAlg.Mode = CipherMode.CBC;
            FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
            ICryptoTransform encryptor = aesAlg.CreateEncryptor();
            CryptoStream cryptoStream = new CryptoStream(fileStream, encryptor, CryptoStreamMode.Write);

            _headerUtil.WriteHeader(fileStream, aesAlg.IV);
            fileStream.Flush();

            // Callers must dispose the returned stream, as WriteEncryptedBytes does, to write the
            // final padded block and close the file.
            return cryptoStream;
        }

    }
}
