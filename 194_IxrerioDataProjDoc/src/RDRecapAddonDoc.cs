//  Class Doc For:
//      RDRecapAddonDoc


using Core.Data;
using Core.Sys;


namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Has the rate and calculated amount of the Overhead or Profit
    /// 
    /// ADDED:10-25-12 rev#111738 Add recap of tax, OP to rough draft xml.
    /// </summary>
    public class RDRecapAddonDoc : XactDoc
    {
        /// <summary>
        /// Rate and computed amount for overhead or for profit. The caller's tag decides which
        /// element this is.
        /// </summary>
        public RDRecapAddonDoc(XMLTag tag)
            : base(tag)
        {
            _tag = tag;
        }


        /// <summary>
        /// The copy constructor takes _tag from the peer, so EleTag returns the same element name.
        /// </summary>
        public RDRecapAddonDoc(RDRecapAddonDoc peer)
            : base(peer)
        {
            _tag = peer._tag;
        }


        public RDRecapAddonDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
            _tag = tag;
        }


        #region Data and Accessors
        /// <summary>
        /// The rate allows one fraction digit up to 999.9. The amount allows two digits and may be
        /// negative.
        /// </summary>
        static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");
        static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
        readonly XMLTag _tag;

        /// <summary>
        /// ADDED:10-25-12 Overhead or Profit rate.
        /// </summary>
        public double Rate
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                RequiresReview = true,
                FractionDigits = 1,
                Use = SchemaUsage.required,
                MaxInclusive = 999.9,
                Documentation = "ADDED:10-25-12 Overhead or Profit rate.")]
            get { return ReadDouble( ATTR_RATE ); }
            set { Write( ATTR_RATE, value ); }
        }

        /// <summary>
        /// ADDED:10-25-12 Overhead or Profit rate. Calculated amount of Overhead or Profit.
        /// </summary>
        public double Amount 
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                RequiresReview = true,
                Use = SchemaUsage.required,
                FractionDigits = 2,
                AllowNeg = true,
                MaxInclusive = 999999999.99,
                Documentation = "ADDED:10-25-12 Overhead or Profit rate. Calculated amount of Overhead or Profit.")]
            get { return ReadDouble( ATTR_AMOUNT ); }
            set { Write( ATTR_AMOUNT, value ); }
        }


        protected override XMLTag EleTag
        {
            get { return _tag; }
        }
        #endregion
    }
}
