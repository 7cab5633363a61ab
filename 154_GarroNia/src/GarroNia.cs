using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Web;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace GarroNia
{
#region PUBLIC/INTERNAL CLASSES
	public class XactZip
	{
		/// <summary> Constant used throughout the program, contains the customisation file name </summary>
		public const string CUSTOM_IXRERIO = "CUSTOM.IXRERIO";

		/// <summary> The data of the complete zip file </summary>
		private byte[] _zipData = null;

		/// <summary> The filename of the data that will be operated on </summary>
		private string _filename = null;

		/// <summary> The ZipDirHeader object, contains all needed reference information </summary>
		private ZipDirHeader _zipDirHeader = null;

		/// <summary> The central headers of all the files in the zip archive </summary>
		private List<ZipCentralHeader> _centralHeaders = new List<ZipCentralHeader>();

		/// <summary> Accessor function to determine (for sure) if there is readable data loaded </summary>
		public bool IsLoaded { get { return _zipDirHeader != null && (_zipData != null || (!String.IsNullOrEmpty(_filename) &&File.Exists(_filename))); } }

		/// <summary> Determines if the loaded zip has any content (no file = no content for sure) </summary>
		public bool IsEmpty { get { return _centralHeaders.Count == 0; } }

		/// <summary> Accessor function to determine exactly how many files are loaded </summary>
		public int Count { get { return _centralHeaders.Count; } }

		/// <summary> Returns a list of friendly names of all the files that have headers, including those that need removing </summary>
		public List<string> CentralHeaderNames 
		{ 
			get
			{
				List<string> list = new List<string>();
				foreach (ZipCentralHeader ch in _centralHeaders)
					list.Add(ch.Name);

				return list;
			}
		}

		/// <summary> Loads a zip file based on a filename from the disk </summary>
		/// <param name="filename">The name of the file to load (<b>This file must exist</b>)</param>
		/// <param name="reason">A string providing a reason if the function fails (empty if succeeds)</param>
		/// <returns>True if the file is parsed properly and is a valid data file</returns>
		public bool Load(string filename, out string reason)
		{
			ResetReadStream(filename);

			return Load(out reason);
		}

		/// <summary> Loads a zip file based on a byte array (data) </summary>
		/// <param name="data">The data to load, as returned from <see cref="SaveToByteArray"/>.  As with the file version, it must be a full zip file.</param>
		/// <param name="reason">A string providing a reason if the function fails (empty if succeeds)</param>
		/// <returns>True if the array is parsed properly and is a valid zip file</returns>
		public bool Load(byte[] data, out string reason)
		{
			ResetReadStream(data);

			return Load(out reason);
		}

		/// <summary> Loads the data from a zip file, used by all public Load functions </summary>
		/// <param name="reason">A string to contain a reason for failure if it fails</param>
		/// <returns>True if the zip file is well formed and is successfully parsed, false if not</returns>
		private bool Load(out string reason)
		{
			reason = String.Empty;

			Stream readStream;
			if (!GetReadStream(out readStream))
			{
				reason = "Cannot read data";
				return false;
			}

			try
			{
				// Read the End-Of-Central-Directory record from the end of the file, using at most
				// 65,535 characters from the end.
				readStream.Seek(-ZipDirHeader.MIN_HEADER_LEN, SeekOrigin.End);

				int reqLength = 4;
				byte[] seekByte = new byte[reqLength];
				long minSeekPos = Math.Max(0, readStream.Length - ZipDirHeader.MIN_HEADER_LEN - ZipDirHeader.MAX_COMMENT_LEN);

				bool found = false;
				while (readStream.Position >= minSeekPos)
				{
					readStream.Read(seekByte, 0, reqLength);
					if (seekByte[0] == 0x50 && seekByte[1] == 0x4b &&
						seekByte[2] == 0x05 && seekByte[3] == 0x06)
					{
						readStream.Seek(-reqLength, SeekOrigin.Current);
						found = true;
						break;
					}

					// Read a byte, which will be three more than the reqd length because of the read routine,
					// so minus five takes us "back" one more than the required 4 for the check
					if (readStream.Position - 5 < minSeekPos)
						break;
					readStream.Seek(-5, SeekOrigin.Current);
				}

				// If the End of central directory signature was not found in the range of the last 64k of the file
				// then return it as a zip read error.
				if (!found)
				{
					reason = "Could not find central directory";
					return false;
				}

				// Read the end of the file to the end.
				reqLength = (int)(readStream.Length - readStream.Position);
				seekByte = new byte[reqLength];
				readStream.Read(seekByte, 0, reqLength);
				_zipDirHeader = new ZipDirHeader(seekByte);

				// After getting the HC array (in a well formed protocol for this data), we expect to read down
				// the length of the central directory and one length after that (to each end of the file)
				long reqSeek = reqLength;

				// Central Headers are always a multiple, seek from the end
				reqLength = (int)_zipDirHeader.CHLength;
				reqSeek += reqLength;
				readStream.Seek(-reqSeek, SeekOrigin.End);
				seekByte = new byte[reqLength];
				readStream.Read(seekByte, 0, reqLength);

				// Actually initialize the Central Headers themselves
				_centralHeaders.Clear();
				if (reqLength > 0)
					InitCH(seekByte);

				// Initialise the local extras on this file, or write 0's to all the information (sets Extra Local Length)
				InitLocalExtras();
			}
			catch
			{
				reason = "Error reading archive";
				return false;
			}
			finally { readStream.Close(); }

			return true;
		}

		/// <summary> Returns an open stream for reading the RAW data in the zip file </summary>
		/// <param name="readStream">Will contain a reference to the read stream, which must be closed in the outside function when read is complete</param>
		/// <returns>True if the read stream is constructed properly, false if not</returns>
		private bool GetReadStream(out Stream readStream)
		{
			readStream = null;
			try
			{
				// Attempt to write to the array if it has been allocated, else the filename
				if (_zipData != null && _zipData.Length > 0)
				{
					readStream = new MemoryStream(_zipData);
					return true;
				}
				else if (!String.IsNullOrEmpty(_filename) && File.Exists(_filename))
				{
					readStream = new FileStream(_filename,FileMode.Open,FileAccess.Read,FileShare.Read);
					return true;
				}
			}
			catch { }

			// Not loaded properly
			return false;
		}

		/// <summary> Resets the read stream to load data fresh from a filename (or nothing) </summary>
		/// <param name="filename">The filename to write data from, use a blank "" to use none</param>
		private void ResetReadStream(string filename)
		{
			_filename = filename;
			_zipData = null;
		}

		/// <summary> Resets the read stream to load data fresh from a byte[] (or nothing) </summary>
		/// <param name="data">The data array to use when reading data, use a null to use none</param>
		private void ResetReadStream(byte[] data)
		{
			_filename = null;
			_zipData = data;
		}

		/// <summary> Converts a string into a byte[], using encoding standards </summary>
		/// <param name="str">The string to convert to a byte[], typically contains the raw data from the zip file </param>
		/// <returns>A byte[] of the raw data, all chars &gt; 255 will become question marks (63)</returns>
		public static byte[] StringToByteArray(string str)
		{
			int len = str.Length;
			byte[] bData = new byte[len];
			for (int i = 0; i < len; i++)
			{
				char c = str[i];
				if (c > 255)
					bData[i] = 63;
				else
					bData[i] = Convert.ToByte(c);
			}
			return bData;
		}

		/// <summary> Converts a byte array back into a string </summary>
		/// <param name="b">The bytes to convert back to a string</param>
		/// <returns>A string constructed of the raw data, using the single byte character set</returns>
		public static string ByteArrayToString(byte[] b)
		{
			int len = b.Length;
			char[] chData = new char[len];
			for (int i = 0; i < len; i++)
				chData[i] = (char)b[i];
			return new String(chData);
		}

		/// <summary> Converts a delimeted string into an int[].  Assumes (,[ ])'s as valid delimeters </summary>
		/// <param name="str">The string to convert </param> 
		/// <returns>An Int[] containing the string representation, or null if the string is invalid</returns>
		public static int[] StringToIntArray(string str)
		{
			return StringToIntArray(str, new char[] { ',', ' ' });
		}

		/// <summary> Converts a delimeted string into an int[]</summary>
		/// <param name="str">The string to convert</param>
		/// <param name="separators">The char[] containing included delimeters</param>
		/// <returns>An Int[] containing the string representation, or null if the string is invalid</returns>
		public static int[] StringToIntArray(string str, char[] separators)
		{
			if (String.IsNullOrEmpty(str))
				return null;

			string[] parts = str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
			int len = parts.Length;
			int[] vals = new int[len];
			for (int i = 0; i < len; i++)
			{
				if (!ConvertStringToInt(parts[i], out vals[i]))
					return null;
			}

			return vals;
		}

		/// <summary>Converts supplied string (ASCII) into an Int based on begining chars, parse stops a first non numeric, non whitespace char!</summary> 
		/// <param name="str">ASCII string to parse and convert</param> 
		/// <param name="retInt">Return int</param> 
		/// <returns>True if conversion succeeded, else false</returns>
		public static bool ConvertStringToInt(string str, out int retInt)
		{
			try
			{
				int retVal = 0;
				int strLen = str.Length;
				bool haveVal = false;
				bool isNegative = false;
				for (short i = 0; i < strLen; i++)
				{
					char c = str[i];
					if (c >= '0' && c <= '9')
					{
						if (retVal != 0)
							retVal *= 10;

						int num = (((int)c) - 48);
						retVal += num;
						haveVal = true;
					}
					else if (c == ' ')
					{
						// accept whitespace "at the start" - "before a number"
						if (!haveVal)
							continue;

						// accept whitespace after finish parse (string "num__")
						i += 1;
						for (; i < strLen; i++)
						{
							if (str[i] != ' ')
							{
								retInt = 0;
								return false;
							}
						}
						break;
					}
					else if (c == '-')
					{
						// accept negative "before" the number
						if (haveVal || ((i + 1) == strLen))
						{
							retInt = 0;
							return false;
						}

						haveVal = true;
						isNegative = true;
					}
					else
					{
						retInt = 0;
						return false;
					}
				}

				retInt = (isNegative ? -retVal : retVal);

				return true;
			}
			catch
			{
				retInt = 0;
				return false;
			}
		}

		/// <summary> Writes an unsigned short (uint, but less than 65535) to a byte array (least significant byte first) </summary>
		/// <param name="array"> The byte array to write to </param>
		/// <param name="pos"> The array index to write out to </param>
		/// <param name="val"> The value to write (2 bytes) </param>
		public static void Write2ByteUIntToArray(byte[] array, int pos, uint val)
		{
			array[pos] = (byte)(val % 256);
			array[pos + 1] = (byte)(val >> 8);
		}

		/// <summary> Writes a standard Dword/uint to a byte array (least significant byte first) </summary>
		/// <param name="array"> The byte array to write to </param>
		/// <param name="pos"> The array index to write out to </param>
		/// <param name="val"> The value to write (4 bytes) </param>
		public static void Write4ByteUIntToArray(byte[] array, int pos, uint val)
		{
			array[pos] = (byte)(val % 256);
			array[pos + 1] = (byte)((val >> 8) % 256);
			array[pos + 2] = (byte)((val >> 16) % 256);
			array[pos + 3] = (byte)(val >> 24);
		}

		/// <summary> Creates an unsigned short (uint, but less than 65535) from a byte array given reference point, using C++ memory allocation </summary>
		/// <param name="array"> The array of bytes to parse </param>
		/// <param name="pos"> The index to parse from </param>
		/// <returns> The adjusted uint with endianness based on Intel's implementation (LSB -> MSB) </returns>
		public static uint Get2ByteUIntFromArray(byte[] array, int pos)
		{
			return (uint)(array[pos] + (array[pos + 1]) * 256);
		}

		/// <summary> Creates a dword (standard uint) from a byte array, given reference point and using C++ memory allocation </summary>
		/// <param name="array"> The array of bytes to parse </param>
		/// <param name="pos"> The index to parse from </param>
		/// <returns> The adjusted uint with endianness based on Intel's implementation (LSB -> MSB) </returns>
		public static uint Get4ByteUIntFromArray(byte[] array, int pos)
		{
			return (uint)(array[pos] + (array[pos + 1]) * 256 + (array[pos + 2]) * 256 * 256 + (array[pos + 3]) * 256 * 256 * 256);
		}

		/// <summary> Reads an entire RAW file (local header and stored data) from a ZipFile, used for writing out new files to the ZIP archive or copying</summary>
		/// <param name="ch">The Central Header object of the file that will be copied into the file</param>
		/// <returns> The byte array containing the raw file (not decompressed) </returns>
		private byte[] ReadRawFile(ZipCentralHeader ch)
		{
			if (ch.Added)
			{
				byte[] localH = ch.GetLocalHeader();
				byte[] rawFile = new byte[localH.Length + ch.CompressedLength];

				Array.Copy(localH, rawFile, localH.Length);
				Array.Copy(ch.CompressedData, 0, rawFile, localH.Length, ch.CompressedLength);

				return rawFile;
			}
			else
			{
				Stream readStream;
				if (GetReadStream(out readStream))
				{
					// Seek to the local header of the file
					readStream.Seek(ch.OldOffset, SeekOrigin.Begin);

					byte[] locHeader = new byte[30];
					readStream.Read(locHeader, 0, 30);
					int reqFileSz = 30 + (int)Get2ByteUIntFromArray(locHeader, 26) + (int)Get2ByteUIntFromArray(locHeader, 28);

					// Reset file to still the local header on the following read
					readStream.Seek(ch.OldOffset, SeekOrigin.Begin);

					// Create the array equal to data length + size of local header
					reqFileSz += (int)ch.CompressedLength;
					byte[] newBytes = new byte[reqFileSz];

					readStream.Read(newBytes, 0, reqFileSz);
					readStream.Close();
					return newBytes;
				}
			}

			return null;
		}

		/// <summary> Reads the raw data for a file (just data, not including headers) </summary>
		/// <param name="ch">The Central Header container for the file to read</param>
		/// <returns>The raw data, as stored (possibly compressed), for the file referenced in the header</returns>
		private byte[] ReadRawData(ZipCentralHeader ch)
		{
			if (ch.Added)
			{
				return ch.CompressedData;
			}
			else
			{
				Stream readStream;
				if (GetReadStream(out readStream))
				{
					int dataLen = (int)ch.CompressedLength;
					readStream.Seek(ch.OldOffset, SeekOrigin.Begin);

					byte[] locHeader = new byte[30];
					readStream.Read(locHeader, 0, 30);
					long skipBytes = Get2ByteUIntFromArray(locHeader, 26) + Get2ByteUIntFromArray(locHeader, 28);
					readStream.Seek(skipBytes, SeekOrigin.Current);

					// Create the array equal to the data length
					byte[] newBytes = new byte[dataLen];
					readStream.Read(newBytes, 0, dataLen);
					readStream.Close();
					return newBytes;
				}
			}
			
			return null;
		}

		/// <summary> Retrieves a ZipCentralHeader object from the collection, based on the file name </summary>
		/// <param name="name"> The name of the file (with path) to look for </param>
		/// <returns> The <see cref="ZipCentralHeader"/> object of the file, or null if a matching file cannot be located </returns>
		private ZipCentralHeader GetHeaderByName(string name)
		{
			string nameToCompare = ZipCentralHeader.GetCompareName(name);

			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				if (ch.Deleted)
					continue;

				if (ch.CompareName == nameToCompare)
					return ch;
			}

			return null;
		}

		/// <summary> Tests to determine if the named file exits within the collection </summary>
		/// <param name="name"> The name of the file to look for </param>
		/// <returns> True if the file exists in the collection </returns>
		public bool ContainsFile(string name)
		{
			return (GetHeaderByName(name) != null);
		}

		/// <summary> Reads a file from the Zip Zip and returns the byte array </summary>
		/// <param name="name"> The name (include the path if required) of the file to retrive </param>
		/// <returns> A byte array of the read data, or null if the file could not be parsed (or didn't exist) </returns>
		/// <remarks> If you concern yourself with the name and read the file via this function, disable the case sensitivity of your content </remarks>
		public byte[] ReadFile(string name)
		{
			ZipCentralHeader ch = GetHeaderByName(name);
			if (ch != null)
			{
				byte[] rawData = ReadRawData(ch);

				if (rawData != null)
				{
					if (ch.IsCompressed)
						return DecompressByteArray(rawData, (int)ch.UncompressedLength);

					return rawData;
				}
			}

			return null;
		}

		/// <summary> Reads a file from the Zip Zip and returns the byte array </summary>
		/// <param name="index"> The index of the file to retrive </param>
		/// <param name="name"> The name of the file that was found at this file index </param>
		/// <returns> A byte array of the read data, or null if the file could not be parsed (or didn't exist) </returns>
		/// <remarks> If you concern yourself with the name and read the file via this function, disable the case sensitivity of your content </remarks>
		public byte[] ReadFile(int index, out string name)
		{
			name = null;
			if (index >= 0 && _centralHeaders.Count > index)
			{
				name = _centralHeaders[index].Name;
				return ReadFile(name);
			}

			return null;
		}

		/// <summary> Decompresses a compressed byte[] into it's uncompressed components </summary> 
		/// <param name="compressed">The compressed byte[] containing a block of compressed data</param> 
		/// <param name="length"> The orignal, uncompressed size of the byte array</param> 
		/// <returns>An array of bytes containing the uncompressed data</returns> 
		public static byte[] DecompressByteArray(byte[] compressed, int length)
		{
			byte[] uncompressed = new byte[length];
			using (MemoryStream openRawStream = new MemoryStream(compressed))
			using (DeflateStream inflate = new DeflateStream(openRawStream,CompressionMode.Decompress,true))
			{
				int total = 0;
				int read;
				while (total < length && (read = inflate.Read(uncompressed, total, length - total)) > 0)
					total += read;
			}

			return uncompressed;
		}

		/// <summary> Compresses a byte array into a new compressed structure </summary>
		/// <param name="uncompressed"> The uncompressed data to convert to deflate (source version) </param>
		/// <returns> The compressed data, to be inflated using this classes reference </returns>
		public byte[] CompressByteArray(byte[] uncompressed)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
				{
					ds.Write(uncompressed, 0, uncompressed.Length);
					ds.Flush();
				}

				return ms.ToArray();
			}
		}

		/// <summary> Checks to see if the zip file only has one header (and therefore is a possible compressed XML file) </summary>
		/// <returns> True if the zip file only has one file, else, false </returns>
		private bool HasOnlyOneHeader()
		{
			try { return _centralHeaders.Count == 1; }
			catch { }

			return false;
		}

		/// <summary> Decompresses the zip file if it only has one header and that header is non-deleted, otherwise returns null! </summary>
		/// <returns>The uncompressed data of the one-and-only header (if it exists), or null </returns>
		public byte[] UncompressedIfOnlyOneHeader()
		{
			if (!HasOnlyOneHeader())
				return null;

			Stream readStream = null;
			try
			{
				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					byte[] compressed, uncompressed;
					if (ch.Added)
						compressed = ch.CompressedData;
					else
					{
						if (readStream == null && !GetReadStream(out readStream))
							return null;

						readStream.Seek((long)ch.OldOffset + ch.GetLocalHeader().Length + ch.LocalExtraLength, SeekOrigin.Begin);
						compressed = new byte[ch.CompressedLength];
						readStream.Read(compressed, 0, (int)ch.CompressedLength);
					}

					if (ch.IsCompressed)
						uncompressed = DecompressByteArray(compressed, (int)ch.UncompressedLength);
					else
						uncompressed = compressed;

					return uncompressed;
				}
			}
			catch { return null; }
			finally
			{
				if (readStream != null)
					readStream.Close();
			}

			return null;
		}

		/// <summary> Determines the length (in bytes) of the complete zip file </summary>
		/// <returns> The length of the well formed file (so that it can be truncated to this length if required) </returns>
		private int GetTotalLength()
		{
			int length = 0;
			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				if (ch.Deleted)
					continue;

				length += (int)ch.DataLength;
				length += ch.ToArray().Length;
			}

			length += _zipDirHeader.ToArray().Length;

			return length;
		}

		/// <summary> Writes the entire zip (count as marked for deletion) directory to the write stream presented </summary>
		/// <param name="writeStream"> The stream to write to, remember that is should have the SetLength property called before creating a filestream! we write only this far </param>
		/// <returns> True if the file was written out properly </returns>
		private bool Write(Stream writeStream)
		{
			// First write out the data sections
			try
			{
				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					byte[] file = ReadRawFile(ch);
					if (file == null)
						return false;

					writeStream.Write(file, 0, file.Length);
				}

				// Now write out the Central Headers
				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					byte[] ch_rawData = ch.ToArray();
					writeStream.Write(ch_rawData, 0, ch_rawData.Length);
				}

				// Now write out the Central Directory
				byte[] hd = _zipDirHeader.ToArray();
				writeStream.Write(hd, 0, hd.Length);

				writeStream.Flush();
			}
			catch { return false; }

			return true;
		}

		/// <summary> Writes the zip Zip to the fullData array, and returns it </summary>
		/// <param name="fullData"> The data that was written out to this new array </param>
		/// <returns> True if the array was written successfully, else false </returns>
		private bool Write(out byte[] fullData)
		{
			fullData = new byte[GetTotalLength()];
			int startPos = 0;
			try
			{
				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					byte[] file = ReadRawFile(ch);
					if (file == null)
						return false;

					Array.Copy(file, 0, fullData, startPos, file.Length);
					startPos += file.Length;
				}

				// Now write out the Central Headers
				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					byte[] ch_rawData = ch.ToArray();
					Array.Copy(ch_rawData, 0, fullData, startPos, ch_rawData.Length);
					startPos += ch_rawData.Length;
				}

				// Now write out the Central Directory
				byte[] hd = _zipDirHeader.ToArray();
				Array.Copy(hd, 0, fullData, startPos, hd.Length);
			}
			catch { return false; }

			return true;
		}

		/// <summary> Determines if the zip file can be written as-is with the end truncated (without copying the whole file) </summary>
		/// <remarks>  For example, if the first marked file has all "OldOffset" positions in front of it then the current headers can be
		///            used when writing out the final file and the data after that position overwritten/truncated.
		///</remarks>
		/// <returns> True if it is possible to just overwrite the data after the first alteration </returns>
		private bool CanTruncate()
		{
			bool canTruncate = true;
			bool haveSeenAGoodOne = false;
			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				// If we've already seen a good one (where the header is added or modified) then any modification afterwards
				// would mean that we need to copy the whole zip
				if (haveSeenAGoodOne)
				{
					if (ch.Added || ch.Deleted)
						continue;

					canTruncate = false;
					break;
				}

				if (ch.Added || ch.Deleted)
					haveSeenAGoodOne = true;
			}

			return canTruncate;
		}

		/// <summary> Writes the zip file to the disk in the current position (assumes we can truncate - read CanTruncate) </summary>
		/// <returns> True if the write operation was successful </returns>
		private bool WriteTruncate()
		{
			try
			{
				using (FileStream fs = new FileStream(_filename, FileMode.Open, FileAccess.ReadWrite))
				{
					bool haveTruncated = false;
					foreach (ZipCentralHeader ch in _centralHeaders)
					{
						if (!haveTruncated)
						{
							if (ch.Deleted || ch.Added)
							{
								if (ch.Deleted)
									fs.SetLength(ch.OldOffset);
								else
									fs.SetLength(ch.Offset);
								fs.Seek(0, SeekOrigin.End);
								haveTruncated = true;
							}
						}

						if (ch.Added)
						{
							byte[] fs_localHeader = ch.GetLocalHeader();
							fs.Write(fs_localHeader, 0, fs_localHeader.Length);
							fs.Write(ch.CompressedData, 0, ch.CompressedData.Length);
						}
					}

					if (!haveTruncated)
					{
						fs.SetLength(_zipDirHeader.DataLength);
						fs.Seek(0, SeekOrigin.End);
					}

					// Now write out the Central Headers
					foreach (ZipCentralHeader ch in _centralHeaders)
					{
						if (ch.Deleted)
							continue;

						byte[] ch_rawData = ch.ToArray();
						fs.Write(ch_rawData, 0, ch_rawData.Length);
					}

					// Now write out the Central Directory
					byte[] hd = _zipDirHeader.ToArray();
					fs.Write(hd, 0, hd.Length);
				}
			}
			catch { return false; }

			return true;
		}

		/// <summary> Writes the zip file out to a directory given (read: extract) </summary>
		/// <param name="path"> The path and directory to use as the full path of the extract (note: directories that don't exist are created) </param>
		/// <returns> True if the operation succeeds </returns>
		private bool WriteUncompressed(string path)
		{
			Stream readStream = null;
			try
			{
				string basePath = Path.GetFullPath(path);
				if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
					basePath += Path.DirectorySeparatorChar;

				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					// Only entries that resolve to a location inside the target directory are written
					string filePathName = Path.GetFullPath(Path.Combine(path, ch.Name));
					if (!filePathName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
						continue;

					string dirName = Path.GetDirectoryName(filePathName);
					if (!Directory.Exists(dirName))
					{
						// Failed to create the directory - can't write the file
						if (!Directory.CreateDirectory(dirName).Exists)
							continue;
					}

					using (FileStream fs = new FileStream(filePathName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						byte[] uncompressed;
						if (ch.Added)
						{
							if (!ch.IsCompressed)
								uncompressed = ch.CompressedData;
							else
								uncompressed = DecompressByteArray(ch.CompressedData, (int)ch.UncompressedLength);
						}
						else
						{
							if (readStream == null && !GetReadStream(out readStream))
								return false;

							readStream.Seek((long)ch.OldOffset + ch.GetLocalHeader().Length + ch.LocalExtraLength, SeekOrigin.Begin);
							byte[] compressed = new byte[ch.CompressedLength];
							readStream.Read(compressed, 0, (int)ch.CompressedLength);

							if (ch.IsCompressed)
								uncompressed = DecompressByteArray(compressed, (int)ch.UncompressedLength);
							else
								uncompressed = compressed;
						}

						fs.Write(uncompressed, 0, uncompressed.Length);
						fs.Flush();
					}

					File.SetLastWriteTime(filePathName, ch.LastModified);
				}
			}
			catch { return false; }
			finally
			{
				if (readStream != null)
					readStream.Close();
			}

			return true;
		}

		/// <summary> Copies all active files in this zip archive to another one </summary>
		/// <param name="newZip"> The other zip archive to write all files to (use the LastModified field to determine the ones that require updating) </param>
		public void CopyTo(XactZip newZip)
		{
			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				if (ch.Deleted)
					continue;

				newZip.AddRaw(ReadRawData(ch), ch, ch.Name);
			}
		}

		/// <summary> Copies all active files except the ones in the filesToRemove from this zip archive to another one </summary>
		/// <param name="newZip"> The other zip archive to write all files to (use the LastModified field to determine the ones that require updating) </param>
		/// <param name="filesToRemove"> The list of file names to remove while coping from one zip file to another </param>
		public void CopyTo(XactZip newZip, List<string> filesToRemove)
		{
			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				if (ch.Deleted)
					continue;

				if (filesToRemove != null && filesToRemove.Contains(ch.Name))
					continue;

				newZip.AddRaw(ReadRawData(ch), ch, ch.Name);
			}
		}

		/// <summary> Copies an individual file to another zip archive </summary>
		/// <param name="newZip"> The zip file to write to </param>
		/// <param name="origName"> The original file name </param>
		/// <param name="newName"> The new name of the file in the new zip arch </param>
		/// <returns> True if the file is found </returns>
		public bool CopyTo(XactZip newZip, string origName, string newName)
		{
			ZipCentralHeader ch = GetHeaderByName(origName);
			if (ch != null)
			{
				newZip.AddRaw(ReadRawData(ch), ch, newName);
				return true;
			}

			return false;
		}

		/// <summary> Create a temporary filename within the operating directory, unguessable from another process or end-user </summary>
		/// <param name="path"> The directory that the temporary file should be created within </param>
		/// <param name="prePend"> Anything that should be in front of the file name, if report output then use this, else ""</param>
		/// <param name="postPend"> The extension of the file name </param>
		/// <param name="report">Allows a process to know that it should Guid the returned value in order to keep the database file unique for each person executing a report</param>
		/// <returns> The filename and path of a tempoary filename to be used </returns>
		public static string GetTempFilename(string path, string prePend, string postPend, bool report)
		{
			string name;
			int cnt = 0;

			// We guid the filename for reports only, the names in the XactXfer
			// Dir are less supposedly easier to guess and crack (and Xact Assist needs to share them with clients)
			string preChange = prePend + (report ? Guid.NewGuid().ToString("N") : String.Empty);
			do
			{
				name = Path.Combine(path, preChange);
				if (cnt > 0)
					name += cnt.ToString();
				name += postPend;
				cnt++;
			} while (File.Exists(name));

			return name;
		}

		/// <summary> Saves the filename to disk (even over the same one that it is currently read from) </summary>
		/// <param name="filename"> The file to write to the disk </param>
		/// <param name="reset"> True if we should reset this object to see the filename as the actual one in use (used only in over-write/new name situations) </param>
		/// <returns> True if the file is written without any errors </returns>
		public bool SaveToFile(string filename, bool reset)
		{
			if (_zipDirHeader == null)
				_zipDirHeader = new ZipDirHeader();

			try
			{
				bool useAltName = false;
				bool truncate = false;

				// Note: GetFullPath differs from the behavior of GetDirectoryName, TrimEnd(Path.DirectorySeparatorChar)
				// in that out-of-the-box it gets the actual directory location from a short-form directory given.
				string newFullFileName = Path.GetFullPath(filename);

				// Required for cross-disk operations
				string origFilePath = null;
				string origFullFileName = null;

				// Only required if saving to the same filename, we need to re-write 
				// this file to a blank slate first to avoid mem/performance overhead of copying
				// an in-use stream, and because we need to re-write files marked as deleted!
				if (!String.IsNullOrEmpty(_filename))
				{
					origFilePath = Path.GetDirectoryName(_filename);
					origFullFileName = Path.GetFullPath(_filename);
					if (String.Compare(newFullFileName, origFullFileName, true) == 0)
					{
						truncate = CanTruncate();
						if (!truncate)
						{
							// Required as we copy to a temporary file and we need to remember to overwrite it
							useAltName = true;
							newFullFileName = GetTempFilename(origFilePath, "zip", ".zip", false);
						}
					}
				}

				bool writeSucceeded;
				if (truncate)
					writeSucceeded = WriteTruncate();
				else
				{
					using (FileStream fs = new FileStream(newFullFileName, FileMode.Create, FileAccess.Write))
						writeSucceeded = Write(fs);
				}

				if (useAltName)
				{
					if (writeSucceeded)
					{
						File.Delete(origFullFileName);
						File.Move(newFullFileName, origFullFileName);
					}
				}


				if (truncate || useAltName || reset)
				{
					if (writeSucceeded)
					{
						ResetHeaders();
						ResetReadStream(filename);
					}
				}

				return writeSucceeded;
			}
			catch { return false; }
		}

		/// <summary> Saves the filename to byte array and returns the result of the writing </summary>
		/// <param name="reset"> True if we should reset this object to see the filename as the actual one in use (used only in over-write/new name situations) </param>
		/// <param name="data"> The byte[] to write the data to </param>
		/// <returns> True if the file is succesfully written to the byte array </returns>
		public bool SaveToByteArray(bool reset, out byte[] data)
		{
			if (_zipDirHeader == null)
				_zipDirHeader = new ZipDirHeader();

			data = null;

			try
			{
				if (!Write(out data))
					return false;

				if (reset)
				{
					ResetHeaders();
					ResetReadStream(data);
				}
			}
			catch { return false; }

			return true;
		}

		/// <summary> Unzips a zip file to a directory </summary>
		/// <param name="path">The directory to create the file structure to (As global) </param>
		/// <returns>True if the unzip operation succeeds, else false</returns>
		public bool Unzip(string path)
		{
			// Determine if we must create a directory in order to write the files
			if (!Directory.Exists(path))
			{
				if (!Directory.CreateDirectory(path).Exists)
					return false;
			}

			return WriteUncompressed(path);
		}

		/// <summary> Closes the Zip stream, and destroys the internal arrays </summary>
		/// <param name="deleteFile"> True if we should delete the file being deleted (if it exists) </param>
		public void Close(bool deleteFile)
		{
			_centralHeaders.Clear();
			_zipDirHeader = null;
			_zipData = null;

			if (deleteFile && !String.IsNullOrEmpty(_filename) && File.Exists(_filename))
				File.Delete(_filename);
			_filename = null;
		}

		/// <summary> Adds a file to the zip archive, compressing before adding </summary>
		/// <param name="filename"> The name of the file to add </param>
		public void AddFile(string filename)
		{
			if (File.Exists(filename))
			{
				string justFN = Path.GetFileName(filename);
				if (String.Compare(justFN, "XACTDOC.XML", true) == 0)
					justFN = "XACTDOC.XML";
				DateTime dt = File.GetLastWriteTime(filename);

				using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					byte[] uncompressed = new byte[fs.Length];
					fs.Read(uncompressed, 0, uncompressed.Length);

					AddFile(justFN, uncompressed, dt);
				}
			}
		}

		/// <summary> Adds a file to the zip archive, compressing before adding </summary>
		/// <param name="name"> The name of the name with the uncompressed data </param>
		/// <param name="uncompressedData"> The data of the file to add </param>
		public void AddFile(string name, byte[] uncompressedData)
		{
			AddFile(name, uncompressedData, DateTime.Now);
		}

		/// <summary> Adds a file to the zip archive, compressing before adding </summary>
		/// <param name="name"> The name of the name with the uncompressed data </param>
		/// <param name="uncompressedData"> The data of the file to add </param>
		/// <param name="lastModified"> The file time to enter into the data blob (local time) </param>
		public void AddFile(string name, byte[] uncompressedData, DateTime lastModified)
		{
			if (_zipDirHeader == null)
				_zipDirHeader = new ZipDirHeader();

			// Create our new central header object
			ZipCentralHeader ch = new ZipCentralHeader(name);
			ch.Added = true;
			ch.LastModified = lastModified;
			// Set base compression/uncompressed/crc
			ch.UncompressedLength = (uint)uncompressedData.Length;
			ch.CRC = CRCZip.GetCRC(uncompressedData);

			string upperCaseName = name.ToUpper();

			// If the extension is already compressed and will 
			// grow in size if compressed, then just blat the data with no compression
			if (upperCaseName.EndsWith(".JPG") || upperCaseName.EndsWith(".ZIP"))
				ch.CompressedData = uncompressedData;
			else
			{
				// Deflate compress the bytes
				byte[] compressedData = CompressByteArray(uncompressedData);

				// If there is no change (and we break even in size) then don't bother compressing
				if (compressedData.Length >= uncompressedData.Length)
					ch.CompressedData = uncompressedData;
				else
				{
					// Set the new data values
					ch.CompressedData = compressedData;
					ch.IsCompressed = true;
				}
			}

			// Add in our new header information
			AddHeader(ch);
		}

		/// <summary> Adds raw (already compressed) data to the zip archive </summary>
		/// <param name="data"> The data of the already compressed file to add to the archive </param>
		/// <param name="oldCH"> The in-situ header of the file that has been compressed (we use the crc, dates and sizes) </param>				
		/// <param name="newName"> The new name of the file </param>
		internal void AddRaw(byte[] data, ZipCentralHeader oldCH, string newName)
		{
			if (_zipDirHeader == null)
				_zipDirHeader = new ZipDirHeader();

			ZipCentralHeader ch = new ZipCentralHeader(newName);
			ch.Added = true;

			// Copy stoof
			ch.LastModified = oldCH.LastModified;
			ch.UncompressedLength = oldCH.UncompressedLength;
			ch.CRC = oldCH.CRC;

			// Set data
			ch.CompressedData = data;
			ch.IsCompressed = oldCH.IsCompressed;

			// Add the file to the zip file
			AddHeader(ch);
		}

		/// <summary> Removes the named file from the Zip file, complete </summary>
		/// <param name="name"> The name of the file to remove </param>
		/// <returns> True if the file is found in the Zip file </returns>
		public bool RemoveFile(string name)
		{
			ZipCentralHeader ch = GetHeaderByName(name);
			if (ch != null)
			{
				RemoveHeader(ch);
				return true;
			}

			return false;
		}

		/// <summary> Copies the required header range into a new CH object </summary>
		/// <param name="array"> The array to copy the Central Header from </param>
		/// <param name="begin"> The beginning of the array </param>
		/// <param name="end"> The end of the array </param>
		private void AddCH(byte[] array, int begin, int end)
		{
			int length = end - begin;
			byte[] Zip = new byte[length];
			Array.Copy(array, begin, Zip, 0, length);
			_centralHeaders.Add(new ZipCentralHeader(Zip));
		}

		/// <summary> Locates each CH in the array and creates new CHs for each </summary>
		/// <param name="chdArray"> The byte array of the Central Header Directory to parse </param>
		private void InitCH(byte[] chdArray)
		{
			int beginIndex = 0;
			int endIndex = 46;

			// Keep looking for the next header
			while (endIndex + 3 < chdArray.Length)
			{
				// Check for a beginning CH
				if (chdArray[endIndex] == 0x50 && chdArray[endIndex + 1] == 0x4b &&
					chdArray[endIndex + 2] == 0x01 && chdArray[endIndex + 3] == 0x02)
				{
					AddCH(chdArray, beginIndex, endIndex);
					beginIndex = endIndex;
					endIndex = beginIndex + 46;
					continue;
				}

				endIndex++;
			}

			// Add in the last one, set it to the last byte in case we ended the file at a wrong spot
			AddCH(chdArray, beginIndex, chdArray.Length);
		}

		/// <summary>
		/// Used after the initialization of the local headers
		/// </summary>
		private void InitLocalExtras()
		{
			Stream readStream = null;
			if (GetReadStream(out readStream))
			{
				// First outstanding header
				byte[] newLocHead;
				foreach (ZipCentralHeader ch in _centralHeaders)
				{
					if (ch.Deleted)
						continue;

					if (ch.Added)
						ch.LocalExtraLength = (0);
					else
					{
						newLocHead = new byte[30];
						readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
						readStream.Read(newLocHead, 0, 30);
						ch.LocalExtraLength = Get2ByteUIntFromArray(newLocHead, 28);
					}
				}

				readStream.Close();
			}
		}

		/// <summary> Resets the header objects to represent the actual file that is read </summary>
		private void ResetHeaders()
		{
			List<ZipCentralHeader> deadHeaders = new List<ZipCentralHeader>();
			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				if (ch.Deleted)
					deadHeaders.Add(ch);
				else
				{
					if (ch.Added)
					{
						ch.Added = false;
						ch.CompressedData = null;
					}
					ch.OldOffset = ch.Offset;
				}
			}

			// Now remove any dead files
			foreach (ZipCentralHeader ch in deadHeaders)
				_centralHeaders.Remove(ch);
		}

		/// <summary> Header added to collection, resets positions </summary>
		/// <param name="ch"> The header to add </param>
		private void AddHeader(ZipCentralHeader ch)
		{
			ZipCentralHeader previous = null;
			foreach (ZipCentralHeader existing in _centralHeaders)
			{
				if (existing.CompareName == ch.CompareName)
				{
					if (existing.Added)
						previous = existing;
					else
						existing.Deleted = true;
				}
			}

			if (previous != null)
				_centralHeaders.Remove(previous);
			
			_centralHeaders.Add(ch);
			ResetPositions();
		}

		/// <summary> Header removed from collection, resets positions </summary>
		/// <param name="ch"> The header to remove </param>
		private void RemoveHeader(ZipCentralHeader ch)
		{
			if (ch.Added)
				_centralHeaders.Remove(ch);
			else
				ch.Deleted = true;
			ResetPositions();
		}

		/// <summary> Re-determines the positions of all the data in the zip file </summary>
		private void ResetPositions()
		{
			uint length = 0;
			uint dataLength = 0;
			uint offset = 0;
			uint count = 0;

			// Determine the new offsets and CH file lengths
			foreach (ZipCentralHeader ch in _centralHeaders)
			{
				if (ch.Deleted)
					continue;

				length += (uint)ch.ToArray().Length;
				dataLength += ch.DataLength;

				ch.Offset = offset;
				offset += ch.DataLength;

				count++;
			}

			_zipDirHeader.CHLength = length;
			_zipDirHeader.DataLength = dataLength;
			_zipDirHeader.Count = count;
		}
	}
