/*
 * Exposes the project document's child elements and attributes as properties over the underlying
 * XML element. Most child-element getters build their wrapper on first read, pass this document as
 * its parent, and cache it in a backing field. Their setters copy the given object's content into
 * that cached wrapper with Assign, so the reference held here never changes. Attribute properties
 * go through ReadInt, ReadDateTime, ReadBool or ReadDouble and Write, keyed by attribute
 * constants. The Referenced Data properties forward to Prm and EmbeddedPL, and the SchemaMethod
 * attributes on getters describe each member's place in a schema or mark it ExcludeFromSchema.
 */
#region

using System;
using Core.Data;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Sketch.Interface;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

#endregion

namespace Ixrerio.Data.ProjDoc {
	public partial class ProjectDoc: XactDoc {
#region Construction
		/// <summary>
		/// Sets Info.Version to CurrentVersion, and reading Info creates the ProjInfoDoc wrapper on
		/// the spot, so every new document starts with that child. DoubleZip is turned on only
		/// outside IsEldaVio builds. CustomData is pointed back at this document.
		/// </summary>
		public ProjectDoc() : base(TAG_NAME) {
			Info.Version = CurrentVersion;
			if(!BuildType.IsEldaVio)
				DoubleZip = true;
			CustomData = this;
		}

		/// <summary>
		/// Copying is left to the base constructor. CustomData is then set to this new instance,
		/// the same way the parameterless constructor sets it.
		/// </summary>
		public ProjectDoc([NotNull] ProjectDoc peer): base(peer) {
			CustomData = this;
		}

		/// <summary>
		/// Returns the same TAG_NAME that the default constructor passes to the base, so the
		/// element name and the tag this class reports always match.
		/// </summary>
		protected override XMLTag EleTag => TAG_NAME;
#endregion

#region Manipulation
		/// <summary>
		/// Declared with new, this hides the base property instead of overriding it. Writes made
		/// through a reference typed as the base class skip the IsEldaVio check below, while reads
		/// always pass straight through to the base value.
		/// </summary>
		public new bool DoubleZip {
			[SchemaMethod(ExcludeFromSchema = true)]
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return base.DoubleZip; }
			// Writes are dropped in IsEldaVio builds, so there the stored value stays whatever
			// the base class holds; the constructor follows the same rule.
			set {
				if(!BuildType.IsEldaVio)
					base.DoubleZip = value;
			}
		}

		public int ProjectDocID {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
			get { return ReadInt(ATTR_PROJECT_DOC_ID); }
			set { Write(ATTR_PROJECT_DOC_ID, value); }
		}

