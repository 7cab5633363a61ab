namespace Xceed.Compression
{
	/// <summary>
	/// Specifies the method used to compress data.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// The data is stored as is.
		/// </summary>
		Stored = 0,

		/// <summary>
		/// The data is compressed using the Deflate compression method.
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// The data is compressed using the Deflate64 compression method.
		/// </summary>
		Deflated64 = 9
	}
}
namespace Xceed.Compression.CompressionEngine.Managed
{
	#region internal enum CompressionStrategy
	/// <summary>
	/// Strategy values follow zlib. Z_DEFAULT_STRATEGY is 0, so a zero-initialized field means the
	/// default.
	/// </summary>
	internal enum CompressionStrategy
	{
		Z_FILTERED           = 1,
		Z_HUFFMAN_ONLY       = 2,
		Z_DEFAULT_STRATEGY   = 0
	}
	#endregion
}
