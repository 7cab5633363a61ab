// Classes:
//      LIBSCItemDoc




using System;

using Core.Data;

using Core.Sys;



namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Stores one base service charge as a BSC_ITEM element: description, trade code, amount and a
    /// quantity-changed flag as attributes, plus a single coverage info child element.
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true)]
    public class LIBSCItemDoc : XactDoc
    {
        #region Constants
        #region Element Constants
        /// <summary>
        /// Element name used by the constructors here and returned by EleTag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_ITEM");
        #endregion

        #region Attribute Constants
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_TRADE_CODE = XMLTagStrings.GetTag("tradeCode");
        internal static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
        internal static readonly XMLTag ATTR_QTY_CHANGED = XMLTagStrings.GetTag("qtyChanged");
        #endregion
        #endregion

        #region Constructors
        public LIBSCItemDoc()
            : base(TAG_NAME)
        {
        }

        public LIBSCItemDoc( LIBSCItemDoc peer )
            : base((XactDoc)peer)
        {
        }

        public LIBSCItemDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
        #endregion

        #region Local data
        /// <summary>
        /// Cached wrapper for the coverage info child; created on the first CoverageInfo read and
        /// dropped by DestroySubElements.
        /// </summary>
        RDCovInfoDoc _covInfo;
        #endregion

        #region Data Access
        #region Element Access
        protected override void DestroySubElements()
        {
            // Clearing the reference makes the next CoverageInfo read build a new RDCovInfoDoc
            // instead of reusing the old wrapper.
            _covInfo = null;
        }

        protected override XMLTag EleTag
        {
            get
            {
                return LIBSCItemDoc.TAG_NAME;
            }
        }
        #endregion

        #region Attribute Access
        #endregion
        #endregion

        #region Data Modification
        public string Description
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                MaxLength = 1024,
                Documentation = "Description of the Base Service Charge.",
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get { return ReadString(LIBSCItemDoc.ATTR_DESC); }
            set { Write(LIBSCItemDoc.ATTR_DESC, value); }
        }

        public string TradeCode
        {
            // The pattern only forbids lowercase letters and whitespace, while the 13-character
            // limit comes from MaxLength, so "ROF" passes while "Rof" or "R F" fails.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                MaxLength = 13,
                Pattern = "[^a-z\\s]*",     // 13 characters, no lowercase, no whitespace
                Documentation = "Base Service Charge trade code.",
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get { return ReadString(LIBSCItemDoc.ATTR_TRADE_CODE); }
            set { Write(LIBSCItemDoc.ATTR_TRADE_CODE, value); }
        }

        public double Amount
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                MaxInclusive = 999999999.99,
                FractionDigits = 2,
                AllowNeg = true,
                Documentation = "Amount of the base Service Charge.",
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get { return ReadDouble(LIBSCItemDoc.ATTR_AMOUNT); }
            set { Write(LIBSCItemDoc.ATTR_AMOUNT, value); }
        }

        public bool QtyChanged
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Documentation = "Does the quantity in the estimate differ from the quantity of the Base Service Charge in the price list?",
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get { return ReadBool(LIBSCItemDoc.ATTR_QTY_CHANGED); }
            set { Write(LIBSCItemDoc.ATTR_QTY_CHANGED, value); }
        }

        public RDCovInfoDoc CoverageInfo
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true
            )]
            get
            {
                // Created lazily with this element as parent, so reading CoverageInfo always
                // yields an object, never null.
                if( _covInfo == null )
                {
                    _covInfo = new RDCovInfoDoc(this);
                }
                return ( _covInfo );
            }
            // The setter copies the given values into the existing child through Assign rather
            // than replacing the reference, so the child keeps this element as its parent; reading
            // CoverageInfo first creates the child if needed.
            set { CoverageInfo.Assign( value ); }
        }
        #endregion

        #region Method Access
        public void Assign( LIBSCItemDoc peer )
        {
            // The cast selects the XactDoc overload of the base Assign.
            base.Assign((XactDoc)peer);
            return ;
        }
        #endregion

    }

}
