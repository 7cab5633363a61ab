/*
 * Three codes for the detected kind of data: binary, text or unknown.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	#region internal enum DataTypeValue
	internal enum DataTypeValue
	{
		Z_BINARY = 0,
		Z_ASCII = 1,
		Z_UNKNOWN = 2
	}
	#endregion
}
