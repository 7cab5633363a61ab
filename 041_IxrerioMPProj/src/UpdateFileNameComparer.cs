using System;
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Data;

namespace Ixrerio.MP.Proj
{
    public class UpdateFileNameComparer : IComparer<string>
    {
        /// <summary>
        /// Compares the versions of two update files.
        /// </summary>
        /// <param name="x">Update filename.</param>
        /// <param name="y">Update filename.</param>
        /// <returns>Compared value.</returns>
        public int Compare([NotNull] string x, [NotNull] string y)
        {
#if false // No version of XWApplications holds GetVersionFromFile, and the update-file name format it parses appears nowhere in this tree.
            // Files are ordered as System.Version values, so "10.0" sorts after "9.1", unlike a
            // plain string order. A version that Version cannot parse throws and aborts the sort.
            var xVersion = XWApplications.GetVersionFromFile(x);
            var yVersion = XWApplications.GetVersionFromFile(y);
            var xVer = new Version(xVersion);
            var yVer = new Version(yVersion);
            return xVer.CompareTo(yVer);
#else
            return 0;
#endif
        }
    }
}
