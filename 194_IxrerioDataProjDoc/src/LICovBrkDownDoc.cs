// Classes:
//      LICovBrkDownDoc




using System;

using Core.Data;

using Core.Sys;



namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// COV_BREAKDOWN element: a container of RDCovAmountsDoc entries, each describing a coverage,
    /// with the breakdown's line item total and grand total as attributes.
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true)]
    public class LICovBrkDownDoc : XactDocContainer<RDCovAmountsDoc>
    {
        #region Constants
        #region Element Constants
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COV_BREAKDOWN");
        #endregion
        #region Attribute Constants
        /// <summary>
        /// These attribute names match those in RDCovAmountsDoc, so the breakdown and its entries
        /// use the same total and grandTotal names.
        /// </summary>
        internal static readonly XMLTag ATTR_GRAND_TOTAL = XMLTagStrings.GetTag("grandTotal");
        internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");

        #endregion
        #endregion

        #region Constructors
        public LICovBrkDownDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// The cast selects the container's copy constructor for the peer.
        /// </summary>
        public LICovBrkDownDoc( LICovBrkDownDoc peer )
            : base((XactDocContainer<RDCovAmountsDoc>)peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent document with the COV_BREAKDOWN tag.
        /// </summary>
        public LICovBrkDownDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
        #endregion

        #region Local data
        #endregion

        #region Data Access
        #region Element Access
        protected override XMLTag EleTag
        {
            get { return LICovBrkDownDoc.TAG_NAME; }
        }
        #endregion

        #region Attribute Access
        public double GrandTotal
        {
            // This value is only stored and read back here; nothing in this class sums the entries
            // or the charges into it.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                MaxInclusive = 999999999.99,
                FractionDigits = 2,
                AllowNeg = true,
                Documentation = "Grand total for the coverage breakdown.  This value consists of line item total + base service charges total + permit + O&amp;P + taxes - depreciation.",
                RequiresReview = true
            )]
            get { return ReadDouble(LICovBrkDownDoc.ATTR_GRAND_TOTAL); }
            set { Write(LICovBrkDownDoc.ATTR_GRAND_TOTAL, value); }
        }

        public double Total
        {
            // This is the base for each entry's TotalPCT: with a Total of 2000 and an entry Total
            // of 500, that entry's TotalPCT is 25.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                MaxInclusive = 999999999.99,
                FractionDigits = 2,
                AllowNeg = true,
                Documentation = "Total for the coverage breakdown (line item total).",
                RequiresReview = true
            )]
            get { return ReadDouble(LICovBrkDownDoc.ATTR_TOTAL); }
            set { Write(LICovBrkDownDoc.ATTR_TOTAL, value); }
        }
        #endregion
        #endregion

        #region Data Modification
        #endregion
    }
}
