/*
 * Encodes and decodes the fixed 48-byte header that frames each file and transmission on a data
 * connection. The layout is a 14-byte name, a 16-bit count, three 64-bit times, four zero bytes
 * and a 32-bit size, with every number stored least significant byte first. ToByteArray writes the
 * fields and FromByteArray reads them back at the same offsets. A header with all defaults
 * serializes to 48 zero bytes and serves as the transmission trailer.
 */
using System;
using System.Text;

namespace Core.Data.XactNet
{
    public class Header
    {
        /// <summary>
        /// Must equal the byte layout below: 14 + 2 + 8 + 8 + 8 + 4 + 4 = 48.
        /// </summary>
        internal const int StructSize = 48;

        string _cFileName = String.Empty;
        UInt16 _nFileCount = 0;
        Int64 _ftCreationTime = 0;
        Int64 _ftLastAccessTime = 0;
        Int64 _ftLastWriteTime = 0;
        Int32 _nFileSize = 0;

        public UInt16 Count
        {
            get { return _nFileCount; }
            set { _nFileCount = value; }
        }

        public Int64 CreationTime
        {
            get { return _ftCreationTime; }
            set { _ftCreationTime = value; }
        }

        public string Filename
        {
            get { return _cFileName; }
            set { _cFileName = value; }
        }

        public Int64 LastAccessTime
        {
            get { return _ftLastAccessTime; }
            set { _ftLastAccessTime = value; }
        }

        public Int64 LastWriteTime
        {
            get { return _ftLastWriteTime; }
            set { _ftLastWriteTime = value; }
        }

        public Int32 Size
        {
            get { return _nFileSize; }
            set { _nFileSize = value; }
        }

        /// <summary>
        /// Looks only at the count, so a header with a name or size but a count of 0 also returns
        /// true.
        /// </summary>
        public bool IsTransmissionTrailer()
        {
            return _nFileCount == 0;
        }

        /// <summary>
        /// Offsets: name 0–13, count 14–15, creation 16–23, last access 24–31, last write 32–39,
        /// reserved zeros 40–43, size 44–47.
        /// </summary>
        public byte[] ToByteArray()
        {
            byte[] bytes = new byte[StructSize];

            // Names longer than 14 characters are cut to their first 14, and each character
            // contributes only its low 8 bits. Shorter names are padded with zeros; for example, a
            // 10-character name fills bytes 0–9, and bytes 10–13 are zero.
            int n = Math.Min(_cFileName.Length, 14);
            int i = 0;

            for (; i < n; ++i)
            {
                bytes[i] = (byte)_cFileName[i];
            }

            for (; i < 14; ++i)
            {
                bytes[i] = 0;
            }

            // Least significant byte first: a count of 0x0102 is written as 0x02 and then 0x01.
            bytes[i++] = (byte)((_nFileCount     ) & 0xff);
            bytes[i++] = (byte)((_nFileCount >> 8) & 0xff);

            bytes[i++] = (byte)((_ftCreationTime      ) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >>  8) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >> 16) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >> 24) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >> 32) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >> 40) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >> 48) & 0xff);
            bytes[i++] = (byte)((_ftCreationTime >> 56) & 0xff);

            bytes[i++] = (byte)((_ftLastAccessTime      ) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >>  8) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >> 16) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >> 24) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >> 32) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >> 40) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >> 48) & 0xff);
            bytes[i++] = (byte)((_ftLastAccessTime >> 56) & 0xff);

            bytes[i++] = (byte)(_ftLastWriteTime         & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >>  8) & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >> 16) & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >> 24) & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >> 32) & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >> 40) & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >> 48) & 0xff);
            bytes[i++] = (byte)((_ftLastWriteTime >> 56) & 0xff);

            bytes[i++] = 0;
            bytes[i++] = 0;
            bytes[i++] = 0;
            bytes[i++] = 0;

            // For a size of 1000 (0x3E8), bytes 44 and 45 get 0xE8 and 0x03, and bytes 46 and 47
            // get 0.
            bytes[i++] = (byte)((_nFileSize     ) & 0xff);
            bytes[i++] = (byte)((_nFileSize >>  8) & 0xff);
            bytes[i++] = (byte)((_nFileSize >> 16) & 0xff);
            bytes[i  ] = (byte)((_nFileSize >> 24) & 0xff);

            return bytes;
        }

        /// <summary>
        /// Returns null rather than throwing when the array is not exactly 48 bytes long.
        /// </summary>
        public static Header FromByteArray(byte[] bytes)
        {
            if (bytes.Length != StructSize)
            {
                return null;
            }

            Header result = new Header();

            int i;

            // The name ends at the first zero byte, or after 14 bytes if there is no zero; those
            // bytes are then decoded as UTF-8.
            for (i = 0; i < 14; ++i)
            {
                if (bytes[i] == 0)
                {
                    break;
                }
            }

            result._cFileName = Encoding.UTF8.GetString(bytes, 0, i);

            // Jumps to the count's fixed offset, since the name scan may have stopped early.
            i = 14;

            // C# evaluates operands left to right, so the first i++ reads the low byte and the
            // second reads the high byte.
            result._nFileCount = (UInt16)(bytes[i++] + 
                                        (bytes[i++] << 8));

            // Each byte is widened to long before shifting so bits 32–63 are kept. A top byte of
            // 0x80 or more yields a negative result, matching the signed value that ToByteArray
            // wrote.
            result._ftCreationTime = bytes[i++] +
                                    (((long)bytes[i++]) <<  8) +
                                    (((long)bytes[i++]) << 16) +
                                    (((long)bytes[i++]) << 24) +
                                    (((long)bytes[i++]) << 32) +
                                    (((long)bytes[i++]) << 40) +
                                    (((long)bytes[i++]) << 48) +
                                    (((long)bytes[i++]) << 56);

            result._ftLastAccessTime = bytes[i++] +
                                      (((long)bytes[i++]) <<  8) +
                                      (((long)bytes[i++]) << 16) +
                                      (((long)bytes[i++]) << 24) +
                                      (((long)bytes[i++]) << 32) +
                                      (((long)bytes[i++]) << 40) +
                                      (((long)bytes[i++]) << 48) +
                                      (((long)bytes[i++]) << 56);

            result._ftLastWriteTime = bytes[i++] +
                                     (((long)bytes[i++]) <<  8) +
                                     (((long)bytes[i++]) << 16) +
                                     (((long)bytes[i++]) << 24) +
                                     (((long)bytes[i++]) << 32) +
                                     (((long)bytes[i++]) << 40) +
                                     (((long)bytes[i++]) << 48) +
                                     (((long)bytes[i++]) << 56);

            // Skips the four reserved bytes 40–43 without checking them.
            i += 4;

            // A top byte of 0x80 or more makes the shifted term negative, so the size decodes as a
            // signed 32-bit value.
            result._nFileSize = (Int32)(bytes[i++] +
                                       (bytes[i++] <<  8) +
                                       (bytes[i++] << 16) +
                                       (bytes[i  ] << 24));

            return result;
        }
    }
}
