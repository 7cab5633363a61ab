using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.Sys
{
    /// <summary>
    /// IVirtualDirectory over the local file system, so disk folders and zip contents can be
    /// browsed through one interface.
    /// </summary>
    public class RealDirectory : IVirtualDirectory
    {
        public RealDirectory([NotNull] string fullName)
        {
            FullName = fullName;
        }

        /// <summary>
        /// Full pathname to the directory.
        /// </summary>
        [NotNull]
        public string FullName { get; private set; }

        /// <summary>
        /// Name of the directory.
        /// </summary>
        [NotNull]
        public string Name
        {
            // A FullName ending in a separator gives an empty Name.
            get { return Path.GetFileName(FullName); }
        }

        /// <summary>
        /// Returns the full name of the directory.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Returns true if the directory exists.
        /// </summary>
        public bool Exists()
        {
            return Directory.Exists(FullName);
        }

        /// <summary>
        /// Returns the subdirectory of the specified name.
        /// </summary>
        [NotNull]
        public IVirtualDirectory SubDirectory([NotNull] string name)
        {
            // If name is rooted, Path.Combine returns it unchanged, so the result is not under
            // FullName.
            return new RealDirectory(Path.Combine(FullName, name));
        }

        /// <summary>
        /// Returns the file of the specified name.
        /// </summary>
        [NotNull]
        public IVirtualFile SubFile([NotNull] string name)
        {
            return new RealFile(Path.Combine(FullName, name));
        }

        /// <summary>
        /// Returns the directories in the directory.
        /// </summary>
        [NotNull]
        public List<IVirtualDirectory> GetDirectories()
        {
            List<IVirtualDirectory> dirs = new List<IVirtualDirectory>();
            // Null entries from the enumeration are skipped.
            foreach (string dir in SysFile.EnumerateDirectories(FullName))
            {
                if (dir != null)
                {
                    dirs.Add(new RealDirectory(dir));
                }
            }

            return dirs;
        }

        [NotNull]
        public List<IVirtualFile> GetFiles()
        {
            // A null sequence from SysFile gives an empty list, not an exception.
            return FilesToList(SysFile.EnumerateFiles(FullName));
        }

        [NotNull]
        public List<IVirtualFile> GetFiles([NotNull] string searchPattern, SearchOption searchOption)
        {
            return FilesToList(SysFile.EnumerateFiles(FullName, searchPattern, searchOption));
        }

        /// <summary>
        /// Wraps each non-null path as a RealFile.
        /// </summary>
        [NotNull]
        private static List<IVirtualFile> FilesToList([CanBeNull] IEnumerable<string> files)
        {
            List<IVirtualFile> result = new List<IVirtualFile>();

            if (files != null)
            {
                foreach (string file in files)
                {
                    if (file != null)
                    {
                        result.Add(new RealFile(file));
                    }
                }
            }
            return result;
        }
    }
}
