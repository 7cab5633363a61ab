/*
 * Keeps message attachments as zip archives in a per-instance folder under the MessageAttachments
 * directory of Paths.TempPath, passing the archive bytes through OTGFProvider whenever the OTGF
 * value is non-empty. Instances come only from Create, whose arguments fix TempDirectory and,
 * optionally, one combined archive name that all entries share instead of one archive per file.
 * SaveFile writes an entry, LoadFile reads it back, and ExecuteFile copies a loaded entry into a
 * unique folder inside TempDirectory and asks App to open it. Cleanup removes either this
 * instance's folder or entries of the shared base folder by last access time.
 */
using System;
using System.Linq;
using System.IO;
using Core.Busi;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Core.Data.Res;

namespace Core.Busi
{
    public class StorageHelper : IStorageHandler
    {
        internal const string TEMP_DIR = "MessageAttachments";

        /// <summary>
        /// Static, so one value serves every instance; each constructor call overwrites it, and the
        /// most recently created helper's value then applies to all of them.
        /// </summary>
        public static string OTGF { get { return _otgf; } set { _otgf = value; } }

        public string TempDirectory { get; private set; }

        [NotNull]
        private string ExecutablePath
        {
            // Built once per instance as a unique name inside TempDirectory; only the name is
            // computed here, and ExecuteFile creates the folder.
            get { return _executablePath ?? (_executablePath = CreateUniqueFileOrDirectoryName(TempDirectory)); }
        }

        /// <summary>
        /// When _zippedFiles is non-empty it names the single archive inside TempDirectory that
        /// holds every entry; otherwise each entry is stored in an archive named after the entry
        /// itself.
        /// </summary>
        private string _zippedFiles, _basePath, _executablePath;

        private StorageHelper(string otgf, string temporaryDirectoryName = null, string combinedFileName = null)
        {
            _otgf = otgf;
            _basePath = Path.Combine(Paths.TempPath, TEMP_DIR);
            // With no name a fresh unique folder is used; a given name always maps to the same
            // path, so helpers created with that name see the same files.
            if (string.IsNullOrEmpty(temporaryDirectoryName))
                this.TempDirectory = this.CreateUniqueFileOrDirectoryName(_basePath);
            else
                TempDirectory = Path.Combine(_basePath, temporaryDirectoryName);
            _zippedFiles = combinedFileName;
        }
        
        public string CreateUniqueFileOrDirectoryName([NotNull] string directory)
        {
            // Tries directory\GUID (32 hex digits, "N" format), then the same GUID with 1, 2, …
            // appended until neither a file nor a folder has that name. Nothing is created, so the
            // name is only known to be free at the moment of the check.
            var i = 0U;
            var newGuid = Guid.NewGuid().ToString("N");
            string uniquePath;
            do
            {
                uniquePath = Path.Combine(directory, newGuid);
                if (i > 0) uniquePath += i.ToString();
                i++;
            } while (Directory.Exists(uniquePath) || File.Exists(uniquePath));
            return uniquePath;
        }

        public bool DeleteTemporaryDirectoryAndContents()
        {
            try
            {
                // Nothing is deleted unless both the base folder and TempDirectory exist.
                if (Directory.Exists(_basePath) && Directory.Exists(TempDirectory))
                {
                    // Since TempDirectory exists under the base folder, a count of 1 is taken to
                    // mean it is the only entry, so the whole base folder is removed instead.
                    var count = Directory.EnumerateFiles(_basePath).Count() + Directory.EnumerateDirectories(_basePath).Count();
                    if (count == 1)
                    {
                        Directory.Delete(_basePath, true);
                        return true;
                    }
                    Directory.Delete(TempDirectory, true);
                    return true;
                }
            }
            catch (System.IO.IOException)
            {
                // Do nothing if failed to delete directory
            }
            // False when either folder is missing or an IOException stops the delete; other
            // exceptions propagate.
            return false;
        }

        public void CleanOldFilesFromDirectory(DateTime timeStamp)
        {
            // Works on the shared base folder, so entries of every helper are candidates, not just
            // this instance's folder.
            if (_basePath == null || !Directory.Exists(_basePath)) return;
            var directories = Directory.EnumerateDirectories(_basePath);
            foreach (var directory in directories)
            {
                try
                {
                    // Items last accessed at or before timeStamp are removed; an IOException skips
                    // only that item.
                    if (Directory.GetLastAccessTime(directory) <= timeStamp)

                        Directory.Delete(directory, true);
                }
                catch (IOException)
                {
                }
            }

            var files = Directory.EnumerateFiles(_basePath);
            foreach (var file in files)
            {
                try
                {
                    if (File.GetLastAccessTime(file) <= timeStamp)

                        File.Delete(file);
                }
                catch (IOException)
                {
                }
            }
        }

        static string _otgf = string.Empty;

