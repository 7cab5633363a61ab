/*
 * Bundles the arguments of a file-system operation on a table. Only Table is fixed at
 * construction; the other members are settable fields.
 */
using Core.Sys.XactDocs;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
	class FileSystemFunctionArgs
	{
		[NotNull]
		internal readonly Table Table;
		internal byte[] Bytes;
		internal XactDoc Doc;
		internal bool Recycle;
        internal Core.Sys.XWDateTime LastModified;
        internal Core.Interface.IDatabase.ZippedFilesIn ZippedFilesIn;

		internal FileSystemFunctionArgs([NotNull] Table table)
		{
			Table = table;
		}
	}
}
