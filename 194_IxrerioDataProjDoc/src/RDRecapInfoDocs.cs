// This is the parent of these containers:
//   LINE_ITEMS   = item localizer, line item total
//   ADDL_CHARGES = misc items, like Sales tax on extra stuff, Permit fees, Dep.
//   TAXES        = all the taxes
//
// They are for reporting purpose only, so I'm putting them in the same XactDoc as the tax, OP rates.
// ADDED:10-10-12 rev#111738 Add recap of tax, OP to rough draft xml.
//      RDRecapInfoDoc
//      RDRecapLineItems
//      RDRecapAdditionalCharges
//      RDRecapBaseServiceCharges

using Core.Data;
using Core.Sys;


namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This is the parent of these containers:
    ///   LINE_ITEMS   = item localizer, line item total
    ///   ADDL_CHARGES = misc items, like Sales tax on extra stuff, Permit fees, Dep.
    /// They are for reporting purpose only, so I'm putting them in the same XactDoc as the tax, OP rates.
    /// 
    /// ADDED:10-15-12 rev#111738 Add recap of tax, OP to rough draft xml.
    /// </summary>
    public class RDRecapInfoDoc : XactDoc
    {
        /// <summary>
        /// Base for the LINE_ITEMS, ADDL_CHARGES and BASE_SERVICE_CHARGES recap sections. The
        /// element tag is supplied by the caller and stored so that EleTag can return it.
        /// </summary>
        public RDRecapInfoDoc(XMLTag tag)
            : base(tag)
        {
            this._tag = tag;
        }


        /// <summary>
        /// The copy constructor takes _tag from the peer, so EleTag returns the same element name.
        /// </summary>
        public RDRecapInfoDoc(RDRecapInfoDoc peer)
            : base(peer)
        {
            this._tag = peer._tag;
        }


        public RDRecapInfoDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
            this._tag = tag;
        }


        #region Data and Accessors
        /// <summary>
        /// The tag is per instance rather than static, because the same type serves several element
        /// names.
        /// </summary>
        readonly XMLTag _tag;
        static readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag( "overhead" );
        static readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag( "profit" );

        TaxesDoc _taxes;


        /// <summary>
        /// ADDED:10-25-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public TaxesDoc Taxes
        {
            [SchemaMethod(
                SchemaType = SchemaType.Element,
                Recurrance = Recurrance.One,
                RequiresReview = true,
                Documentation = "ADDED:10-25-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get
            {
                // Creates the TAXES child on first read. It holds TAX_AMOUNT entries, not
                // TAX_DETAIL entries.
                return _taxes ?? ( _taxes = new TaxesDoc(this) );
            }
            set { Taxes.Assign(value); }
        }

        /// <summary>
        /// ADDED:10-25-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public double Overhead
        {
            // Overhead and profit are stored here as plain doubles, with no rate or amount split
            // like RDRecapAddonDoc.
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                RequiresReview = true,
                Use = SchemaUsage.required,
                Documentation = "ADDED:10-25-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get { return ReadDouble( ATTR_OVERHEAD ); } 
            set { Write(ATTR_OVERHEAD, value); }
        }

        /// <summary>
        /// ADDED:10-25-12 rev#111738 Add recap of tax, OP to rough draft xml.
        /// </summary>
        public double Profit
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                RequiresReview = true,
                Use = SchemaUsage.required,
                Documentation = "ADDED:10-25-12 rev#111738 Add recap of tax, OP to generic and Northbay Mutual rough draft xml.")]
            get { return ReadDouble( ATTR_PROFIT ); } 
            set { Write(ATTR_PROFIT, value); }
        }

        /// <summary>
        /// Clears the cached Taxes child before the base teardown so the next read rebuilds it.
        /// </summary>
        protected override void DestroySubElements()
        {
            _taxes = null;
            base.DestroySubElements();
        }

        protected override XMLTag EleTag
        {
            get { return _tag; }
        }
        #endregion
    }


    /// <summary>
    /// The LINE_ITEMS recap section.
    /// </summary>
    public class RDRecapLineItems : RDRecapInfoDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LINE_ITEMS");


        public RDRecapLineItems()
            : base(TAG_NAME)
        {
        }


        public RDRecapLineItems(RDRecapLineItems peer)
            : base(peer)
        {
        }


        public RDRecapLineItems(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }

    /// <summary>
    /// The ADDL_CHARGES recap section.
    /// </summary>
    public class RDRecapAdditionalCharges : RDRecapInfoDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDL_CHARGES");


        public RDRecapAdditionalCharges()
            : base(TAG_NAME)
        {
        }


        public RDRecapAdditionalCharges(RDRecapAdditionalCharges peer)
            : base(peer)
        {
        }


        public RDRecapAdditionalCharges(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }


    /// <summary>
    /// The BASE_SERVICE_CHARGES recap section.
    /// </summary>
    public class RDRecapBaseServiceCharges : RDRecapInfoDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BASE_SERVICE_CHARGES");


        public RDRecapBaseServiceCharges()
            : base(TAG_NAME)
        {
        }


        public RDRecapBaseServiceCharges(RDRecapBaseServiceCharges peer)
            : base(peer)
        {
        }


        public RDRecapBaseServiceCharges(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }
    }
}
