/*
 * Represents one ITEM entry in a variation's item list: five required scalar attributes, a
 * variation-type code stored as a string, and four child elements built lazily on first read. Each
 * child getter caches its wrapper in a private field with this document as parent. Each child
 * setter goes through that getter and calls Assign on the cached wrapper instead of swapping the
 * reference. DestroySubElements empties those caches, so later reads build fresh wrappers. Two
 * static helpers translate between VariationTypeEnum and the stored code, falling back to Basic or
 * "basic" for anything unmatched.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using System.Diagnostics.CodeAnalysis;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarItemDoc : XactDocContained
    {
        /// <summary>
        /// Stored codes for the varType attribute. VariationTypeEnumToString and
        /// VariationTypeStringToEnum map them one to one with ItemZeroInPL, NFCP, NotInPL and
        /// Basic.
        /// </summary>
        internal const string VAR_TYPE_BASIC = "basic";
        internal const string VAR_TYPE_NFCP = "nfcp";
        internal const string VAR_TYPE_NOT_IN_PL = "notInPL";
        internal const string VAR_TYPE_ITEM_ZERO_PL = "zero";

        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM");
        /// <summary>
        /// PriceList and Estimate both use VarItemInfoDoc and differ only by these element tags.
        /// </summary>
        internal static readonly XMLTag PL_TAG_ID = XMLTagStrings.GetTag("PRICE_LIST");
        internal static readonly XMLTag EST_TAG_ID = XMLTagStrings.GetTag("ESTIMATE");
        internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        internal static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
        internal static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
        internal static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
        internal static readonly XMLTag ATTR_AMT_DIFF = XMLTagStrings.GetTag("amtDiff");
        internal static readonly XMLTag ATTR_VAR_TYPE = XMLTagStrings.GetTag("varType");

        /// <summary>
        /// Matches the ID schema pattern SUM[0-9]*. With the 10-character limit, at most seven
        /// digits follow the prefix, as in SUM1234567.
        /// </summary>
        public const string ID_PREFIX = "SUM";

        /// <summary>
        /// Cached child wrappers: null until the matching property is first read, and reset to null
        /// by DestroySubElements.
        /// </summary>
        VarItemInfoDoc _pricelist;
        VarItemInfoDoc _estimate;
        VarItemUnitPriceDiffDoc _unitPriceDiff;
        VarItemNotesDoc _notes;

        #region constructors

        public VarItemDoc()
            : base(TAG_ID) { }

        public VarItemDoc([NotNull] VarItemDoc peer)
            : base(peer) { }

        #endregion

        [NotNull]
        public VarItemInfoDoc PriceList
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get 
            {
                if (_pricelist == null)
                {
                    _pricelist = new VarItemInfoDoc(this, PL_TAG_ID);
                }
                return _pricelist;
            }
            // Assigning to PriceList keeps the existing wrapper. The getter creates it if needed
            // and Assign is called on it with the value, so references held elsewhere still point
            // at the current child.
            set { PriceList.Assign(value); }
        }

        [NotNull]
        public VarItemInfoDoc Estimate
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get 
            {
                if (_estimate == null)
                {
                    _estimate = new VarItemInfoDoc(this, EST_TAG_ID);
                }
                return _estimate;
            }
            set { Estimate.Assign(value); }
        }

        [NotNull]
        public VarItemUnitPriceDiffDoc UnitPriceDifference
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get 
            {
                if (_unitPriceDiff == null)
                {
                    _unitPriceDiff = new VarItemUnitPriceDiffDoc(this);
                }
                return _unitPriceDiff;
            }
            set { UnitPriceDifference.Assign(value); }
        }

        [NotNull]
        public VarItemNotesDoc ItemNotes 
        {
            [SchemaMethod(Documentation="NOT USED BY SF", 
                        SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne,RequiresReview = true)]
            get
            {
                if (_notes == null)
                {
                    _notes = new VarItemNotesDoc(this);
                }
                return _notes;
            }
            set { ItemNotes.Assign(value); }
        }

        public string ID 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                        Use=SchemaUsage.required, MaxLength=10, Pattern="SUM[0-9]*", RequiresReview=true)]
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public string Category
        {
            // The schema admits up to three characters, none of them lowercase letters or
            // whitespace, so "DRY" fits while "dry" and "D Y" do not.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                Use=SchemaUsage.required, MaxLength=3, Pattern="[^a-z\\s]*", RequiresReview = true)]
            get { return ReadString(ATTR_CAT); } 
            set { Write(ATTR_CAT, value); }
        }

        public string Selector
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                Use=SchemaUsage.required, MaxLength=10, Pattern="[^a-z\\s]*", RequiresReview = true)]
            get { return ReadString(ATTR_SEL); }
            set { Write(ATTR_SEL, value); }
        }

        public string Activity 
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                Use=SchemaUsage.required, MaxLength=1, RequiresReview = true)]
            get { return ReadString(ATTR_ACT); }
            set { Write(ATTR_ACT, value); }
        }

        public double AmountDifferent 
        {
            // Signed, with only an upper schema bound of 999999999.99.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
                Use=SchemaUsage.required, MaxInclusive=999999999.99, AllowNeg = true, RequiresReview = true)]
            get { return ReadDouble(ATTR_AMT_DIFF); }
            set { Write(ATTR_AMT_DIFF, value); }
        }

        public VariationTypeEnum VariationType
        {
            // Excluded from the schema, where the varType attribute is described through
            // VariationTypeDoNotUse instead. Reading an unrecognised code yields Basic.
            [SchemaMethod(ExcludeFromSchema=true)]
            get { return VariationTypeStringToEnum(ReadString(ATTR_VAR_TYPE)); }
            set { Write(ATTR_VAR_TYPE, VariationTypeEnumToString(value)); }
        }

        private string VariationTypeDoNotUse
        {
            // Private getter that exposes the same varType attribute as a raw string, giving its
            // schema entry (a required string of up to 64 characters) a property to attach to.
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
                Use=SchemaUsage.required, MaxLength=64, RequiresReview = true)]
            get { return ReadString(ATTR_VAR_TYPE); }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public void Assign([NotNull] VarItemDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Without clearing these fields, the getters would keep returning wrappers created before
        /// the reset. After it, the next read of each property builds a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _pricelist = null;
            _estimate = null;
            _unitPriceDiff = null;
            _notes = null;
        }

        [NotNull]
        public static string VariationTypeEnumToString(VariationTypeEnum varType)
        {
            // ItemZeroInPL gives "zero". Basic and any value not listed share the default "basic",
            // so such values read back as Basic.
            switch(varType)
            {
                case VariationTypeEnum.ItemZeroInPL:
                    return VAR_TYPE_ITEM_ZERO_PL;
                case VariationTypeEnum.NFCP:
                    return VAR_TYPE_NFCP;
                case VariationTypeEnum.NotInPL:
                    return VAR_TYPE_NOT_IN_PL;
                default:
                    return VAR_TYPE_BASIC;

            }
        }

        public static VariationTypeEnum VariationTypeStringToEnum([NotNull]string varType)
        {
            // Matching is exact and case-sensitive: "zero" gives ItemZeroInPL, but "Zero", "" or
            // null fall to the default Basic, so a bad stored code never throws here.
            switch(varType)
            {
                case VAR_TYPE_ITEM_ZERO_PL:
                    return VariationTypeEnum.ItemZeroInPL;
                case VAR_TYPE_NFCP:
                    return VariationTypeEnum.NFCP;
                case VAR_TYPE_NOT_IN_PL:
                    return VariationTypeEnum.NotInPL;
                default:
                    return VariationTypeEnum.Basic;

            }
        }

    }
}
