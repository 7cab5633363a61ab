/*
 * Parses a zip local file header and its name into properties, mirroring ZipCentralHeader's naming
 * and caching. It reuses that class's date decoding and compare-name rules, so names compare equal
 * across both header kinds. Setters clear the cached bytes, and LocalExtraLength, read from the
 * record, counts toward DataLength.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
    public class ZipLocalHeader
    {
        private const int MIN_LH_LENGTH = 30;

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
        /// Arrays are shared with the peer by reference, not cloned.
        /// </summary>
        public ZipLocalHeader([NotNull] ZipLocalHeader peer)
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

        /// <summary>
        /// A null array leaves defaults. Otherwise it must hold at least 30 bytes plus the name
        /// length read at offset 26.
        /// </summary>
        public ZipLocalHeader(byte[] rawData)
        {
            _headerData = rawData;
            ParseArray();
        }

        public uint LocalExtraLength
        {
            set
            {
                _localExtraLen = value;
            }
            get
            {
                return _localExtraLen;
            }
        }

        /// <summary>
        /// Get the Local Header + Compressed Data Length when this is the header read from the Central Directory.
        /// ONLY USED IN GenZip.cs.
        /// </summary>
        public uint DataLength
        {
            get
            {
                // With compressed length 500, an 8-byte name and a 4-byte extra field, this gives
                // 500 + 8 + 30 + 4 = 542.
                return _compressedLength + (uint)SysConvert.StringToByteArray(StoredName).Length + MIN_LH_LENGTH + _localExtraLen;
            }
        }

        public uint CompressedLength
        {
            set
            {
                _compressedLength = value;
                _headerData = null;
            }
            get
            {
                return _compressedLength;
            }
        }

        public uint UncompressedLength
        {
            set
            {
                _uncompressedLength = value;
                _headerData = null;
            }
            get
            {
                return _uncompressedLength;
            }
        }

        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// name for storage within the .zip file
        /// </summary>
        [NotNull]
        private string StoredName
        {
            set
            {
                _storedName = value;

                // Setting the stored form also derives Name and marks CompareName for
                // recomputation.
                Name = SysConvert.ZipSafeNameToFileName(value);

                _compareName = null; // dirty it
            }
            get
            {
                if (_storedName == null)
                    _storedName = SysConvert.FileNameToZipSafeName(Name);
                return _storedName;
            }
        }

        /// <summary>
        /// Name used for comparison purposes (all forward slashes and no leading ./)
        /// </summary>
        public string CompareName
        {
            get
            {
                // Uses the central header's rule, so local and central names compare equal.
                if (_compareName == null)
                    _compareName = ZipCentralHeader.GetCompareName(Name);
                return _compareName;
            }
        }

        public DateTime LastModified
        {
            set
            {
                _lastModified = value;
                _headerData = null;
            }
            get
            {
                return _lastModified;
            }
        }

        public uint CRC
        {
            set
            {
                _crc = value;
                _headerData = null;
            }
            get
            {
                return _crc;
            }
        }

        public byte[] CompressedData
        {
            set
            {
                _compressedData = value;
                _headerData = null;

                if (_compressedData != null)
                    _compressedLength = (uint)_compressedData.Length;

                // New data resets the extra length, so DataLength then counts only the header, the
                // name and this array.
                _localExtraLen = 0;
            }
            get
            {
                return _compressedData;
            }
        }

        public bool IsCompressed
        {
            set
            {
                _isCompressed = value;
                _headerData = null;
            }
            get
            {
                return _isCompressed;
            }
        }

        /// <summary>
        /// Null or arrays shorter than 4 bytes give false. Only the "PK", 3, 4 signature gives
        /// true, so a central record starting "PK", 1, 2 does not.
        /// </summary>
        public static bool IsLocalHeader(byte[] data)
        {
            return data != null && data.Length >= 4 &&
                data[0] == 0x50 && data[1] == 0x4B && data[2] == 0x03 && data[3] == 0x04;
        }

        private void ParseArray()
        {
            if (_headerData == null)
                return;

            #region PARSE ARRAY

            // NOTE: There are a number of valid fields which we do not process (e.g., def/infl Flags)!
            _isCompressed = _headerData[8] != 0;
            // The date and time sit at offset 10, two bytes earlier than in a central record.
            _lastModified = ZipCentralHeader.GetDateTimeFromByteArray(_headerData, 10);
            _crc = SysConvert.ArrayTo4ByteUInt(_headerData, 14); // crc
            _compressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 18); // compressed length
            _uncompressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 22); // uncompressed length

            uint storedLength = SysConvert.ArrayTo2ByteUInt(_headerData, 26);
            byte[] storedName = new byte[storedLength];

            // _localExtraLen is still 0 here, so the name is copied from offset 30, where the
            // format places it before the extra field. Reading the length first would shift the
            // copy past the name.
            Array.Copy(_headerData, MIN_LH_LENGTH + (int)_localExtraLen, storedName, 0, (int)storedLength);
            StoredName = SysConvert.ByteArrayToString(storedName) ?? string.Empty;
            // Offset 28 is the extra field length, which DataLength then adds in.
            _localExtraLen = SysConvert.ArrayTo2ByteUInt(_headerData, 28);

            #endregion
        }
    }
}
