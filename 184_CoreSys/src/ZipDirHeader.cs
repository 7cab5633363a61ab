/*
 * Reads and writes the fixed 22-byte record that closes a ZIP central directory, holding the entry
 * count, the central directory length and the data length. Parsing reads offsets 10, 12 and 16,
 * and each setter clears the cached bytes so ToArray rebuilds them.
 */
namespace Core.Sys {
    /// <summary>
    /// Represents the required info to create a .Zip file
    /// </summary>
    internal sealed class ZipDirHeader {
        #region Constants
        internal const int MIN_HEADER_LEN = 22;
        internal const int MAX_COMMENT_LEN = 65535;
        #endregion

        #region Member Variables
        /// <summary>
        /// Cached record bytes, where null means stale; bytes from the constructor are returned
        /// unchanged until a setter clears them.
        /// </summary>
        private byte[] _rawData;
        private uint _chLength;
        private uint _dataLength;
        private uint _count;
        #endregion

        #region Constructors
        internal ZipDirHeader() { }

        internal ZipDirHeader(byte[] array) {
            _rawData = array;
            ParseArray();
        }
        #endregion

        #region Internal Properties
        internal uint CHLength {
            get { return _chLength; }
            set {
                _chLength = value;
                _rawData = null;
            }
        }
        /// <summary>
        /// Write-only, like Count; the value can be read back only through the bytes ToArray
        /// produces.
        /// </summary>
        internal uint DataLength {
            set {
                _dataLength = value;
                _rawData = null;
            }
        }
        internal uint Count {
            set {
                _count = value;
                _rawData = null;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Reads only the count at offset 10; the count at offset 8 is ignored.
        /// </summary>
        private void ParseArray() {
            if (_rawData != null) {
                _count = SysConvert.ArrayTo2ByteUInt(_rawData, 10);
                _chLength = SysConvert.ArrayTo4ByteUInt(_rawData, 12);
                _dataLength = SysConvert.ArrayTo4ByteUInt(_rawData, 16);
            }
        }
        /// <summary>
        /// A rebuilt record writes the same count at offsets 8 and 10, and every field that is not
        /// written, including the comment length, stays zero.
        /// </summary>
        internal byte[] ToArray() {
            if (_rawData == null) {
                _rawData = new byte[MIN_HEADER_LEN];
                _rawData[0] = 0x50;
                _rawData[1] = 0x4B;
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
    }
}
