/*
 * Wraps a file path as an IVirtualFile, deriving its name and parent directory from the path text
 * and opening the file for reading on demand.
 */
using System.IO;
using Core.Sys.NoRes;

namespace Core.Sys
{
    public class RealFile : IVirtualFile
    {
        [NotNull]
        public string FullName { get; private set; }

        public RealFile(
            [NotNull] string fullName)
        {
            FullName = fullName;
        }

        [NotNull]
        public string Name
        {
            get { return Path.GetFileName(FullName) ?? string.Empty; }
        }

        /// <summary>
        /// For a root path GetDirectoryName yields null, which becomes a RealDirectory with an
        /// empty path.
        /// </summary>
        [NotNull]
        public IVirtualDirectory Directory
        {
            get { return new RealDirectory(Path.GetDirectoryName(FullName) ?? string.Empty); }
        }

        public override string ToString()
        {
            return FullName;
        }

        public bool Exists()
        {
            return File.Exists(FullName);
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        [NotNull]
        public Stream OpenRead()
        {
            return File.OpenRead(FullName);
        }
    }
}
