/*
 * Rebuilds one warranties collection from another. The target is cleared, then each warranty is
 * copied into an item from the target's CreateItem and appended in the same order.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XactInfoWarrantiesDocExtensions
    {
        public static void CopyTo(this VelroFenInfoWarrantiesDoc source, VelroFenInfoWarrantiesDoc dest)
        {
            dest.Items.Clear();
            foreach (VelroFenInfoWarrantyDoc doc in source.Items)
            {
                VelroFenInfoWarrantyDoc xactInfoWarrantyDoc = dest.CreateItem();
                doc.CopyTo(xactInfoWarrantyDoc);
                dest.Items.Add(xactInfoWarrantyDoc);
            }
        }
    }
}
