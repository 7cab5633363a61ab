namespace Core.Sys
{
    /// <summary>
    /// The CRC-32 that zip headers hold (reflected polynomial 0xEDB88320, started and finished
    /// with 0xFFFFFFFF), so the archives XactZip writes check out in other zip readers. CRCClass
    /// keeps the program's own CRC.
    /// </summary>
    public static class CRCZip
    {
        private static readonly uint[] _table = BuildTable();

        private static uint[] BuildTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int j = 0; j < 8; j++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        public static uint GetCRC([NotNull] byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < data.Length; i++)
            {
                crc = _table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }
    }
}
