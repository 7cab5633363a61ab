/*
 * Per-call state for BlobStorage's file functions: inputs such as bytes, doc, source name, recycle
 * flag and user code, plus Bytes and LastModified as outputs.
 */
using Core.Interface;
using Core.Sys;

namespace Core.Db.Database {
	internal class FileSystemFunctionArgs {
		[NotNull]internal readonly Table Table;
		internal byte[] Bytes;
		internal XactDoc Doc;
		internal bool Recycle;
		internal string SourceFilename;
		internal string UserCode;
		internal XWDateTime LastModified;
		internal IDatabase.ZippedFilesIn ZippedFilesIn;

		internal FileSystemFunctionArgs([NotNull] Table table) {
			Table = table;
		}
	}
}
