/*
 * Rolls up the item-act entries in an item document's Items list. Boolean checks require all or
 * any entries to hold a flag, and sums of a data piece cover only non-deleted entries. A
 * cursor-style walk visits entries with a non-zero replacement cost: GetFirstNonEmpty finds the
 * starting entry and GetNextNonEmpty continues from the entry passed by ref, so callers loop by
 * feeding each result back in. CopyTo rebuilds the destination's entries through each entry's own
 * CopyTo.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;
    using Jalterel.Core.Collections;
    using Jalterel.Core.Project.ProjDoc;

    public static class PTItemDocExtensions
    {
        /// <summary>
        /// True when every entry is a direct replacement; All returns true on an empty Items list,
        /// so an item with no entries also counts as a direct replacement.
        /// </summary>
        public static bool IsDirectReplacement(this IPTItemDoc doc)
        {
            return doc.Items.All(act => act.IsDirectReplacement);
        }

        /// <summary>
        /// Stops at the first entry whose Show returns true, and gives false for an empty list;
        /// deleted entries are not skipped here.
        /// </summary>
        public static bool Show(this IPTItemDoc doc)
        {
            foreach (IPTItemActDoc item in doc.Items)
            {
                if (item.Show())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sums the piece over non-deleted entries whose grouped state matches the flag, where an
        /// entry counts as grouped when GroupReceiptID is 0 or more. Example: with IDs -1 and 3,
        /// grouped=true sums only the second entry and grouped=false only the first.
        /// </summary>
        public static double GetDataPiece(this IPTItemDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker, bool grouped)
        {
            double sum = 0;
            foreach (IPTItemActDoc itemAct in doc.Items)
            {
                if ((!itemAct.Deleted) && (grouped == (itemAct.GroupReceiptID >= 0)))
                {
                    sum += itemAct.GetDataPiece(dp, paymentTracker);
                }
            }

            return sum;
        }

        /// <summary>
        /// Sums every non-deleted entry regardless of GroupReceiptID, so it covers the same entries
        /// as the grouped=true and grouped=false calls together.
        /// </summary>
        public static double GetDataPiece(this IPTItemDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker)
        {
            return doc.Items.Where(itemAct => !itemAct.Deleted).Sum(itemAct => itemAct.GetDataPiece(dp, paymentTracker));
        }

        /// <summary>
        /// True only when every entry reports IsPWI; an empty Items list also gives true.
        /// </summary>
        public static bool IsPWI(this IPTItemDoc doc)
        {
            return doc.Items.All(act => act.IsPWI);
        }

        /// <summary>
        /// An item with no entries reports as deleted, since All is true on an empty sequence.
        /// </summary>
        public static bool Deleted(this IPTItemDoc doc)
        {
            // If any are not deleted, we are not deleted
            return doc.Items.All(itemAct => itemAct.Deleted);
        }

        /// <summary>
        /// Starts a scan with no receipt requirement.
        /// </summary>
        public static bool GetFirstNonEmpty(this IPTItemDoc doc, out IPTItemActDoc itemAct)
        {
            return GetFirstNonEmpty(doc, out itemAct, false);
        }

        /// <summary>
        /// Returns the first entry whose replacement cost is non-zero and, when mustHaveReceipt is
        /// set, that also has receipts; with no match the out value is set to null and false is
        /// returned.
        /// </summary>
        public static bool GetFirstNonEmpty(this IPTItemDoc doc, out IPTItemActDoc itemAct, bool mustHaveReceipt)
        {
            foreach (IPTItemActDoc itemActDoc in doc.Items)
            {
                itemAct = itemActDoc;
                if (itemAct.GetReplacementCost() != 0)
                {
                    if (!mustHaveReceipt || itemAct.HasReceipts())
                    {
                        return true;
                    }
                }
            }

            itemAct = null;
            return false;
        }

        public static bool GetNextNonEmpty(this IPTItemDoc doc, ref IPTItemActDoc itemAct)
        {
            return GetNextNonEmpty(doc, ref itemAct, false);
        }

        /// <summary>
        /// Continues the scan after the entry passed in, with the same tests as GetFirstNonEmpty,
        /// and overwrites itemAct with the match. If the passed entry is not in Items (IndexOf
        /// gives -1), or no later entry matches, itemAct becomes null and false is returned, which
        /// ends a caller's loop.
        /// </summary>
        public static bool GetNextNonEmpty(this IPTItemDoc doc, ref IPTItemActDoc itemAct, bool mustHaveReceipt)
        {
            int index = doc.Items.IndexOf(itemAct);

            if (index != -1)
            {
                // Skip(index + 1) resumes after the current entry; e.g. index 2 resumes at
                // position 3.
                foreach (IPTItemActDoc itemActDoc in doc.Items.Skip(index + 1))
                {
                    itemAct = itemActDoc;
                    if (itemAct.GetReplacementCost() != 0)
                    {
                        if (!mustHaveReceipt || itemAct.HasReceipts())
                        {
                            return true;
                        }
                    }
                }
            }

            itemAct = null;
            return false;
        }

        /// <summary>
        /// Copies the scalar fields, then replaces dest's entries: each source entry is copied into
        /// an entry made by dest.CreateItem and appended in source order.
        /// </summary>
        public static void CopyTo(this IPTItemDoc source, IPTItemDoc dest)
        {
            dest.RefID = source.RefID;
            dest.RefLabMinID = source.RefLabMinID;
            dest.LineNumber = source.LineNumber;
            dest.Desc = source.Desc;
            dest.Notes = source.Notes;
            dest.NotesCount = source.NotesCount;
            dest.Cat = source.Cat;
            dest.Sel = source.Sel;
            dest.Unit = source.Unit;
            dest.CoverageID = source.CoverageID;
            dest.SubCoverage = source.SubCoverage;
            dest.IsMIL = source.IsMIL;
            dest.Availability = source.Availability;
            dest.ReplacedByType = source.ReplacedByType;
            dest.Condition = source.Condition;
            dest.ID = source.ID;

            // Clearing first keeps dest's old entries from remaining alongside the copies.
            dest.Items.Clear();
            foreach (IPTItemActDoc sourceDoc in source.Items)
            {
                IPTItemActDoc newItem = dest.CreateItem();
                sourceDoc.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }

        /// <summary>
        /// Delegates to every entry, deleted ones included.
        /// </summary>
        public static void ConvertTaxDollarsToRate(this IPTItemDoc doc)
        {
            foreach (IPTItemActDoc itemAct in doc.Items)
            {
                itemAct.ConvertTaxDollarsToRate();
            }
        }

        /// <summary>
        /// True as soon as one non-deleted entry's piece differs from 0 under
        /// SysMath.CompareDoubles; false when none does or the list is empty.
        /// </summary>
        public static bool CheckForNonZeroPiece(this IPTItemDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker)
        {
            foreach (IPTItemActDoc itemAct in doc.Items)
            {
                if (!itemAct.Deleted)
                {
                    if (Jalterel.Core.Calculations.SysMath.CompareDoubles(itemAct.GetDataPiece(dp, paymentTracker), 0) != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
