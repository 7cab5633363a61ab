using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// The blob file table: one row per cached file, keyed by setup flag, file name and priority
    /// (several priorities of one file may stand, one of them current): the calls of
    /// IBlobFilesBase with the priority. BlobFilesBusi moves and backs up rows through it.
    /// </summary>
    public interface IBlobFiles : IBlobFilesBase
    {
        bool Exists(bool isSetup, string file, int priority);

        bool Get(bool isSetup, string file, int priority, out BlobFileRecord rec);

        /// <summary>
        /// Current non-setup rows modified before olderThan in or under currentPath.
        /// </summary>
        List<BlobFileRecord> GetOldCurrentRecs(XWDateTime olderThan, string currentPath);

        /// <summary>
        /// The non-setup rows to back up; null on failure.
        /// </summary>
        List<BlobFileRecord> GetRecsForBackup();

        bool Update(bool isSetup, string file, int priority, BlobFileRecord rec);

        bool Delete(bool isSetup, string file, int priority);
    }
}
