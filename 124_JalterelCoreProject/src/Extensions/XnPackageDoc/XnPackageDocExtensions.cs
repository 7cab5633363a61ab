/*
 * Copies a package document's completion date, then fills the destination's zip list from the
 * source through the zips collection's CopyTo.
 */
using System;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Jalterel.Core.Project.Extensions.XnPackageDoc
{
    public static class XnPackageDocExtensions
    {
        public static void CopyTo(this IXnPackageDoc source, IXnPackageDoc dest)
        {
            dest.DateCompleted = source.DateCompleted;
            source.PackageZips.CopyTo(dest.PackageZips);
        }
    }
}
