/*
 * Represents one ZIP local file header, either parsed from raw bytes or built up through its
 * properties. ParseArray reads the fixed fields from the standard local header layout. Each setter
 * that changes a field drops the cached raw bytes in _headerData. The stored name and the
 * comparison name are derived lazily from Name and cached.
 */
using System;

namespace Core.Sys
{
    public class ZipLocalHeader
    {
        private byte[] _headerData;
        private uint _compressedLength;
        private uint _uncompressedLength;
        private string _storedName;
        private string _compareName;
        private DateTime _lastModified;
        private uint _crc;
        private uint _localExtraLen;
        private byte[] _compressedData;
        private bool _isCompressed;

        /// <summary>
        /// Copies field values. The header and data arrays are shared with peer, not duplicated.
        /// </summary>
        internal ZipLocalHeader([NotNull]ZipLocalHeader peer)
        {
            _headerData = peer._headerData;
            _compressedLength = peer._compressedLength;
            _uncompressedLength = peer._uncompressedLength;
            Name = peer.Name;
            _storedName = peer._storedName;
            _compareName = peer._compareName;
            _lastModified = peer._lastModified;
            _crc = peer._crc;
            _localExtraLen = peer._localExtraLen;
            _compressedData = peer._compressedData;
            _isCompressed = peer._isCompressed;
        }

        internal ZipLocalHeader(byte[] rawData)
        {
            _headerData = rawData;
            ParseArray();
        }

        internal uint LocalExtraLength
        {
            get
            {
                return _localExtraLen;
            }
            set
            {
                _localExtraLen = value;
            }
        }

        /// <summary>
        /// Total size on disk: compressed data, encoded name bytes, the 30-byte fixed header and
        /// the extra field. Example: 100 data bytes, a name encoding to 8 bytes and no extra field
        /// give 138. The checked block makes overflow throw OverflowException.
        /// </summary>
        internal uint DataLength
        {
            get
            {
                return checked(_compressedLength + (uint)SysConvert.StringToByteArray(StoredName).Length + 30 + _localExtraLen);
            }
        }

        internal uint CompressedLength
        {
            get
            {
                return _compressedLength;
            }
            set
            {
                _compressedLength = value;
                _headerData = null;
            }
        }

        internal uint UncompressedLength
        {
            get
            {
                return _uncompressedLength;
            }
            set
            {
                _uncompressedLength = value;
                _headerData = null;
            }
        }

        internal string Name { get; private set; }

        /// <summary>
        /// Built from Name on first use. Assigning it instead updates Name and clears the cached
        /// comparison name.
        /// </summary>
        [NotNull]
        private string StoredName
        {
            get
            {
                if (_storedName == null)
                    _storedName = SysConvert.FileNameToZipSafeName(Name);
                return _storedName;
            }
            set
            {
                _storedName = value;
                Name = SysConvert.ZipSafeNameToFileName(value);
                _compareName = null;
            }
        }

        internal string CompareName
        {
            get
            {
                if (_compareName == null)
                    _compareName = ZipCentralHeader.GetCompareName(Name);
                return _compareName;
            }
        }

        public DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                _lastModified = value;
                _headerData = null;
            }
        }

        internal uint CRC
        {
            get
            {
                return _crc;
            }
            set
            {
                _crc = value;
                _headerData = null;
            }
        }

        /// <summary>
        /// Setting data also sets CompressedLength to the array's length unless the value is null,
        /// and it clears the extra field length.
        /// </summary>
        internal byte[] CompressedData
        {
            get
            {
                return _compressedData;
            }
            set
            {
                _compressedData = value;
                _headerData = null;
                if (_compressedData != null)
                    _compressedLength = (uint)_compressedData.Length;
                _localExtraLen = 0;
            }
        }

        internal bool IsCompressed
        {
            get
            {
                return _isCompressed;
            }
            set
            {
                _isCompressed = value;
                _headerData = null;
            }
        }

        /// <summary>
        /// Checks the four-byte local file header signature at the start of data. Null or shorter
        /// input returns false.
        /// </summary>
        public static bool IsLocalHeader(byte[] data)
        {
            return !(data == null || data.Length < 4 || (data[0] != 0x50 || data[1] != 0x4B || data[2] != 0x03 || data[3] != 0x04));
        }

        /// <summary>
        /// Fixed offsets of the local header: byte 8 is the low byte of the compression method, and
        /// nonzero counts as compressed. Offset 10 holds the modification time and date and 14 the
        /// CRC-32. Offsets 18 and 22 hold the compressed and uncompressed sizes, and 26 and 28 the
        /// name and extra field lengths. The name follows the 30-byte fixed part.
        /// </summary>
        private void ParseArray()
        {
            if (_headerData != null)
            {
                _isCompressed = _headerData[8] != 0;
                _lastModified = ZipCentralHeader.GetDateTimeFromByteArray(_headerData, 10);
                _crc = SysConvert.ArrayTo4ByteUInt(_headerData, 14);
                _compressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 18);
                _uncompressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 22);
                uint fileNameLength = SysConvert.ArrayTo2ByteUInt(_headerData, 26);
                var storedFileNameData = new byte[fileNameLength];
                Array.Copy(_headerData, 30 + _localExtraLen, storedFileNameData, 0, fileNameLength);
                // A name that converts to null is stored as empty. Assigning through StoredName
                // also sets Name.
                StoredName = SysConvert.ByteArrayToString(storedFileNameData) ?? String.Empty;
                _localExtraLen = SysConvert.ArrayTo2ByteUInt(_headerData, 28);
            }
        }
    }
}
