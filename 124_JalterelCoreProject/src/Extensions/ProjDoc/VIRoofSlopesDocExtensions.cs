/*
 * Handles a collection of roof slopes that also carries the roof's total square footage. CopyTo
 * copies that total, then rebuilds the items from the destination's CreateItem. GetTotalPercent
 * adds up each slope's qualifying share of that same total.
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
    public static class VIRoofSlopesDocExtensions
    {
        public static void CopyTo(this IVIRoofSlopesDoc source, IVIRoofSlopesDoc dest)
        {
            // The total is copied along with the items, because each slope's percentage is
            // computed against it.
            dest.TotalSquareFootage = source.TotalSquareFootage;
            dest.Items.Clear();
            foreach (IVIRoofSlopeDoc doc in source.Items)
            {
                IVIRoofSlopeDoc slopeDoc = dest.CreateItem();
                doc.CopyTo(slopeDoc);
                dest.Items.Add(slopeDoc);
            }
        }

        public static void Add(this IVIRoofSlopesDoc self, IVIRoofSlopeDoc appendBeforeDoc, IVIRoofSlopeDoc doc)
        {
            self.Items.Add(appendBeforeDoc, doc);
        }

        public static bool GetNth(this IVIRoofSlopesDoc self, int n, out IVIRoofSlopeDoc doc)
        {
            doc = self.Items.ElementAtOrDefault(n);
            return doc != null;
        }

        public static double GetTotalPercent(this IVIRoofSlopesDoc self)
        {
            // Slopes below their threshold add 0, and an empty collection gives 0. The sum is not
            // capped, so it exceeds 100 if the slope areas add up to more than TotalSquareFootage.
            return self.Items.Sum(slope => slope.GetPercentTotalRoof(self.TotalSquareFootage));
        }
    }
}
