/*
 * Models the end-of-central-directory record, which is 22 bytes with no comment. It reads the
 * entry count, directory size and directory start from raw bytes, or builds them from set values,
 * caching the bytes until a setter clears them.
 */
using Core.Sys;

namespace Core.Sys.Zip
{
    public sealed class ZipDirHeader
    {
        public const int MIN_HEADER_LEN = 22;
        /// <summary>
        /// The limit comes from the format's 2-byte comment length field.
        /// </summary>
        public const int MAX_COMMENT_LEN = 0xffff;

        private byte[] _rawData;
        private uint _chLength;
        private uint _dataLength;
        private uint _count;

        public ZipDirHeader()
        {
        }

        public ZipDirHeader(byte[] array)
        {
            _rawData = array;
            ParseArray();
        }

        public uint CHLength
        {
            get { return _chLength; }
            set
            {
                _chLength = value;
                _rawData = null;
            }
        }

        public uint DataLength
        {
            set
            {
                _dataLength = value;
                _rawData = null;
            }
        }

        public uint Count
        {
            set
            {
                _count = value;
                _rawData = null;
            }
        }

        private void ParseArray()
        {
            if (_rawData == null)
                return;

            // Reads the total entry count at offset 10. The per-disk count at offset 8 is ignored.
            _count = SysConvert.ArrayTo2ByteUInt(_rawData, 10);
            _chLength = SysConvert.ArrayTo4ByteUInt(_rawData, 12);
            _dataLength = SysConvert.ArrayTo4ByteUInt(_rawData, 16);
        }

        public byte[] ToArray()
        {
            if (_rawData == null)
            {
                _rawData = new byte[ZipDirHeader.MIN_HEADER_LEN];
                _rawData[0] = 0x50;
                _rawData[1] = 0x4B;
                _rawData[2] = 0x05;
                _rawData[3] = 0x06;
                // The same count goes into both the per-disk and total fields, and the disk
                // numbers stay zero.
                SysConvert.Write2ByteUIntToArray(_rawData, 8, _count);
                SysConvert.Write2ByteUIntToArray(_rawData, 10, _count);
                SysConvert.Write4ByteUIntToArray(_rawData, 12, _chLength);
                // Offset 16 is where the format expects the central directory to start, which is
                // the byte count of all data before it. The comment length at offset 20 stays
                // zero.
                SysConvert.Write4ByteUIntToArray(_rawData, 16, _dataLength);
            }

            return _rawData;
        }
    }
}
