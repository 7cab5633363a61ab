using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
	/// <summary>
	/// Represents a zip directory header
	/// </summary>
	public sealed class ZipDirHeader
	{
		/// <summary>
		/// Keeps the raw data
		/// </summary>
		private byte[] _rawData;

		/// <summary>
		/// Keeps the length of the central header data
		/// </summary>
		private uint _chLength;

		/// <summary>
		/// Overall length of data including the dir header and CHs
		/// </summary>
		private uint _dataLength;

		/// <summary>
		/// Count of entries in the structure
		/// </summary>
		private uint _count;

		/// <summary>
		/// Creates an empty object
		/// </summary>
		public ZipDirHeader() { }

		/// <summary>
		/// Creates an object from a byte[] array
		/// </summary>
		/// <param name="array"></param>
		public ZipDirHeader(byte[] array)
		{
			_rawData = array;
			ParseArray();
		}

		/// <summary>
		/// Gets or sets the length of the data for the central headers
		/// </summary>
		public uint CHLength
		{
			get { return _chLength; }
			set
			{
				_chLength = value;
				_rawData = null;
			}
		}

		/// <summary>
		/// Sets the overall length of the zip file
		/// </summary>
		public uint DataLength { set { _dataLength = value; _rawData = null; } }
		/// <summary>
		/// Number of elements in the zip central list
		/// </summary>
		public uint Count { set { _count = value; _rawData = null; } }

		/// <summary>
		/// Loads data from the array
		/// </summary>
		private void ParseArray()
		{
			if (_rawData != null)
			{
				// Only the total entry count, the central directory size and its start offset are
				// read back.
				_count = SysConvert.ArrayTo2ByteUInt(_rawData, 10);
				_chLength = SysConvert.ArrayTo4ByteUInt(_rawData, 12);
				_dataLength = SysConvert.ArrayTo4ByteUInt(_rawData, 16);
			}
		}

		/// <summary>
		/// Gets the target data as an array
		/// </summary>
		/// <returns></returns>
		public byte[] ToArray()
		{
			// end of central dir signature    (4 bytes)
			if (_rawData == null)
			{
				// The end record is 22 bytes and has no comment.
				_rawData = new byte[22];
				_rawData[0] = (byte)'P';
				_rawData[1] = (byte)'K';
				_rawData[2] = 5;
				_rawData[3] = 6;

				// total number of entries in the central dir
				// on this disk                    (2 bytes)
				SysConvert.Write2ByteUIntToArray(_rawData, 8, _count);

				// total number of entries in
				// the central dir                 (2 bytes)
				SysConvert.Write2ByteUIntToArray(_rawData, 10, _count);

				// size of the central directory   (4 bytes)
				SysConvert.Write4ByteUIntToArray(_rawData, 12, _chLength);

				// offset of start of central
				// directory with respect to
				// the starting disk number        (4 bytes)
				SysConvert.Write4ByteUIntToArray(_rawData, 16, _dataLength);
			}

			return _rawData;
		}
	}
}
