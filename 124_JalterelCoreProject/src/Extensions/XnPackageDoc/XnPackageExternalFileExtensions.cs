/*
 * Copies package external file documents. A single file copies its name, then its external file
 * reference, passing true to that reference's CopyTo. The collection version clears the
 * destination and rebuilds each item through the destination's CreateItem.
 */
using System;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Jalterel.Core.Project.Extensions.XnPackageDoc
{
    public static class XnPackageExternalFileExtensions
    {
        public static void CopyTo(this IXnPackageExternalFileDoc source, IXnPackageExternalFileDoc dest)
        {
            dest.Name = source.Name;
            source.ExtFileReference.CopyTo(dest.ExtFileReference, true);
        }
    }

    public static class XnPackageExternalFilesExtensions
    {
        public static void CopyTo(this IXnPackageExternalFilesDoc source, IXnPackageExternalFilesDoc dest)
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
