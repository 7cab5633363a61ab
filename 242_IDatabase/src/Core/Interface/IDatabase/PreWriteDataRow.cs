/*
 * Declares a callback that judges one DataRow as Continue, Skip or Fail, and gives a reason
 * through an out string.
 */
namespace Core.Interface.IDatabase
{
    public delegate PreWriteResultEnum PreWriteDataRow(System.Data.DataRow row, out string reason);
    public enum PreWriteResultEnum
    {
        Continue,
        Skip,
        Fail
    }
}
