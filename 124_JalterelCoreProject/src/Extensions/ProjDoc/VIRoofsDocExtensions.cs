/*
 * Copies a collection of roof documents along with its LastViewedDate. Each roof is recreated
 * through the destination's CreateItem and deep-copied by the roof CopyTo, which also copies its
 * slopes and depreciation items. Add and GetNth work on Items directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIRoofsDocExtensions
    {
        public static void CopyTo(this IVIRoofsDoc source, IVIRoofsDoc dest)
        {
            dest.LastViewedDate = source.LastViewedDate;
            dest.Items.Clear();
            foreach (IVIRoofDoc doc in source.Items)
            {
                IVIRoofDoc vIRoof = dest.CreateItem();
                doc.CopyTo(vIRoof);
                dest.Items.Add(vIRoof);
            }
        }

        public static void Add(this IVIRoofsDoc self, IVIRoofDoc appendBeforeDoc, IVIRoofDoc doc)
        {
            self.Items.Add(appendBeforeDoc, doc);
        }

        public static bool GetNth(this IVIRoofsDoc self, int n, out IVIRoofDoc doc)
        {
            // This yields null and false for a negative index or one at or beyond the end.
            doc = self.Items.ElementAtOrDefault(n);
            return doc != null;
        }
    }
}
