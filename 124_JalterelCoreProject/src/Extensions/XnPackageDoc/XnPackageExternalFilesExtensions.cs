/*
 * Copies package zip documents. A zip copies its name and its external files collection. A zip
 * list is cleared and refilled with destination-created items, each filled by the single-zip
 * CopyTo, so no item object is shared.
 */
using System;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Jalterel.Core.Project.Extensions.XnPackageDoc
{
    public static class XnPackageZipExtensions
    {
        public static void CopyTo(this IXnPackageZipDoc source, IXnPackageZipDoc dest)
        {
            dest.Name = source.Name;
            source.ExtFilesDoc.CopyTo(dest.ExtFilesDoc);
        }
    }

    public static class XnPackageZipsExtensions
    {
        public static void CopyTo(this IXnPackageZipsDoc source, IXnPackageZipsDoc dest)
        {
            dest.Items.Clear();

            foreach (var item in source.Items)
            {
                var itemDest = dest.CreateItem();
                item.CopyTo(itemDest);
                dest.Items.Add(itemDest);
            }
        }
    }
}
