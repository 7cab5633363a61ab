using System;
using System.Security.Cryptography;
using System.Text;

namespace Core.Sys
{
    /// <summary>
    /// Performs a simple DES encryption and decryption on a pair of byte arrays.
    /// </summary>
    public class DESBufferEncryption
    {
        #region Private/Internal methods

        /// <summary>
        /// This method uses the provided symmetric algorithm and transformation to encrypt or decrypt
        /// the given buffer.
        /// </summary>
        /// <param name="transform">The transformation to use.</param>
        /// <param name="inBuffer">The buffer application wishes to encrypt or decrypt.</param>
        /// <param name="blockSize">The block size the cryptographic algorithm is using.  This should be obtained
        /// from the SymmetricAlgorithm instance, but it is cached in this buffer for performance reasons.        
        /// </param>
        /// <returns></returns>
        [NotNull]
        private static byte[] EncryptDecrypt(
            [NotNull] ICryptoTransform transform,
            [NotNull] byte[] inBuffer,
            int blockSize)
        {
            int inSize = inBuffer.Length;

            // We cannot return an outSize that is exactly the same size as the inBuffer
            // because we may have padded it with zeros.
            int remainder = (inSize % blockSize);
            int outSize;
            if (remainder != 0) 
                outSize = inSize + (blockSize - remainder);
            else
                outSize = inSize;
            
            byte[] outBuffer = new byte[outSize];
          
            // 1. The total number of bytes that the cryptographic algorithm needs to encrypt of decrypt
            // must be divisible by the block size.  The data is therefore processed block by block,
            // and a final partial block is filled up with zero bytes.
            
            byte[] buffer = new byte[blockSize];

            int outIndex = 0;
            for (int backIndex = 0; backIndex < inSize; )
            {
            
                // 2. Copy the current block into a temporary buffer so the
                // input buffer is not changed in the process.

                int blockSize2 = Math.Min(blockSize, inSize - backIndex);
                for (int i=0; i<blockSize2; ++i)
                    buffer[i] = inBuffer[backIndex+i];
                for (int i=blockSize2; i<blockSize; ++i)
                    buffer[i] = 0;
            
                // 3. Now that we have the right data offset, we delegated
                // the encryption * decryption to the operating system.
                transform.TransformBlock(buffer, 0, blockSize, outBuffer, outIndex);

                outIndex += blockSize;
                backIndex += blockSize2;

            }

            return outBuffer;
        }

        #endregion

        #region Public Methods

        [NotNull]
        public static byte[] Encrypt([NotNull] byte[] inBuffer, [NotNull] string key)
        {
            DES des = System.Security.Cryptography.DES.Create();
            des.Padding = PaddingMode.None;
            byte[] keyBuffer = Encoding.UTF8.GetBytes(key);
            des.Key = keyBuffer;              
            des.IV = keyBuffer;

            return EncryptDecrypt(des.CreateEncryptor(), inBuffer, des.BlockSize);
        }

        [NotNull]
        public static byte[] Decrypt([NotNull] byte[] inBuffer, [NotNull] string key)
        {
            DES des = System.Security.Cryptography.DES.Create();
            des.Padding = PaddingMode.None;
            des.Key = des.IV = Encoding.UTF8.GetBytes(key);
            byte[] result;
            using (ICryptoTransform x = des.CreateDecryptor())
            {
                result = EncryptDecrypt(x, inBuffer, des.BlockSize);
            }
            return result;
        }

        #endregion

    }
}
