/*
 * Builds or parses a fixed 22-byte directory header. One that is parsed from bytes keeps those
 * bytes and returns them unchanged from ToArray. Setting any field drops the cached bytes, so the
 * next ToArray rebuilds the header from the fields.
 */
namespace Core.Sys.Windows
{
    internal sealed class ZipDirHeader
        {
            #region Constants

            #region Header Length

            internal const int MIN_HEADER_LEN       = 22;

            #endregion

            #region Field Lengths

            /// <summary>
            /// 64 * 1024 - 1 = 65535, the largest value a two-byte unsigned field can hold.
            /// </summary>
            internal const int MAX_COMMENT_LEN     = 64 * 1024 -1;
            #endregion
            #endregion

            #region  CTOR/DTOR

            internal ZipDirHeader()
            {
            }

            internal ZipDirHeader(byte[] array)
            {
                _rawData = array;
                ParseArray();
            }

            #endregion

            #region Properties

            internal uint CHLength
            {
                get
                {
                    return _chLength;
                }

                set
                {
                    _chLength = value;
                    // Clearing the cached bytes makes ToArray rebuild the header with the new
                    // value.
                    _rawData = null;
                }
            }

            internal uint DataLength
            {
                set
                {
                    _dataLength = value;
                    _rawData = null;
                }
            }

            internal uint Count
            {
                set
                {
                    _count = value;
                    _rawData = null;
                }
            }

            #endregion

            #region Methods

            private void ParseArray()
            {
                if (null != _rawData)
                {
                    // The count is read from offset 10 only, though ToArray writes it at both 8
                    // and 10.
                    _count = SysConvert.ArrayTo2ByteUInt(_rawData, 10);
                    _chLength = SysConvert.ArrayTo4ByteUInt(_rawData, 12);
                    _dataLength = SysConvert.ArrayTo4ByteUInt(_rawData, 16);
                }
            }

            internal byte[] ToArray()
            {
                if (null == _rawData)
                {
                    // The bytes at offsets 4–7 and 20–21 stay zero in a rebuilt header.
                    _rawData = new byte[MIN_HEADER_LEN];

                    _rawData[0] = 0x50;
                    _rawData[1] = 0x4b;
                    _rawData[2] = 0x05;
                    _rawData[3] = 0x06;
                    SysConvert.Write2ByteUIntToArray(_rawData, 8, _count);
                    SysConvert.Write2ByteUIntToArray(_rawData, 10, _count);
                    SysConvert.Write4ByteUIntToArray(_rawData, 12, _chLength);
                    SysConvert.Write4ByteUIntToArray(_rawData, 16, _dataLength);
                }

                return _rawData;
            }

            #endregion

            #region Data
            private byte[] _rawData;
            // standard fields
            private uint _chLength;
            private uint _dataLength;
            private uint _count;
            #endregion
        }
    
}
