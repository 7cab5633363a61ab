/*
 * Provides copying, totalling and positional access for a collection of claim summary detail
 * documents. CopyTo rebuilds the destination from items made by its own CreateItem. The other
 * methods read from or forward to the Items collection.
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
    public static class VIClaimSummaryDetailsDocExtensions
    {
        public static void CopyTo(this IVIClaimSummaryDetailsDoc source, IVIClaimSummaryDetailsDoc dest)
        {
            dest.Items.Clear();
            foreach (IVIClaimSummaryDetailDoc doc in source.Items)
            {
                IVIClaimSummaryDetailDoc claimSummaryDetailDoc = dest.CreateItem();
                doc.CopyTo(claimSummaryDetailDoc);
                dest.Items.Add(claimSummaryDetailDoc);
            }
        }

        public static double GetACVTotal(this IVIClaimSummaryDetailsDoc self)
        {
            // Sums ACV over every item, so an empty collection gives 0.
            return self.Items.Sum(x => x.ACV);
        }

        public static void Add(this IVIClaimSummaryDetailsDoc self, IVIClaimSummaryDetailDoc appendBeforeDoc, IVIClaimSummaryDetailDoc doc)
        {
            // Forwards to the collection's two-argument Add.
            self.Items.Add(appendBeforeDoc, doc);
        }

        public static bool GetNth(this IVIClaimSummaryDetailsDoc self, int n, out IVIClaimSummaryDetailDoc doc)
        {
            // ElementAtOrDefault yields null for a negative n or one at or past Count, so both of
            // those cases return false.
            doc = self.Items.ElementAtOrDefault(n);
            return doc != null;
        }
    }
}
