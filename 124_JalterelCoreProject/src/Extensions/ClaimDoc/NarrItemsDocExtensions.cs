/*
 * Totals the money columns of a narrative item list and copies the list item by item.
 */
using System;
using System.Linq;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NarrItemsDocExtensions {
        /// <summary>
        /// Sums over Items with LINQ, so an empty list totals 0; the two methods below follow the
        /// same pattern.
        /// </summary>
        public static double GetTotalAmountPaid(this INarrItemsDoc doc) {
            return doc.Items.Sum(x => x.AmountPaid);
        }
        public static double GetTotalEstimatedLoss(this INarrItemsDoc doc) {
            return doc.Items.Sum(x => x.EstimatedLoss);
        }
        public static double GetTotalInsurance(this INarrItemsDoc doc) {
            return doc.Items.Sum(x => x.Insurance);
        }

        /// <summary>
        /// dest is cleared first and then refilled with one item per source item, each made by
        /// dest.CreateItem and filled by NarrItemDocExtensions.CopyTo.
        /// </summary>
        public static void CopyTo(this INarrItemsDoc source, INarrItemsDoc dest) {
            dest.Items.Clear();
            foreach (INarrItemDoc s in source.Items) {
                INarrItemDoc d = dest.CreateItem();
                s.CopyTo(d);
                dest.Items.Add(d);
            }
        }
    }
}
