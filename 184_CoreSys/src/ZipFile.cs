namespace Core.Sys
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Core.Sys;

    using JetBrains.Annotations;

    using Diag = System.Diagnostics;

    /// <summary>
    /// This is a Portable Zip File that will allow us to share a Zip File
    /// with another User with ONLY SX content and Cause no failues with
    /// empty Dirs Or Long names with regard to Sharp Zip Lib.
    /// </summary>
    public class ZipFile
    {
        // Members
        public string _zipFile = String.Empty;

        public List<string> _fileList = new List<string>();

        public const String ZIP_FILE_EXTENSION = @".zip";

        // Properties
        public string ZipFilePath
        {
            get { return _zipFile; }
            set { _zipFile = value; }
        }

        // Constructors
        public ZipFile()
        {
        }

        public ZipFile(string zipFile)
        {
            _zipFile = zipFile;
        }

        // Methods
        public bool Save(out string reason)
        {
            XactZip zip = new XactZip();
            if (File.Exists(_zipFile))
            {
                if (!zip.Load(_zipFile, out reason))
                {
                    return false;
                }
            }
            foreach (var path in _fileList)
            {
                var bytes = File.ReadAllBytes(path);
                string invalidReason;
                if (!SysFile.IsValidZipFileName(path, out invalidReason))
                {
                    reason = SysRS.INVALID_ZIP_FILE_NAME(path, invalidReason);
                    return false;
                }
                zip.AddFile(Path.GetFileName(path), bytes);
            }
            if (!zip.SaveToFile(_zipFile, true))
            {
                reason = SysRS.GZ_COULD_NOT_SAVE_ZIP_TO_FILE(_zipFile);
                return false;
            }
            reason = null;
            return true;
        }

        public void AddFile(string filePath)
        {
            _fileList.Add(filePath);
        }
    }
}
