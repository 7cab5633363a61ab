namespace Core.Sys
{
    using System.IO;

    /// <summary>
    /// Compresses and decompresses binary data between streams.
    /// </summary>
    public interface VelroFenZipCompressionStreamProvider
    {
        void Compress(Stream uncompressed, Stream compressed);

        /// <summary>
        /// length tells how much data to decompress.
        /// </summary>
        void Decompress(Stream compressed, Stream unCompressed, int length);
    }

    /// <summary>
    /// Applies and reverts a compression step on a byte array.
    /// </summary>
    public interface IDoubleZipProvider
    {
        /// <summary>
        /// Undo should reverse Do.
        /// </summary>
        byte[] Do(byte[] bytes);

        byte[] Undo(byte[] bytes);
    }
}