		/// <summary>
		/// Kept as an attribute of the document element and typed as XWDateTime in the schema.
		/// Nothing in this class updates it; it holds whatever was last written.
		/// </summary>
		public XWDateTime LastInProgressDate {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional)]
			get { return ReadDateTime(ATTR_LAST_IN_PROGRESS_DATE); }
			set { Write(ATTR_LAST_IN_PROGRESS_DATE, value); }
		}

		/// <summary>
		/// The setter reads Info first, which creates the wrapper if needed, and then copies value
		/// into it. _info keeps the same object, so earlier references to Info see the new content.
		/// </summary>
		[NotNull]
		public ProjInfoDoc Info { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _info ?? (_info = new ProjInfoDoc(this)); } set { Info.Assign(value); } }

		[NotNull]
		public AdmDoc Adm { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _adm ?? (_adm = new AdmDoc(this)); } set { Adm.Assign(value); } }

		[NotNull]
		public PrmDoc Prm { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _prm ?? (_prm = new PrmDoc(this)); } set { Prm.Assign(value); } }

		// Named by Ixrerio.Busi's GrandTotalAdjustments (the grand total adjustment and its comparable
		// estimates, the GT_ADJUSTMENT element GTAdjustmentDoc reads), which no version of ProjectDoc held.
		[NotNull]
		public GTAdjustmentDoc GTAdjustment { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _gtAdjustment ?? (_gtAdjustment = new GTAdjustmentDoc(this)); } set { GTAdjustment.Assign(value); } }
		private GTAdjustmentDoc _gtAdjustment;

		// Named by Shared.SyncQueue's video tasks and Shared.Project's video models (EstimateDoc.Videos: the VIDEOS element
		// ProjVideosDoc reads, as 124's IProjectDoc.Videos), which no version of ProjectDoc held.
		[NotNull]
		public ProjVideosDoc Videos { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)] get { return _videos ?? (_videos = new ProjVideosDoc(this)); } }
		private ProjVideosDoc _videos;

		[NotNull]
		public ContactsDoc Contacts { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _contacts ?? (_contacts = new ContactsDoc(this)); } set { Contacts.Assign(value); } }

		public PhasesLevDoc Phases { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _phasesLev ?? (_phasesLev = new PhasesLevDoc(this)); } set { Phases.Assign(value); } }

		/// <summary>
		/// On every read, the getter gives the root group ID 1 when its ID is 0. For example, a new
		/// document's group reads with ID 1, while a loaded group with ID 5 keeps 5.
		/// </summary>
		[NotNull]
		public GroupingDoc RootGroup {
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get {
				if(_rootGroup == null)
					_rootGroup = new GroupingDoc(this);
				if(_rootGroup.ID == 0)
					_rootGroup.ID = 1;
				return _rootGroup;
			}
			// Goes through the getter, so the ID fix runs before Assign. If Assign copies in an ID
			// of 0, the fix applies again only on the next read.
			set { RootGroup.Assign(value); }
		}

		/// <summary>
		/// Same lazy creation and ID-0-to-1 rule as RootGroup, applied to the separate personal
		/// grouping tree.
		/// </summary>
		[NotNull]
		public PersonalGroupingDoc PersonalRootGroup {
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get {
				if(_rootPersonalGroup == null)
					_rootPersonalGroup = new PersonalGroupingDoc(this);
				if(_rootPersonalGroup.ID == 0)
					_rootPersonalGroup.ID = 1;
				return _rootPersonalGroup;
			}
			set { PersonalRootGroup.Assign(value); }
		}

		public JewelryQuoteDoc JewelryQuote { 
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get { return _jewelryQuote ?? (_jewelryQuote = new JewelryQuoteDoc(this)); }
			set { JewelryQuote.Assign(value); } 
		}

		/// <summary>
		/// Looks up the child by a path of "/" plus the JewelryQuoteDoc tag name. Unlike the
		/// JewelryQuote getter, this never creates the wrapper, so it can test for the element
		/// without adding it.
		/// </summary>
		public bool JewelryQuoteDocExists() {
			Element node;
			string XPath = "/" + XMLTagStrings.GetTagName(JewelryQuoteDoc.TAG_NAME);
			return GetByPath(XPath , out node);
		}

		/// <summary>
		/// The JewelryQuote getter runs before the field is cleared, so the cached wrapper is the
		/// one removed. Clearing _jewelryQuote first would make the getter build a new wrapper and
		/// remove that one instead. The next read after this call builds a fresh child.
		/// </summary>
		public void SetJewelryQuoteDocToNull() {
			RemoveChild(JewelryQuote);
			_jewelryQuote = null;
		}

		/// <summary>
		/// Stored as an xbool attribute on the document element, so the flag stays with the saved
		/// document.
		/// </summary>
		public bool HasVisitedEstimateStatus {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_HAS_VISITED_ESTIMATE_STATUS); }
			set { Write(ATTR_HAS_VISITED_ESTIMATE_STATUS, value); }
		}

		[NotNull]
		public EmbeddedPLDoc EmbeddedPL { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _embPL ?? (_embPL = new EmbeddedPLDoc(this)); } set { EmbeddedPL.Assign(value); } }

		[NotNull]
		public ProjImagesDoc Images { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _projImages ?? (_projImages = new ProjImagesDoc(this)); } set { Images.Assign(value); } }

		// The vendor exchange requests of the estimate (VENDOR_REQUESTS), which 041 and 172 read and add to.
		[NotNull]
		public VendorRequestsDoc VendorRequests { get { return _vendorRequests ?? (_vendorRequests = new VendorRequestsDoc(this)); } }

		/// <summary>
		/// The setter works on the backing field directly instead of going through the getter, with
		/// the same effect: it creates the wrapper if missing, then copies value into it.
		/// </summary>
		public RoofMeasurementsDoc RoofMeasurements { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _roofs ?? (_roofs = new RoofMeasurementsDoc(this)); } set { var roofs = _roofs ?? (_roofs = new RoofMeasurementsDoc(this)); roofs.Assign(value); } }

		public SketchUnderlayImagesDoc SketchUnderlayImages { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _sketchUnderlayImages ?? (_sketchUnderlayImages = new SketchUnderlayImagesDoc(this)); } set { SketchUnderlayImages.Assign(value); } }

		[NotNull]
		public AuditEntriesDoc AuditEntries { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _auditEntries ?? (_auditEntries = new AuditEntriesDoc(this)); } set { AuditEntries.Assign(value); } }

		public SessionStatsDoc SessionStats { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _sessionStats ?? (_sessionStats = new SessionStatsDoc(this)); } set { SessionStats.Assign(value); } }

		[NotNull]
		public AttachmentsDoc Attachments { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _attachments ?? (_attachments = new AttachmentsDoc(this)); } set { Attachments.Assign(value); } }

		[NotNull]
		public AttachedDocuments AttachedDocs { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _attachedDocs ?? (_attachedDocs = new AttachedDocuments(this)); } set { AttachedDocs.Assign(value); } }

		[NotNull]
		public XNetInfoDoc XNetInfo { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _XNetInfo ?? (_XNetInfo = new XNetInfoDoc(this)); } set { XNetInfo.Assign(value); } }

		[NotNull]
		public QBAccountsDoc QBAccounts { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _qbAccounts ?? (_qbAccounts = new QBAccountsDoc(this)); } set { QBAccounts.Assign(value); } }

		[NotNull]
		public PaymentTrackerDoc PaymentTracker { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _paymentTracker ?? (_paymentTracker = new PaymentTrackerDoc(this)); } set { PaymentTracker.Assign(value); } }

		[NotNull]
		public EstChangesDoc EstChanges { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _estChanges ?? (_estChanges = new EstChangesDoc(this)); } set { EstChanges.Assign(value); } }

		[NotNull]
		public LMPayment LMPayment { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _lmPayment ?? (_lmPayment = new LMPayment(this)); } set { LMPayment.Assign(value); } }

		/// <summary>
		/// Counts ELE_LM_PAYMENT children first, so when the element is absent, no LMPayment
		/// wrapper is created just to answer. For example, an element that is present but has no
		/// system payments and no manual payments still gives false.
		/// </summary>
		public bool HasLMPayment {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				if (GetChildCountCheckTag(ELE_LM_PAYMENT) == 0) {
					return false;
				}
				return LMPayment.SystemPayment.Count > 0 || LMPayment.ManualPayments.Count > 0;
			}
		}

		public ProjWorkOrdersDoc ProjWorkOrders { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _projWorkOrders ?? (_projWorkOrders = new ProjWorkOrdersDoc(this)); } set { ProjWorkOrders.Assign(value); } }

		[NotNull]
		public ChecklistDoc Checklist { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _checklist ?? (_checklist = new ChecklistDoc(this)); } set { Checklist.Assign(value); } }

		public ProjReportColsDoc ProjReportCols { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _projReportCols ?? (_projReportCols = new ProjReportColsDoc(this)); } set { ProjReportCols.Assign(value); } }

		[NotNull]
		public ClaimInfoDoc ClaimInfo { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _claimInfo ?? (_claimInfo = new ClaimInfoDoc(this)); } set { ClaimInfo.Assign(value); } }

		[NotNull]
		public XactInfoDoc XactInfo { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _xactInfo ?? (_xactInfo = new XactInfoDoc(this)); } set { XactInfo.Assign(value); } }

		/// <summary>
		/// Get-only, so the audit data can only be changed through the returned wrapper.
		/// </summary>
		public InspectAuditDoc InspectionAudit { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _inspectionAudit ?? (_inspectionAudit = new InspectAuditDoc(this)); } }

		[NotNull]
		public ProjectSetting Setting { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _setting ?? (_setting = new ProjectSetting(this)); } set { Setting.Assign(value); } }

		[NotNull]
		public TagReportDoc TagReport { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _tagRpt ?? (_tagRpt = new TagReportDoc(this)); } set { TagReport.Assign(value); } }

		[NotNull]
		public SFPurchaseOrderDoc SFPurchaseOrder { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _sfPODoc ?? (_sfPODoc = new SFPurchaseOrderDoc(this)); } set { SFPurchaseOrder.Assign(value); } }

		[NotNull]
		public Forty8HrInspection Forty8HrInspectionDoc { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _48HrInsp ?? (_48HrInsp = new Forty8HrInspection(this)); } set { Forty8HrInspectionDoc.Assign(value); } }

		[NotNull]
		public XIDownloadsDoc XIDownloadsDoc { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _xiDownloads ?? (_xiDownloads = new XIDownloadsDoc(this)); } set { XIDownloadsDoc.Assign(value); } }

		[NotNull]
		public CustomItemsDoc CustomItems { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _customItems ?? (_customItems = new CustomItemsDoc(this)); } set { CustomItems.Assign(value); } }

		[NotNull]
		public VendorInvoicesDoc VendorInvoices { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _vendorInvoicesDoc ?? (_vendorInvoicesDoc = new VendorInvoicesDoc(this)); } set { VendorInvoices.Assign(value); } }

		[NotNull]
		public VIRoofsDoc RoofsDoc { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _roofsDoc ?? (_roofsDoc = new VIRoofsDoc(this)); } set { RoofsDoc.Assign(value); } }


		[NotNull]
		public PriceAdjustmentsDoc PriceAdjustments { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _priceAdjustments ?? (_priceAdjustments = new PriceAdjustmentsDoc(this)); } set { PriceAdjustments.Assign(value); } }

		[NotNull]
		public BSCBestPracticesDoc BSCBestPractices { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _bscBestPractices ?? (_bscBestPractices = new BSCBestPracticesDoc(this)); } set { BSCBestPractices.Assign(value); } }

		[NotNull]
		public PrevLossesISODoc PreviousLossesISO { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _previousLossesISO ?? (_previousLossesISO = new PrevLossesISODoc(this)); } set { PreviousLossesISO.Assign(value); } }

		[NotNull]
		public PrevLossesXm8Doc PreviousLossesIxrerio { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _previousLossesIxrerio ?? (_previousLossesIxrerio = new PrevLossesXm8Doc(this)); } set { PreviousLossesIxrerio.Assign(value); } }

		/// <summary>
		/// Excluded from the schema, but otherwise built and assigned like the other child
		/// elements.
		/// </summary>
		[NotNull]
		public SnapShotsDoc TestingSnapShots { [SchemaMethod(ExcludeFromSchema = true)] get { return _testingSnapShots ?? (_testingSnapShots = new SnapShotsDoc(this)); } set { TestingSnapShots.Assign(value); } }

		[NotNull]
		public ProjectSnapshotsDoc ProjectSnapshots { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _projectSnapshots ?? (_projectSnapshots = new ProjectSnapshotsDoc(this)); } set { ProjectSnapshots.Assign(value); } }

		/// <summary>
		/// Has no backing field of its own. It reads and assigns Contacts.Client, which creates the
		/// Contacts wrapper if needed. It is excluded from the schema because the client already
		/// sits under Contacts.
		/// </summary>
		[NotNull]
		public ClientDoc Client { [SchemaMethod(ExcludeFromSchema = true)] get { return Contacts.Client; } set { Contacts.Client.Assign(value); } }

		/// <summary>
		/// Holds all data for QR data
		/// </summary>
		[NotNull]
		public QrDataDoc QrData { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _qrData ?? (_qrData = new QrDataDoc(this)); } set { QrData.Assign(value); } }

		/// <summary>
		/// The estimate's view filter (EST_FILTER): the excluded users, categories and groups that
		/// Ixrerio.Busi.EstimateFilter reads and writes.
		/// </summary>
		[NotNull]
		public EstFilterDoc EstFilter { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)] get { return _estFilter ?? (_estFilter = new EstFilterDoc(this)); } set { EstFilter.Assign(value); } }
