/*
 * Models one zip central directory record. It parses the 46-byte fixed part plus the name from raw
 * bytes, or builds the record from properties, and can emit the matching 30-byte local header. The
 * serialized bytes are cached in _headerData, and each setter of a written field clears that cache
 * so ToArray rebuilds it. Names come in a stored, zip-safe form and a file-name form, with
 * CompareName as an uppercase, forward-slash key. Compressed bytes come either from a set array or
 * from a callback run when GetCompressedData is called.
 */
using System;
using System.IO;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
      [Serializable]
      public class ZipCentralHeader
      {
            /// <summary>
            /// Fixed sizes of a central directory record and of a local header before the name
            /// bytes begin.
            /// </summary>
            public const int MIN_CH_LENGTH = 46;
            public const int MIN_LH_LENGTH = 30;

            /// <summary>
            /// Null means ToArray must rebuild the record. After parsing, it holds the caller's raw
            /// array unchanged.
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
            /// Keeps the offset as first read, because Offset may later be changed while this one
            /// is not written out.
            /// </summary>
            private uint _oldOffset;
            private uint _localExtraLen;

            private bool _deleted;
            private bool _added;
            
            private byte[] _compressedData;
            private bool _isCompressed;

            /// <summary>
            /// When set, this callback takes precedence over _compressedData in GetCompressedData.
            /// </summary>
            private Func<ZipCentralHeader, byte[]> _getCompressedData;


            public ZipCentralHeader()
            {
            }

            public ZipCentralHeader(string name)
            {
                  Name = name;
            }

            /// <summary>
            /// The byte arrays and the callback are shared with the peer by reference, so edits
            /// inside them show up in both headers.
            /// </summary>
            public ZipCentralHeader([NotNull] ZipCentralHeader peer)
            {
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
            /// A null array leaves all fields at their defaults. Otherwise it must hold at least 46
            /// bytes plus the stored name length read at offset 28.
            /// </summary>
            public ZipCentralHeader(byte[] rawData)
            {
                  _headerData = rawData;
                  ParseArray();
            }

            /// <summary>
            /// Additional Data used in GenZip.cs. Local Header + Compressed data length. Not used in zip library classes.
            /// </summary>
            public uint LocalExtraLength
            {
                  // Not part of the record, so setting it leaves the cached bytes valid.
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
                        // With compressed length 1000, a 5-byte stored name and an extra length of
                        // 0, this gives 1000 + 5 + 30 = 1035.
                        return _compressedLength + (uint)SysConvert.StringToByteArray(StoredName).Length + ZipCentralHeader.MIN_LH_LENGTH + _localExtraLen;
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
                  // Only the constructors and StoredName set this.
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
                        // A header built from a file name gets its zip-safe form lazily, on first
                        // use.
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
                        if (_compareName == null)
                              _compareName = GetCompareName(Name);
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

            public uint OldOffset
            {
                  set
                  {
                        // Not written to the record, so the cache is kept.
                        _oldOffset = value;
                  }
                  get
                  {
                        return _oldOffset;
                  }
            }

            public uint Offset
            {
                  set
                  {
                        _offset = value;
                        _headerData = null;
                  }
                  get
                  {
                        return _offset;
                  }
            }

            public bool Added
            {
                  set
                  {
                        // Added and Deleted are flags only and are never serialized.
                        _added = value;
                  }
                  get
                  {
                        return _added;
                  }
            }

            public bool Deleted
            {
                  set
                  {
                        _deleted = value;
                  }
                  get
                  {
                        return _deleted;
                  }
            }

            public byte[] CompressedData
            {
                  set
                  {
                        _compressedData = value;
                        _headerData = null;

                        // A null array leaves the previous length in place. Clearing the callback
                        // makes this array the data source.
                        if (_compressedData != null)
                              _compressedLength = (uint)_compressedData.Length;

                        _localExtraLen = 0;
                        _getCompressedData = null;
                  }
            }

            /// <summary>
            /// Lets the user provide a method to retrieve/compute the compressed data associated with this header.
            /// This is useful when the CH is added to the Zipper and the data must be retrieved before Zipping.
            /// Use this as a way of providing a callback for retrieving the file data.
            /// </summary>
            internal Func<ZipCentralHeader, byte[]> GetCompressedDataMethod
            {
                  set
                  {
                        // The length is reset to 0 and stays unknown until GetCompressedData runs
                        // the callback.
                        _getCompressedData = value;
                        _compressedData = null;
                        _headerData = null;
                        _compressedLength = 0;
                        _localExtraLen = 0;
                  }
                  get
                  {
                        return _getCompressedData;
                  }
            }

            internal byte[] GetCompressedData()
            {
                  // The callback runs again on every call, and its result's length replaces
                  // CompressedLength. A null result leaves the length unchanged.
                  if (_getCompressedData != null)
                  {
                        var value = _getCompressedData(this);
                        if (value != null)
                              _compressedLength = (uint)value.Length;
                        return value;
                  }
                  return _compressedData;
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
            /// Reads a DOS time and date pair. Seconds are stored halved, so a field of 29 gives
            /// 58, and a value of 30 or 31 is clamped to 59. Invalid day or month values are clamped
            /// to the nearest valid one.
            /// </summary>
            public static DateTime GetDateTimeFromByteArray([NotNull] byte[] array, int pos)
            {
                  // Bits 0-4 of the time hold seconds/2, bits 5-10 the minutes and bits 11-15 the
                  // hours. Time 0x6A3D gives hour 13, minute 17 and second 58.
                  uint time = SysConvert.ArrayTo2ByteUInt(array, pos);
                  uint date = SysConvert.ArrayTo2ByteUInt(array, pos + 2);

                  int day = (int)(date & 0x1F);
                  int month = Math.Min(Math.Max((int)((date >> 5) & 0xF), 1), 12);
                  // Date bits 0-4 hold the day, bits 5-8 the month and bits 9-15 the years since
                  // 1980.
                  int year = (int)(date >> 9) + 1980; // 1980 is base date
                  day = Math.Min(Math.Max(day, 1), DateTime.DaysInMonth(year, month));

                  int second = (int)((time & 0x1F) << 1);
                  int minute = (int)((time >> 5) & 0x3F);
                  int hour = (int)(time >> 11);

                  // Hours above 23 and minutes above 59 are not clamped, so DateTime's constructor
                  // throws for them.
                  if (second >= 60)
                        second = 59;

                  return new DateTime(year, month, day, hour, minute, second);
            }

            private static void SetBytesFromDateTime([NotNull] byte[] array, int pos, DateTime dt)
            {
                  uint date = (uint)((dt.Year - 1980 << 9) + (dt.Month << 5) + dt.Day);
                  // This is the reverse of the read above, with the second halved and its low bit
                  // dropped. 13:17:59 is stored as 29 and reads back as 13:17:58.
                  uint time = (uint)((dt.Hour << 11) + (dt.Minute << 5) + (dt.Second >> 1));

                  SysConvert.Write2ByteUIntToArray(array, pos, time);
                  SysConvert.Write2ByteUIntToArray(array, pos + 2, date);
            }

            public static string GetCompareName(string name)
            {
                  if (string.IsNullOrEmpty(name))
                        return String.Empty;

                  // With '\' as the separator, ".\Dir\file.txt" becomes "./DIR/FILE.TXT" and then
                  // "DIR/FILE.TXT". ToUpper uses the current culture.
                  string compareName = name.Replace(Path.DirectorySeparatorChar, '/').ToUpper();

                  if (compareName.StartsWith(@".\") || compareName.StartsWith("./"))
                        compareName = compareName.Substring(2);

                  return compareName;
            }

            private void ParseArray()
            {
                  if (_headerData == null)
                        return;

                  #region PARSE ARRAY

                  // Offset 10 is the low byte of the compression method, and any nonzero value
                  // counts as compressed.
                  _isCompressed = _headerData[10] != 0;
                  _lastModified = GetDateTimeFromByteArray(_headerData, 12);
                  _crc = SysConvert.ArrayTo4ByteUInt(_headerData, 16); // crc
                  _compressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 20); // compressed length
                  _uncompressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 24); // uncompressed length

                  uint storedLength = SysConvert.ArrayTo2ByteUInt(_headerData, 28);
                  byte[] storedName = new byte[storedLength];

                  // The name starts right after the 46 fixed bytes. Extra field and comment
                  // lengths at offsets 30 and 32 are not read.
                  Array.Copy(_headerData, ZipCentralHeader.MIN_CH_LENGTH, storedName, 0, (int)storedLength);
                  StoredName = SysConvert.ByteArrayToString(storedName) ?? string.Empty;

                  // Offset 42 is the local header's position in the archive.
                  _offset = SysConvert.ArrayTo4ByteUInt(_headerData, 42);
                  _oldOffset = _offset;

                  // header typically has further stuff, but we don't care. it will get dropped.

                  #endregion
            }

            public byte[] GetLocalHeader()
            {
                  // The result is built fresh on each call and never cached.
                  byte[] storedName = SysConvert.StringToByteArray(StoredName);

                  byte[] headerData = new byte[ZipCentralHeader.MIN_LH_LENGTH + storedName.Length];

                  #region SET ARRAY

                  // The signature bytes are "PK", 3, 4, and 0x14 is version 2.0 needed to extract.
                  // Method 8 is deflate.
                  headerData[0] = 0x50;
                  headerData[1] = 0x4B;
                  headerData[2] = 0x03;
                  headerData[3] = 0x04;
                  headerData[4] = 0x14;
                  if (IsCompressed)
                        headerData[8] = 0x8;

                  SetBytesFromDateTime(headerData, 10, _lastModified);
                  SysConvert.Write4ByteUIntToArray(headerData, 14, _crc);
                  SysConvert.Write4ByteUIntToArray(headerData, 18, _compressedLength);
                  SysConvert.Write4ByteUIntToArray(headerData, 22, _uncompressedLength);
                  // The extra field length at offset 28 stays zero, so the name at offset 30 ends
                  // the header.
                  SysConvert.Write2ByteUIntToArray(headerData, 26, (uint)storedName.Length);

                  Array.Copy(storedName, 0, headerData, ZipCentralHeader.MIN_LH_LENGTH, storedName.Length);

                  #endregion

                  return headerData;
            }

            public byte[] ToArray()
            {
                  // Returns the cached array when present, including a parsed input with any extra
                  // or comment bytes beyond the name.
                  if (_headerData == null)
                  {
                        byte[] storedName = SysConvert.StringToByteArray(StoredName);

                        var headerLen = ZipCentralHeader.MIN_CH_LENGTH + storedName.Length;

                        _headerData = new byte[headerLen];

                        #region SET ARRAY

                        // The signature bytes are "PK", 1, 2. Version made by at offset 4 stays
                        // zero, and 0x14 at offset 6 is version needed.
                        _headerData[0] = 0x50;
                        _headerData[1] = 0x4B;
                        _headerData[2] = 0x01;
                        _headerData[3] = 0x02;
                        _headerData[6] = 0x14;

                        if (IsCompressed)
                              _headerData[10] = 0x08;

                        SetBytesFromDateTime(_headerData, 12, _lastModified);

                        SysConvert.Write4ByteUIntToArray(_headerData, 16, _crc);
                        SysConvert.Write4ByteUIntToArray(_headerData, 20, _compressedLength);
                        SysConvert.Write4ByteUIntToArray(_headerData, 24, _uncompressedLength);
                        SysConvert.Write2ByteUIntToArray(_headerData, 28, (uint)storedName.Length);

                        // This sets bit 0 of the internal attributes, which the zip format defines
                        // as the text-file flag.
                        _headerData[36] = 0x01;

                        SysConvert.Write4ByteUIntToArray(_headerData, 42, _offset);
                        Array.Copy(storedName, 0, _headerData, ZipCentralHeader.MIN_CH_LENGTH, storedName.Length);

                        #endregion
                  }
                  return _headerData;
            }
      }
}
