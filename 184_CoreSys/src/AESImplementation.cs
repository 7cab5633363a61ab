/*
 * Encrypts and decrypts streams with the framework's Rijndael class in ECB mode, using a 128-bit
 * block and a fixed key from GetKey. Encrypt writes a 4-byte header, then the ciphertext in
 * 1024-byte chunks, then the trailer FF FE FF FE that EncryptionManager uses to recognise this
 * format. The header holds two key-size bytes, the round count and the count of zero pad bytes.
 * Decrypt reads that header back and writes out everything after it. It then shortens the output
 * by the pad count plus the 4 trailer bytes, so the output stream must support Length and
 * SetLength.
 */
using System.IO;
using System.Security.Cryptography;


namespace Core.Sys
{
    /// <summary>
    /// Summary description for AESImplementation.
    /// </summary>
    public class AESImplementation : IEncryptor, IDecryptor
    {
        #region Declarations
        private const int Nb = 4;
        /// <summary>
        /// Nk is written into header bytes 0 and 1, and GetKey(Nk) yields Nk * 4 = 16 key bytes,
        /// matching the 128-bit KeySize set in Encrypt.
        /// </summary>
        private const int Nk = 4;
        private const int Nr = 10;
        /// <summary>
        /// Ns is the block length in bytes; it sizes the IV and drives the pad arithmetic in
        /// Encrypt.
        /// </summary>
        private const int Ns = 0x10;
        #endregion

        #region Events

        public event EncryptionProgressEventHandler EncryptProgress;

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed on another thread between
        /// the null check and the call cannot lead to invoking null.
        /// </summary>
        protected void OnDecryptProgress(int bytes)
        {
            EncryptionProgressEventHandler handler = DecryptProgress;

            if (handler != null) handler(this, new EncryptionProgressEventArgs(bytes));
        }

        protected void OnEncryptProgress(int bytes)
        {
            EncryptionProgressEventHandler handler = EncryptProgress;

            if (handler != null) handler(this, new EncryptionProgressEventArgs(bytes));
        }

        #endregion

        #region Implementation
        public event EncryptionProgressEventHandler DecryptProgress;

        public void Decrypt(Stream input, Stream output)
        {
            byte[] buffer = new byte[1024];
            int bytes,
                ceBytes;

            // Header layout as written by Encrypt: byte 1 times 32 gives the key size in bits (4
            // gives 128), and byte 3 is the number of zero bytes appended to the plaintext.
            input.Read(buffer, 0, 4);

            ceBytes = buffer[3];
            
            RijndaelManaged rmi = new RijndaelManaged();
            rmi.BlockSize = 128;
            rmi.KeySize = buffer[1] * 32;
            rmi.Mode = CipherMode.ECB;
            rmi.Padding = PaddingMode.None;
            
            // The key length follows the header's byte 1, so GetKey(4) yields 16 bytes for a
            // 128-bit key; ECB mode does not use the IV.
            ICryptoTransform ict = rmi.CreateDecryptor(GetKey(buffer[1]), GetIV());
                
            // The 4 trailer bytes are read and written along with the ciphertext; the SetLength
            // call below removes them.
            while ((bytes = input.Read(buffer, 0, 1024)) > 0)
            {
                for (int i = 0; i < bytes; i = checked(i + rmi.BlockSize))
                {
                    ict.TransformBlock(buffer, i, rmi.BlockSize, buffer, i);
                }
                
                output.Write(buffer, 0, bytes);
                
                OnDecryptProgress(bytes);
            }


            // Worked example, with output starting empty: a 20-byte plaintext gets 12 pad bytes,
            // so the file is 4 + 32 + 4 = 40 bytes; Decrypt writes 36 bytes, then truncates to 36
            // - 12 - 4 = 20.
            output.SetLength(output.Length - ceBytes - 4);
        }

        public void Encrypt(Stream input, Stream output)
        {

            RijndaelManaged rmi = new RijndaelManaged();
            rmi.BlockSize = 128;
            rmi.KeySize = 128;
            rmi.Mode = CipherMode.ECB;
            
            // Counts the bytes needed to reach a multiple of 16, giving 0 when already aligned:
            // length 20 gives (16 - 4) % 16 = 12, and length 32 gives 16 % 16 = 0. Reading
            // input.Length needs a seekable input.
            byte bytes = (byte)((Ns - input.Length % Ns) % Ns);

            output.WriteByte(Nk);
            output.WriteByte(Nk);
            output.WriteByte(Nr);
            output.WriteByte(bytes);

            int count; 
            ICryptoTransform ict = rmi.CreateEncryptor(GetKey(Nk), GetIV());
            byte[] buffer = new byte[1024];
            bool finalBlock = false;
            
            while (!finalBlock)
            {
                count = input.Read(buffer, 0, 1024);

                // A short read marks the last chunk, and the zero padding is appended only there;
                // if the input ends exactly on a 1024 boundary, the last read returns 0 and the
                // pad count is also 0.
                if (count < 1024)
                {
                    for (int i = 0; i < bytes; i = checked(i + 1))
                    {
                            buffer[count++] = 0;
                    }

                    finalBlock = true;
                }
                
                for (int i = 0; i < count; i = checked(i + rmi.BlockSize))
                {
                    ict.TransformBlock(buffer, i, rmi.BlockSize, buffer, i);
                }
                
                output.Write(buffer, 0, count);
                
                OnEncryptProgress(count);
            }

            // The trailer IsAESEncrypted checks for; it differs from the DES trailer in bytes 1
            // and 3.
            output.WriteByte(0xff);
            output.WriteByte(0xfe);
            output.WriteByte(0xff);
            output.WriteByte(0xfe);
        }

        private static byte[] GetIV()
        {
            return new byte[Ns];
        }

        private static byte[] GetKey(int nk)
        {
            // Takes the first nk * 4 bytes of a fixed 32-byte table, so nk above 8 asks for more
            // bytes than the table holds and the MemoryStream constructor throws.
            MemoryStream ms = new MemoryStream((new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }), 0, checked(nk * 4));

            return ms.ToArray();
        }
        #endregion
    }
}
