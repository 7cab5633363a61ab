/*
 * Holds one ZIP entry's metadata and converts it to and from the fixed-layout byte records of a
 * central directory header and a local file header. A raw central record can be parsed into
 * fields, or the fields can be set one at a time. Each setter for a value that appears in the
 * central record discards the cached bytes, so ToArray rebuilds them on its next call. The entry's
 * payload comes either from a stored byte array or from a callback, and the compressed length
 * follows whichever source was used last. Names are kept as a display name and a stored name, and
 * an uppercase key is derived from them for comparisons.
 */
using System;
using System.IO;

namespace Core.Sys {
    [Serializable]
    public class ZipCentralHeader {
        #region Constants
        /// <summary>
        /// Fixed part of a central record before the name bytes; ParseArray reads the name from
        /// this offset and ToArray writes it here.
        /// </summary>
        internal const int MIN_CH_LENGTH = 46;
        /// <summary>
        /// Fixed part of a local record; GetLocalHeader places the name bytes at this offset, and
        /// DataLength counts this size once per entry.
        /// </summary>
        internal const int MIN_LH_LENGTH = 30;
        #endregion

        #region Member variables
        /// <summary>
        /// Cached central record bytes, where null means stale. When the bytes come from parsed
        /// input, ToArray returns them byte for byte, including anything past the name, until a
        /// setter clears them.
        /// </summary>
        private byte[] _headerData;
        private uint _compressedLength;
        private uint _uncompressedLength;
        private string _storedName;
        private string _compareName;
        private DateTime _lastModified;
        private uint _crc;
        private uint _offset;
        /// <summary>
        /// Position read from the parsed record. It is kept when Offset is changed later and is
        /// never written into either record.
        /// </summary>
        private uint _oldOffset;
        /// <summary>
        /// Length of the extra bytes after the name in the local record; GetLocalHeader writes
        /// none, so both payload setters reset this to zero.
        /// </summary>
        private uint _localExtraLen;
        private bool _deleted;
        private bool _added;
        private byte[] _compressedData;
        private bool _isCompressed;
        /// <summary>
        /// When set, this callback takes precedence over _compressedData in GetCompressedData.
        /// </summary>
        private Func<ZipCentralHeader, byte[]> _getCompressedData;
        #endregion

        #region Constructors
        public ZipCentralHeader() {

        }
        internal ZipCentralHeader(string name) {
            Name = name;
        }
        /// <summary>
        /// Copies field by field; the header and payload arrays are shared with peer rather than
        /// cloned, so changing their contents affects both objects.
        /// </summary>
        internal ZipCentralHeader([NotNull] ZipCentralHeader peer) {
            _headerData = peer._headerData;
            _compressedLength = peer._compressedLength;
            _uncompressedLength = peer._uncompressedLength;
            Name = peer.Name;
            _storedName = peer._storedName;
            _compareName = peer._compareName;
            _lastModified = peer._lastModified;
            _crc = peer._crc;
            _offset = peer._offset;
            _oldOffset = peer._oldOffset;
            _localExtraLen = peer._localExtraLen;
            _deleted = peer._deleted;
            _added = peer._added;
            _compressedData = peer._compressedData;
            _isCompressed = peer._isCompressed;
            _getCompressedData = peer._getCompressedData;
        }
        /// <summary>
        /// rawData must start with a central record; the name length at offset 28 decides how many
        /// bytes after offset 46 are read as the name.
        /// </summary>
        internal ZipCentralHeader(byte[] rawData) {
            _headerData = rawData;
            ParseArray();
        }
        #endregion

        #region Internal Properties
        internal uint LocalExtraLength {
            get { return _localExtraLen; }
            set { _localExtraLen = value; }
        }

        internal uint DataLength {
            // Total bytes the entry takes up as local record plus payload. For example, a 5-byte
            // stored name, 100 compressed bytes and no extra field give 100 + 5 + 30 + 0 = 135.
            get { return _compressedLength + (uint)SysConvert.StringToByteArray(StoredName).Length + MIN_LH_LENGTH + _localExtraLen; }
        }

