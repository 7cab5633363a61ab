/*
 * Defines two XML-backed elements for merging estimate reports. A DOCMERGELIST item stores its
 * Report and List in the optional rpt and list attributes. A DOCMERGELISTS container exposes its
 * children as a typed list, creating the list wrapper on the first read of Items and dropping it
 * in DestroySubElements so that the next read builds a new one.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>
    /// This class is to support the functionality of merging multiple estimate reports. It holds
    /// report and list name for each item.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DocumentMergeListDoc : XactDocContained, IDocumentMergeListDoc
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DOCMERGELIST");
        static readonly XMLTag ATTR_MERGE_REPORT = XMLTagStrings.GetTag("rpt");
        static readonly XMLTag ATTR_MERGE_LIST = XMLTagStrings.GetTag("list");

        public DocumentMergeListDoc()
            : base(TAG_ID)
        {
        }

        #region Misc Section

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        #endregion Misc Section

        #region Public Properties

        /// <summary>
        /// Reads and writes go straight to the element's rpt attribute; the schema marks it as an
        /// optional string that needs review.
        /// </summary>
        public string Report
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_MERGE_REPORT); }
            set { Write(ATTR_MERGE_REPORT, value); }
        }

        public string List
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_MERGE_LIST); }
            set { Write(ATTR_MERGE_LIST, value); }
        }

        #endregion Public Properties
    }

    /// <summary>
    /// This class is to support the functionality of merging multiple estimate reports. It holds
    /// the list of reports and list name for each items.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DocumentMergeListsDoc : XactDocContainer<DocumentMergeListDoc>, IDocumentMergeListsDoc, ICollectionDoc<IDocumentMergeListDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DOCMERGELISTS");
        private XactDocList<IDocumentMergeListDoc, DocumentMergeListDoc> _documentMergeListsDoc;

        public DocumentMergeListsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        #region Items

        /// <summary>
        /// The wrapper is built lazily with this container as its owner and then reused on every
        /// later read.
        /// </summary>
        public System.Collections.Generic.IList<IDocumentMergeListDoc> Items
        {
            get
            {
                if (_documentMergeListsDoc == null)
                {
                    _documentMergeListsDoc = new XactDocList<IDocumentMergeListDoc, DocumentMergeListDoc>(this);
                }
                return _documentMergeListsDoc;
            }
        }

        #endregion Items

        #region CreateItem

        /// <summary>
        /// Returns a new, unattached element; this method does not add it to Items.
        /// </summary>
        public IDocumentMergeListDoc CreateItem()
        {
            return new DocumentMergeListDoc();
        }

        #endregion

        #region Misc Section


        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Dropping the cached wrapper means the next Items read constructs a new one instead of
        /// reusing the old instance.
        /// </summary>
        protected override void DestroySubElements()
        {
            _documentMergeListsDoc = null;
        }


        #endregion Misc Section
    }
}
