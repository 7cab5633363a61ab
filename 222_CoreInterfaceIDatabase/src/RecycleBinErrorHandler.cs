/*
 * Callback type for recycle bin errors, held in IDbUtils.RecycleBinError.
 */
namespace Core.Interface.IDatabase
{
	public delegate void RecycleBinErrorHandler(bool showIndicator);
}
