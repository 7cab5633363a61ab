/*
 * Computes a 32-bit table-driven checksum over bytes or string characters, one byte at a time.
 * Each overload folds its input through the single-byte GetCRC or GetOldCRC, taking the running
 * value as prevCRC and returning the new one. A long input can therefore be processed in pieces by
 * passing each result into the next call. Two lookup tables are kept: the current one is built in
 * the static constructor, and the old one is built on the first GetOldCRC call.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
    public class CRCClass
    {
        /// <summary>
        /// Filled once by the static constructor before any method uses it; it is always indexed by
        /// a value masked to 0..255.
        /// </summary>
        static readonly uint[] _CRCTable;
        static uint[] _oldCRCTable;

        static CRCClass()
        {
            InitCRCTable(ref _CRCTable, false);
        }

        /// <summary>
        /// Builds a 256-entry table: each index is moved into the top byte and then shifted left
        /// eight times, with the constant XORed in whenever the top bit was set before the shift.
        /// Index 0 never sets the top bit, so its entry is 0.
        /// </summary>
        static void InitCRCTable(ref uint[] table, bool old)
        {
            table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i << 24;
                for (byte j = 0; j < 8; j++)
                {
                    if ((c & 0x80000000) == 0x80000000)
                    {
                        if (old)
                        {
                            c = (c << j) ^ 0xEDB88320;
                        }
                        else
                        {
                            c = (c << 1) ^ (0xEDB88320);
                        }
                    }
                    else
                    {
                        c <<= 1;
                    }
                }
                table[i] = c;
            }
        }

        /// <summary>
        /// Starts from 0 with no final inversion, so the result equals GetCRC(bytes, 0, false).
        /// </summary>
        public static uint GetCRC([NotNull] byte[] bytes)
        {
            uint crc = 0x00000000;
            for (int i = 0; i < bytes.Length; i++)
            {
                crc = GetCRC(bytes[i], crc);
            }
            return crc;
        }

        public static uint GetCRC(byte b, uint prevCRC)
        {
            // The low byte of prevCRC XOR b picks a table entry, and that entry is XORed with
            // prevCRC shifted right eight bits. Because & binds tighter than ^, the mask applies
            // only to the shifted value.
            return _CRCTable[((prevCRC ^ b) & 255)] ^ prevCRC >> 8 & 16777215;
        }

        public static uint GetOldCRC(byte b, uint prevCRC)
        {
            // The old table is built lazily here on first use rather than in the static
            // constructor.
            if (_oldCRCTable == null)
            {
                InitCRCTable(ref _oldCRCTable, true);
            }
            return _oldCRCTable[(prevCRC ^ b) & 255] ^ prevCRC >> 8 & 16777215;
        }

        public static uint GetCRC([NotNull] string s, uint prevCRC)
        {
            return GetCRC(s, prevCRC, false);
        }

        /// <summary>
        /// Each char is cast to byte, which keeps only its low eight bits, so 'A' and U+0141
        /// produce the same step.
        /// </summary>
        public static uint GetCRC([NotNull] string s, uint prevCRC, bool old)
        {
            uint crc = prevCRC;
            if (old)
            {
                for (int i = 0; i < s.Length; i++)
                {
                    crc = GetOldCRC((byte)s[i], crc);
                }
            }
            else
            {
                for (int i = 0; i < s.Length; i++)
                {
                    crc = GetCRC((byte)s[i], crc);
                }
            }
            return crc;
        }

        public static uint GetCRC([NotNull] byte[] bArray, uint prevCRC)
        {
            return GetCRC(bArray, prevCRC, false);
        }

        public static uint GetCRC([NotNull] byte[] bArray, uint prevCRC, bool old)
        {
            uint crc = prevCRC;
            if (old)
            {
                for (int i = 0; i < bArray.Length; i++)
                {
                    crc = GetOldCRC(bArray[i], crc);
                }
            }
            else
            {
                for (int i = 0; i < bArray.Length; i++)
                {
                    crc = GetCRC(bArray[i], crc);
                }

            }
            return crc;
        }

        public static uint GetCRC([NotNull] byte[] bArray, int numBytes, uint prevCRC)
        {
            return GetCRC(bArray, numBytes, prevCRC, false);
        }

        /// <summary>
        /// Processes only indices 0..numBytes-1. A numBytes of 0 or less returns prevCRC unchanged,
        /// and a numBytes larger than the array length throws IndexOutOfRangeException.
        /// </summary>
        public static uint GetCRC([NotNull] byte[] bArray, int numBytes, uint prevCRC, bool old)
        {
            uint crc = prevCRC;
            if (old)
            {
                for (int i = 0; i < numBytes; i++)
                {
                    crc = GetOldCRC(bArray[i], crc);
                }
            }
            else
            {
                for (int i = 0; i < numBytes; i++)
                {
                    crc = GetCRC(bArray[i], crc);
                }
            }
            return crc;
        }

        public static uint GetCRC([NotNull] byte[] bArray, int start, int numBytes, uint prevCRC, bool old)
        {
            uint crc = prevCRC;
            // Exclusive end index: start 2 with numBytes 3 covers indices 2, 3 and 4.
            int c2 = start + numBytes;
            if (old)
            {
                for (int i = start; i < c2; i++)
                {
                    crc = GetOldCRC(bArray[i], crc);
                }
            }
            else
            {
                for (int i = start; i < c2; i++)
                {
                    crc = GetCRC(bArray[i], crc);
                }
            }
            return crc;
        }
    }
}
