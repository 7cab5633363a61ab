/*
 * Pairs a zip with a tree of its folder and file entry names, built once at construction and
 * shared by the folder and file views. Its static helpers split names on the platform separator.
 */
using System.IO;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
    public class XactZipInfo
    {
        public readonly XactZip Zip;
        public readonly SysTree<string> Items;

        public XactZipInfo([NotNull]  XactZip zip)
        {
            Zip = zip;
            Items = new SysTree<string>();

            SysDictionary<string> files;
            SysDictionary<string> directories;
            Zip.GetAllItems(out files, out directories);
            // Folder names are added first and then file names. Null names are skipped, and a name
            // already present is not added twice.
            foreach (string d in directories)
                if (d != null)
                    Items.AddIfNotExists(d);
            foreach (string f in files)
                if (f != null)
                    Items.AddIfNotExists(f);
        }

        /// <summary>
        /// "a\b\c" gives "a\b" and "c" gives "". Only a null or empty path gives null.
        /// </summary>
        [CanBeNull]
        public static string GetParent([NotNull] string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (pos != -1)
                return path.Substring(0, pos);
            return string.Empty;
        }

        /// <summary>
        /// "a\b\c.txt" gives "c.txt", a name without separators is returned whole, and "a\b\" gives
        /// "".
        /// </summary>
        [NotNull]
        public static string GetName([NotNull] string path)
        {
            int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (pos != -1)
                return path.Substring(pos + 1);
            return path;
        }
    }
}
