using Core.Sys;
using Shared.Cryptography;
using Shared.Managers;
using System.IO;
using System.IO.Abstractions;

namespace Shared.Util
{
    public static class FileUtil
    {
        /// <summary>
        /// Gets the directory in which the log files are written.
        /// </summary>
        public static string GetSerializedLogFileDirectory()
        {
            return FactoryManager.PreferenceFactory.Create().LogFileDir;
        }

        /// <summary>
        /// Saves the specified file content into the specified path.
        /// </summary>
        /// <returns>
        /// True if we have successfully saved the file, otherwise false.
        /// </returns>
        public static bool SaveFileToPath(string filePath, string attachmentFileName, byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return false;

            var io = new CryptoFileSystem();

            if (!io.Directory.Exists(filePath))
                io.Directory.CreateDirectory(filePath);

            var fullFilePath = Path.Combine(filePath, attachmentFileName);
            if (!io.File.Exists(fullFilePath))
            {
                io.File.WriteAllBytes(fullFilePath, bytes);
                return true;
            }

            return false;
        }
    }
}
