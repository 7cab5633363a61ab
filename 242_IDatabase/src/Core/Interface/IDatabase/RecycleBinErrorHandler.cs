/*
 * Declares a callback that takes one bool flag, showIndicator, and returns nothing.
 */
namespace Core.Interface.IDatabase
{
    public delegate void RecycleBinErrorHandler(bool showIndicator);
}
