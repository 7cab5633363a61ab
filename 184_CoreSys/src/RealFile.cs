using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.Sys
{
    /// <summary>
    /// IVirtualFile over the local file system. The path is not checked on construction; a missing
    /// file shows up only through Exists or OpenRead.
    /// </summary>
    public class RealFile : IVirtualFile
    {
        public RealFile([NotNull] string fullName)
        {
            FullName = fullName;
        }

        /// <summary>
        /// Full path of the file.
        /// </summary>
        [NotNull]
        public string FullName { get; private set; }

        /// <summary>
        /// Name of the file.
        /// </summary>
        [NotNull]
        public string Name
        {
            get { return Path.GetFileName(FullName) ?? string.Empty; }
        }

        /// <summary>
        /// The directory in which the file is located.
        /// </summary>
        [NotNull]
        public IVirtualDirectory Directory
        {
            // A root path gives null from GetDirectoryName. That becomes an empty directory name
            // here.
            get { return new RealDirectory(Path.GetDirectoryName(FullName) ?? string.Empty); }
        }

        /// <summary>
        /// Returns the full name of the file.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Returns true if the file exists.
        /// </summary>
        public bool Exists()
        {
            return File.Exists(FullName);
        }

        /// <summary>
        /// Returns an open (read-only) stream on the file.
        /// </summary>
        [NotNull]
        public Stream OpenRead()
        {
            // The caller owns the returned stream and must dispose it.
            return File.OpenRead(FullName);
        }
    }
}
