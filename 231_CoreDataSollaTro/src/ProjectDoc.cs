/*
 * Models a project document: a versioned root element with a few string and boolean attributes and
 * five child sections, namely project info and four histories. Each section is wrapped lazily on
 * first access and cached in a field. The Has properties test the cache or the raw XML without
 * creating anything, and DestroySubElements drops the caches so that later access rewraps the
 * current XML. A version upgrade stamps the current document version and then delegates to the
 * project info section, whose result becomes the overall result.
 */
using System;
using Core.Sys;

namespace Core.Data.SollaTro
{
    [SchemaElement( RecursiveDefinition = true )]
    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class ProjectDoc : XactDoc
    {
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "COLLAB_PROJECT" );
        private static readonly XMLTag ATTR_LAST_REPORT_SMART_OBJ_NAME = XMLTagStrings.GetTag( "lastReportSOName" );
        private static readonly XMLTag ATTR_LAST_RECEIPT_SMART_OBJ_NAME = XMLTagStrings.GetTag( "lastReceiptSOName" );
        private static readonly XMLTag ATTR_WAS_MANUALLY_SENT = XMLTagStrings.GetTag( "wasManuallySent" );
        internal static readonly XMLTag ATTR_DOC_VERSION = XMLTagStrings.GetTag( "docVersion" );
        /// <summary>
        /// Written to the docVersion attribute by the parameterless and copy constructors, by the
        /// internal constructor when asked, and by UpdateToCurrentVersion for versions 0 through 3.
        /// </summary>
        public const int CURRENT_DOC_VERSION = 4;
        /// <summary>
        /// Cached child wrappers: null means the section has not been wrapped yet, not necessarily
        /// that its XML element is missing.
        /// </summary>
        private ProjectInfoDoc _infoDoc;
        private InventoryHistoryDoc _inventoryHistory;
        private AdditionalInfoHistoryDoc _additionalInfoHistory;
        private ReportsHistoryDoc _reportsHistory;
        private ReceiptsHistoryDoc _receiptsHistory;

        public ProjectDoc()
            : base( TAG_NAME )
        {
            // A new root project starts at the current version, so it never needs the upgrade
            // path.
            Write( ATTR_DOC_VERSION, CURRENT_DOC_VERSION );
        }

        public ProjectDoc( [NotNull]ProjectDoc peer )
            : base( peer )
        {
            // Runs after the base copy, so the copy carries the current version even if the peer
            // had an older one.
            Write( ATTR_DOC_VERSION, CURRENT_DOC_VERSION );
        }

        /// <summary>
        /// Unlike the other constructors, this one does not write the version attribute itself.
        /// </summary>
        public ProjectDoc( [NotNull]XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        internal ProjectDoc( [NotNull]XactDoc parent, bool setVersion )
            : base( parent, TAG_NAME )
        {
            // Lets internal callers choose whether a project created under a parent is stamped
            // with the current version.
            if( setVersion ) {
                Write( ATTR_DOC_VERSION, CURRENT_DOC_VERSION );
            }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        // Read only doc version
        public int DocVersion
        {
            [SchemaMethod( Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true )]
            get
            {
                // There is no setter; the value changes only when constructors or
                // UpdateToCurrentVersion write the attribute directly.
                return ReadInt( ATTR_DOC_VERSION );
            }
        }

        [NotNull]
        public ProjectInfoDoc ProjectInfo
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                if( _infoDoc == null ) {
                    // The constructor is picked by whether the element already exists: an existing
                    // element is wrapped with the one-argument constructor, otherwise the
                    // two-argument form is called with true.
                    if( ReadXMLElement( ProjectInfoDoc.TAG_NAME ) != null ) {
                        _infoDoc = new ProjectInfoDoc( this );
                    }
                    else {
                        _infoDoc = new ProjectInfoDoc( this, true );
                    }
                }

                return _infoDoc;
            }
            set
            {
                // Copies the given document into the existing or newly created child via Assign
                // rather than replacing the cached reference, so the same child instance is kept.
                ProjectInfo.Assign( value );
            }
        }

