//  Class Doc For:
//      RDRecapTaxOPDoc


using Core.Data;
using Core.Sys;


namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Recap of taxes, overhead and profit for the rough-draft report. Each child element is
    /// created lazily on first read and then cached in a field.
    /// </summary>
    public class RDRecapTaxOPDoc : XactDoc
    {
        #region Xml tags and attributes
        /* NOTE: We use these tags in the estimate summary rpt, do not change them.
         * ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
         */
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECAP_TAX_OP");
        /// <summary>
        /// OVERHEAD and PROFIT share the RDRecapAddonDoc type, so only the tag passed in here tells
        /// them apart.
        /// </summary>
        private static readonly XMLTag TAG_OVERHEAD = XMLTagStrings.GetTag("OVERHEAD");
        private static readonly XMLTag TAG_PROFIT = XMLTagStrings.GetTag("PROFIT");
        #endregion


        #region Constructors

        public RDRecapTaxOPDoc()
            : base(TAG_NAME)
        {
        }


        public RDRecapTaxOPDoc(RDRecapTaxOPDoc peer)
            : base(peer)
        {
        }


        public RDRecapTaxOPDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
        #endregion


        #region Data and Accessors
        RDRecapAddonDoc _overhead;
        RDRecapAddonDoc _profit;
        TaxDetailsContainerDoc _taxes;
        RDRecapLineItems _lineItems;
        RDRecapAdditionalCharges _addlCharges;
        RDRecapBaseServiceCharges _baseServiceCharges;


        /// <summary>
        /// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public RDRecapAddonDoc Overhead
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-10-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                // Creates the child on first access. Reading the property, even just to check it,
                // adds the element.
                return _overhead ?? (_overhead = new RDRecapAddonDoc(this, TAG_OVERHEAD));
            }
            // The setter copies into the lazily created child instead of swapping the reference,
            // so the parent link is kept.
            set { Overhead.Assign(value); }
        }


        /// <summary>
        /// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public RDRecapAddonDoc Profit
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-10-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                return _profit ?? (_profit = new RDRecapAddonDoc(this, TAG_PROFIT));
            }
            set { Profit.Assign(value); }
        }


        /// <summary>
        /// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public TaxDetailsContainerDoc TaxesDetails
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-10-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                // This holds TAX_DETAIL items, unlike the TaxesDoc in RDRecapInfoDoc, which holds
                // TAX_AMOUNT items. Both containers use the TAXES tag.
                return _taxes ?? (_taxes = new TaxDetailsContainerDoc(this));
            }
            set { TaxesDetails.Assign(value); }
        }


        /// <summary>
        /// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public RDRecapLineItems LineItems
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-10-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                return _lineItems ?? (_lineItems = new RDRecapLineItems(this));
            }
            set { LineItems.Assign(value); }
        }


        /// <summary>
        /// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public RDRecapAdditionalCharges AdditionalCharges
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-10-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                return _addlCharges ?? (_addlCharges = new RDRecapAdditionalCharges(this));
            }
            set { AdditionalCharges.Assign(value); }
        }


        /// <summary>
        /// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public RDRecapBaseServiceCharges BaseServiceCharges
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-10-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                return _baseServiceCharges ?? (_baseServiceCharges = new RDRecapBaseServiceCharges(this));
            }
            set { BaseServiceCharges.Assign(value); }
        }

        /// <summary>
        /// Clears every cached child before the base teardown, so that later reads rebuild them
        /// against the current element tree.
        /// </summary>
        protected override void DestroySubElements()
        {
            _overhead = null;
            _profit = null;
            _taxes = null;
            _lineItems = null;
            _addlCharges = null;
            _baseServiceCharges = null;
            base.DestroySubElements();
        }
        #endregion

    }
}
