/*
 * Picks a file path that does not yet exist by appending a number in parentheses to the name, one
 * above the largest such number already in the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixrerio.Busi.Windows.Files
{
    public class NamesFiles
    {
        public static string Uniqueify(string path)
        {
            // A free path comes back unchanged, so the folder is only scanned on a clash.
            if (!File.Exists(path))
                return path;

            return IncrementNumber(path);
        }

        public static string Rename(string path)
        {
            return Uniqueify(path);
        }

        static string IncrementNumber(string path)
        {
            const int increment = 1;

            int biggestFileNumber = GetBiggestNumber(path);
            // checked makes int.MaxValue throw OverflowException instead of wrapping negative.
            var nextNumber = checked(biggestFileNumber + increment);
            var directory = Path.GetDirectoryName(path);
            var extension = Path.GetExtension(path);
            // The base name drops any existing "(n)", so when 3 is the largest number, "a(3).txt"
            // gives "a(4).txt" rather than "a(3)(4).txt".
            var fileName = $"{GetBaseName(path)}({nextNumber}){extension}";
            path = Path.Combine(directory, fileName);

            return path;
        }

        /// <summary>
        /// The file name without extension and without a trailing "(n)", so "a(2)" and "a" name
        /// the same family of files.
        /// </summary>
        static string GetBaseName(string path)
        {
            return Regex.Replace(Path.GetFileNameWithoutExtension(path), @"\(\d+\)$", "");
        }

        static int GetBiggestNumber(string path)
        {
            var simpleName = GetBaseName(path);

            const string pattern = @"(?<=\()\d+(?=\)$)";

            // Sorting by digit count and then by text orders the numbers numerically, so with
            // "a(2)" and "a(10)" present the last match is 10 and the new name ends in "(11)".
            var foundFile = Directory.EnumerateFiles(Path.GetDirectoryName(path), $"{simpleName}*")
                .Select(Path.GetFileNameWithoutExtension)
                .Select(file => new { File = file, Match = Regex.Match(file, pattern) })
                .Where(tuple => tuple.Match.Success)
                .OrderBy(tuple => tuple.Match.Value.Length)
                .ThenBy(tuple => tuple.Match.Value)
                .Select(tuple => tuple.Match)
                .LastOrDefault();

            // With no numbered file the result is 1, so the first copy of "a.txt" becomes
            // "a(2).txt".
            return foundFile == null
                ? 1
                : int.Parse(foundFile.Value);
        }
    }
}