        private static bool IsWithinDirectory(string path, string directory)
        {
            // An empty directory means the current directory. The trailing separator stops a
            // sibling with a longer name matching: base C:\t\ab does not prefix C:\t\abc\x. The
            // comparison ignores case.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }


        public bool LoadFile(string fileName, out byte[] data, out string error)
        {
            // The archive read is the combined file when one is set, otherwise the archive named
            // fileName.
            var sourcePath = Path.Combine(TempDirectory, string.IsNullOrEmpty(_zippedFiles) ? fileName : _zippedFiles);
            sourcePath.IsSafeDirectory(TempDirectory);
            // Rejects names such as "..\x" whose full path leaves TempDirectory.
            if (!IsWithinDirectory(sourcePath, TempDirectory))
            {
                error = SysRS.INVALID_PARAMETER_VALUE("fileName");
                data = null;
                return false;
            }

            if (!File.Exists(sourcePath))
            {
                error = RS.FILE_FILENAME_DOESNT_EXIST(fileName);
                data = null;
                return false;
            }

            var d = File.ReadAllBytes(sourcePath);
            // Must mirror SaveFile: bytes written through DoOTGF are turned back with DeOTGF using
            // the same shared value.
            if (!string.IsNullOrEmpty(_otgf))
                d = OTGFProvider.DeOTGF(d, _otgf);

            var zip = new XactZip();
            if (!zip.Load(d, out error))
            {
                data = null;
                return false;
            }

            // The entry is looked up by fileName inside the archive, whichever archive file it
            // came from.
            data = zip.ReadFile(fileName);
            zip.Close(true);
            return true;
        }

        public bool SaveFile([CanBeNull] byte[] data, [NotNull] string fileName, out string error)
        {
            error = "";

            if (data == null)
            {
                error = SysRS.INVALID_PARAMETER_VALUE("data");
                return false;
            }

            // An empty TempDirectory skips folder creation.
            if (TempDirectory.Length > 0 && !Directory.Exists(TempDirectory))
                Directory.CreateDirectory(TempDirectory);

            var zip = new XactZip();
            var sourcePath = Path.Combine(TempDirectory, string.IsNullOrEmpty(_zippedFiles) ? fileName : _zippedFiles);
            sourcePath.IsSafeDirectory(TempDirectory);
            if (!IsWithinDirectory(sourcePath, TempDirectory))
            {
                error = SysRS.INVALID_PARAMETER_VALUE("fileName");
                return false;
            }

            // For a combined archive the existing entries are loaded first so the new entry is
            // added to them; a per-entry archive is simply replaced. Either way the old file is
            // deleted and the archive rewritten whole.
            if (File.Exists(sourcePath))
            {
                if (!string.IsNullOrEmpty(_zippedFiles))
                {
                    var d = File.ReadAllBytes(sourcePath);
                    if (!string.IsNullOrEmpty(_otgf))
                        d = OTGFProvider.DeOTGF(d, _otgf);
                    // On a load failure the existing file is kept and error comes from the
                    // archive.
                    if (!zip.Load(d, out error))
                        return false;
                }
                File.Delete(sourcePath);
            }

            using (var fileStream = File.Open(sourcePath, FileMode.OpenOrCreate))
            {
                zip.AddFile(fileName, data);
                byte[] outdata;
                zip.SaveToByteArray(false, out outdata);
                // If the archive produces no bytes, the newly created file stays empty and the
                // call still returns true.
                if (outdata != null)
                {
                    if (!string.IsNullOrEmpty(_otgf))
                        OTGFProvider.DoOTGF(outdata, _otgf, fileStream);
                    else
                        fileStream.Write(outdata, 0, outdata.Length);
                }
            }
            zip.Close(true);
            return true;
        }

        public bool ExecuteFile([NotNull] string fileName, out string reason)
        {
            // An empty name fails with an empty reason.
            if (string.IsNullOrEmpty(fileName))
            {
                reason = string.Empty;
                return false;
            }
            if (!Directory.Exists(ExecutablePath))
                Directory.CreateDirectory(ExecutablePath);

            var destPath = Path.Combine(ExecutablePath, fileName);
            if (!IsWithinDirectory(destPath, ExecutablePath))
            {
                reason = SysRS.INVALID_PARAMETER_VALUE("fileName");
                return false;
            }
            // An already extracted copy is reused, so a later SaveFile of the same name does not
            // reach a copy opened before.
            if (!File.Exists(destPath))
            {
                byte[] data;
                if (!LoadFile(fileName, out data, out reason))
                    return false;
                File.WriteAllBytes(destPath, data);
            }
            destPath.IsSafeDirectory(ExecutablePath);
            // The outcome and reason come from the launch itself.
            if (!App.LaunchAppForFile(destPath, out reason))
                return false;
            return true;
        }

        public static IStorageHandler Create(string otgf, string tempPath = null, string combinedFileName = null)
        {
            return new StorageHelper(otgf, tempPath, combinedFileName);
        }
    }
}
