/*
 * Replaces the destination's package list with copies of the source packages. Each copy is created
 * by the destination's CreateItem and filled by the single-package CopyTo.
 */
using System;
using Jalterel.Core.Project.ProjDoc.PackageForXn;

namespace Jalterel.Core.Project.Extensions.XnPackageDoc
{
    public static class XnPackagesDocExtensions
    {
        public static void CopyTo(this IXnPackagesDoc source, IXnPackagesDoc dest)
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
