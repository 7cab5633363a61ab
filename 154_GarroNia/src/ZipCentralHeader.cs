using System;

namespace GarroNia
{
	/// <summary>
	/// Models one central directory record of a ZIP archive; it can be parsed from raw bytes or
	/// built from a name, and any setter that changes an encoded field clears the cached record so
	/// ToArray rebuilds it.
	/// </summary>
	internal class ZipCentralHeader
	{
		// minimum header lengths
		public const Int32 MIN_CH_LENGTH = 46;
		public const Int32 MIN_LH_LENGTH = 30;
		// member variables
		byte[] _headerData;

		// Fields
		uint _compressedLength;
		uint _uncompressedLength;
		string _name;
		string _compareName;
		DateTime _lastModified;
		uint _crc;
		
		uint _offset;
		uint _oldOffset;

		uint _localExtraLen;
		bool _deleted;
		bool _added;

		byte[] _compressedData;
		bool _isCompressed;

		// constructor
		public ZipCentralHeader(string name)
		{
			_name = name;

		}

		// constructor
		public ZipCentralHeader(byte[] rawData)
		{
			_headerData = rawData;
			ParseArray();
		}


		// Properties
		public uint LocalExtraLength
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


		public uint DataLength
		{
			get
			{
				// Size of the whole local entry: local header, name bytes, extra field and
				// compressed data. For a 100-byte payload named "A.TXT" with no extra field this
				// is 100 + 5 + 30 = 135; checked throws rather than wrapping past uint range.
				return checked(_compressedLength + (uint)XactZip.StringToByteArray(Name).Length + MIN_LH_LENGTH + this._localExtraLen);
			}
		}

		/// <summary>
		/// Zipped file size.
		/// </summary>
		public uint CompressedLength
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

		/// <summary>
		/// Un-zipped file size.
		/// </summary>
		public uint UncompressedLength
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

