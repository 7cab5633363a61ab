/*
 * File storage around a temporary directory; load, save and execute report success as a bool and
 * give a message through an out string.
 */
using System;

namespace Core.Busi
{
    public interface IStorageHandler
    {
        void CleanOldFilesFromDirectory(DateTime timeStamp);
        bool DeleteTemporaryDirectoryAndContents();
        bool LoadFile(string fileName, out byte[] data, out string error);
        bool SaveFile(byte[] data, string fileName, out string error);
        string TempDirectory { get; }
        bool ExecuteFile(string file, out string reason);
    }
}
