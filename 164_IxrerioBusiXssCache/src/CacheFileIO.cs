using System;
using System.IO;

namespace Ixrerio.Busi.XssCache
{
    /// <summary>
    /// The file access of the local XSS cache (written for XssClientCache, which the tree holds
    /// without this class): plain files under the cache folder. The cache never creates its
    /// folders itself, so creating or writing a file creates its folder first. CreateFile
    /// returns null when the file cannot be created, as the download path expects.
    /// </summary>
    public class CacheFileIO : IDisposable
    {
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public Stream CreateFile(string path)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                return new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        public Stream FileOpen(string path, FileMode mode, FileAccess access)
        {
            return new FileStream(path, mode, access, FileShare.Read);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void DeleteDirectory(string path, bool recursive)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive);
            }
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return Directory.Exists(path) ? Directory.GetFiles(path, searchPattern) : new string[0];
        }

        public StreamReader GetStreamReader(string path)
        {
            return new StreamReader(path);
        }

        public void WriteAllBytes(string path, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        public void Dispose()
        {
        }
    }
}
