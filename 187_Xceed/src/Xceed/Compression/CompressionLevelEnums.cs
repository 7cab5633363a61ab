namespace Xceed.Compression
{
	/// <summary>
	/// Specifies the level of compression of the data.
	/// </summary>
	public enum CompressionLevel
	{
		/// <summary>
		/// No compression will occur.  The data will be stored as is.
		/// </summary>
		None = 0,

    /// <summary>
    /// The lowest level of compression data. This is the fastest type of compression.
    /// </summary>
    Lowest = 1,

		/// <summary>
		/// The normal level of compression for the data.
		/// </summary>
		Normal = 6,
	
		/// <summary>
		/// Max compression of the data.
		/// </summary>
		Highest = 9,
	}
}
namespace Xceed.Compression.CompressionEngine.Managed
{
	#region internal enum CompressionLevel
	/// <summary>
	/// Values follow zlib's level constants. Z_DEFAULT_COMPRESSION (-1) lets the engine choose, and
	/// 1 to 9 trade speed for size.
	/// </summary>
	internal enum CompressionLevel
	{
		Z_NO_COMPRESSION         =  0,
		Z_BEST_SPEED             =  1,
		Z_BEST_COMPRESSION       =  9,
		Z_DEFAULT_COMPRESSION    = -1
	}
	#endregion
}
