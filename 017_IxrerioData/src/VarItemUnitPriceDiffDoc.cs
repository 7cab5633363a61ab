/*
 * Represents the UNIT_PRICE_DIFF child of an item: six signed double attributes, each read and
 * written by tag, with no computation in this class. Five are named for cost components. The
 * sixth, amtDiff, uses the same attribute name that VarItemDoc uses on the ITEM element.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarItemUnitPriceDiffDoc : XactDoc
    {
        /// <summary>
        /// ATTR_AMT_DIFF shares its name string with VarItemDoc's, but the two are written through
        /// different documents.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("UNIT_PRICE_DIFF");
        internal static readonly XMLTag ATTR_MATERIAL = XMLTagStrings.GetTag("material");
        internal static readonly XMLTag ATTR_SUPPLIES = XMLTagStrings.GetTag("supplies");
        internal static readonly XMLTag ATTR_EQUIP = XMLTagStrings.GetTag("equip");
        internal static readonly XMLTag ATTR_RETAIL_LABOR = XMLTagStrings.GetTag("retailLab");
        internal static readonly XMLTag ATTR_MKT_CONDITONS = XMLTagStrings.GetTag("mktCond");
        internal static readonly XMLTag ATTR_AMT_DIFF = XMLTagStrings.GetTag("amtDiff");

        #region constructors

        public VarItemUnitPriceDiffDoc()
            : base(TAG_ID) { }

        public VarItemUnitPriceDiffDoc([NotNull] VarItemUnitPriceDiffDoc peer)
            : base(peer) { }

        /// <summary>
        /// Used by VarItemDoc's UnitPriceDifference getter, which passes the item as parent.
        /// </summary>
        public VarItemUnitPriceDiffDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID) { }

        #endregion


        public double Material 
        {
            // Every property in this class carries the same schema limits: required, negatives
            // allowed, and only an upper bound of 999999999.99.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_MATERIAL); }
            set { Write(ATTR_MATERIAL, value); }
        }

        public double Supplies 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_SUPPLIES); }
            set { Write(ATTR_SUPPLIES, value); }
        }

        public double Equipment 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_EQUIP); }
            set { Write(ATTR_EQUIP, value); }
        }

        public double RetailLabor 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_RETAIL_LABOR); }
            set { Write(ATTR_RETAIL_LABOR, value); }
        }

        public double MarketConditions 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_MKT_CONDITONS); }
            set { Write(ATTR_MKT_CONDITONS, value); }
        }

        /// <summary>
        /// Has the same limits as the item-level AmountDifferent but is kept on this element,
        /// separately from that value.
        /// </summary>
        public double AmountDifferent 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_AMT_DIFF); }
            set { Write(ATTR_AMT_DIFF, value); }
        }

        /// <summary>
        /// Fixed tag, unlike VarItemInfoDoc, so EleTag always reports UNIT_PRICE_DIFF.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Typed overload, so only another unit-price-difference document is accepted;
        /// UnitPriceDifference's setter routes through it.
        /// </summary>
        public void Assign([NotNull] VarItemUnitPriceDiffDoc peer)
        {
            base.Assign(peer);
        }
    }
}
