/*
 * Result codes: zero means success, 1 and 2 are non-error outcomes, and all negative values are
 * errors.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	#region internal enum ReturnCode
	internal enum ReturnCode
	{
		Z_OK            =  0,
		Z_STREAM_END    =  1,
		Z_NEED_DICT     =  2,
		Z_ERRNO         = -1,
		Z_STREAM_ERROR  = -2,
		Z_DATA_ERROR    = -3,
		Z_MEM_ERROR     = -4,
		Z_BUF_ERROR     = -5,
		Z_VERSION_ERROR = -6,
		Z_INTERNAL_ERROR= -7
	}
	#endregion
}
