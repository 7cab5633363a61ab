/*
 * Flush modes numbered 0 to 4, from no flush up to finishing the stream.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	#region internal enum FlushValue
	internal enum FlushValue : int
	{
		Z_NO_FLUSH      = 0,
		Z_PARTIAL_FLUSH = 1,
		Z_SYNC_FLUSH    = 2,
		Z_FULL_FLUSH    = 3,
		Z_FINISH        = 4
	}
	#endregion
}
