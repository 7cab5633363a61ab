/*
 * Creates files that hold the header followed by the AES-CBC ciphertext of the caller's data.
 */
using System.IO;
using System.Security.Cryptography;

namespace Shared.Cryptography
{
    public class Encryptor
    {
        private byte[] _encryptionKey;
        private CryptoHeaderUtil _headerUtil;

        public Encryptor(byte[] encryptionKey, CryptoHeaderUtil headerUtil)
        {
            _encryptionKey = encryptionKey;
            _headerUtil = headerUtil;
        }

        public void WriteEncryptedBytes(string path, byte[] bytes)
        {
            // Disposing the stream writes the final padded block, so the file is incomplete until
            // then.
            using (var stream = OpenWrite(path))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public Stream OpenWrite(string path)
        {
            // Aes.Create generates a random IV for each file, and the header stores it for
            // decryption.
            Aes provider = Aes.Create();
            provider.Key = _encryptionKey;
            provider.Mode = CipherMode.CBC;

            var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
            
            var encryptor = provider.CreateEncryptor();
            var cryptoStream = new CryptoStream(fileStream, encryptor, CryptoStreamMode.Write);

            // The header goes straight to the file stream ahead of any ciphertext, so it must be
            // written before the caller writes to the returned stream.
            _headerUtil.WriteHeader(fileStream, provider.IV);
            fileStream.Flush();

            return cryptoStream;
        }
    }
}