		/// <summary>
		/// Binary name of this header - returns local name.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				_compareName = null;
				_headerData = null;
			}
		}


		/// <summary>
		/// XACTZIP Standard encoding of names - uppercase, no ./ prrefixes
		/// </summary>
		public string CompareName
		{
			get
			{
				if (_compareName == null)
				{
					// Computed lazily and cached; setting Name clears the cache so the value never
					// goes stale.
					_compareName = GetCompareName(_name);
				}

				return _compareName;
			}
		}

		/// <summary>
		/// File modified time.
		/// </summary>
		public DateTime LastModified
		{
			get
			{
				return this._lastModified;
			}
			set
			{
				this._lastModified = value;
				this._headerData = null;
			}
		}


		/// <summary>
		/// File CRC (for checksum verification).
		/// </summary>
		public uint CRC
		{
			get
			{
				return this._crc;
			}
			set
			{
				this._crc = value;
				this._headerData = null;
			}
		}

		/// <summary>
		/// Offset of old data in the file.
		/// </summary>
		public uint OldOffset
		{
			get
			{
				return _oldOffset;
			}
			set
			{
				_oldOffset = value;
			}
		}

		/// <summary>
		/// Offset of replacement data in the file.
		/// </summary>
		public uint Offset
		{
			get
			{
				return this._offset;
			}
			set
			{
				this._offset = value;
				this._headerData = null;
			}
		}

		/// <summary>
		/// Indicates whether the file has been added.
		/// </summary>
		public bool Added
		{
			get
			{
				return this._added;
			}
			set
			{
				this._added = value;
			}
		}

		/// <summary>
		/// Indicates whether the file has been deleted.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return this._deleted;
			}
			set
			{
				this._deleted = value;
			}
		}

		/// <summary>
		/// Replacement file as an array (replacement data for this file)
		/// </summary>
		public byte[] CompressedData
		{
			get
			{
				return this._compressedData;
			}
			set
			{
				this._compressedData = value;
				this._headerData = null;
				// A null payload keeps the previous compressed length, while the local extra
				// length is reset in both cases because replacement data is written without the
				// old extra field.
				if (_compressedData != null)
					this._compressedLength = (uint)_compressedData.Length;
				_localExtraLen = 0;
			}
		}

		/// <summary>
		/// Compression status
		/// </summary>
		public bool IsCompressed
		{
			get
			{
				return this._isCompressed;
			}
			set
			{
				this._isCompressed = value;
				this._headerData = null;
			}
		}

		/// <summary>
		/// Create a DateTime from file info from the specified values
		/// Time values have a resolution of 2 seconds;
		/// Date values have a resolution of one day.
		///
		/// From MSDN ZIP file format specification:
		///	  Date and Time fields are to be stored in MSDOS format, which has the following bit format.
		///
		///	  Time
		///		Bits 00-04: seconds divided by 2
		///		Bits 05-10: minute
		///		Bits 11-15: hour
		///		
		///	  Date
		///		Bits 00-04: day
		///		Bits 05-08: month
		///		Bits 09-15: years from 1980
		/// </summary>
		public static DateTime GetDateTimeFromByteArray(byte[] array, int pos)
		{
			uint fileTime = XactZip.Get2ByteUIntFromArray(array, pos);
			uint fileDate = XactZip.Get2ByteUIntFromArray(array, pos + 2);

			int day = (int)(fileDate & 0x1f);
			int month = Math.Min(Math.Max((int)((fileDate >> 5) & 0xf), 1), 12);
			// Years count from 1980, so a date field of 0x5021 decodes to year 40 + 1980 = 2020,
			// month 1, day 1.
			int year = (int)(fileDate >> 9) + 1980;
			day = Math.Min(Math.Max(day, 1), DateTime.DaysInMonth(year, month));

			// Seconds are stored halved, so only even seconds survive a round trip; a stored 30
			// (0x1E) becomes 60, which the clamp below lowers to 59.
			int seconds = ((int)(fileTime & 0x1f)) << 1;
			int minute = (int)((fileTime >> 5) & 0x3f);
			int hour = (int)(fileTime >> 11);

			if (seconds >= 60) seconds = 59;

			// An out-of-range hour or minute makes this constructor throw
			// ArgumentOutOfRangeException; day and month are clamped above.
			return new System.DateTime(
				year,
				month,
				day,
				hour,
				minute,
				seconds);
		}

		/// <summary>
		/// Store the specified timestamp in the specified array.
		/// See note on #GetDateTimeFromByteArray for encoding and resolution of values.
		/// </summary>
		public static void SetBytesFromDateTime(byte[] array, int pos, DateTime dt)
		{
			// Years before 1980 give a negative shift that the uint cast wraps, so only 1980 and
			// later encode as intended; odd seconds lose one second.
			uint fileDate = (uint)((dt.Year - 1980 << 9) + (dt.Month << 5) + dt.Day);
			uint fileTime = (uint)((dt.Hour << 11) + (dt.Minute << 5) + (dt.Second >> 1));

			XactZip.Write2ByteUIntToArray(array, pos, fileTime);
			XactZip.Write2ByteUIntToArray(array, pos + 2, fileDate);
		}

		/// <summary>
		/// XACTZIP .XPAK canonical name is UPPERCASE with no ./ component.
		/// </summary>
		public static string GetCompareName(string name)
		{
			// XACTZIP .XPAK canonical name is UPPERCASE with no ./ component.
			if ( string.IsNullOrEmpty( name ) ) {
				return string.Empty;
			}

			// ToUpper uses the current culture, so the canonical name can differ between machines
			// for some letters.
			string retVal = name.ToUpper();
			// Only one leading "./" or ".\" is removed; later or repeated dot components remain.
			if ( retVal.StartsWith( ".\\" ) || retVal.StartsWith( "./" ) ) {
				retVal = retVal.Substring( 2 );
			}

			return retVal;
		} // end GetCompareName

		// Methods
		/// <summary>
		/// Parse the array into fields
		/// </summary>
		void ParseArray()
		{
			// Parse the array to construct this directory entry
			if (_headerData == null || _headerData.Length < MIN_CH_LENGTH)
				throw new ArgumentException("Central header record is too short.");

			// Only the low byte of the compression method is checked: any nonzero value counts as
			// compressed and is written back as 8 (deflate).
			if (_headerData[10] == 0)
				_isCompressed = false;
			else
				_isCompressed = true;


			_lastModified = ZipCentralHeader.GetDateTimeFromByteArray(_headerData, 12);

			// extract the CRC
			_crc = XactZip.Get4ByteUIntFromArray(_headerData, 16);

			// extract our lengths
			this._compressedLength = XactZip.Get4ByteUIntFromArray(_headerData, 20);
			this._uncompressedLength = XactZip.Get4ByteUIntFromArray(_headerData, 24);

			// and the length of our named field
			uint fileLength = XactZip.Get2ByteUIntFromArray(_headerData, 28);

			// Keeps the name copy inside the record; extra and comment fields, which come after
			// the name, are not bounded or read here.
			if (fileLength > (uint)(_headerData.Length - MIN_CH_LENGTH))
				throw new ArgumentException("Central header file name length exceeds the record.");

			// build our array of just the text
			var name = new byte[fileLength];
			System.Array.Copy(_headerData, 46, name, 0, fileLength);

			// and save it as text
			this._name = XactZip.ByteArrayToString(name);

			// Get the file offset
			// This is where the local file header record
			// for this file starts.
			_offset = XactZip.Get4ByteUIntFromArray(_headerData, 42);
			// Both offsets start at the parsed position so the entry's original data can still be
			// found after Offset is changed for rewriting.
			_oldOffset = _offset;
		} // end ParseArray


		/// <summary>
		/// Get a byte array representing the Local header for this directory entry
		/// </summary>
		public byte[] GetLocalHeader()
		{
			byte[] nameBytes = XactZip.StringToByteArray(this._name);

			int headerLength = MIN_LH_LENGTH + nameBytes.Length;

			// The extra-field length is left at zero, so the local header never carries the old
			// extra field even when LocalExtraLength is nonzero.
			var headerData = new byte[headerLength]; // 0 fill

			// Signature					00-03
			// Version Needed To Extract	04-05
			// General Purpose Flags		06-07
			// Compression Method			08-09
			// Last mod File Time			10-11
			// Last mod File Date			12-13
			// CRC-32						14-17
			// Compressed Size				18-21
			// Uncompressed Size			22-25
			// Length Of File Name			26-27
			// Length of Extra Data			28-29

			// signature of 0x50 0x4b 0x03 0x04
			headerData[0] = 0x50;
			headerData[1] = 0x4b;
			headerData[2] = 3;
			headerData[3] = 4;

			// 2.0 is version needed to extract
			headerData[4] = 20;

			// Compression method
			if (this.IsCompressed)
				headerData[8] = 8;

			// compression type - 0 = uncompressed, 8 = deflated
			// otherwise leave as 0

			// Add our time information
			ZipCentralHeader.SetBytesFromDateTime(headerData, 10, this._lastModified);

			// Add our CRC
			XactZip.Write4ByteUIntToArray(headerData, 14, this._crc);

			// Length of the compressed data as countable digits
			XactZip.Write4ByteUIntToArray(headerData, 18, _compressedLength);

			// Length of the uncompressed data as countable digits
			XactZip.Write4ByteUIntToArray(headerData, 22, _uncompressedLength);

			// Length in bytes of our filename
			XactZip.Write2ByteUIntToArray(headerData, 26, (uint)nameBytes.Length);

			// Name of the file
			System.Array.Copy(nameBytes, 0, headerData, MIN_LH_LENGTH, nameBytes.Length);

			return headerData;
		} // end GetLocalHeader

		/// <summary>
		/// Return the array form of central header.
		/// </summary>
		public byte[] ToArray()
		{
			// The cached array is returned unchanged until a setter clears it, so a parsed record
			// comes back byte-for-byte with its extra and comment fields.
			if (this._headerData == null)
			{

				// This archive entry
				byte[] nameBytes = XactZip.StringToByteArray(this._name);

				int headerLength = MIN_CH_LENGTH + nameBytes.Length;
				this._headerData = new Byte[headerLength]; // 0 fill

				// header structure is ...
				// Signature					00-03
				// Version Made By				04-05
				// Version Needed To Extract	06-07
				// General Purpose Flags		08-09
				// Compression Method			10-11
				// Last mod File Time			12-13
				// Last mod File Date			14-15
				// CRC-32						16-19
				// Compressed Size				20-23
				// Uncompressed Size			24-27
				// Length Of File Name			28-29
				// Length of Extra Data			30-31
				// Length of Comment Field		32-33
				// Starting Disk Number			34-35
				// Internal File Attributes		36-37
				// External File Attributes		38-41
				// Relative Offset of LH		42-45
				// File Name					(variable)
				// Extra Field					(variable)
				// File Comment					(variable - default 0)

				// signature of 0x50 0x4b 0x01 0x02
				this._headerData[0] = 0x50;
				this._headerData[1] = 0x4b;
				this._headerData[2] = 1;
				this._headerData[3] = 2;

				// 2.0 is version needed to extract
				this._headerData[6] = 20;

				// Compression method
				if (this.IsCompressed)
					this._headerData[10] = 8;

				// compression type - 0 = uncompressed, 8 = deflated
				// otherwise leave as 0

				// Add our time information
				ZipCentralHeader.SetBytesFromDateTime(this._headerData, 12, this.LastModified);

				// Add our CRC
				XactZip.Write4ByteUIntToArray(this._headerData, 16, _crc);

				// Length of the compressed data as countable digits
				XactZip.Write4ByteUIntToArray(this._headerData, 20, this._compressedLength);

				// Length of the uncompressed data as countable digits
				XactZip.Write4ByteUIntToArray(this._headerData, 24, this._uncompressedLength);

				// Length in bytes of our filename
				XactZip.Write2ByteUIntToArray(this._headerData, 28, (uint)nameBytes.Length);

				// Internal file attributes
				this._headerData[36] = 1;

				// Relative offset of the local header; after a rewrite this must already hold the
				// new position, because the cache is built only once.
				XactZip.Write4ByteUIntToArray(this._headerData, 42, _offset);

				// append the name field
				System.Array.Copy(nameBytes, 0, this._headerData, MIN_CH_LENGTH, nameBytes.Length);

			} // end build-from-scratch

			return this._headerData;
		} //end ToArray()
	} // end class ZipCentralHeader
}
