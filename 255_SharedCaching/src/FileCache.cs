/*
 * Stores and looks up byte files by name in one directory through an IFileSystem abstraction.
 * GetFilePath joins a name to the directory. The public members are virtual and the path helpers
 * protected, which lets subclasses add directories or map names before calling back here.
 */
using System.IO.Abstractions;
namespace Shared.Caching
{
    public class FileCache : IFileCache
    {
        protected readonly IFileSystem FileSystem;
        protected readonly string Path;
        public FileCache(IFileSystem fileSystem, string cachePath)
        {
            FileSystem = fileSystem;
            Path = cachePath;
        }
        public virtual bool IsCached(string fileName)
        {
            return IsCached(fileName, Path);
        }
        public virtual byte[] BytesFor(string fileName)
        {
            var path = GetFilePath(fileName, Path);
            return FileSystem.File.Exists(path)
                ? FileSystem.File.ReadAllBytes(path)
                : null;
        }
        public virtual string PathFor(string fileName)
        {
            var path = GetFilePath(fileName, Path);
            return FileSystem.File.Exists(path)
                ? path
                : null;
        }
        public virtual void SaveToCache(string fileName, byte[] data)
        {
            if (!FileSystem.Directory.Exists(Path))
            {
                FileSystem.Directory.CreateDirectory(Path);
            }
            var filePath = GetFilePath(fileName, Path);
            FileSystem.File.WriteAllBytes(filePath, data);
        }
        public virtual void Delete(string fileName)
        {
            var filePath = GetFilePath(fileName, Path);
            if (FileSystem.File.Exists(filePath))
            {
                FileSystem.File.Delete(filePath);
            }
        }
        protected bool IsCached(string fileName, string path)
        {
            var attachmentPath = GetFilePath(fileName, path);
            // A null name or directory yields a null path and counts as not cached.
            if (attachmentPath == null)
            {
                return false;
            }
            var fileInfo = FileSystem.FileInfo.FromFileName(attachmentPath);
            // Exists is checked first, so Length is never read for a missing file; a zero-length
            // file counts as not cached, though BytesFor would still return its empty contents.
            return FileSystem.File.Exists(attachmentPath)
                && fileInfo.Length > 0;
        }
        protected string GetFilePath(string fileName, string path)
        {
            return fileName is null || path is null ? null : FileSystem.Path.Combine(path, fileName);
        }
    }
}
