/*
 * Holds the descriptive and pricing attributes shared by an item's price-list and estimate sides,
 * with each property reading or writing one attribute by tag. The element tag is passed in by the
 * creator rather than fixed in the class. VarItemDoc passes PRICE_LIST and ESTIMATE, which lets a
 * single class serve both elements.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarItemInfoDoc : XactDoc
    {
        #region constructors

        public VarItemInfoDoc(XMLTag tag)
            : base(tag) { }

        public VarItemInfoDoc([NotNull] VarItemInfoDoc peer)
            : base(peer) { }

        public VarItemInfoDoc([NotNull] XactDoc parent, XMLTag tagName):
            base(parent,tagName){}

        #endregion

        /// <summary>
        /// Attribute names are the same for both uses; only the enclosing element tag differs.
        /// </summary>
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        internal static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
        internal static readonly XMLTag ATTR_UNIT_PRICE = XMLTagStrings.GetTag("unitPrice");
        internal static readonly XMLTag ATTR_COST = XMLTagStrings.GetTag("cost");
        internal static readonly XMLTag ATTR_ROUND_ERROR = XMLTagStrings.GetTag("roundingError");

        public string Description 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                Use=SchemaUsage.required, MaxLength=1024, RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        public double Quantity 
        {
            // Unlike UnitPrice and Cost, the schema does not allow a negative quantity, and its
            // upper bound is 9999999.99.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=9999999.99, RequiresReview = true)]
            get { return ReadDouble(ATTR_QTY); }
            set { Write(ATTR_QTY, value); }
        }

        public string Unit 
        {
            // The schema admits at most two characters with no lowercase letters or whitespace, so
            // "EA" fits and "ea" does not.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                Use=SchemaUsage.required, MaxLength=2, Pattern="[^a-z\\s]*",RequiresReview = true)]
            get { return ReadString(ATTR_UNIT); }
            set { Write(ATTR_UNIT, value); }
        }

        public double UnitPrice 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_UNIT_PRICE); }
            set { Write(ATTR_UNIT_PRICE, value); }
        }

        public double Cost 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_COST); }
            set { Write(ATTR_COST, value); }
        }

        public bool RoundingError 
        {
            // Declared as an xbool attribute in the schema, and read and written as a bool.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
                Use=SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_ROUND_ERROR); }
            set { Write(ATTR_ROUND_ERROR, value); }
        }

        /// <summary>
        /// Typed overload, so the peer must be another VarItemInfoDoc. The signature does not check
        /// that the peer's element tag matches this one.
        /// </summary>
        public void Assign([NotNull] VarItemInfoDoc peer)
        {
            base.Assign(peer);
        }
    }
}
