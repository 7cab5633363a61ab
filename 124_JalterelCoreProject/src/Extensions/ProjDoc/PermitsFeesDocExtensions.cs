/*
 * Operations on a permits-and-fees collection: copying it, finding the grand-total adjustment
 * entry, reading or writing the first entry's amount, removing by ID and handing out new IDs. The
 * first item acts as the primary fee. GetFirstAmount reads it, and SetFirstAmount creates it on
 * demand with an ID from GetNextAvailableId. The adjustment entry is found by its ReadOnly flag
 * and by a description that must equal GRAND_TOTAL_ADJUSTMENT_NAME exactly.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PermitsFeesDocExtensions
    {
        /// <summary>
        /// Description text that marks the grand-total adjustment entry, compared case-sensitively
        /// by GetGrandTotalAdjustment.
        /// </summary>
        public const string GRAND_TOTAL_ADJUSTMENT_NAME = "Adjustment";

        public static void CopyTo(this IPermitsFeesDoc source, IPermitsFeesDoc dest)
        {
            // The destination's items are cleared first, then rebuilt one by one from its own
            // CreateItem in source order.
            dest.Items.Clear();
            foreach (IPermitFeeDoc item in source.Items)
            {
                IPermitFeeDoc destItem = dest.CreateItem() as IPermitFeeDoc;
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }
        }

        public static IPermitFeeDoc GetAdjustmentDoc(this IPermitsFeesDoc feesDoc)
        {
            IPermitFeeDoc adjustmentDoc;
            // Only a read-only adjustment entry is returned; an editable entry with the same
            // description yields null here.
            if (feesDoc.GetGrandTotalAdjustment(readOnly: true, feeDoc: out adjustmentDoc))
            {
                return adjustmentDoc;
            }
            return null;
        }

        public static bool GetGrandTotalAdjustment(
            this IPermitsFeesDoc doc,
            bool readOnly,
            out IPermitFeeDoc feeDoc)
        {
            // Returns the first match in list order, so any later entries with the same flag and
            // description are ignored.
            feeDoc = doc.Items.FirstOrDefault(x => x.ReadOnly == readOnly && x.Description == GRAND_TOTAL_ADJUSTMENT_NAME);
            return feeDoc != null;
        }

        public static double GetFirstAmount(this IPermitsFeesDoc doc)
        {
            IPermitFeeDoc feeDoc = doc.Items.FirstOrDefault();
            if (feeDoc == null)
            {
                // An empty collection reads as an amount of zero.
                return 0.0;
            }
            return feeDoc.Amount;
        }

        public static void RemoveById(this IPermitsFeesDoc doc, int id)
        {
            doc.Items.Remove(doc.Items.FirstOrDefault(x => x.ID == id));
        }

        public static void SetFirstAmount(
            this IPermitsFeesDoc doc,
            double amount,
            PermitFeeCalcType? calcType)
        {
            SetFirstAmount(doc, amount, (string)null, calcType);
        }

        public static void SetFirstAmount(
            this IPermitsFeesDoc doc,
            double amount,
            string description,
            PermitFeeCalcType? calcType)
        {
            IPermitFeeDoc permitFeeDoc = doc.Items.FirstOrDefault();
            if (permitFeeDoc == null)
            {
                // On an empty collection a new item is created and added before the amount is set;
                // its ID comes from GetNextAvailableId, which gives 1 here.
                permitFeeDoc = doc.CreateItem();
                permitFeeDoc.ID = doc.GetNextAvailableId();
                doc.Items.Add(permitFeeDoc);
            }
            permitFeeDoc.Amount = amount;
            // A null description or a null calcType leaves that property as it was; the first
            // overload always passes a null description.
            if (description != null)
            {
                permitFeeDoc.Description = description;
            }
            if (!calcType.HasValue)
            {
                return;
            }
            permitFeeDoc.CalculationType = calcType.Value;
        }

        public static int GetNextAvailableId(this IPermitsFeesDoc doc)
        {
            // The new ID is one more than the current maximum, so gaps are not reused: items with
            // IDs 2 and 7 give 8, and an empty collection gives 1.
            return (doc.Items.Count > 0) ? (doc.Items.Max(x => x.ID) + 1) : 1;
        }
    }
}
