//  Class Doc For:
//      TaxesDoc
//      TaxDetailsContainerDoc
//      TaxAmountDoc
//      TaxDetailDoc

using Core.Data;
using Core.Sys;


namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ADDED:10-25-12 rev#112766 Container for all taxes.
    /// </summary>
    public class TaxesDoc : XactDocContainer<TaxAmountDoc>
    {
        /// <summary>
        /// Holds TAX_AMOUNT items under the TAXES tag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAXES");


        public TaxesDoc()
            : base(TAG_NAME)
        {
        }


        public TaxesDoc(TaxesDoc peer)
            : base(peer)
        {
        }


        public TaxesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }


    /// <summary>
    /// ADDED:10-25-12 rev#112766 Container for all taxes with their details.
    /// </summary>
    public class TaxDetailsContainerDoc : XactDocContainer<TaxDetailDoc>
    {
        /// <summary>
        /// Uses the same TAXES tag as TaxesDoc but holds TAX_DETAIL items. The element type is what
        /// separates the two.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAXES");


        public TaxDetailsContainerDoc()
            : base(TAG_NAME)
        {
        }


        public TaxDetailsContainerDoc(TaxDetailsContainerDoc peer)
            : base(peer)
        {
        }


        public TaxDetailsContainerDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }


    /// <summary>
    /// ADDED:10-25-12 rev#112766 TAX_AMOUNT and parent class of TAX_DETAIL.
    /// 
    /// Used by the TAXES collection in RDRecapInfoDoc; derived classes may supply their own tag name,
    /// otherwise the default one is used.
    /// </summary>
    public class TaxAmountDoc : XactDocContained
    {
        /// <summary>
        /// Base for TAX_AMOUNT. Subclasses pass their own tag in so they serialize under a
        /// different element name.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAX_AMOUNT");
        private static readonly XMLTag ATTR_TAX_NUM = XMLTagStrings.GetTag("taxNum");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
        private readonly XMLTag _tag;


        public TaxAmountDoc()
            : base(TAG_NAME)
        {
            _tag = TAG_NAME;
        }


        public TaxAmountDoc(XMLTag tag)
            : base(tag)
        {
            _tag = tag;
        }


        /// <summary>
        /// The copy constructor sets the readonly _tag from the peer, so EleTag matches the original
        /// instance.
        /// </summary>
        public TaxAmountDoc(TaxAmountDoc peer)
            : base(peer)
        {
            _tag = peer._tag;
        }


        /// <summary>
        /// ADDED:10-25-12 rev#112766 Number for this tax.
        /// </summary>
        public int TaxNumber
        {
            // The schema caps the tax number at 7 inclusive.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.required,
                MaxInclusive = 7,
                Documentation = "ADDED:10-25-12 rev#112766 Number for this sales tax.",
                RequiresReview = true)]
            get { return ReadInt(ATTR_TAX_NUM); }
            set { Write(ATTR_TAX_NUM, value); }
        }

        /// <summary>
        /// ADDED:10-25-12 rev#112766 Number for this tax.  Amount for the tax.
        /// </summary>
        public double Amount
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Documentation = "ADDED:10-25-12 rev#112766 Number for this sales tax.  Amount for the tax.",
                MaxInclusive = 999999999.99,
                FractionDigits = 2,
                AllowNeg = true,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_AMOUNT); }
            set { Write(ATTR_AMOUNT, value); }
        }


        protected override XMLTag EleTag
        {
            get { return _tag; }
        }
    }


    /// <summary>
    /// ADDED:10-25-12 rev#112766 TAX_DETAIL, derived from TAX_AMOUNT.
    /// 
    /// Used by the TAXES collection of TaxDetailsContainerDoc in RDRecapTaxOPDoc.
    /// </summary>
    public class TaxDetailDoc : TaxAmountDoc
    {
        /// <summary>
        /// TAX_DETAIL adds a description and a rate to the inherited tax number and amount.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAX_DETAIL");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");


        /// <summary>
        /// Passes the TAX_DETAIL tag to the base so that EleTag reports it instead of TAX_AMOUNT.
        /// </summary>
        public TaxDetailDoc()
            : base(TAG_NAME)
        {
        }


        public TaxDetailDoc(TaxDetailDoc peer)
            : base(peer)
        {
        }


        /// <summary>
        /// ADDED:10-25-12 rev#112766 Description of this tax.
        /// </summary>
        public string Description
        {
            // The schema limits the description to 73 characters.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Documentation = "ADDED:10-25-12 rev#112766 Description of this sales tax.",
                MaxLength = 73,  // DTD is 73
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }


        /// <summary>
        /// ADDED:10-25-12 rev#112766 Rate for the tax.
        /// </summary>
        public double Rate
        {
            // The rate allows up to three fraction digits, with a maximum of 999.999.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Documentation = "ADDED:10-25-12 rev#112766 Rate for the tax.",
                MaxInclusive = 999.999,
                FractionDigits = 3,  // DTD in Venus does NOT have this limit
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadDouble(ATTR_RATE); }
            set { Write(ATTR_RATE, value); }
        }
    }
}
