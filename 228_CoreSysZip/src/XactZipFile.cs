/*
 * Represents one zip entry by its full name over a shared XactZipInfo. Existence checks and reads
 * go straight to the underlying zip by that name.
 */
using System.IO;
using Core.Sys.NoRes;
using ResourceStringsRS = Jalterel.Core.ResourceStrings.General.RS;

namespace Core.Sys.Zip
{
    public class XactZipFile : IVirtualFile
    {
        [NotNull] private readonly XactZipInfo _zipInfo;

        [NotNull]
        public string FullName { get; private set; }

        /// <summary>
        /// Builds a new entry list for the zip on each call, unlike the other constructor, which
        /// shares one.
        /// </summary>
        public XactZipFile([NotNull] string fullName, [NotNull]  XactZip zip)
            : this(fullName, new XactZipInfo(zip))
        {
        }

        public XactZipFile([NotNull] string fullName, [NotNull]  XactZipInfo zipInfo)
        {
            FullName = fullName;
            _zipInfo = zipInfo;
        }

        [NotNull]
        public string Name
        {
            get { return XactZipInfo.GetName(FullName); }
        }

        [NotNull]
        public IVirtualDirectory Directory
        {
            // A top-level file has parent "", which maps to the root folder. The fallback applies
            // only when the name is empty.
            get { return new XactZipDirectory(XactZipInfo.GetParent(FullName) ?? string.Empty, _zipInfo); }
        }

        public override string ToString()
        {
            return FullName;
        }

        public bool Exists()
        {
            return _zipInfo.Zip.ContainsFile(FullName);
        }

        [NotNull]
        public Stream OpenRead()
        {
            // The whole entry is read into a byte array before the stream is returned.
            return new MemoryStream(_zipInfo.Zip.ReadFile(FullName));
        }
    }
}
