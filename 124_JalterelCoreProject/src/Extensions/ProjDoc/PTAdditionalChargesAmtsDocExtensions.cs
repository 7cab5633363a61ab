/*
 * Keeps one additional-charge amount entry per coverage ID inside an amounts document, looked up
 * by CovID. Most getters and setters go through GetByIDCreateIfNecessary, so reading an unknown
 * coverage adds a new entry and returns its initial values. GetByID only looks and returns null
 * when nothing matches. FillLastSupplementAmts takes each current entry's last-supplement amount
 * from a saved supplement's Amount, and CopyTo replaces a destination's entries with copies.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTAdditionalChargesAmtsDocExtensions
    {
        #region Extension Methods
        /// <summary>
        /// Returns the first entry whose CovID matches; otherwise it creates one through the
        /// document, stamps the CovID on it, and appends it, so later lookups find the same object.
        /// </summary>
        public static IPTAdditionalChargesAmtDoc GetByIDCreateIfNecessary(this IPTAdditionalChargesAmtsDoc source, int covID)
        {
            IPTAdditionalChargesAmtDoc ret = source.Items.FirstOrDefault(d => d.CovID == covID);

            if (ret == null)
            {
                // The CovID must be set before Add so the new entry is found by the next
                // FirstOrDefault on this ID.
                ret = source.CreateItem();
                ret.CovID = covID;
                source.Items.Add(ret);
            }

            return ret;
        }//EndGetByIDCreateIfNecessary

        /// <summary>
        /// Fills the PTAddlChargesAmount's last supplement amounts from the saved supplement's PTAddlChrgAmount
        /// </summary>
        /// <param name="doc">The current additional charges amounts doc</param>
        /// <param name="oldAdditionalChargersAmts">The supplement's doc</param>
        public static void FillLastSupplementAmts(this IPTAdditionalChargesAmtsDoc doc, IPTAdditionalChargesAmtsDoc oldAdditionalChargersAmts)
        {
            // Only entries already in the current document are visited. Entries that exist only in
            // the old document are ignored, and no entries are added.
            foreach(IPTAdditionalChargesAmtDoc pTAddlChargesAmtsDoc in doc.Items)
            {
                // GetByID is used rather than the create variant so the saved supplement's
                // document is not changed by this lookup.
                IPTAdditionalChargesAmtDoc oldPTAddlChargesAmtsDoc = oldAdditionalChargersAmts.GetByID(pTAddlChargesAmtsDoc.CovID);

                // An entry with no match keeps its existing AmountAtLastSupplement. For example,
                // if the current entries are CovID 3 and 5 and the old document has only 3 with
                // Amount 120, entry 3 gets 120 and entry 5 is unchanged.
                if (oldPTAddlChargesAmtsDoc != null)
                {
                    pTAddlChargesAmtsDoc.AmountAtLastSupplement = oldPTAddlChargesAmtsDoc.Amount;
                }
            }
        }

        /// <summary>
        /// Returns null when no entry has this CovID, and the first match when there are several.
        /// </summary>
        public static IPTAdditionalChargesAmtDoc GetByID(this IPTAdditionalChargesAmtsDoc doc, int covID)
        {
            return doc.Items.FirstOrDefault(subDoc => subDoc.CovID == covID);
        }//EndGetByID

        /// <summary>
        /// Reading has a side effect: a missing CovID adds a new entry to Items before its Amount
        /// is returned.
        /// </summary>
        public static double GetAmount(this IPTAdditionalChargesAmtsDoc doc, int covID)
        {
            IPTAdditionalChargesAmtDoc addlChrgsDoc = doc.GetByIDCreateIfNecessary(covID);

            return addlChrgsDoc.Amount;
        }//EndGetAmount

        public static void SetAmount(this IPTAdditionalChargesAmtsDoc doc, int covID, double amount)
        {
            IPTAdditionalChargesAmtDoc addlChrgsDoc = doc.GetByIDCreateIfNecessary(covID);

            addlChrgsDoc.Amount = amount;
        }//EndSetAmount

        public static void SetAmountAtLastSupplement(this IPTAdditionalChargesAmtsDoc doc, int covID, double amount)
        {
            IPTAdditionalChargesAmtDoc addlChrgsDoc = doc.GetByIDCreateIfNecessary(covID);

            addlChrgsDoc.AmountAtLastSupplement = amount;
        }//EndSetAmountAtLastSupplement

        public static double GetAmountAtLastSupplement(this IPTAdditionalChargesAmtsDoc doc, int covID)
        {
            IPTAdditionalChargesAmtDoc addlChrgsDoc = doc.GetByIDCreateIfNecessary(covID);

            return addlChrgsDoc.AmountAtLastSupplement;
        }//EndGetAmountAtLastSupplement

        /// <summary>
        /// Replaces the destination's contents rather than merging with them: dest ends with one
        /// freshly created entry per source entry, in source order.
        /// </summary>
        public static void CopyTo(this IPTAdditionalChargesAmtsDoc source, IPTAdditionalChargesAmtsDoc dest)
        {
            dest.Items.Clear();
            foreach (IPTAdditionalChargesAmtDoc item in source.Items)
            {
                // The entry is made by dest, not taken from source, so dest never shares entry
                // objects with source.
                IPTAdditionalChargesAmtDoc destItem = dest.CreateItem();
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }//EndForEach
        }//EndCopyTo

        #endregion
    }//EndStaticClass


}//EndNameSpace
