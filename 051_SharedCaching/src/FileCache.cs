/*
 * Stores and reads named files under one cache folder through an IFileSystem abstraction.
 * Subclasses override the virtual lookups to search extra folders or to map names to other file
 * names. SaveToCache and the protected IsCached overload are shared by all of them.
 */
namespace Shared.Caching
{
    using System.IO;
    using System.IO.Abstractions;

    public class FileCache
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

        /// <summary>
        /// A zero-length file counts as not cached, so its presence alone is not enough.
        /// </summary>
        protected bool IsCached(string fileName, string path)
        {
            var filePath = FileSystem.Path.Combine(path, fileName);
            var fileInfo = FileSystem.FileInfo.FromFileName(filePath);
            return FileSystem.File.Exists(filePath) && fileInfo.Length > 0;
        }

        /// <summary>
        /// Deletes the whole folder recursively; the next SaveToCache recreates it.
        /// </summary>
        public virtual void Bust()
        {
            if (FileSystem.Directory.Exists(Path))
            {
                FileSystem.Directory.Delete(Path, true);
            }
        }

        /// <summary>
        /// Returns null when the file is absent; unlike IsCached, an empty file still yields an
        /// empty array.
        /// </summary>
        public virtual byte[] BytesFor(string fileName)
        {
            var path = FileSystem.Path.Combine(Path, fileName);
            if (FileSystem.File.Exists(path))
            {
                return FileSystem.File.ReadAllBytes(path);
            }

            return null;
        }

        public virtual string PathFor(string fileName)
        {
            var path = FileSystem.Path.Combine(Path, fileName);
            if (FileSystem.File.Exists(path))
            {
                return path;
            }

            return null;
        }

        /// <summary>
        /// Creates the folder on demand, and WriteAllBytes replaces any existing file with the same
        /// name.
        /// </summary>
        public void SaveToCache(string fileName, byte[] data)
        {
            if (!FileSystem.Directory.Exists(Path))
            {
                FileSystem.Directory.CreateDirectory(Path);
            }

            var saveFilePath = FileSystem.Path.Combine(Path, fileName);
            FileSystem.File.WriteAllBytes(saveFilePath, data);
        }
    }
}