#endregion

#region PRIVATE CLASSES
	/// <summary> Handles the End Of Central Directory Record (ie the end of the zip file) </summary>
	internal class ZipDirHeader
	{
		/// <summary>
		/// The length of this header, minus occaisionally added zip file comment
		/// </summary>
		public const int MIN_HEADER_LEN = 22;
		public const int MAX_COMMENT_LEN = 65535;

		/// <summary> The raw byte array representing this header entry in the zip file </summary>
		private byte[] _rawData;

		/// <summary> The length of combined central headers </summary>
		private uint _chLength;

		/// <summary> The length of the combined data in the file </summary>
		private uint _dataLength;

		/// <summary> The total number of files in the zip file </summary>
		private uint _count;

		/// <summary> Creates and initializes a new (blank) ZipDirHeader (or End Of Directory Record, EOR) object </summary>
		public ZipDirHeader() { }

		/// <summary> Creates the ZipDirHeader object from raw data </summary>
		/// <param name="array"> The byte array containing the header, must include the end of central directory signature in front </param>
		public ZipDirHeader(byte[] array)
		{
			_rawData = array;
			ParseArray();
		}

		/// <summary> Property, the length of the central header blocks included in this file (so defines where the data regions end </summary>
		public uint CHLength { get { return _chLength; } set { _chLength = value; _rawData = null; } }

		/// <summary> Length of all files added together as raw bytecount </summary>
		public uint DataLength { get { return _dataLength; } set { _dataLength = value; _rawData = null; } }

		/// <summary> Total number of files in the zip archive </summary>
		public uint Count { get { return _count; } set { _count = value; _rawData = null; } }

		/// <summary> Initial parsing of the local array given as per constructor </summary>
		private void ParseArray()
		{
			// Number of entries in this volume
			_count = XactZip.Get2ByteUIntFromArray(_rawData, 10);

			// Length of (all) central heads
			_chLength = XactZip.Get4ByteUIntFromArray(_rawData, 12);

			// Length of data in the file
			_dataLength = XactZip.Get4ByteUIntFromArray(_rawData, 16);
		}

		/// <summary> Returns an array of bytes the same as would be written if we save over the current zip arch </summary>
		public byte[] ToArray()
		{
			// Zero length header
			if (_rawData == null)
			{
				_rawData = new byte[ZipDirHeader.MIN_HEADER_LEN];

				// First part of the CH's
				_rawData[0x00] = 0x50;
				_rawData[0x01] = 0x4b;
				_rawData[0x02] = 0x05;
				_rawData[0x03] = 0x06;

				// Either way, re-build the array as it is ok to do so
				XactZip.Write2ByteUIntToArray(_rawData, 8, _count);
				XactZip.Write2ByteUIntToArray(_rawData, 10, _count);
				XactZip.Write4ByteUIntToArray(_rawData, 12, _chLength);
				XactZip.Write4ByteUIntToArray(_rawData, 16, _dataLength);
			}

			// And... this is it.
			return _rawData;
		}
	}
#endregion
}
