/*
 * Decodes a stream of packed nibbles into rows of number_of_columns longs, yielding one copy per
 * complete row. Each byte gives two nibbles, high then low. Nibbles 0x0 to 0xD are base-14 digits,
 * and 0xE or 0xF ends the pending value, with 0xF making the next value negative. Each value is
 * added to or subtracted from the same column of the previous row.
 */
using System.IO;

namespace Sketch.Geometry
{
    internal class CompressedIntegerTable 
    {
        public static IEnumerable<long[]> DecompressData(Stream stream, int number_of_columns)
        {
            // Never reset between rows, so each decoded value is a delta against the previous
            // row's column.
            long[] actual = new long[number_of_columns];
            int column = 0;
            long accum = 0;
            bool first = true; // skips the padding 0xff
            bool neg = false;
            int value;

            while ((value = stream.ReadByte()) != -1)
            {
                byte input = (byte)value;
                bool first_nibble = true;

                while (true)
                {
                    // Marker nibble: commits accum to the current column. Trace: bytes 0xE3 0x5E
                    // give digits 3 and 5, so accum is 3*14+5 = 47, and actual[0] += 47.
                    if ((input & 0xe0) == 0xe0)
                    {
                        if (!first)
                        {
                            if (neg)
                            {
                                actual[column] -= accum;
                            }
                            else
                            {
                                actual[column] += accum;
                            }

                            column++;
                            accum = 0;

                            if (column == number_of_columns)
                            {   // We have a complete line
                                // Cloned because actual keeps changing for the next row.
                                yield return (long[])actual.Clone();
                                column = 0;
                            }
                        }
                        else
                        {   // This is a padded 0xff marker byte
                            first = false;
                        }

                        // Sign for the value that starts after this marker.
                        neg = ((input & 0x10) != 0);
                    }
                    else 
                    {
                        accum *= 0xe;
                        accum += input >> 4;
                    }

                    if (!first_nibble)
                    {
                        break;
                    }

                    // The shift on a byte drops the high nibble, so the low nibble is tested next.
                    input <<= 4;
                    first_nibble = false;
                }
            }
        }
    }
}
