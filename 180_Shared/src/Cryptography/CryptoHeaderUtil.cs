/*
 * Writes and reads the header placed before encrypted file content: the fixed marker text in
 * UTF-8, then one byte giving the IV length, then the IV bytes. For a 16-byte AES IV, the header
 * is the marker, the byte 16 and the 16 IV bytes.
 */
using System.IO;
using System.Text;

namespace Shared.Cryptography
{
    public class CryptoHeaderUtil
    {
        internal const string AESHeader = "AES$$Fendanex1$$";

        public void WriteHeader(Stream stream, byte[] iv)
        {
            Write(AESHeader, stream);
            // Because the length is a single byte, the IV can be at most 255 bytes.
            stream.WriteByte((byte)iv.Length);
            Write(iv, stream);
        }

        private void Write(string str, Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            Write(bytes, stream);
        }

        private void Write(byte[] bytes, Stream stream)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ReadHeader(Stream stream)
        {
            // Reads as many bytes as the marker has characters, which equals its UTF-8 length only
            // while the marker stays single-byte text. On a mismatch it returns null, with the
            // stream already advanced past those bytes.
            if (ReadString(stream, AESHeader.Length) == AESHeader)
            {
                int ivLength = stream.ReadByte();
                return ReadBytes(stream, ivLength);
            }

            return null;
        }

        private string ReadString(Stream stream, int length)
        {
            var bytes = ReadBytes(stream, length);
            return Encoding.UTF8.GetString(bytes);
        }

        private byte[] ReadBytes(Stream stream, int length)
        {
            var bytes = new byte[length];
            stream.Read(bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