        [NotNull]
        public InventoryHistoryDoc InventoryHistory
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                if( _inventoryHistory == null ) {
                    // Created on first access even when the XML has no such element, so reading
                    // this property does not test for presence; use HasInventoryHistory for that.
                    _inventoryHistory = new InventoryHistoryDoc( this );
                }
                return _inventoryHistory;
            }
            set
            {
                InventoryHistory.Assign( value );
            }
        }

        [NotNull]
        public AdditionalInfoHistoryDoc AdditionalInfoHistory
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                if( _additionalInfoHistory == null ) {
                    _additionalInfoHistory = new AdditionalInfoHistoryDoc( this );
                }
                return _additionalInfoHistory;
            }
            set
            {
                AdditionalInfoHistory.Assign( value );
            }
        }

        [NotNull]
        public ReportsHistoryDoc ReportsHistory
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                if( _reportsHistory == null ) {
                    _reportsHistory = new ReportsHistoryDoc( this );
                }
                return _reportsHistory;
            }
            set
            {
                ReportsHistory.Assign( value );
            }
        }

        [NotNull]
        public ReceiptsHistoryDoc ReceiptsHistory
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                if( _receiptsHistory == null ) {
                    _receiptsHistory = new ReceiptsHistoryDoc( this );
                }
                return _receiptsHistory;
            }
            set
            {
                ReceiptsHistory.Assign( value );
            }
        }

        public bool HasInventoryHistory
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                // Checks the cache, then the XML, without calling the getter, which would create
                // the section.
                return _inventoryHistory != null || ReadXMLElement( InventoryHistoryDoc.TAG_NAME ) != null;
            }
        }

        public bool HasAdditionalInfoHistory
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                return _additionalInfoHistory != null || ReadXMLElement( AdditionalInfoHistoryDoc.TAG_NAME ) != null;
            }
        }

        public bool HasReceiptsHistory
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                return _receiptsHistory != null || ReadXMLElement( ReceiptsHistoryDoc.TAG_NAME ) != null;
            }
        }

        public bool HasProjectInfo
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                return _infoDoc != null || ReadXMLElement( ProjectInfoDoc.TAG_NAME ) != null;
            }
        }

        public bool HasReportHistory
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                return _reportsHistory != null || ReadXMLElement( ReportsHistoryDoc.TAG_NAME ) != null;
            }
        }

        public string LastReceiptSmartObjectName
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true )]
            get
            {
                return ReadString( ATTR_LAST_RECEIPT_SMART_OBJ_NAME );
            }
            set
            {
                Write( ATTR_LAST_RECEIPT_SMART_OBJ_NAME, value );
            }
        }

        public string LastReportSmartObjectName
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true )]
            get
            {
                return ReadString( ATTR_LAST_REPORT_SMART_OBJ_NAME );
            }
            set
            {
                Write( ATTR_LAST_REPORT_SMART_OBJ_NAME, value );
            }
        }

        public bool WasManuallySent
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true )]
            get
            {
                return ReadBool( ATTR_WAS_MANUALLY_SENT );
            }
            set
            {
                Write( ATTR_WAS_MANUALLY_SENT, value );
            }
        }

        /// <summary>
        /// Clearing the caches makes the next property access wrap whichever child elements are
        /// present at that time.
        /// </summary>
        protected override void DestroySubElements()
        {
            _inventoryHistory = null;
            _additionalInfoHistory = null;
            _reportsHistory = null;
            _receiptsHistory = null;
            _infoDoc = null;
        }

        public void Assign( [NotNull]ProjectDoc peer )
        {
            base.Assign( peer );
        }

        public void RemoveProjectInfoDoc()
        {
            // HasProjectInfo is tested first because the ProjectInfo getter would otherwise create
            // a section just to remove it.
            if( HasProjectInfo ) {
                RemoveChild( ProjectInfo, null );
            }
            // Cleared even when nothing was removed, so a later access rewraps or recreates the
            // section.
            _infoDoc = null;
        }

        protected override bool CheckConvert()
        {
            // The conversion check is the upgrade itself, and its bool result is returned
            // unchanged.
            return UpdateToCurrentVersion();
        }

        public bool UpdateToCurrentVersion()
        {
            int docVersion = DocVersion;
            bool result = true;

            // For example, a document at version 2 is rewritten as 4, while one at 4 or at any
            // value outside 0 to 3 is left as it is.
            switch( docVersion ) {
                case 0:
                case 1:
                case 2:
                case 3:
                    Write( ATTR_DOC_VERSION, CURRENT_DOC_VERSION );
                    break;
            }

            // The version is stamped before the project info upgrade and stays stamped even if
            // that upgrade returns false.
            if( HasProjectInfo ) {
                result = ProjectInfo.UpdateToCurrentVersion();
            }

            // True when there is no project info section; otherwise exactly what
            // ProjectInfo.UpdateToCurrentVersion returned.
            return result;
        }

        public bool MakeBackwardsCompatible()
        {
            bool result = true;
            // Only the project info section is touched and the version attribute is not rewritten;
            // without a project info section the method returns true.
            if( HasProjectInfo ) {
                result = ProjectInfo.MakeBackwardsCompatible();
            }
            return result;
        }
    }
}
