/*
 * Computes a table-driven 32-bit CRC over bytes, or over the low bytes of string characters, one
 * byte at a time. The static constructor fills _CRCTable once. Every overload sends each byte
 * through GetCRC(byte, uint), or through GetOldCRC when old is true; GetOldCRC builds its own
 * table on its first call. Passing a result back in as prevCRC continues the checksum: running the
 * second chunk from the first chunk's result gives the same value as one pass over both chunks.
 */
namespace Core.Sys
{
    public class CRCClass
    {
        /// <summary>
        /// Built once in the static constructor with one-bit shifts; read by GetCRC(byte, uint) and
        /// by every overload called with old false.
        /// </summary>
        private static readonly uint[] _CRCTable;
        /// <summary>
        /// Stays null until the first GetOldCRC call builds it.
        /// </summary>
        private static uint[] _oldCRCTable;

        static CRCClass()
        {
            InitCRCTable(ref _CRCTable, false);
        }

        /// <summary>
        /// Entry i starts as i placed in the top byte and goes through eight steps. When the top
        /// bit is set, b is shifted and XORed with 0xEDB88320; otherwise it is only shifted left by
        /// one. With old true, the shift on a set bit equals the step index instead of one.
        /// Example: for i = 1 the bit reaches the top after seven plain shifts, so step eight gives
        /// 0 ^ 0xEDB88320 and table[1] = 0xEDB88320 in both modes.
        /// </summary>
        private static void InitCRCTable(ref uint[] table, bool old)
        {
            table = new uint[256];
            // 256 values representing ASCII character codes.
            for (uint i = 0; i < 256; i++)
            {
                uint bit_count;

                uint b = (uint)i << 24;

                for (bit_count = 0; bit_count < 8; bit_count++)
                {
                    if ((b & 0x80000000)
                         == 0x80000000)
                    {
                        if (old)
                        {
                            b = (uint)(b << (int)bit_count) ^ (uint)0xEDB88320;
                        }
                        else
                        {
                            b = (uint)(b << 1) ^ (uint)0xEDB88320;
                        }
                    }
                    else
                    {
                        b <<= 1;
                    }
                }
                table[i] = b;
            }
        }

        /// <summary>
        /// Starts from 0 and applies no final inversion, so it equals GetCRC(bytes, 0); an empty
        /// array returns 0.
        /// </summary>
        public static uint GetCRC([NotNull] byte[] bytes)
        {
            uint num = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                num = CRCClass.GetCRC(bytes[i], num);
            }
            return num;
        }

        /// <summary>
        /// Indexes the table with the low byte of prevCRC XOR b, then XORs in the upper 24 bits of
        /// prevCRC shifted down. Example: prevCRC 0 and byte 1 give table[1] = 0xEDB88320.
        /// </summary>
        public static uint GetCRC(byte b, uint prevCRC)
        {
            return (_CRCTable[((prevCRC ^ b) & 0xFF)] ^ ((prevCRC >> 8) & 0xFFFFFF));
        }
        
        /// <summary>
        /// Same step as GetCRC(byte, uint), but looks up the table built with old set to true.
        /// </summary>
        public static uint GetOldCRC(byte b, uint prevCRC)
        {
            if (_oldCRCTable == null)
            {
                InitCRCTable(ref _oldCRCTable, true);
            }
            return (_oldCRCTable[((prevCRC ^ b) & 0xFF)] ^ ((prevCRC >> 8) & 0xFFFFFF));
        }

        public static uint GetCRC([NotNull] string s, uint prevCRC)
        {
            return GetCRC(s, prevCRC, false);
        }

        /// <summary>
        /// Casting each char to byte keeps only its low eight bits, so 'é' (U+00E9) feeds 0xE9 and
        /// U+0100 feeds 0x00; characters above U+00FF can give the same CRC as other text.
        /// </summary>
        public static uint GetCRC([NotNull] string s, uint prevCRC, bool old)
        {
            uint num = prevCRC;
            if (old)
            {
                for (int i = 0; i < s.Length; i++)
                {
                    num = CRCClass.GetOldCRC((byte)s[i], num);
                }
            }
            else
            {
                for (int j = 0; j < s.Length; j++)
                {
                    num = CRCClass.GetCRC((byte)s[j], num);
                }
            }
            return num;
        }

        public static uint GetCRC([NotNull] byte[] bArray, uint prevCRC)
        {
            return GetCRC(bArray, prevCRC, false);
        }

        public static uint GetCRC([NotNull] byte[] bArray, uint prevCRC, bool old)
        {
            uint num = prevCRC;
            if (old)
            {
                for (int i = 0; i < bArray.Length; i++)
                {
                    num = CRCClass.GetOldCRC(bArray[i], num);
                }
            }
            else
            {
                for (int j = 0; j < bArray.Length; j++)
                {
                    num = CRCClass.GetCRC(bArray[j], num);
                }
            }
            return num;
        }

        public static uint GetCRC([NotNull] byte[] bArray, int numBytes, uint prevCRC)
        {
            return GetCRC(bArray, numBytes, prevCRC, false);
        }

        /// <summary>
        /// Reads indices 0 through numBytes-1. A zero or negative count returns prevCRC unchanged,
        /// and a count beyond the array length throws IndexOutOfRangeException.
        /// </summary>
        public static uint GetCRC([NotNull] byte[] bArray, int numBytes, uint prevCRC, bool old)
        {
            uint num = prevCRC;
            if (old)
            {
                for (int i = 0; i < (int)numBytes; i++)
                {
                    num = CRCClass.GetOldCRC(bArray[i], num);
                }
            }
            else
            {
                for (int j = 0; j < (int)numBytes; j++)
                {
                    num = CRCClass.GetCRC(bArray[j], num);
                }
            }
            return num;
        }

        public static uint GetCRC([NotNull] byte[] bArray, int start, int numBytes, uint prevCRC, bool old)
        {
            uint num = prevCRC;
            // end is exclusive: start 2 with numBytes 3 reads indices 2, 3 and 4.
            var end = start + numBytes;
            if (old)
            {
                for (int i = start; i < end; i++)
                {
                    num = CRCClass.GetOldCRC(bArray[i], num);
                }
            }
            else
            {
                for (int j = start; j < end; j++)
                {
                    num = CRCClass.GetCRC(bArray[j], num);
                }
            }
            return num;
        }
    }
}
