using System;
using Core.Sys.NoRes;

namespace Core.Sys
{
	/// <summary>
	/// Table-driven 32-bit CRC using the reflected polynomial 0xEDB88320; callers supply and chain
	/// the running value themselves.
	/// </summary>
	public class CRCClass
	{
		// Constants
		static readonly UInt32[] _CRCTable;
		
		// A "non-standard" CRC was created originally, and once compatibility with older databases was broken,
		// it could be fixed in non-binary file formats.  That originally non-"standard" CRC has now become "OldCRC".
		static UInt32[] _oldCRCTable;

		// Constructor


		/// <summary>
		/// Initialize the variables for this class manually, since we are not calling any constructors
		/// </summary>
		static CRCClass()
		{
			// Only the current table is built up front; the old one is built on first use.
			InitCRCTable(ref _CRCTable, false);
		}


		static void InitCRCTable(ref UInt32[] table, bool old)
		{
			table = new UInt32[256];
			for(uint c = 0; c < 256; ++c)
			{
				// Each entry starts from the index in the top byte and is shifted left eight
				// times.
				var n = c << 24;
				for(byte i=0; i<8; ++i)
				{
					if( ( n & 0x80000000 ) == 0x80000000 )
					{
						if(old)
							n = ( n << i ) ^ 0xEDB88320;
						else
							n = ( n << 1 ) ^ 0xEDB88320;
					}
					else
					{
						n <<= 1;
					}
				}

				table[c] = n;
			}
		}

		/// <summary>
		/// Calculate the CRC for one character, given the previous CRC value
		/// </summary>
		/// <param name="b">The character to add to the CRC</param>
		/// <param name="prevCRC">The current value of the CRC</param>
		/// <returns></returns>
		public static uint GetCRC(byte b, UInt32 prevCRC)
		{
			// Low byte of the running CRC xor the input picks the entry, and the remaining 24 bits
			// are shifted down.
			return ( _CRCTable[( prevCRC ^ b ) & 0xFF] ) ^ ((prevCRC >> 8) & 0xFFFFFF);
		}

		public static uint GetOldCRC(byte b, UInt32 prevCRC)
		{
			// Lazy build without a lock; two threads may both build the table, which gives
			// identical results.
			if( _oldCRCTable == null )
				InitCRCTable(ref _oldCRCTable, true);

			return (_oldCRCTable[(prevCRC ^ b) & 0xFF]) ^ ((prevCRC >> 8) & 0xFFFFFF);
		}

		public static uint GetCRC([NotNull] string s, UInt32 prevCRC)
		{
			return GetCRC(s, prevCRC, false);
		}

		public static uint GetCRC([NotNull] string s, UInt32 prevCRC, bool old)
		{
			uint CRC = prevCRC;
			if(old)
			{
				for(int i=0; i<s.Length; i++)
				{
					// Only the low 8 bits of each char are used, so characters above 255 lose
					// their high byte.
					CRC = GetOldCRC((byte)s[i], CRC);
				}
			}
			else
			{
				for(int i=0; i<s.Length; i++)
				{
					CRC = GetCRC((byte)s[i], CRC);
				}
			}
			return CRC;
		}

		public static uint GetCRC([NotNull] byte[] bArray, UInt32 prevCRC, bool old)
		{
			uint crc = prevCRC;
			if(old)
			{
				for(int i=0; i<bArray.Length; ++i)
				{
					crc = GetOldCRC(bArray[i], crc);
				}
			}
			else
			{
				for(int i=0; i<bArray.Length; ++i)
				{
					crc = GetCRC(bArray[i], crc);
				}
			}
			return crc;
		}

		public static uint GetCRC([NotNull] byte[] bArray, int start, int numBytes, UInt32 prevCRC, bool old)
		{
			uint crc = prevCRC;
			// The caller must keep start and start+numBytes within the array, or indexing throws.
			int end = start + numBytes;
			if(old)
			{
				for(int i=start; i<end; ++i)
				{
					crc = GetOldCRC(bArray[i], crc);
				}
			}
			else
			{
				for(int i=start; i<end; ++i)
				{
					crc = GetCRC(bArray[i], crc);
				}
			}
			return crc;
		}
	}
}
