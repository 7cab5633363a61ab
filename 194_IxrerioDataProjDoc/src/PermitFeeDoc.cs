/*
 * Stores one permit fee as an XML element whose numeric ID is persisted as a prefixed string,
 * alongside its calculation type, item list and coverage details. IsCalcTypeThatHasACovID tells
 * which calculation types are tied to a coverage.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified (NoMonetaryCalculations = true)]
	public partial class PermitFeeDoc : BaseFeeDoc
	{
	    /// <summary>
	    /// Written in front of the number in IDString; the ID getter skips exactly this many
	    /// characters before parsing.
	    /// </summary>
	    public const string ID_PREFIX = "PMF";

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("PERMIT_FEE");
        private static readonly XMLTag ATTR_ITEM_LIST = XMLTagStrings.GetTag ("itemList");
        private static readonly XMLTag ATTR_COV_ID = XMLTagStrings.GetTag ("covID");
        private static readonly XMLTag ATTR_COV_NAME = XMLTagStrings.GetTag ("covName");
        private static readonly XMLTag ATTR_COV_TYPE = XMLTagStrings.GetTag ("covType");

		public PermitFeeDoc () : base (TAG_NAME) {}
        public PermitFeeDoc([NotNull] PermitFeeDoc peer) : base (peer) { }
        public override int ID
        {
            [SchemaMethod (ExcludeFromSchema = true)]
            get
            {
                string s = IDString;
                // An empty IDString reads as 0; otherwise the prefix is skipped and the rest
                // parsed, so "PMF12" gives 12. A non-empty string shorter than the prefix, or not
                // numeric after it, throws.
                return s.Length == 0  ?  0  :  Convert.ToInt32 (s.Substring (ID_PREFIX.Length));
            }
            // Setting 7 stores "PMF7".
            set { IDString = ID_PREFIX + value;  }
        }

        /// <summary>
        /// The enum is stored as its integer value and cast back on read, so a stored number
        /// matching no member still casts without error.
        /// </summary>
        public PermitFeeCalcType CalculationType { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)] get { return (PermitFeeCalcType)ReadInt (ATTR_TYPE); } set { Write (ATTR_TYPE, (int) value); } }

        public string ItemList { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadString (ATTR_ITEM_LIST); } set { Write (ATTR_ITEM_LIST, value); } }

        public int KnownCoverageID { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadInt (ATTR_COV_ID); } set { Write (ATTR_COV_ID, value); } }

        [NotNull] public string CoverageName { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)] get { return ReadString (ATTR_COV_NAME); } set { Write (ATTR_COV_NAME, value); } }

        public CovBaseType CoverageBaseType { [SchemaMethod (SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)] get { return (CovBaseType)ReadInt (ATTR_COV_TYPE); } set { Write (ATTR_COV_TYPE, (int) value); } }

        /// <summary>
        /// True only for PercentOfItems and PercentOfCoverage; every other calculation type reads
        /// as false.
        /// </summary>
        public bool IsCalcTypeThatHasACovID { [SchemaMethod (ExcludeFromSchema = true)] get { return CalculationType == PermitFeeCalcType.PercentOfItems || CalculationType == PermitFeeCalcType.PercentOfCoverage; } }
    }
}
