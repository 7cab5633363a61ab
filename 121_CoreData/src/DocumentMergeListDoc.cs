/*
 * Holds one document merge list entry as a DOCMERGELIST XML element. Its report and list names
 * live in the rpt and list attributes and are read and written through the base XactDoc helpers
 * rather than kept in fields. DocumentMergeListsDoc contains these entries and looks them up by
 * report name.
 */
using System;
using Core.Sys;
using Jalterel.Core.Project;


namespace Core.Data
{
    /// <summary>
    /// Summary description for DocumentMergeListDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DocumentMergeListDoc : XactDocContained, IDocumentMergeListDoc
    {
        private new static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DOCMERGELIST");
        private static readonly XMLTag ATTR_MERGE_REPORT = XMLTagStrings.GetTag("rpt");
        private static readonly XMLTag ATTR_MERGE_LIST = XMLTagStrings.GetTag("list");

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentMergeListDoc"/> class.
        /// </summary>
        public DocumentMergeListDoc() : base(TAG_ID) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentMergeListDoc"/> class.
        /// </summary>
        public DocumentMergeListDoc([NotNull] DocumentMergeListDoc peer) : base(peer) { }
        #endregion Constructors

        #region Implementation
        /// <summary>
        /// Returns the same DOCMERGELIST tag that the parameterless constructor passes to the base.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_ID; } }
        #endregion Implementation

        #region API
        public string Report
        {
            // The schema attribute sits on the getter and marks rpt as an optional string
            // attribute; List below is declared the same way for its list attribute.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_MERGE_REPORT); }
            set { Write(ATTR_MERGE_REPORT, value); }
        }

        public string List
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_MERGE_LIST); }
            set { Write(ATTR_MERGE_LIST, value); }
        }

        #endregion API

        /// <summary>
        /// Copies the peer through the base Assign; this overload only narrows the parameter type.
        /// </summary>
        public void Assign([NotNull] DocumentMergeListDoc peer)
        {
            base.Assign(peer);
        }
    }
}
