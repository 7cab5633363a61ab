/*
 * Inspects a row before it is written and returns Continue, Skip or Fail with a reason.
 */
using System.Data;

namespace Core.Interface.IDatabase
{
	public delegate PreWriteResultEnum PreWriteDataRow(DataRow row, out string reason);
}
