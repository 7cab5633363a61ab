/*
 * Presents folders of a zip archive by walking the entry names held in a shared XactZipInfo. A
 * folder keeps its full name without a trailing separator, and Key adds exactly one separator so
 * that prefix tests pick out its children. Each query finds a starting spot with FindSpot. It then
 * walks forward only while names start with the key, so it relies on the names being kept in
 * order. Sub-folders and files reuse the same XactZipInfo, so the entry list is built once per
 * zip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings.General;

namespace Core.Sys.Zip
{
    public class XactZipDirectory : IVirtualDirectory
    {
        /// <summary>
        /// Shared with every folder and file derived from this one, and never rebuilt here.
        /// </summary>
        [NotNull]
        public readonly XactZipInfo ZipInfo;

        [NotNull]
        public string FullName { get; private set; }

        public XactZipDirectory([NotNull] XactZip zip)
            : this(string.Empty, new XactZipInfo(zip))
        {
        }

        public XactZipDirectory([NotNull] string fullName, [NotNull] XactZipInfo zipInfo)
        {
            // TrimEnd removes every trailing separator, so "docs\" and "docs" name the same
            // folder, and the root stays "".
            FullName = fullName.TrimEnd(Path.DirectorySeparatorChar);
            ZipInfo = zipInfo;
        }

        [NotNull]
        public string Name
        {
            get { return XactZipInfo.GetName(FullName); }
        }

        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// The root key is "", which every name starts with, so the root lists all entries. Other
        /// folders get one trailing separator, so for "docs" the key "docs\" matches "docs\a.txt"
        /// but not "docs2\a.txt".
        /// </summary>
        [NotNull]
        private string Key
        {
            get
            {
                if (FullName.Length != 0)
                    return FullName + Path.DirectorySeparatorChar;
                return FullName;
            }
        }

        public bool Exists()
        {
            string key = Key;
            // The root is always reported as existing, even for an empty archive.
            if (key.Length == 0)
                return true;
            var tree = ZipInfo.Items;
            int index;
            // A false result from FindSpot is reported as the folder existing. Otherwise index is
            // the spot to inspect.
            if (!tree.FindSpot(key, out index))
                return true;
            // A spot past the last name means nothing sorts at or after the key.
            if (index >= tree.Count)
                return false;
            return tree[index].StartsWith(key);
        }

        public IVirtualDirectory SubDirectory([NotNull] string name)
        {
            return new XactZipDirectory(Path.Combine(FullName, name), ZipInfo);
        }

        public IVirtualFile SubFile([NotNull] string name)
        {
            return new XactZipFile(Path.Combine(FullName, name), ZipInfo);
        }

        public List<IVirtualDirectory> GetDirectories()
        {
            var directories = new List<IVirtualDirectory>();
            var dirNames = new SysDictionary<string>();

            string key = Key;

            var tree = ZipInfo.Items;
            int index;
            // When FindSpot returns false, the walk starts at the key's own position found by
            // IndexOf.
            if (!tree.FindSpot(key, out index))
                index = tree.IndexOf(key);

            int found = 0;
            for (; index < tree.Count; index++)
            {
                string name = tree[index];
                if (!name.StartsWith(key))
                    break;

                found++;
                // Only folder entries ending in a separator are taken; files still count
                // towards found.
                if (name[name.Length - 1] != Path.DirectorySeparatorChar)
                    continue;

                // The search starts after the key. With key "a\", both "a\b\" and "a\b\c\" give
                // "a\b", and the folder's own entry "a\" gives -1 because nothing follows the key.
                int separatorIndex = name.IndexOf(Path.DirectorySeparatorChar, key.Length);
                if (separatorIndex == -1)
                    continue;
                string dirName = name.Substring(0, separatorIndex);
                // Deep folder entries repeat the same child name, so duplicates are dropped here.
                if (!dirNames.Contains(dirName))
                {
                    dirNames.Add(dirName);
                    directories.Add(new XactZipDirectory(dirName, ZipInfo));
                }
            }

            // The folder counts as missing when no entry under the key was found.
            if (found == 0)
                throw new DirectoryNotFoundException(RS.COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(key));

            return directories;
        }

        public List<IVirtualFile> GetFiles()
        {
            var files = new List<IVirtualFile>();

            string key = Key;

            var tree = ZipInfo.Items;
            int index;
            if (!tree.FindSpot(key, out index))
                index = tree.IndexOf(key);

            int found = 0;
            for (; index < tree.Count; index++)
            {
                string name = tree[index];
                if (!name.StartsWith(key))
                    break;

                found++;

                // Only direct children are added. With key "a\", "a\x.txt" is added, while
                // "a\b\y.txt", the folder entry "a\b\", and the key's own entry "a\" are not.
                if (name.Length > key.Length && name.IndexOf(Path.DirectorySeparatorChar, key.Length) == -1)
                    files.Add(new XactZipFile(name, ZipInfo));
            }

            if (found == 0)
                throw new DirectoryNotFoundException(RS.COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(key));

            return files;
        }

        /// <summary>
        /// Turns a wildcard into an anchored regex: "?" and "_" match one character and "*" matches
        /// any run. For "a??.txt", escaping gives "a\?\?\.txt", the replacements give "^a..\.txt$",
        /// and the run of two dots becomes "^a.{2}\.txt$".
        /// </summary>
        [NotNull]
        private static string GetRegexPattern([NotNull] string userPattern)
        {
            string pattern = Regex.Escape(userPattern);

            pattern = "^" + pattern.Replace(@"\?", ".").Replace('_', '.').Replace(@"\*", ".*") + "$";

            // The lookbehind leaves escaped literal dots alone, and the lookahead keeps the dot of
            // ".*" out of any counted run.
            pattern = Regex.Replace(pattern,
                @"(?<!\\)(\.(?!\*)){2,}",
                m => ".{" + m.Length + "}");

            return pattern;
        }

        public List<IVirtualFile> GetFiles(
            [NotNull] string pattern,
            SearchOption searchOption)
        {
            var files = new List<IVirtualFile>();
            pattern = GetRegexPattern(pattern);

            string key = Key;

            var tree = ZipInfo.Items;
            int index;
            if (!tree.FindSpot(key, out index))
                index = tree.IndexOf(key);

            for (; index < tree.Count; index++)
            {
                string fullName = tree[index];

                // Folder entries are skipped before the prefix test, so only a file name outside
                // the key ends the walk.
                if (fullName[fullName.Length - 1] == Path.DirectorySeparatorChar)
                    continue;

                if (!fullName.StartsWith(key))
                    break;

                // TopDirectoryOnly drops names with a separator after the key. AllDirectories
                // keeps files at any depth.
                if (searchOption == SearchOption.TopDirectoryOnly &&
                    fullName.IndexOf(Path.DirectorySeparatorChar, key.Length) != -1)
                    continue;

                // Only the last segment is matched, so "*.txt" matches "a\b\c.txt" through
                // "c.txt".
                if (!Regex.IsMatch(XactZipInfo.GetName(fullName), pattern))
                    continue;

                files.Add(new XactZipFile(fullName, ZipInfo));
            }

            return files;
        }
    }
}
