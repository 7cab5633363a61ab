/*
 * Models the generic rough draft as a root XML element with version and transaction attributes, an
 * editor-text closing statement and six child sections. Each child section is created lazily on
 * first read with this document as its parent and cached in a field. Setters hand values to that
 * cached child's Assign instead of replacing it. DestroySubElements clears the caches so the next
 * read builds fresh wrappers. Only the parameterless constructor stamps the namespace attribute,
 * which RemoveAttributeXmlns can later strip.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class GenericRoughDraftDoc : BaseRoughDraftDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GENERIC_ROUGHDRAFT");
        private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");
        private static readonly XMLTag ATTR_MAJOR_VERSION = XMLTagStrings.GetTag("majorVersion");
        private static readonly XMLTag ATTR_MINOR_VERSION = XMLTagStrings.GetTag("minorVersion");
        private static readonly XMLTag ATTR_TRANSACTION_ID = XMLTagStrings.GetTag("transactionId");
        private static readonly XMLTag ATTR_CLOSING_STMT = XMLTagStrings.GetTag("CLOSING_STATEMENT");
        /// <summary>
        /// Namespace value written as the xmlns attribute, and only by the parameterless
        /// constructor.
        /// </summary>
        private const string VALUE_XMLNS = "http://schemas.example/generic_roughdraft.xsd";
        /// <summary>
        /// Backing caches for the lazily created child sections. Null means the section has not
        /// been built yet or was cleared by DestroySubElements.
        /// </summary>
        private RDGenCoversheetDoc _genCoversheet;
        private RDGenCoveragesDoc _genCovs;
        private RDGenLIDDoc _genLid;
        private RDGRecapByRoom _roomsDoc;
        private RDGRecapByCat _catsDoc;
        private RDRecapTaxOPDoc _taxOP;

        /// <summary>
        /// The peer and parent constructors do not write xmlns here, so only a draft built this way
        /// gets the namespace from this class.
        /// </summary>
        public GenericRoughDraftDoc() : base(TAG_NAME)
        {
            Write(ATTR_XMLNS, VALUE_XMLNS);
        }

        public GenericRoughDraftDoc(GenericRoughDraftDoc peer) : base(peer) { }

        public GenericRoughDraftDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        public string MajorVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Documentation = "Major version", Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, MaxLength = 32, RequiresReview = true)]
            get { return ReadString(ATTR_MAJOR_VERSION); }
            set { Write(ATTR_MAJOR_VERSION, value); }
        }

        public string MinorVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Documentation = "Minor version", Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, MaxLength = 32, RequiresReview = true)]
            get { return ReadString(ATTR_MINOR_VERSION); }
            set { Write(ATTR_MINOR_VERSION, value); }
        }

        public string TransactionID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Documentation = "Transaction ID (MFN) from XA", Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
            get { return ReadString(ATTR_TRANSACTION_ID); }
            set { Write(ATTR_TRANSACTION_ID, value); }
        }

        /// <summary>
        /// The first read builds the child with this document as parent, so reading Coversheet on
        /// an empty draft creates the section instead of returning null.
        /// </summary>
        public RDGenCoversheetDoc Coversheet
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_genCoversheet == null)
                {
                    _genCoversheet = new RDGenCoversheetDoc(this);
                }
                return _genCoversheet;
            }
            // Setting goes through the getter first, so a missing child is created before value is
            // handed to its Assign. The cached object itself is never replaced, and a reference
            // obtained earlier still points at the live child.
            set
            {
                Coversheet.Assign(value);
            }
        }

        public RDGenCoveragesDoc Coverages
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_genCovs == null)
                {
                    _genCovs = new RDGenCoveragesDoc(this);
                }
                return _genCovs;
            }
            set
            {
                Coverages.Assign(value);
            }
        }

        public RDGenLIDDoc LineItemDetail
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_genLid == null)
                {
                    _genLid = new RDGenLIDDoc(this);
                }
                return _genLid;
            }
            set
            {
                LineItemDetail.Assign(value);
            }
        }

        public RDGRecapByRoom RecapByRoom
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_roomsDoc == null)
                {
                    _roomsDoc = new RDGRecapByRoom(this);
                }
                return _roomsDoc;
            }
            set
            {
                RecapByRoom.Assign(value);
            }
        }

        public RDGRecapByCat RecapByCategory
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_catsDoc == null)
                {
                    _catsDoc = new RDGRecapByCat(this);
                }
                return _catsDoc;
            }
            set
            {
                RecapByCategory.Assign(value);
            }
        }

        public RDRecapTaxOPDoc RecapTaxOP
        {
            // Same lazy pattern written with ?? and an assignment: the first read creates and
            // stores the child, and later reads return the stored one.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true, Documentation = "ADDED:10-10-12 rev#devuser Add recap of tax, OP to generic rough draft xml. Add max additional amounts if incurred section to generic rough draft xml. Xml version should now match the PDF version.")]
            get { return _taxOP ?? (_taxOP = new RDRecapTaxOPDoc(this)); }
            set { RecapTaxOP.Assign(value); }
        }

        public string ClosingStatement
        {
            // Unlike the version attributes, the closing statement is a string element read and
            // written through the editor-text helpers, with a schema limit of 32767 characters.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, MaxLength = 32767, Recurrance = Recurrance.One, Documentation = "Closing Statement", RequiresReview = true)]
            get { return ReadEditorText(ATTR_CLOSING_STMT); }
            set { WriteEditorText(ATTR_CLOSING_STMT, value); }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Typed overload that only forwards to the base Assign; the cached child fields are not
        /// touched here.
        /// </summary>
        public void Assign(GenericRoughDraftDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// The caches are dropped before the base call so that later reads do not return wrappers
        /// built before the destroy; the next read of each property creates a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _genCoversheet = null;
            _genCovs = null;
            _genLid = null;
            _roomsDoc = null;
            _catsDoc = null;
            _taxOP = null;
            base.DestroySubElements();
        }

        /// <summary>
        /// Public entry point to the base RemoveEmpties for callers that want empty children pruned
        /// from this draft.
        /// </summary>
        public void CleanupEmptyChildren()
        {
            RemoveEmpties();
        }

        /// <summary>
        /// Removes the namespace attribute set by the parameterless constructor. What happens on a
        /// draft that never had xmlns is left to RemoveAttribute.
        /// </summary>
        public void RemoveAttributeXmlns()
        {
            RemoveAttribute(ATTR_XMLNS);
        }
    }
}
