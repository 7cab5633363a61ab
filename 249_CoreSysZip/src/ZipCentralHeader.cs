using System;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
	/// <summary>
	/// A Zipfile header
	/// </summary>
	[Serializable]
	public class ZipCentralHeader
	{
		/// <summary>
		/// Keeps all the raw data in an array
		/// </summary>
		private byte[] _headerData;

		/// <summary>
		/// Keeps the length of the compressed data
		/// </summary>
		private uint _compressedLength; 

		/// <summary>
		/// Keeps the length prior to compression
		/// </summary>
		private uint _uncompressedLength;

		/// <summary>
		/// Name of the file for display
		/// </summary>
		private string _storedName;

		/// <summary>
		/// Name of the file for comparision
		/// </summary>
		private string _compareName;

		/// <summary>
		/// Date and time of last change
		/// </summary>
		private DateTime _lastModified;

		/// <summary>
		/// CRC-32 of the uncompressed data
		/// </summary>
		private uint _crc;

		/// <summary>
		/// Absolute offset in the file.  Once we write the file, this never changes
		/// so we can edit ranges in a zip file without reading the whole thing.
		/// </summary>
		private uint _offset;

		/// <summary>
		/// Offset from time we opened our file.  In case other processes are
		/// messing with our file
		/// </summary>
		private uint _oldOffset;

		/// <summary>
		/// Keeps the local offset that we need to write data
		/// </summary>
		private uint _localExtraLen; 

		/// <summary>
		/// Whether this entry was deleted or not
		/// </summary>
		private bool _deleted;

		/// <summary>
		/// Keeps track of whether the file was added
		/// </summary>
		private bool _added;

		/// <summary>
		/// The compressed data
		/// </summary>
		private byte[] _compressedData;

		/// <summary>
		/// Identifies whether the data is stored compressed in the zip file
		/// </summary>
		private bool _isCompressed;

		/// <summary>
		/// Special function to compress this during save.  Allows saver to have data already in memory being read
		/// </summary>
		private Func<ZipCentralHeader, byte[]> _getCompressedData;

		/// <summary>
		/// Creates an uninitialized instance of the structure
		/// </summary>
		public ZipCentralHeader() { }

		/// <summary>
		/// Creates an instance and flags it so that Zip will save it as a new entry
		/// </summary>
		/// <param name="name"></param>
		public ZipCentralHeader(string name) { Name = name; }

		/// <summary>
		/// Creates a copy of a central header
		/// </summary>
		/// <param name="peer"></param>
		public ZipCentralHeader([NotNull] ZipCentralHeader peer)
		{
			// The byte arrays and the compression delegate are shared with the peer, not cloned.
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
		/// Creates an object from a byte[] array in memory
		/// </summary>
		/// <param name="rawData"></param>
		public ZipCentralHeader(byte[] rawData)
		{
			// The raw record is kept as the cached ToArray result until a setter clears it.
			_headerData = rawData;  //Holds the data in unparsed form
			ParseArray();
		}

		/// <summary>
		/// Gets or sets the local extra length.  It is not stored in the central data, 
		/// but calculated when the file is being written by reading the local data
		/// </summary>
		public uint LocalExtraLength
		{
			get { return _localExtraLen; }
			set { _localExtraLen = value; }
		}

		/// <summary>
		/// Gets the apparent data length given name + extra length + compressed length + 30
		/// </summary>
		public uint DataLength { get { return _compressedLength + (uint)SysConvert.StringToByteArray(StoredName).Length + 30 + _localExtraLen; } }

		/// <summary>
		/// Gets the length of the compressed data
		/// </summary>
		public uint CompressedLength { get { return _compressedLength; } }

		/// <summary>
		/// Gets or sets the length of the uncompressed data
		/// </summary>
		public uint UncompressedLength
		{
			get { return _uncompressedLength; }
			set
			{
				_uncompressedLength = value;
				// Each setter that changes a serialized field clears the cached record so ToArray
				// rebuilds it.
				_headerData = null;
			}
		}

		/// <summary>
		/// Gets the name of the file
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Name of the file as stored in the zip
		/// </summary>
		[NotNull]
		private string StoredName
		{
			get { return _storedName ?? (_storedName = SysConvert.FileNameToZipSafeName(Name)); }
			set
			{
				_storedName = value;
				// Setting the stored name also resets Name and clears the cached compare name so
				// it gets recomputed.
				Name = SysConvert.ZipSafeNameToFileName(value);
				_compareName = null;
			}
		}

		/// <summary>
		/// Gets the name to compare against
		/// </summary>
		public string CompareName
		{
			get { return _compareName ?? (_compareName = GetCompareName(Name)); }
		}


		/// <summary>
		/// Gets or sets the time the entry was last modified
		/// </summary>
		public DateTime LastModified
		{
			get { return _lastModified; }
			set
			{
				_lastModified = value;
				_headerData = null;
			}
		}

		/// <summary>
		/// Gets or Sets the check value
		/// </summary>
		public uint CRC
		{
			get { return _crc; }
			set
			{
				_crc = value;
				_headerData = null;
			}
		}

		/// <summary>
		/// Identifies the entry's original offset when reading for comparative purposes.  May also be used to
		/// move files around faster within a zip.
		/// </summary>
		public uint OldOffset
		{
			get { return _oldOffset; }
			set { _oldOffset = value; }
		}

		/// <summary>
		/// Gets the offset from the start of the zip file
		/// </summary>
		public uint Offset
		{
			get { return _offset; }
			set
			{
				_offset = value;
				_headerData = null;
			}
		}

		/// <summary>
		/// Identifies whether the data was just added
		/// </summary>
		public bool Added
		{
			get { return _added; }
			set { _added = value; }
		}

		/// <summary>
		/// Identifies whether the entry is deleted
		/// </summary>
		public bool Deleted
		{
			get { return _deleted; }
			set { _deleted = value; }
		}

		/// <summary>
		/// Writs the compressed data and marks the object as dirty
		/// </summary>
		public byte[] CompressedData
		{
			set
			{
				_compressedData = value;
				_headerData = null;
				if (_compressedData != null)
					_compressedLength = (uint)_compressedData.Length;

				// New data replaces any local extra field and any deferred source, so the length
				// reported by DataLength stays consistent.
				_localExtraLen = 0;
				_getCompressedData = null;
			}
		}

		/// <summary>
		/// For use internally
		/// </summary>
		internal Func<ZipCentralHeader, byte[]> GetCompressedDataMethod
		{
			set
			{
				// A deferred source zeroes the length, which GetCompressedData fills in once the
				// data is produced.
				_getCompressedData = value;
				_compressedData = null;
				_headerData = null;
				_compressedLength = 0;
				_localExtraLen = 0;
			}
		}

		/// <summary>
		/// Gets the compressed data or the source method to get it
		/// </summary>
		/// <returns></returns>
		internal byte[] GetCompressedData()
		{
			if (_getCompressedData == null)
				return _compressedData;

			// A null result leaves the compressed length unchanged.
			byte[] data = _getCompressedData(this);
			if (data != null)
				_compressedLength = (uint)data.Length;

			return data;
		}


		/// <summary>
		/// Identifies whether the data is stored compressed in the zip file
		/// </summary>
		public bool IsCompressed
		{
			get { return _isCompressed; }
			set
			{
				_isCompressed = value;
				_headerData = null;
			}
		}

		/// <summary>
		/// Convert a stored date to a .NET DateTime
		/// </summary>
		/// <param name="array">Stored Data</param>
		/// <param name="pos">position where date starts</param>
		/// <returns></returns>
		public static DateTime GetDateTimeFromByteArray([NotNull] byte[] array, int pos)
		{
			uint d = SysConvert.ArrayTo2ByteUInt(array, pos);
			uint ds = SysConvert.ArrayTo2ByteUInt(array, pos + 2);

			// DOS date: bits 0-4 hold the day, 5-8 the month, and 9-15 the years since 1980.
			int day = (int)ds & 0x1F;
			int month = Math.Min(Math.Max((int)ds >> 5 & 0xF, 1), 12);
			int year = ((int)ds >> 9) + 1980;
			day = Math.Min(Math.Max(day, 1), DateTime.DaysInMonth(year, month));

			// DOS time stores seconds halved, so values up to 62 can appear; these are capped at
			// 59 to keep DateTime valid.
			int seconds = ((int)d&0x1F)<<1;
			int minutes = (int)d >> 5 & 0x3F;
			int hours = (int)d >> 11;

			if (seconds >= 60)
				seconds = 59;

			return new DateTime(year, month, day, hours, minutes, seconds);
		}

		/// <summary>
		/// Writes the date time to the array
		/// </summary>
		/// <param name="array"></param>
		/// <param name="pos"></param>
		/// <param name="dt"></param>
		private static void SetBytesFromDateTime([NotNull] byte[] array, int pos, DateTime dt)
		{
			// Odd seconds are lost by the halving, e.g. 10:30:45 is written as 10:30:44.
			uint year = (uint)((dt.Year - 1980 << 9) + (dt.Month << 5) + dt.Day);
			uint time = (uint)((dt.Hour << 11) + (dt.Minute << 5) + (dt.Second >> 1));
			SysConvert.Write2ByteUIntToArray(array, pos, time);
			SysConvert.Write2ByteUIntToArray(array, pos + 2, year);
		}

		/// <summary>
		/// Converts the name to a name with which to do case insensitive searches
		/// </summary>
        public static string GetCompareName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;

			// Separators are unified to '/' and the name is upper-cased, so comparisons ignore
			// case and separator style.
			string compareName = name.Replace(System.IO.Path.DirectorySeparatorChar, '/').ToUpper();
			// A leading "./" or ".\" prefix is removed so relative names compare equal to plain
			// ones.
			if (compareName.StartsWith(@".\") || compareName.StartsWith(@"./"))
				compareName = compareName.Substring(2);

			return compareName;
        }

		/// <summary>
		/// Parses a byte[] into variables
		/// </summary>
        private void ParseArray()
		{
			if (_headerData == null)
				return;

			// Offsets follow the central directory record: method at 10, date and time at 12, CRC
			// at 16, sizes at 20 and 24, name length at 28, local header offset at 42, name at 46.
			_isCompressed = _headerData[10] != 0;
			_lastModified = GetDateTimeFromByteArray(_headerData, 12);
			_crc = SysConvert.ArrayTo4ByteUInt(_headerData, 16);
			_compressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 20);
			_uncompressedLength = SysConvert.ArrayTo4ByteUInt(_headerData, 24);
			uint filenamelength = SysConvert.ArrayTo2ByteUInt(_headerData, 28);
			byte[] nameAsArray = new byte[filenamelength];
			Array.Copy(_headerData, 46, nameAsArray, 0, (int)filenamelength);
			StoredName = SysConvert.ByteArrayToString(nameAsArray) ?? string.Empty;
			_offset = SysConvert.ArrayTo4ByteUInt(_headerData, 42);
			// The offset as read is kept so moved entries can still be compared with their
			// original spot.
			_oldOffset = _offset;
		}

		/// <summary>
		/// Returns the local header data from the object
		/// </summary>
		/// <returns></returns>
		public byte[] GetLocalHeader()
		{
			byte[] filename = SysConvert.StringToByteArray(StoredName);
			// The local header is 30 fixed bytes followed by the name, with extra-field length and
			// flags left zero.
			byte[] data = new byte[30 + filename.Length];
			// local file header signature   (4 bytes)  
			data[0] = (byte)'P';
			data[1] = (byte)'K';
			data[2] = 3;
			data[3] = 4;
			data[4] = 20;
			// Method 8 (deflate) is set only when compressed; otherwise the zero bytes mean the
			// entry is stored.
			if (IsCompressed)
				data[8] = 8;

			SetBytesFromDateTime(data, 10, _lastModified);
			SysConvert.Write4ByteUIntToArray(data, 14, _crc);

			// Compressed size
			SysConvert.Write4ByteUIntToArray(data, 18, _compressedLength);

			// Uncompressed size
			SysConvert.Write4ByteUIntToArray(data, 22, _uncompressedLength);

			// File Name Length
			uint nameLength = (uint)filename.Length;
			SysConvert.Write2ByteUIntToArray(data, 26, nameLength);

			// Copy filename to array
			Array.Copy(filename, 0, data, 30, filename.Length);

			return data;
	   }

		/// <summary>
		/// Returns the default data from the byte[] array
		/// </summary>
		/// <returns></returns>
		public byte[] ToArray()
		{
			// The record is rebuilt only when a setter has cleared the cache; otherwise the stored
			// or parsed bytes are returned as they are.
			if (_headerData == null)
			{
				byte[] filename = SysConvert.StringToByteArray(StoredName);
				// The central header is 46 fixed bytes plus the name, with extra field and comment
				// lengths left zero.
				int headerLenght = 46 + filename.Length;
				_headerData = new byte[headerLenght];

				// central file header signature   (4 bytes)  
				_headerData[0] = (byte)'P';
				_headerData[1] = (byte)'K';
				_headerData[2] = 1;
				_headerData[3] = 2;

				// version made by                 (2 bytes)
				_headerData[6] = 20;
				if (IsCompressed)
					_headerData[10] = 8;

				SetBytesFromDateTime(_headerData, 12, _lastModified);

				SysConvert.Write4ByteUIntToArray(_headerData, 16, _crc);

				// Compressed size
				SysConvert.Write4ByteUIntToArray(_headerData, 20, _compressedLength);

				// Uncompressed size
				SysConvert.Write4ByteUIntToArray(_headerData, 24, _uncompressedLength);

				// File Name Length
				uint nameLength = (uint)filename.Length;
				SysConvert.Write2ByteUIntToArray(_headerData, 28, nameLength);

				// attributes
				_headerData[36] = 1;

				// Offset of local header
				SysConvert.Write4ByteUIntToArray(_headerData, 42, _offset);

				Array.Copy(filename, 0, _headerData, 46, filename.Length);
			}

			return _headerData;
		}
	}
}
