/*
 * Holds one full file path and rebuilds it: constructors compose it, SetFilename and SetExtension
 * replace parts while keeping the directory, and static helpers produce GUID-based temporary names
 * or create a fresh temporary directory.
 */
using System;
using System.IO;
using Core.Data;

namespace Ixrerio.Rpt.DataParse
{
    ///<summary>
    ///   Helper class for working with temp. file names. 
    ///</summary>
    public class XwFilename
    {
        private string _filename = "";

        public XwFilename()
        {
        }

        public XwFilename(string filename)
        {
            _filename = filename;
        }

        public XwFilename(XwFilename peer)
        {
            _filename = peer._filename;
        }

        /// <summary>
        /// The extension may come with or without its dot: ("a", "txt", path) and ("a", ".txt",
        /// path) both give path\a.txt.
        /// </summary>
        public XwFilename(string filename, string ext, string path)
        {
            if (ext.StartsWith("."))
                _filename = Path.Combine(path, filename + ext);
            else
                _filename = Path.Combine(path, filename + "." + ext);
        }

        public static XwFilename GetNewTempFilename()
        {
            // Only builds a name with no extension; the file is neither created nor checked for
            // existence.
            string filename = Path.Combine(Paths.TempPath, "xdz" + Guid.NewGuid());
            return new XwFilename(filename);
        }

        public static XwFilename GetNewTempFilename(string path)
        {
            string filename = Path.Combine(path, "xdz" + Guid.NewGuid());
            return new XwFilename(filename);
        }

        public static string CreateNewTempPath()
        {
            string newPath;
            // Retries until the name is not an existing directory, then creates it.
            do
            {
                newPath = Path.Combine(Paths.TempPath, "xtp" + Guid.NewGuid());
            } while (Directory.Exists(newPath));

            Directory.CreateDirectory(newPath);
            return newPath;
        }

        public void SetFilename(string filename)
        {
            // Replaces the whole file name, extension included, under the current directory.
            string pathName = Path.GetDirectoryName(_filename);
            _filename = Path.Combine(pathName, filename);
        }

        public string GetFilename()
        {
            return Path.GetFileName(_filename);
        }

        /// <summary>
        /// Only the last extension changes: dir\a.tmp with "pdf" becomes dir\a.pdf.
        /// </summary>
        public void SetExtension(string ext)
        {
            string pathName = Path.GetDirectoryName(_filename);
            string filename = Path.GetFileNameWithoutExtension(_filename);

            if (ext.StartsWith("."))
                _filename = Path.Combine(pathName, filename + ext);
            else
                _filename = Path.Combine(pathName, filename + "." + ext);
        }

        public void Remove()
        {
            File.Delete(_filename);
        }

        public override string ToString()
        {
            return _filename;
        }
    }
}
