/*
 * Writes and reads the header at the start of an encrypted file: a fixed UTF-8 marker, one byte
 * with the IV length, then the IV bytes. ReadHeader returns the IV, or null when the marker is
 * absent.
 */
using System.IO;

namespace Shared.Cryptography
{
    public class CryptoHeaderUtil
    {
        internal const string AESHeader = "AES$$Fendanex1$$";

        public void WriteHeader(Stream stream, byte[] iv)
        {
            Write(AESHeader, stream);
            // The length is stored in one byte, so the IV can be at most 255 bytes long.
            stream.WriteByte((byte)iv.Length);
            Write(iv, stream);
        }

        private void Write(string str, Stream stream)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
            Write(bytes, stream);
        }

        private void Write(byte[] bytes, Stream stream)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ReadHeader(Stream stream)
        {
            // A stream without the marker yields null, which callers treat as an unencrypted file.
            // The stream has by then moved past the bytes read.
            if (ReadString(stream, AESHeader.Length) == AESHeader)
            {
                int len = stream.ReadByte();
                return ReadBytes(stream, len);
            }

            return null;
        }

        private string ReadString(Stream stream, int length)
        {
            var bytes = ReadBytes(stream, length);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        private byte[] ReadBytes(Stream stream, int length)
        {
            var ret = new byte[length];
            stream.Read(ret, 0, ret.Length);

            return ret;
        }
    }
}
