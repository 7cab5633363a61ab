// Classes:
//      RDCovAmountsDoc




using System;

using Core.Data;

using Core.Sys;



namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// COV_AMOUNTS element, the entry type of LICovBrkDownDoc: one coverage's description, plus its
    /// share of the line item total and of the grand total, each given as an amount and a
    /// percentage.
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true)]
    public class RDCovAmountsDoc : XactDocContained
    {
        #region Constants
        #region Element Constants
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COV_AMOUNTS");
        #endregion

        #region Attribute Constants
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
        /// <summary>
        /// Each percentage attribute pairs with an amount: totalPct goes with total, and
        /// grandTotalPct with grandTotal.
        /// </summary>
        internal static readonly XMLTag ATTR_TOTAL_PCT = XMLTagStrings.GetTag("totalPct");
        internal static readonly XMLTag ATTR_GRAND_TOTAL = XMLTagStrings.GetTag("grandTotal");
        internal static readonly XMLTag ATTR_GRAND_TOT_PCT = XMLTagStrings.GetTag("grandTotalPct");
        #endregion
        #endregion

        #region Constructors
        public RDCovAmountsDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy constructor; the cast selects the contained-document base constructor.
        /// </summary>
        public RDCovAmountsDoc( RDCovAmountsDoc peer )
            : base((XactDocContained)peer)
        {
        }
        #endregion

        #region Local data
        #endregion

        #region Data Access
        #region Element Access
        protected override XMLTag EleTag
        {
            get
            { return RDCovAmountsDoc.TAG_NAME; }
        }
        #endregion

        #region Attribute Access
        public string Description
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                MaxLength = 500,
                Documentation = "Description of coverage.",
                RequiresReview = true
            )]
            get { return ReadString(RDCovAmountsDoc.ATTR_DESC); }
            set { Write(RDCovAmountsDoc.ATTR_DESC, value); }
        }

        public double Total
        {
            // This is the coverage's amount within the breakdown's line item total; the matching
            // percentage is TotalPCT.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                MaxInclusive = 999999999.99,
                FractionDigits = 2,
                AllowNeg = true,
                Documentation = "Total for coverage.",
                RequiresReview = true
            )]
            get { return ReadDouble(RDCovAmountsDoc.ATTR_TOTAL); }
            set { Write(RDCovAmountsDoc.ATTR_TOTAL, value); }
        }

        public double GrandTotal
        {
            // This is the coverage's share of the breakdown grand total; this class does not
            // derive it from Total or from the parent's values.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                MaxInclusive = 999999999.99,
                FractionDigits = 2,
                AllowNeg = true,
                Documentation = "Grand total for coverage.  This value consists of line item total + base service charges total + permit + O&amp;P + taxes - depreciation.",
                RequiresReview = true
            )]
            get { return ReadDouble(RDCovAmountsDoc.ATTR_GRAND_TOTAL); }
            set { Write(RDCovAmountsDoc.ATTR_GRAND_TOTAL, value); }
        }

        public double TotalPCT
        {
            // Expressed on a percent scale capped at 100, not as a fraction: with a breakdown
            // Total of 1200 and this Total of 300, the value is 25.0, not 0.25. This differs from
            // BurdenTaxesDoc.AccumulatedRate, which scales to a fraction.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                MaxInclusive = 100.0,
                FractionDigits = 2,
                Documentation = "The percentage of the line item total (COV_BREAKDOWN total) that this coverage is.",
                RequiresReview = true
            )]
            get { return ReadDouble(RDCovAmountsDoc.ATTR_TOTAL_PCT); }
            set { Write(RDCovAmountsDoc.ATTR_TOTAL_PCT, value); }
        }

        public double GrandTotalPCT
        {
            // Uses the same percent scale as TotalPCT but against the breakdown grand total: a
            // grand total of 5000 with this GrandTotal of 1000 gives 20.0.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                MaxInclusive = 100.0,
                FractionDigits = 2,
                Documentation = "The percentage of the grand total (COV_BREAKDOWN grandTotal) that this coverage is.",
                RequiresReview = true
            )]
            get { return ReadDouble(RDCovAmountsDoc.ATTR_GRAND_TOT_PCT); }
            set { Write(RDCovAmountsDoc.ATTR_GRAND_TOT_PCT, value); }
        }
        #endregion
        #endregion

        #region Data Modification
        #endregion

        #region Method Access
        public void Assign(RDCovAmountsDoc peer)
        {
            // The cast selects the XactDoc overload of the base Assign; this class keeps no other
            // state that needs resetting.
            base.Assign((XactDoc)peer);
            return;
        }
        #endregion
    }
}
