/*
 * Wraps a file-system directory path as an IVirtualDirectory and creates RealDirectory and
 * RealFile wrappers for its children, so callers can walk the tree through the virtual interfaces.
 * The path is stored as given and is only touched on disk when Exists or an enumeration method
 * runs.
 */
using System.Collections.Generic;
using System.IO;
using Core.Sys.NoRes;

namespace Core.Sys
{
    public class RealDirectory : IVirtualDirectory
    {
        [NotNull]
        public string FullName { get; private set; }

        public RealDirectory(
            [NotNull] string fullName)
        {
            FullName = fullName;
        }

        public override string ToString()
        {
            return FullName;
        }

        public bool Exists()
        {
            return Directory.Exists(FullName);
        }

        /// <summary>
        /// Path.Combine returns name unchanged when name is rooted, so the child need not lie under
        /// FullName; nothing is checked for existence here.
        /// </summary>
        [NotNull]
        public IVirtualDirectory SubDirectory(
            [NotNull] string name)
        {
            return new RealDirectory(Path.Combine(FullName, name));
        }

        [NotNull]
        public IVirtualFile SubFile(
            [NotNull] string name)
        {
            return new RealFile(Path.Combine(FullName, name));
        }

        /// <summary>
        /// Enumerates only immediate subdirectories and copies them into a new list at once, so
        /// later changes on disk are not reflected in the returned list.
        /// </summary>
        [NotNull]
        public List<IVirtualDirectory> GetDirectories()
        {
            var ret = new List<IVirtualDirectory>();
            var directories = Directory.EnumerateDirectories(FullName);
            foreach (var directory in directories)
            {
                if (directory != null)
                {
                    ret.Add(new RealDirectory(directory));
                }
            }
            return ret;
        }

        [NotNull]
        public List<IVirtualFile> GetFiles()
        {
            return FilesToList(Directory.EnumerateFiles(FullName));
        }

        /// <summary>
        /// With SearchOption.AllDirectories the search descends into every subdirectory, and
        /// searchPattern uses the platform's wildcard matching.
        /// </summary>
        [NotNull]
        public List<IVirtualFile> GetFiles(
            [NotNull] string searchPattern,
            SearchOption searchOption)
        {
            return FilesToList(Directory.EnumerateFiles(FullName, searchPattern, searchOption));
        }

        [NotNull]
        private static List<IVirtualFile> FilesToList(
            [CanBeNull] IEnumerable<string> files)
        {
            var ret = new List<IVirtualFile>();
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (file != null)
                    {
                        ret.Add(new RealFile(file));
                    }
                }
            }
            return ret;
        }
    }
}