        internal uint CompressedLength {
            get { return _compressedLength; }
            set {
                _compressedLength = value;
                _headerData = null;
            }
        }
        internal uint UncompressedLength {
            get { return _uncompressedLength; }
            set {
                _uncompressedLength = value;
                _headerData = null;
            }
        }
        internal string Name { get; private set;  }
        /// <summary>
        /// Derived from Name on first read when unset. The setter runs only from ParseArray: it
        /// rewrites Name and drops the compare key but leaves _headerData alone, because the parsed
        /// bytes already hold that name.
        /// </summary>
        [NotNull]
        private string StoredName {
            get {
                if (_storedName == null) {
                    _storedName = SysConvert.FileNameToZipSafeName(Name);
                }
                return _storedName;
            }
            set {
                _storedName = value;
                Name = SysConvert.ZipSafeNameToFileName(value);
                _compareName = null;
            }
        }
        /// <summary>
        /// Computed once from Name and then cached; the StoredName setter clears the cache so the
        /// key follows a newly parsed name.
        /// </summary>
        internal string CompareName {
            get {
                if (_compareName == null) {
                    _compareName = GetCompareName(Name);
                }
                return _compareName;
            }
        }
        public DateTime LastModified {
            get { return _lastModified; }
            set {
                _lastModified = value;
                _headerData = null;
            }
        }
        internal uint CRC {
            get { return _crc; }
            set {
                _crc = value;
                _headerData = null;
            }
        }
        internal uint OldOffset {
            get { return _oldOffset; }
            set { _oldOffset = value; }
        }
        internal uint Offset {
            get { return _offset; }
            set {
                _offset = value;
                _headerData = null;
            }
        }
        internal bool Added { get { return _added; } set { _added = value; } }
        internal bool Deleted { get { return _deleted; } set { _deleted = value; } }

