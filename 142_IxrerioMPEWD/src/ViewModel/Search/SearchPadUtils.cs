using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    /// <summary>
    /// Utilities for search pad
    /// </summary>
    public static class SearchPadUtils
    {
        /// <summary>
        /// Converts the given search item to a trasfer item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="estData">The est data.</param>
        [NotNull]
        public static TransferItemDoc ToTransferItemDoc(
            [NotNull] this SearchResultItem item,
            [NotNull] EstData estData)
        {
            // Builds an estimate line item from a search hit. The steps run in order: defaults
            // first, then the life expectancy fallback, then the reported cost and source
            // overrides.
            TransferItemDoc doc = TransferItemDoc.Create();
            doc.GetFromSearchResultItem(estData.Xm8State, estData, 0, item);
            estData.SetVariationDefaults(doc);
            // Life expectancy is filled from the estimate only when the item gave none, compared
            // as a double equal to 0.0.
            if (SysMath.CompareDoubles(doc.LifeExpectancy, 0.0) == 0)
                estData.SetLifeExpectancy(estData.Xm8State, doc);
            doc.ReportedCost = item.Price;
            doc.Source = item.Source;

            // Non-MIL (web) items get a note built from vendor, price date and source; MIL items
            // get depreciation properties instead.
            if (!doc.IsFromMIL)
            {
                doc.Note = EstData.CreateWebItemNote(doc.Vendor, item.PriceDate, doc.Source);
            }
            else
            {
                estData.SetMILDeprecProperties(doc);
            }

            return doc;
        }

        /// <summary>
        /// Gets the item from PL as a transfer item.
        /// </summary>
        /// <param name="EdPl">The ed pl.</param>
        /// <param name="category">The category.</param>
        /// <param name="selector">The selector.</param>
        [CanBeNull]
        public static TransferItemDoc GetTransferItemDocFromPL(
            [NotNull] EDPL EdPl,
            [NotNull] string category,
            [NotNull] string selector)
        {
            ItemDoc foundItemDoc;
            // Returns null when the price list is not loaded or has no item for this category and
            // selector.
            if (EdPl.PL != null && EdPl.PL.GetItem(category, selector, out foundItemDoc))
            {
                // Always uses the first group mark of the estimate, so EstItemsGroupMarks must not
                // be empty.
                TransferItemDoc transferItemDoc = EdPl.ED.GetFromPLAsUsedInEstimate(EdPl.PL, EdPl.ED.EstItemsGroupMarks[0], foundItemDoc, EdPl.GetDefaultActivity(foundItemDoc), ItemFlags.Default);
                return transferItemDoc;
            }
            return null;
        }
    }
}
