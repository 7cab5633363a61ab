using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.Sys
{
    /// <summary>
    /// A file inside a zip. Its path is relative to the zip root and uses the platform directory
    /// separator.
    /// </summary>
    public class XactZipFile : IVirtualFile
    {
        /// <summary>
        /// Builds a new XactZipInfo, which lists every item in the zip. Pass a shared XactZipInfo
        /// to avoid repeating that.
        /// </summary>
        public XactZipFile([NotNull] string fullName, [NotNull] XactZip zip)
            : this(fullName, new XactZipInfo(zip))
        {
        }

        public XactZipFile([NotNull] string fullName, [NotNull] XactZipInfo zipInfo)
        {
            FullName = fullName;
            _zipInfo = zipInfo;
        }

        /// <summary>
        /// Full path of the file, relative to the specified zip file.
        /// </summary>
        [NotNull]
        public string FullName { get; private set; }

        /// <summary>
        /// Name of the file.
        /// </summary>
        [NotNull]
        public string Name
        {
            get { return XactZipInfo.GetName(FullName); }
        }

        /// <summary>
        /// The directory in which the file is located.
        /// </summary>
        [NotNull]
        public IVirtualDirectory Directory
        {
            // A top-level file has no separator, so GetParent returns an empty string and the
            // directory is the zip root.
            get { return new XactZipDirectory(XactZipInfo.GetParent(FullName) ?? string.Empty, _zipInfo); }
        }

        /// <summary>
        /// Returns the full name of the file.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Returns true if the file exists in the zip.
        /// </summary>
        public bool Exists()
        {
            // Checks the zip itself, not the item list captured in XactZipInfo.
            return _zipInfo.Zip.ContainsFile(FullName);
        }

        /// <summary>
        /// Reads the file and yields a stream of its contents.
        /// </summary>
        [NotNull]
        public Stream OpenRead()
        {
            // The whole entry is read into memory before the stream is returned.
            return new MemoryStream(_zipInfo.Zip.ReadFile(FullName));
        }

        [NotNull] private readonly XactZipInfo _zipInfo;
    }
}
