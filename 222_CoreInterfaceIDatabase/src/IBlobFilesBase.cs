/*
 * Store of BlobFileRecord entries, keyed by setup flag, file name and priority. Single-record
 * calls report success as a bool, and list queries return a list that may be null. The list forms
 * of GetRecs and Delete take a useLike flag that switches how the names are matched.
 */
using System.Collections.Generic;

using Core.Sys;

namespace Core.Interface.IDatabase
{
	public interface IBlobFilesBase
	{
		bool Exists(bool isSetup, [CanBeNull] string file, int priority);

		bool Get(bool isSetup, [NotNull] string file, int priority, [CanBeNull] out BlobFileRecord rec);

		[CanBeNull] List<BlobFileRecord> GetRecs(bool isSetup, [CanBeNull] List<string> files, bool useLike);

		[CanBeNull] List<BlobFileRecord> GetOldCurrentRecs([NotNull] XWDateTime olderThan, [NotNull] string currentPath);

		[CanBeNull] List<BlobFileRecord> GetRecsForBackup();

		bool Add([NotNull] BlobFileRecord rec);

		bool Update(bool isSetup, [NotNull] string file, int priority, [NotNull] BlobFileRecord rec);

		bool ClearCurrent([NotNull] string file, int priorityToExclude);

		bool Delete(bool isSetup, [NotNull] string file, int priority);

		bool Delete(bool isSetup, [CanBeNull] List<string> files, bool useLike);

		bool MoveToTopPriority(bool isSetup, [NotNull] string file, int priority);
	}
}
