/*
 * Transforms a byte array in memory through a Trailer: Do feeds the input to Start and Undo feeds
 * it to End, each writing into a fresh buffer that is returned as a new array.
 */
using System.IO;
using Core.Sys.NoRes;
using Core.Trail;

namespace Core.Sys.Zip
{
    public sealed class DoubleZipProvider : IDoubleZipProvider
    {
        /// <summary>
        /// The key is the current clock's tick count widened to decimal, read afresh on every call.
        /// </summary>
        private static decimal GetKey()
        {
            return System.DateTime.Now.Ticks;
        }

        public byte[] Do( [NotNull]byte[] bytes )
        {
            using( var uncompressed = new MemoryStream() )
            {
                using( var compressed = new MemoryStream( bytes ) )
                {
                    var stream = new Trailer();
                    // Rewinds the input to its start so Start reads it from the first byte.
                    compressed.Seek( 0, SeekOrigin.Begin );
                    stream.Start( GetKey(), compressed,
                                  uncompressed );
                    return uncompressed.ToArray();
                }
            }
        }

        public byte[] Undo( byte[] bytes )
        {
            using( var compressed = new MemoryStream() )
            {
                using( var uncompressed = new MemoryStream( bytes ) )
                {
                    var stream = new Trailer();
                    uncompressed.Seek( 0, SeekOrigin.Begin );
                    stream.End( GetKey(), uncompressed, compressed );
                    return compressed.ToArray();
                }
            }
        }
    }
}