        /// <summary>
        /// Storing an array takes the compressed length from it, while a null array leaves the old
        /// length. It also clears the callback, so GetCompressedData returns this array.
        /// </summary>
        internal byte[] CompressedData {
            set {
                _compressedData = value;
                _headerData = null;
                if (_compressedData != null) {
                    _compressedLength = (uint)_compressedData.Length;
                }
                _localExtraLen = 0;
                _getCompressedData = null;
            }
        }
        /// <summary>
        /// Switching to a callback sets the compressed length to zero. The real length is known
        /// only after GetCompressedData runs the callback, so that call must come before ToArray or
        /// GetLocalHeader, or they record a length of zero.
        /// </summary>
        internal Func<ZipCentralHeader, byte[]> GetCompressedDataMethod {
            get { return _getCompressedData; }
            set {
                _getCompressedData = value;
                _compressedData = null;
                _headerData = null;
                _compressedLength = 0;
                _localExtraLen = 0;
            }
        }
        internal byte[] GetCompressedData() {
            if (_getCompressedData != null) {
                // The callback runs on every call; each non-null result updates _compressedLength
                // but does not clear the cached record.
                byte[] ret = _getCompressedData(this);
                if (ret != null)
                    _compressedLength = (uint)ret.Length;
                return ret;
            }
            return _compressedData;
        }
        internal bool IsCompressed {
            get { return _isCompressed; }
            set {
                _isCompressed = value;
                _headerData = null;
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Unpacks a DOS-style time word at pos and a date word at pos+2. A month or day out of
        /// range is clamped instead of throwing: month 0 becomes 1, and day 31 in a 30-day month
        /// becomes 30.
        /// </summary>
        internal static DateTime GetDateTimeFromByteArray([NotNull]byte[] array, int pos) {
            uint tok1 = SysConvert.ArrayTo2ByteUInt(array, pos);
            uint tok2 = SysConvert.ArrayTo2ByteUInt(array, pos + 2);

            int day = (int)(tok2 & 0x1F);
            int month = Math.Min(Math.Max((int)((tok2 >> 5) & 0xF), 1), 12);
            int year = (int)((tok2 >> 9) & 0x7F) + 1980;
            day = Math.Min(Math.Max(day, 1), DateTime.DaysInMonth(year, month));

            // Seconds are stored halved; for example, time word 28074 has hour 13, minute 45 and
            // second field 10, which gives 13:45:20.
            int sec = (int)((tok1 & 0x1F) << 1);
            int min = (int)((tok1 >> 5) & 0x3F);
            int hour = (int)((tok1 >> 11) & 0x1F);

            if (sec >= 60) sec = 59; // invalid, valid are 0-29 (half-secs)

            return new DateTime(year, month, day, hour, min, sec); ;
        }
        /// <summary>
        /// Packs the words in the reverse of GetDateTimeFromByteArray; the shift drops odd seconds,
        /// so 13:45:21 reads back as 13:45:20.
        /// </summary>
        private static void SetBytesFromDateTime([NotNull]byte[] array, int pos, DateTime dt) {
            uint tok2 = (uint)(((dt.Year - 1980) << 9) + (dt.Month << 5) + dt.Day);
            uint tok1 = (uint)((dt.Hour << 11) + (dt.Minute << 5) + (dt.Second >> 1));
            SysConvert.Write2ByteUIntToArray(array, pos, tok1);
            SysConvert.Write2ByteUIntToArray(array, pos + 2, tok2);
        }
        /// <summary>
        /// Builds a case-insensitive lookup key: directory separators become '/', letters are
        /// uppercased, and a leading "./" or ".\" is removed. For example, ./Docs/a.txt becomes
        /// DOCS/A.TXT, and null or empty input gives an empty key.
        /// </summary>
        internal static string GetCompareName(string name) {
            if (string.IsNullOrEmpty(name))
                return String.Empty;
            string qname = name.Replace(Path.DirectorySeparatorChar, '/').ToUpper(); ;
            if (qname.StartsWith(".\\") || qname.StartsWith("./"))
                qname = qname.Substring(2);
            return qname;
        }
        private void ParseArray() {
            if (_headerData == null)
                return;
            // Any nonzero byte at offset 10 counts as compressed, which matches the value 8 that
            // ToArray writes there.
            _isCompressed = _headerData[10] != 0;
            _lastModified = GetDateTimeFromByteArray(_headerData, 12);
            _crc = SysConvert.ArrayTo4ByteUInt(_headerData, 16);
            _compressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 20);
            _uncompressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 24);
            uint chLength = SysConvert.ArrayTo2ByteUInt(_headerData, 28);
            byte[] storedNameBytes = new byte[chLength];
            Array.Copy(_headerData, MIN_CH_LENGTH, storedNameBytes, 0, (int)chLength);
            // Goes through the StoredName setter, so Name is also set from the decoded name; a
            // null decode result becomes an empty string.
            StoredName = SysConvert.ByteArrayToString(storedNameBytes) ?? string.Empty;
            _offset = SysConvert.ArrayTo4ByteUInt(_headerData, 42);
            // Both offsets start out equal; a later change to Offset leaves OldOffset at the
            // parsed value.
            _oldOffset = _offset;
        }
        /// <summary>
        /// Built fresh on each call rather than cached. Its fields sit two bytes earlier than the
        /// matching fields in ToArray, and no extra field is written.
        /// </summary>
        internal byte[] GetLocalHeader() {
            byte[] storedNameBytes = SysConvert.StringToByteArray(StoredName);
            var ret = new byte[MIN_LH_LENGTH + storedNameBytes.Length];
            ret[0] = 0x50;
            ret[1] = 0x4B;
            ret[2] = 0x03;
            ret[3] = 0x04;
            ret[4] = 0x14;
            if (IsCompressed)
                ret[8] = 8;
            SetBytesFromDateTime(ret, 10, _lastModified);
            SysConvert.Write4ByteUIntToArray(ret, 14, _crc);
            SysConvert.Write4ByteUIntToArray(ret, 18, _compressedLength);
            SysConvert.Write4ByteUIntToArray(ret, 22, _uncompressedLength);
            //Write filename length
            SysConvert.Write2ByteUIntToArray(ret, 26, (uint)storedNameBytes.Length);
            Array.Copy(storedNameBytes, 0, ret, MIN_LH_LENGTH, storedNameBytes.Length);
            return ret;
        }
        /// <summary>
        /// Rebuilds only after the cache has been cleared; byte 36 is set to 1, and fields that are
        /// not written stay zero.
        /// </summary>
        internal byte[] ToArray() {
            if (_headerData == null) {
                byte[] storedNameBytes = SysConvert.StringToByteArray(StoredName);
                int bufLen = (int)(MIN_CH_LENGTH + storedNameBytes.Length);
                _headerData = new byte[bufLen];
                _headerData[0] = 0x50;
                _headerData[1] = 0x4B;
                _headerData[2] = 0x01;
                _headerData[3] = 0x02;
                _headerData[6] = 0x14;
                if (IsCompressed)
                    _headerData[10] = 8;
                SetBytesFromDateTime(_headerData, 12, _lastModified);
                SysConvert.Write4ByteUIntToArray(_headerData, 16, _crc);
                SysConvert.Write4ByteUIntToArray(_headerData, 20, _compressedLength);
                SysConvert.Write4ByteUIntToArray(_headerData, 24, _uncompressedLength);
                //Write filename length
                SysConvert.Write2ByteUIntToArray(_headerData, 28, (uint)storedNameBytes.Length);
                //internal file attributes
                _headerData[36] = 0x01;
                SysConvert.Write4ByteUIntToArray(_headerData, 42, _offset);
                Array.Copy(storedNameBytes, 0, _headerData, MIN_CH_LENGTH, storedNameBytes.Length);
            }
            return _headerData;
        }
        #endregion
    }
}