#endregion


		#region Referenced Data
		/// <summary>
		/// Forwards to Prm.PriceList, so reading it creates the Prm wrapper if it is absent.
		/// Setting the price list is done through Prm.
		/// </summary>
		[NotNull]
		public string PLCode { [SchemaMethod (ExcludeFromSchema=true)] get { return Prm.PriceList; } }

		public LaborEfficienciesType LaborEfficienciesType { [SchemaMethod(ExcludeFromSchema = true)] get { return Prm.LaborEfficienciesTypeValue; } }

		/// <summary>
		/// Categories, Components and SupportingEvents all read through EmbeddedPL, so they reflect
		/// the price list embedded in this document.
		/// </summary>
		[NotNull]
		public CategoriesDoc Categories { [SchemaMethod(ExcludeFromSchema = true)] get { return EmbeddedPL.Categories; } }

		[NotNull]
		public ComponentsDoc Components { [SchemaMethod(ExcludeFromSchema = true)] get { return EmbeddedPL.Components; } }

		[NotNull]
		public SuppEventsDoc SupportingEvents { [SchemaMethod(ExcludeFromSchema = true)] get { return EmbeddedPL.SupportingEvents; } }
        #endregion

        #region Statistical Data

		/// <summary>
		/// A stored attribute, not worked out here. It changes only when something writes it, so it
		/// can lag behind the document's line items.
		/// </summary>
		public double LastCalculatedGrandTotal {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_LAST_CALCULATED_GRAND_TOTAL); }
			set { Write(ATTR_LAST_CALCULATED_GRAND_TOTAL, value); }
		}

		/// <summary>
		/// Like the grand total, this count is stored as an attribute and is not recomputed by this
		/// class.
		/// </summary>
		public int TotalLineItems {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_TOTAL_LINE_ITEMS); }
			set { Write(ATTR_TOTAL_LINE_ITEMS, value); }
		}

		public bool DontAskMILReprice {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_DONT_ASK_MIL_REPRICE); }
			set { Write(ATTR_DONT_ASK_MIL_REPRICE, value); }
		}

		/// <summary>
		/// Held only in this instance's field and never read from or written to an attribute,
		/// unlike the neighbouring flags, even though its schema attribute names xbool.
		/// </summary>
		bool _allowPre24Versions;
		public bool AllowPre24Versions {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
			get { return _allowPre24Versions; }
			set { _allowPre24Versions = value; }
		}

		/// <summary>
		/// The setter is private, so only code inside ProjectDoc can record the version the
		/// document had.
		/// </summary>
		public string OriginalVersion { [SchemaMethod(ExcludeFromSchema = true)] get; private set; }

		/// <summary>
		/// True whenever OriginalVersion differs from the current Info.Version. It is computed on
		/// each read and not stored.
		/// </summary>
		public bool WasConverted { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, ExcludeFromSchema = true)] get { return OriginalVersion != Info.Version; } }

		[NotNull]
		public MSMImportDoc MSMImport { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _MSMImport ?? (_MSMImport = new MSMImportDoc(this)); } set { MSMImport.Assign(value); } }

		/// <summary>
		/// The property shares its type's name. In new RegionSettingsDoc(this), the name resolves
		/// to the type, and in RegionSettingsDoc.Assign, to the property. AppraisalFormDoc below
		/// follows the same pattern.
		/// </summary>
		[NotNull]
		public RegionSettingsDoc RegionSettingsDoc { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _regionSettingsDoc ?? (_regionSettingsDoc = new RegionSettingsDoc(this)); } set { RegionSettingsDoc.Assign(value); } }

		[NotNull]
		public AppraisalFormDoc AppraisalFormDoc { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { return _appraisalFormDoc ?? (_appraisalFormDoc = new AppraisalFormDoc(this)); } set { AppraisalFormDoc.Assign(value); } }
		#endregion
	}
}
