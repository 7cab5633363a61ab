/*
 * Runs a byte array through Trailer entirely in memory. Do hands it to Start and Undo hands it to
 * End, each with the value from GetKey, and each returns whatever Trailer wrote to the output
 * stream.
 */
using System.IO;
using Core.Trail;

namespace Core.Sys
{
    internal sealed class DoubleZipProvider : IDoubleZipProvider
    {
        #region IDoubleZipProvider Members

        public byte[] Do([NotNull] byte[] bytes)
        {
            using (MemoryStream output = new MemoryStream())
            using (MemoryStream input = new MemoryStream(bytes))
            {
                var trailer = new Trailer();
                input.Seek(0, SeekOrigin.Begin);
                trailer.Start(GetKey(), input, output);
                return output.ToArray();
            }
        }

        public byte[] Undo(byte[] bytes)
        {
            using (MemoryStream output = new MemoryStream())
            using (MemoryStream input = new MemoryStream(bytes))
            {
                var trailer = new Trailer();
                input.Seek(0, SeekOrigin.Begin);
                trailer.End(GetKey(), input, output);
                return output.ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Reads the local clock's current ticks as a decimal on every call, so Do and Undo each
        /// get their own value.
        /// </summary>
        private static decimal GetKey()
        {
            return System.DateTime.Now.Ticks;
        }
    }
}
