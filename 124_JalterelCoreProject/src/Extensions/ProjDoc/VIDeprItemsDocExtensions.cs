/*
 * Supports copying and positional access for a collection of depreciation items. CopyTo clears the
 * destination and refills it with items created by the destination and filled by the per-item
 * CopyTo. Add and GetNth act directly on Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIDeprItemsDocExtensions
    {
        public static void CopyTo(this IVIDeprItemsDoc source, IVIDeprItemsDoc dest)
        {
            dest.Items.Clear();
            foreach (IVIDeprItemDoc doc in source.Items)
            {
                IVIDeprItemDoc deprItemDoc = dest.CreateItem();
                doc.CopyTo(deprItemDoc);
                dest.Items.Add(deprItemDoc);
            }
        }

        public static void Add(this IVIDeprItemsDoc self, IVIDeprItemDoc appendBeforeDoc, IVIDeprItemDoc doc)
        {
            // Forwards to the collection's two-argument Add.
            self.Items.Add(appendBeforeDoc, doc);
        }

        public static bool GetNth(this IVIDeprItemsDoc self, int n, out IVIDeprItemDoc doc)
        {
            // This returns false with doc set to null when n is negative or not below the item
            // count.
            doc = self.Items.ElementAtOrDefault(n);
            return doc != null;
        }
    }
}
