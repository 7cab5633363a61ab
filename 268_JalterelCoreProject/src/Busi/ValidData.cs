using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Contains methods for determining if data is valid before saving to file systems, etc.
    /// </summary>
    public static class ValidData
    {
        /// <summary>
        /// Rejects space, dot, slashes, colon, wildcards, quotes, angle brackets, pipe, semicolon
        /// and comma. Excluding the dot means the check applies to base names only, never to names
        /// with extensions.
        /// </summary>
        private static bool IsValidCharForDataTransferName(char c)
        {
            return !" .\\/:*?\"<>|;,".Contains(c.ToString());
        }

        private static bool IsReservedFilename(string name)
        {
            // Anchored at both ends, so only the whole name matches, case-insensitively. For
            // example "COM1" matches but "com10" and "printer" do not.
            var s = "^((prn)|(con)|(aux)|(nul)|(com\\d)|(lpt\\d))$";
            return Regex.IsMatch(name, s, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Is a string that represents a name or file name valid for save to a data transfer disk?
        /// </summary>
        /// <param name="name">The string to check.</param>
        /// <returns>True if valid, false otherwise.</returns>
        public static bool IsValidForDataTransfer(string name)
        {
            // An empty string passes both checks and is reported valid. A null name throws.
            if (name.Cast<char>().Any(c => !IsValidCharForDataTransferName(c)))
                return false;
            return !IsReservedFilename(name);
        }
    }
}

namespace Jalterel.Core.Project.Busi.Transfer
{
    public class CatCodeAndDescs : System.Collections.Generic.List<CatCodeAndDesc>
    {
    }
}
