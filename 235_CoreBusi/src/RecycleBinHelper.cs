/*
 * Each member forwards directly to System.IO, DateTime.Now or XactDoc.Save, so RecycleBin's logic
 * can run against a substitute IRecycleBinHelper.
 */
using System;
using System.IO;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;

namespace Core.Busi
{
    /// <summary>
    /// Helper class for filesystem calls that makes it easily
    /// mock-able for unit testing.
    /// </summary>
    public class RecycleBinHelper : IRecycleBinHelper
    {
        public void MoveFile(string srcFileName, string destFileName)
        {
            File.Move(srcFileName, destFileName);
        }

        public void CopyFile(string sourceFilePath, string destinationFilePath)
        {
            // Overwrites an existing destination, so a repeated recycle with the same generated
            // name replaces the earlier renamed copy.
            File.Copy(sourceFilePath, destinationFilePath, true);
        }

        public DateTime GetDateTime()
        {
            return DateTime.Now;
        }

        public void CreateDirectoryIfNotExists(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        public void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }

        public bool SaveMetaDataDoc(string filename, object metaDataDoc)
        {
            // Returns false without saving when the object is not an XactDoc. Otherwise it returns
            // the result of its Save call.
            return (metaDataDoc is XactDoc) && ((XactDoc) metaDataDoc).Save(filename, false);
        }
    }
}
