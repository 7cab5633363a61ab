/*
 * Contained XML element tagged ITEM_RECEIPT_INFO, with attribute tags for a receipt guid, a
 * replaced quantity and a purchase price.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItemReceiptInfoDoc : XactDocContained
    {
        #region Tag Definitions

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_RECEIPT_INFO");

        private static readonly XMLTag ATTR_RECEIPT_GUID = XMLTagStrings.GetTag("receiptGuid");
        private static readonly XMLTag ATTR_QUANTITY_REPLACED = XMLTagStrings.GetTag("qtyReplaced");
        private static readonly XMLTag ATTR_PURCHASE_PRICE = XMLTagStrings.GetTag("purchasePrice");

        #endregion

        /// <summary>
        /// Built with the fixed tag that EleTag also returns, so both use the same element name.
        /// </summary>
        public ItemReceiptInfoDoc() : base(TAG_NAME)
        {
        }

        #region Overrides
        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion
    }
}
