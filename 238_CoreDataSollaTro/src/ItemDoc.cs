/*
 * Represents one item as a contained XML element tagged ITEM. Its attribute tags cover identity
 * and line number, brand, model and description, quantity lost, age, original, replacement and
 * time-of-loss values, sourcing and method, use and business use, category and selection codes,
 * notes, a vendor link, replacement source, change and adding flags, and depreciation. It keeps
 * cached references to an images collection and a receipt-info collection. On sub-element teardown
 * it runs the base cleanup before it clears both of them.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// The ItemDoc class.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItemDoc : XactDocContained
    {
        #region Tag Definitions

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");

        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
        private static readonly XMLTag ATTR_BRAND = XMLTagStrings.GetTag("brand");
        private static readonly XMLTag ATTR_MODEL_NUMBER = XMLTagStrings.GetTag("modelNum");
        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_QUANTITY_LOST = XMLTagStrings.GetTag("qtyLost");        
        /// <summary>
        /// Age is stored in two parts, as whole years in one attribute and months in another.
        /// </summary>
        private static readonly XMLTag ATTR_AGE_YEARS = XMLTagStrings.GetTag("ageY");
        private static readonly XMLTag ATTR_AGE_MONTHS = XMLTagStrings.GetTag("ageM");
        private static readonly XMLTag ATTR_ORIGINAL_COST = XMLTagStrings.GetTag("origCost");        
        private static readonly XMLTag ATTR_COST_TO_REPLACE = XMLTagStrings.GetTag("costToReplace");
        private static readonly XMLTag ATTR_VALUE_AT_TIME_OF_LOSS = XMLTagStrings.GetTag("ValTOL");
        private static readonly XMLTag ATTR_PURCHASED_FROM = XMLTagStrings.GetTag("purchasedFrom");
        private static readonly XMLTag ATTR_METHOD = XMLTagStrings.GetTag("method");
        private static readonly XMLTag ATTR_USE = XMLTagStrings.GetTag("use");
        private static readonly XMLTag ATTR_BUSINESS_USE = XMLTagStrings.GetTag("businessUse");
        private static readonly XMLTag ATTR_CAT_CODE = XMLTagStrings.GetTag("catCode");
        private static readonly XMLTag ATTR_SEL_CODE = XMLTagStrings.GetTag("selCode");
        private static readonly XMLTag ATTR_ADJUSTER_NOTE = XMLTagStrings.GetTag("adjusterNote");
        private static readonly XMLTag ATTR_VENDOR_URL = XMLTagStrings.GetTag("vendorUrl");
        private static readonly XMLTag ATTR_REPLACEMENT_SOURCE = XMLTagStrings.GetTag("replSource");
        private static readonly XMLTag ATTR_IS_CHANGED = XMLTagStrings.GetTag("changed");
        private static readonly XMLTag ATTR_IS_ADDING = XMLTagStrings.GetTag("isAdding");
        private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
        private static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag("depr");

        #endregion

        #region Internal Data Members

        /// <summary>
        /// Cached child collections, which DestroySubElements resets to null.
        /// </summary>
        private ImagesDoc _images;
        private ItemReceiptInfosDoc _receiptInfos;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemDoc"/> class.
        /// </summary>
        public ItemDoc() : base(TAG_NAME)
        {
        }

        #endregion

        #region Overrides
        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            // Returns the same static tag that the constructor passes to the base.
            get { return TAG_NAME; }
        }

        /// <inheritdoc />
        protected override void DestroySubElements()
        {
            // The base teardown runs before the local caches are cleared, the same order the
            // history-entry classes use.
            base.DestroySubElements();
            _images = null;
            _receiptInfos = null;
        }
        #endregion
    }
}
