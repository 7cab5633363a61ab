using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// A note attached to an item, with its coverage, internal flag and line-break flag.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ItemNoteDoc : XactDoc
    {
        #region Constructor Functions
        public ItemNoteDoc() : base(TAG_NAME) { }
        public ItemNoteDoc([NotNull]ItemNoteDoc peer) : base(peer){}
        public ItemNoteDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME) { }
        #endregion

        #region Constants
        // The number of characters which can be displayed across the entire page.
        public const int CHAR_COUNT_ACROSS_PAGE = 158;
        // String assicuated with columns of dashes
        public static readonly string STRING_USED_AS_LINE = new string('-', CHAR_COUNT_ACROSS_PAGE);
        #endregion

        #region Document Creation
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_NOTE");
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        #endregion

        #region Elements - READ ONLY Definitions
        static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("NOTE");
        static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
        static readonly XMLTag ATTR_SUBLIMIT_COVERAGE = XMLTagStrings.GetTag("sublimitcoverage");
        static readonly XMLTag ATTR_ADDED_BY_WASTE = XMLTagStrings.GetTag("addedByWaste");
        static readonly XMLTag ATTR_ITEM_USAGE = XMLTagStrings.GetTag("itemUsage");
        static readonly XMLTag ATTR_IS_USED_AS_LINE_BREAK = XMLTagStrings.GetTag("isUsedAsLineBreak");
        static readonly XMLTag ATTR_INTERNAL_NOTE = XMLTagStrings.GetTag("internalNote");
        #endregion

        #region Interface Functions
        public void Assign([NotNull] ItemNoteDoc peer) { base.Assign(peer); }
        #region Business

        [NotNull]
        public string Text 
        { 
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return ReadEditorText(ATTR_NOTE); }
            set { WriteEditorText(ATTR_NOTE, value); }
        }

        public bool InternalNote 
        { 
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INTERNAL_NOTE); }
            set { Write(ATTR_INTERNAL_NOTE, value);}
        }

        public bool IsUsedAsLineBreak
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_USED_AS_LINE_BREAK); }
            set { Write(ATTR_IS_USED_AS_LINE_BREAK, value); }
        }
        /// <summary>
        /// The method writes out the line break note, which indicates that the note is used to provide a line in the text formatting on an estimate
        /// Line breaks should have the IsUsedAsLineBreak bool value =true;
        /// </summary>
        /// <param name="text"></param>
        public static String FormatTextAsLineBreak(string text)
        {
            // Keeps at most 158 characters so the text fits on one printed line above the dash
            // rule.
            if (text.Length > CHAR_COUNT_ACROSS_PAGE)
                text = text.Substring(0, CHAR_COUNT_ACROSS_PAGE);
            // Example: "Roof" becomes "Roof", a newline, then 158 dashes.
            return text + "\n" + STRING_USED_AS_LINE;

        }
        /// <summary>
        /// The method returns a version of the note about which takes out the line break formatting, so that the text can be displayed as is
        /// Line breaks should have the IsUsedAsLineBreak bool value =true;
        /// </summary>
        /// <param name="text"></param>
        public static String RemoveLineBreakFormattingFromText(string text)
        {
            // "." does not match a newline, so this keeps only the first line and drops the dash
            // rule added by FormatTextAsLineBreak.
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex("^.*");   // This ignores the new lines of the line break.

            return regEx.Match(text).Value;
        }

        public int CoverageID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_COVERAGE); }
            set { Write(ATTR_COVERAGE, value); }
        }

        public int SublimitCoverage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_SUBLIMIT_COVERAGE); }
            set { Write(ATTR_SUBLIMIT_COVERAGE, value); }
        }

        public bool AddedByWaste
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ADDED_BY_WASTE); }
            set { Write(ATTR_ADDED_BY_WASTE, value); }
        }

        /// <summary>
        /// Serves as a bridge to get to the Item - we need to use these because of the new ItemNote is a subdocument of the new ProjectDoc item.
        /// </summary>
        public bool GetItem(out ItemDoc item)
        {
            // A fresh ItemDoc is filled from the parent; the tag check makes the result false when
            // the parent is some other element.
            item = new ItemDoc(0);

            return this.GetParent(item) && item.DocTag == ItemDoc.TAG_NAME;
        }
        #endregion

        #region Legacy xactData method
        [MethodCertified]
        internal void ConvertItemUsageToCoverage()
		{
			string strItemUsage;
			// Runs only when the old item-usage attribute is present.
			if(ReadString(ATTR_ITEM_USAGE, out strItemUsage))
			{
				CovBaseType cbtItemUsage = GetCoverageTypeFromItemUsage(strItemUsage);
				object custData = base.CustomData;
				// Without a project in CustomData the coverage is not set, yet the old attribute
				// is still cleared below.
				if(custData != null)
					CoverageID = ((ProjectDoc)custData).Adm.CoverageLossInfo.Coverages.GetFirstID(cbtItemUsage,false);
				//now write the attr as empty string...
				Write(ATTR_ITEM_USAGE,"");
			}
		}
		internal static CovBaseType GetCoverageTypeFromItemUsage(string itemUsage)
		{
			// Any usage text that is neither contents nor APS maps to dwelling, including an empty
			// string.
			CovBaseType cbtRet = CovBaseType.Structural;
				
			if(itemUsage == RS.CONTENTS)
				cbtRet = CovBaseType.Contents;
			else if(itemUsage == RS.APS)
				cbtRet = CovBaseType.OtherStructures;

			return cbtRet;

		}
        #endregion

        #endregion
    }
}
