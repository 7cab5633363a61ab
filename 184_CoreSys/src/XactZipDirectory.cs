using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;

namespace Core.Sys
{
    /// <summary>
    /// Directory view over a zip, driven by the sorted item list in XactZipInfo. Items ending in a
    /// separator are treated as directories, all others as files.
    /// </summary>
    public class XactZipDirectory : IVirtualDirectory
    {
        public XactZipDirectory([NotNull] XactZip zip)
            : this(string.Empty, new XactZipInfo(zip))
        {
        }

        internal XactZipDirectory([NotNull] string fullName, [NotNull] XactZipInfo zipInfo)
        {
            // Trailing separators are stripped. The root is the empty string.
            FullName = fullName.TrimEnd(Path.DirectorySeparatorChar);
            ZipInfo = zipInfo;
        }

        /// <summary>
        /// Full path of the directory, relative to the specified zip file.
        /// </summary>
        [NotNull]
        public string FullName { get; private set; }

        /// <summary>
        /// Name of the directory.
        /// </summary>
        [NotNull]
        public string Name
        {
            get { return XactZipInfo.GetName(FullName); }
        }

        /// <summary>
        /// Returns the full name of the directory.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        [NotNull]
        private string Key
        {
            // The prefix that every item under this directory starts with. For "a\b" it is "a\b\"
            // on Windows. The root's key is empty and matches everything.
            get { return FullName.Length == 0 ? FullName : FullName + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Returns true if the directory exists in the zip. Note that directories in zips may not actually be represented
        /// by any entries in the zip, but be inferred by the presence of files.
        /// </summary>
        public bool Exists()
        {
            string key = Key;
            // The root always exists.
            if (key.Length == 0) return true;

            SysSortedList<string> items = ZipInfo.Items;

            int iStartIndex;
            if (!items.FindSpot(key, out iStartIndex))
                return true;

            // In sorted order, anything under the key sorts at or after it. So the directory
            // exists if the item at that spot starts with the key.
            if (iStartIndex >= items.Count)
                return false;

            return items[iStartIndex].StartsWith(key);
        }

        /// <summary>
        /// Returns the subdirectory of the specified name.
        /// </summary>
        public IVirtualDirectory SubDirectory([NotNull] string name)
        {
            // Path.Combine of the empty root with a name returns the name alone, so root children
            // have no leading separator.
            return new XactZipDirectory(Path.Combine(FullName, name), ZipInfo);
        }

        /// <summary>
        /// Returns the file of the specified name.
        /// </summary>
        public IVirtualFile SubFile([NotNull] string name)
        {
            return new XactZipFile(Path.Combine(FullName, name), ZipInfo);
        }

        /// <summary>
        /// Returns the directories in the directory.
        /// </summary>
        [NotNull]
        public List<IVirtualDirectory> GetDirectories()
        {
            // Items under the key are contiguous in sorted order, so the scan starts where the key
            // sorts. It stops at the first item outside the prefix. Files count as matching items
            // but are not listed.
            var result = new List<IVirtualDirectory>();
            var done = new SysDictionary<string>();
            string key = Key;

            var items = ZipInfo.Items;

            int start;
            items.FindSpot(key, out start);

            int iMatchingItems = 0;
            for (int i = start; i < items.Count; ++i)
            {
                string item = items[i];

                // If we didn't find the start directory, we're done.
                if (!item.StartsWith(key))
                {
                    break;
                }

                iMatchingItems++;

                // skip files
                if (item[item.Length - 1] != Path.DirectorySeparatorChar)
                {
                    continue;
                }

                // Keeps only the next path segment below the key. Under key "a\", both "a\b\" and
                // "a\b\c\" map to "a\b". The done set stops the repeat.
                int slash = item.IndexOf(Path.DirectorySeparatorChar, key.Length);
                if (slash == -1)
                {
                    continue;
                }
                string directory = item.Substring(0, slash);

                if (!done.Contains(directory))
                {
                    done.Add(directory);
                    result.Add(new XactZipDirectory(directory, ZipInfo));
                }
            }

            // No item under the key was seen.
            if (iMatchingItems == 0)
            {
                throw new DirectoryNotFoundException(SysRS.COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(key));
            }

            return result;
        }

        public List<IVirtualFile> GetFiles()
        {
            List<IVirtualFile> result = new List<IVirtualFile>();
            string key = Key;

            var items = ZipInfo.Items;

            int start;
            items.FindSpot(key, out start);

            int iMatchingItems = 0;
            for (int i = start; i < items.Count; ++i)
            {
                string item = items[i];

                // Every item under the key counts, directories included, so a directory holding
                // only subdirectories returns an empty list instead of throwing.
                if (!item.StartsWith(key))
                {
                    break;
                }

                iMatchingItems++;

                // skip subdirectories and the directory's own entry
                if (item.Length == key.Length || item.IndexOf(Path.DirectorySeparatorChar, key.Length) != -1)
                {
                    continue;
                }

                result.Add(new XactZipFile(item, ZipInfo));
            }

            if (iMatchingItems == 0)
            {
                throw new DirectoryNotFoundException(SysRS.COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(key));
            }

            return result;
        }

        [NotNull]
        private static string GetRegexPattern([NotNull] string userPattern)
        {
            // Turns a wildcard into an anchored regex. "?" and "_" match one character, "*"
            // matches any run. Runs of unescaped dots become counted repeats, e.g. "??.txt"
            // becomes "^.{2}\.txt$".
            string result = Regex.Escape(userPattern);

            // escape any regex chars
            result = "^" + result.Replace("\\?", ".").Replace('_', '.').Replace("\\*", ".*") + "$";
            result = Regex.Replace(result, @"(?<!\\)(\.(?!\*)){2,}", m => ".{" + m.Length + "}");

            return result;
        }

        public List<IVirtualFile> GetFiles([NotNull] string pattern, SearchOption searchOption)
        {
            List<IVirtualFile> result = new List<IVirtualFile>();
            // Only the name part of each item is matched. Unlike the other listings, this one
            // never throws when nothing is found.
            pattern = GetRegexPattern(pattern);
            string key = Key;

            var items = ZipInfo.Items;

            int start;
            items.FindSpot(key, out start);

            for (int i = start; i < items.Count; ++i)
            {
                string item = items[i];

                // skip directories
                if (item[item.Length - 1] == Path.DirectorySeparatorChar)
                {
                    continue;
                }

                // If we didn't find the start directory, we're done.
                if (!item.StartsWith(key))
                {
                    break;
                }

                // With TopDirectoryOnly, items nested below this directory are skipped.
                if (searchOption == SearchOption.TopDirectoryOnly && item.IndexOf(Path.DirectorySeparatorChar, key.Length) != -1)
                {
                    continue;
                }

                if (Regex.IsMatch(XactZipInfo.GetName(item), pattern))
                {
                    result.Add(new XactZipFile(item, ZipInfo));
                }
            }

            return result;
        }

        [NotNull]
        public readonly XactZipInfo ZipInfo;
    }
}
