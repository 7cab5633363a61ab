/*
 * Gathers every directory and file path of a zip into Items, which the zip directory and file
 * types share. Directories are added before files. AddIfNotExists keeps one copy of a path that
 * appears more than once. Null entries are skipped. GetParent and GetName split paths at the last
 * platform directory separator.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.Sys
{
    public class XactZipInfo
    {
        public readonly XactZip Zip;

        public readonly SysSortedList<string> Items;

        public XactZipInfo([NotNull] XactZip zip)
        {
            Zip = zip;
            Items = new SysSortedList<string>();

            SysDictionary<string> files, subdirectories;
            Zip.GetAllItems(out files, out subdirectories);

            foreach (string dir in subdirectories)
            {
                if (dir != null)
                {
                    Items.AddIfNotExists(dir);
                }
            }

            foreach (string file in files)
            {
                if (file != null)
                {
                    Items.AddIfNotExists(file);
                }
            }
        }

        [CanBeNull]
        public static string GetParent([NotNull] string path)
        {
            // A null or empty path has no parent and returns null.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            int last = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (last != -1)
            {
                // With the Windows separator, "a\b\c.txt" gives "a\b".
                return path.Substring(0, last);
            }

            // A path without a separator lies at the root, which is the empty string.
            return string.Empty;
        }

        [NotNull]
        public static string GetName([NotNull] string path)
        {
            int last = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (last != -1)
            {
                // "a\b\c.txt" gives "c.txt". A trailing separator, as in "a\", gives "".
                return path.Substring(last + 1);
            }
            return path;
        }
    }
}
