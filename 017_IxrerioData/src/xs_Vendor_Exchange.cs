/*
 * Builds the vendor exchange document tree. VendorExchangeDoc is the root, VendorInfoDoc groups
 * vendor fields and contacts, and VendorFieldDoc holds one field name, type and value. Each
 * composite document creates its child documents lazily on first get, passing itself as the
 * parent, and caches them in private fields; DestroySubElements clears those caches so the next
 * get builds a new wrapper. Property setters never replace a cached child but copy the given
 * document into it through Assign, and the root writes its namespace attribute in every
 * constructor.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data
{
    /// <summary>
    /// Derives from XactDocContained; the constructors that take an XMLTag let the same three
    /// attributes sit under an element name other than VendorField.
    /// </summary>
    public class VendorFieldDoc :
        XactDocContained
    {
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Internal, so other classes in this assembly can refer to the same tags.
        /// </summary>
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("VendorField");

        internal static readonly XMLTag ATTR_FIELD_NAME =
            XMLTagStrings.GetTag("fieldName");

        internal static readonly XMLTag ATTR_TYPE =
            XMLTagStrings.GetTag("type");

        internal static readonly XMLTag ATTR_VALUE =
            XMLTagStrings.GetTag("value");

        #region Constructors and assignment

        public VendorFieldDoc()
            : base(TAG_NAME)
        {
        }

        public VendorFieldDoc(XMLTag tag)
            : base(tag)
        {
        }

        public VendorFieldDoc([NotNull] VendorFieldDoc peer)
            : base(peer)
        {
        }

        public VendorFieldDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public VendorFieldDoc([NotNull] XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        #endregion

        #region Document data

        public string FieldName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             RequiresReview = true)]
            get { return ReadString(ATTR_FIELD_NAME); }
            set { Write(ATTR_FIELD_NAME, value); }
        }

        public string Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             RequiresReview = true)]
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        public string Value
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
             TypeOfData = TypeOfData.type_string,
             Use = SchemaUsage.required,
             RequiresReview = true)]
            get { return ReadString(ATTR_VALUE); }
            // A null value is turned into an empty string before writing with the EmptyIsSig
            // variant, so setting null and setting "" make the same write.
            set { WriteEmptyIsSig(ATTR_VALUE, value?? ""); }
        }

        #endregion
    }

    //---------------------------------
    public class VendorContactsDoc :
        XactDocContainer<VendorContactDoc>
    {
        /// <summary>
        /// The item type is fixed by the generic argument VendorContactDoc; this class only
        /// supplies the element name and constructors.
        /// </summary>
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("VendorContacts");

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #region Constructors and assignment

        public VendorContactsDoc()
            : base(TAG_NAME)
        {
        }

        public VendorContactsDoc([NotNull] VendorContactsDoc peer)
            : base(peer)
        {
        }

        public VendorContactsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion
    }

    //---------------------------------
    public class VendorFieldsDoc :
        XactDocContainer<VendorFieldDoc>
    {
        /// <summary>
        /// Same pattern as the contacts container, with VendorFieldDoc as the item type.
        /// </summary>
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("VendorFields");

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #region Constructors and assignment

        public VendorFieldsDoc()
            : base(TAG_NAME)
        {
        }

        public VendorFieldsDoc([NotNull] VendorFieldsDoc peer)
            : base(peer)
        {
        }

        public VendorFieldsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion
    }

    //---------------------------------
    public class VendorInfoDoc :
        XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("VendorInfo");

        /// <summary>
        /// Cached child wrappers, null until the matching property is first read and again after
        /// DestroySubElements.
        /// </summary>
        private VendorFieldsDoc _fieldsDoc;

        private VendorContactsDoc _vendorContactsDoc;

        #region Constructors and assignment

        public VendorInfoDoc()
            : base(TAG_NAME)
        {
        }

        public VendorInfoDoc([NotNull] VendorInfoDoc peer)
            : base(peer)
        {
        }

        public VendorInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion

        #region Document data

        [NotNull]
        public VendorFieldsDoc VendorFieldsDoc
        {
            // The first get creates the container with this document as parent and caches it;
            // later gets return that same instance.
            get { return _fieldsDoc ?? (_fieldsDoc = new VendorFieldsDoc(this)); }
            // The setter goes through the getter, so the cached child is created if needed and
            // then filled from value; the reference passed in is never stored.
            set { VendorFieldsDoc.Assign(value); }
        }

        [NotNull]
        public VendorContactsDoc VendorContactsDoc
        {
            get { return _vendorContactsDoc ?? (_vendorContactsDoc = new VendorContactsDoc(this)); }
            set { VendorContactsDoc.Assign(value); }
        }
        #endregion

        #region Sub element access/destruction

        /// <summary>
        /// Resets the cached wrappers only; a child field added to this class must also be cleared
        /// here, or a later get would keep returning the old wrapper.
        /// </summary>
        protected override void DestroySubElements()
        {
            _fieldsDoc = null;
            _vendorContactsDoc = null;
        }

        #endregion
    }

    //---------------------------------
    public class VendorExchangeDoc :
        XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("VendorExchange");

        internal static readonly XMLTag ATTR_XMLNS =
            XMLTagStrings.GetTag("xmlns");

        /// <summary>
        /// Namespace written as the root's xmlns attribute.
        /// </summary>
        private const string XML_NS = "http://fendanex.com/vendorexchange.xsd";

        /// <summary>
        /// Lazily created children of the root, one per property below, each null until first read.
        /// </summary>
        private GeneralInfoDoc _generalInfoDoc;

        private VendorProjectInfoDoc _projectInfoDoc;

        private InsuredInfoDoc _insuredInfoDoc;

        private VendorEstimatorDoc _estimatorDoc;

        private VendorReferenceDoc _referenceDoc;

        private VendorInfoDoc _vendorInfoDoc;

        private VendorAttachmentsDoc _vendorAttachmentsDoc;

        private VendorImagesDoc _vendorImagesDoc;

        private ImportItemsDoc _itemsDoc;

        private NotesDoc _notesDoc;

        private VendorEstSummaryDoc _summaryDoc;

        #region Constructors and assignment

        public VendorExchangeDoc()
            : base(TAG_NAME)
        {
            // Written in each constructor, the copy constructor included, so the root carries this
            // namespace however it was built.
            Write(ATTR_XMLNS, XML_NS);
        }

        public VendorExchangeDoc([NotNull] VendorExchangeDoc peer)
            : base(peer)
        {
            Write(ATTR_XMLNS, XML_NS);
        }

        public VendorExchangeDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
            Write(ATTR_XMLNS, XML_NS);
        }

        #endregion

        #region Document data

        [NotNull]
        public GeneralInfoDoc GeneralInfoDoc
        {
            // Every child property of the root follows this pattern: create with this as parent on
            // first get, then return the cached instance.
            get { return _generalInfoDoc ?? (_generalInfoDoc = new GeneralInfoDoc(this)); }
            // Copies value into the existing child through Assign instead of replacing the cached
            // reference.
            set { GeneralInfoDoc.Assign(value); }
        }

        [NotNull]
        public VendorProjectInfoDoc ProjectInfoDoc
        {
            get { return _projectInfoDoc ?? (_projectInfoDoc = new VendorProjectInfoDoc(this)); }
            set { ProjectInfoDoc.Assign(value); }
        }

        [NotNull]
        public InsuredInfoDoc InsuredInfoDoc
        {
            get { return _insuredInfoDoc ?? (_insuredInfoDoc = new InsuredInfoDoc(this)); }
            set { InsuredInfoDoc.Assign(value); }
        }

        [NotNull]
        public VendorEstimatorDoc EstimatorDoc
        {
            get { return _estimatorDoc ?? (_estimatorDoc = new VendorEstimatorDoc(this)); }
            set { EstimatorDoc.Assign(value); }
        }

        [NotNull]
        public VendorReferenceDoc ReferenceDoc
        {
            get { return _referenceDoc ?? (_referenceDoc = new VendorReferenceDoc(this)); }
            set { ReferenceDoc.Assign(value); }
        }

        [NotNull]
        public VendorInfoDoc VendorInfoDoc
        {
            get { return _vendorInfoDoc ?? (_vendorInfoDoc = new VendorInfoDoc(this)); }
            set { VendorInfoDoc.Assign(value); }
        }

        [NotNull]
        public VendorAttachmentsDoc VendorAttachmentsDoc
        {
            get { return _vendorAttachmentsDoc ?? (_vendorAttachmentsDoc = new VendorAttachmentsDoc(this)); }
            set { VendorAttachmentsDoc.Assign(value); }
        }

        [NotNull]
        public VendorImagesDoc VendorImagesDoc
        {
            get { return _vendorImagesDoc ?? (_vendorImagesDoc = new VendorImagesDoc(this)); }
            set { VendorImagesDoc.Assign(value); }
        }

        [NotNull]
        public ImportItemsDoc ItemsDoc
        {
            get { return _itemsDoc ?? (_itemsDoc = new ImportItemsDoc(this)); }
            set { ItemsDoc.Assign(value); }
        }

        [NotNull]
        public NotesDoc NotesDoc
        {
            get { return _notesDoc ?? (_notesDoc = new NotesDoc(this)); }
            set { NotesDoc.Assign(value); }
        }

        [NotNull]
        public VendorEstSummaryDoc SummaryDoc
        {
            get { return _summaryDoc ?? (_summaryDoc = new VendorEstSummaryDoc(this)); }
            set { SummaryDoc.Assign(value); }
        }

        #endregion

        #region Sub element access/destruction

        /// <summary>
        /// Clears all eleven cached children so each is rebuilt on its next get; keep this list in
        /// step with the fields above.
        /// </summary>
        protected override void DestroySubElements()
        {
            _generalInfoDoc = null;
            _projectInfoDoc = null;
            _insuredInfoDoc = null;
            _estimatorDoc = null;
            _referenceDoc = null;
            _vendorInfoDoc = null;
            _vendorAttachmentsDoc = null;
            _vendorImagesDoc = null;
            _itemsDoc = null;
            _notesDoc = null;
            _summaryDoc = null;
        }

        #endregion
    }
}
