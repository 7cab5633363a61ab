/*
 * Vendor-facing estimate summary stored as an EstimateSummary element. It keeps seven totals as
 * localized double attributes and six child documents (taxes, fees, line-item detail, base service
 * charges, category summary, component summary), each created on first access. A showBsc flag,
 * fixed at construction, decides whether the base service charge child exists and how its total is
 * written. Only the bool constructor sets that flag; the other three leave it false, so those
 * instances report Bscs as null.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data
{
    /// <summary>
    /// Members here only store and return totals; none of them does arithmetic.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VendorEstSummaryDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EstimateSummary");
        /// <summary>
        /// Attribute tags for the seven totals; each total property reads and writes exactly one of
        /// them.
        /// </summary>
        private static readonly XMLTag ATTR_LINE_ITEM_TOTAL = XMLTagStrings.GetTag("lineItemTotal");
        private static readonly XMLTag ATTR_BSC_TOTAL = XMLTagStrings.GetTag("bscTotal");
        private static readonly XMLTag ATTR_FEE_TOTAL = XMLTagStrings.GetTag("feeTotal");
        private static readonly XMLTag ATTR_TAX_TOTAL = XMLTagStrings.GetTag("taxTotal");
        private static readonly XMLTag ATTR_GRAND_TOTAL = XMLTagStrings.GetTag("grandTotal");
        private static readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag("overhead");
        private static readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag("profit");

        /// <summary>
        /// Lazily created child wrappers, each bound to this element as parent on its first get and
        /// cleared by DestroySubElements.
        /// </summary>
        private VenTaxesDoc _venTaxes;
        private VenFeesDoc _venFees;
        private VenLIDDoc _venLid;
        private VenBscsDoc _venBscs;
        private VenCatSumDoc _venCatSum;
        private VenCompSumDoc _venCompSum;

        /// <summary>
        /// Readonly and set only by the VendorEstSummaryDoc(bool) constructor; false in every other
        /// instance.
        /// </summary>
        private readonly bool _showBsc;
        /// <summary>
        /// Every total reads through ReadDoubleLocalized. Every setter except BSCTotal's writes
        /// through WriteLocalizedEmptyIsSig. The schema attributes allow negatives, two fraction
        /// digits and at most 999999999.99.
        /// </summary>
        public double LineItemTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The line item total.")]
            get { return ReadDoubleLocalized(ATTR_LINE_ITEM_TOTAL); }
            set { this.WriteLocalizedEmptyIsSig(ATTR_LINE_ITEM_TOTAL, value); }
        }

        public double BSCTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The base service charges total.")]
            get { return ReadDoubleLocalized(ATTR_BSC_TOTAL); }
            // Only with showBsc is this total written through WriteLocalizedEmptyIsSig like the
            // others; otherwise WriteLocalized is used, so the flag changes how this one attribute
            // is stored.
            set
            {
                if (_showBsc)
                    this.WriteLocalizedEmptyIsSig(ATTR_BSC_TOTAL, value);
                else
                    this.WriteLocalized(ATTR_BSC_TOTAL, value);
            }
        }

        public double FeeTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The fee total.")]
            get { return ReadDoubleLocalized(ATTR_FEE_TOTAL); }
            set { this.WriteLocalizedEmptyIsSig(ATTR_FEE_TOTAL, value); }
        }

        public double TaxTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The tax total.")]
            get { return ReadDoubleLocalized(ATTR_TAX_TOTAL); }
            set { this.WriteLocalizedEmptyIsSig(ATTR_TAX_TOTAL, value); }
        }

        public double GrandTotal
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The grand total.")]
            get { return ReadDoubleLocalized(ATTR_GRAND_TOTAL); }
            set { this.WriteLocalizedEmptyIsSig(ATTR_GRAND_TOTAL, value); }
        }

        public double Overhead
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The overhead.")]
            get { return ReadDoubleLocalized(ATTR_OVERHEAD); }
            set { this.WriteLocalizedEmptyIsSig(ATTR_OVERHEAD, value); }
        }

        public double Profit
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Use = SchemaUsage.optional,
                          MaxInclusive = 999999999.99, FractionDigits = 2,
                          AllowNeg = true,
                          TypeOfData = TypeOfData.type_double, RequiresReview = true,
                          Documentation = "The profit.")]
            get { return ReadDoubleLocalized(ATTR_PROFIT); }
            set { this.WriteLocalizedEmptyIsSig(ATTR_PROFIT, value); }
        }

        /// <summary>
        /// The setter passes value to Assign on the current child, creating it first if needed,
        /// instead of replacing the field, so the cached wrapper stays bound to this element. Fees,
        /// LineItemDetail, CatSum and CompSum follow the same pattern.
        /// </summary>
        public VenTaxesDoc Taxes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _venTaxes ?? (_venTaxes = new VenTaxesDoc(this)); }
            set { Taxes.Assign(value); }
        }

        public VenFeesDoc Fees
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _venFees ?? (_venFees = new VenFeesDoc(this)); }
            set { Fees.Assign(value); }
        }

        public VenLIDDoc LineItemDetail
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _venLid ?? (_venLid = new VenLIDDoc(this)); }
            set { LineItemDetail.Assign(value); }
        }

        /// <summary>
        /// Null whenever showBsc is false, and the setter then ignores its value; callers must
        /// check for null.
        /// </summary>
        [CanBeNull]
        public VenBscsDoc Bscs
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _showBsc ? _venBscs ?? (_venBscs = new VenBscsDoc(this)) : null; }
            set
            {
                if (_showBsc)
                    Bscs.Assign(value);
            }
        }

        public VenCatSumDoc CatSum
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _venCatSum ?? (_venCatSum = new VenCatSumDoc(this)); }
            set { CatSum.Assign(value); }
        }

        public VenCompSumDoc CompSum
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _venCompSum ?? (_venCompSum = new VenCompSumDoc(this)); }
            set { CompSum.Assign(value); }
        }

        /// <summary>
        /// The only constructor that can enable base service charges; the flag cannot change
        /// afterwards.
        /// </summary>
        public VendorEstSummaryDoc(bool showBsc) : base(TAG_NAME)
        {
            _showBsc = showBsc;
        }

        /// <summary>
        /// Copies from peer through the base constructor but leaves _showBsc false, so Bscs is null
        /// on the copy.
        /// </summary>
        public VendorEstSummaryDoc(VendorEstSummaryDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Attaches to parent with _showBsc left false.
        /// </summary>
        public VendorEstSummaryDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public VendorEstSummaryDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Drops all six cached children so the next access to any of them builds a new wrapper.
        /// </summary>
        protected override void DestroySubElements()
        {
            _venTaxes = null;
            _venFees = null;
            _venLid = null;
            _venBscs = null;
            _venCatSum = null;
            _venCompSum = null;
        }
    }
}
