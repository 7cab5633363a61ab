#region

using System;
using Core.Data;
using Core.Data.Transaction;
using Core.Data.XMLUpdates;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Interface.Shell.ChangeTracker;
using Core.Sys;
using Core.Sys.ScaledXML;
using Settings;
using Sketch.Interface;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Contact.ContactJob.BestPractice;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Update;
using Skt = Sketch.Interface.SketchSetting;

#endregion

namespace Ixrerio.Data.ProjDoc {
	public partial class ProjectDoc: XactDoc {
#region Construction
		public ProjectDoc() : base(TAG_NAME) {
			// The version is set through Info, so building a document also creates its project
			// info child.
			Info.Version = CurrentVersion;
			if(!BuildType.IsEldaVio)
				DoubleZip = true;
			// CustomData points back to this instance, so code reaching the document through the
			// base class can get the ProjectDoc again.
			CustomData = this;
		}

		/// <summary>
		/// The copy constructor does not set the version or DoubleZip; those come from the peer
		/// through the base constructor. Only CustomData is reset so that it points to the new
		/// instance rather than the peer.
		/// </summary>
		public ProjectDoc([NotNull] ProjectDoc peer): base(peer) {
			CustomData = this;
		}

		[SchemaMethod(ExcludeFromSchema = true)]
		protected override XMLTag EleTag => TAG_NAME;
#endregion

#region Manipulation
		[SchemaMethod(ExcludeFromSchema = true)]
		public new bool DoubleZip {
			get { return base.DoubleZip; }
			// Writes are dropped in IsEldaVio builds, so there the stored value stays whatever
			// the base class holds; the constructor follows the same rule.
			set {
				if(!BuildType.IsEldaVio)
					base.DoubleZip = value;
			}
		}

		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Int, Use = SchemaUsage.Optional, ExcludeFromSchema = true)]
		public int ProjectDocID {
			get { return ReadInt(ATTR_PROJECT_DOC_ID); }
			set { Write(ATTR_PROJECT_DOC_ID, value); }
		}

		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.XWDateTime, Use = SchemaUsage.Optional)]
		public XWDateTime LastInProgressDate {
			get { return ReadDateTime(ATTR_LAST_IN_PROGRESS_DATE); }
			set { Write(ATTR_LAST_IN_PROGRESS_DATE, value); }
		}

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ProjInfoDoc Info { get { return _info ?? (_info = new ProjInfoDoc(this)); } set { Info.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public AdmDoc Adm { get { return _adm ?? (_adm = new AdmDoc(this)); } set { Adm.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PrmDoc Prm { get { return _prm ?? (_prm = new PrmDoc(this)); } set { Prm.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ContactsDoc Contacts { get { return _contacts ?? (_contacts = new ContactsDoc(this)); } set { Contacts.Assign(value); } }

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PhasesLevDoc Phases { get { return _phasesLev ?? (_phasesLev = new PhasesLevDoc(this)); } set { Phases.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public GroupingDoc RootGroup {
			get {
				if(_rootGroup == null)
					_rootGroup = new GroupingDoc(this);
				// A fresh or unset root group reads as ID 0; every read forces it to 1, so callers
				// always see the root group with ID 1, even if an assigned value carried 0.
				if(_rootGroup.ID == 0)
					_rootGroup.ID = 1;
				return _rootGroup;
			}
			set { RootGroup.Assign(value); }
		}

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PersonalGroupingDoc PersonalRootGroup {
			get {
				if(_rootPersonalGroup == null)
					_rootPersonalGroup = new PersonalGroupingDoc(this);
				// Same rule as RootGroup: the personal root group is always handed out with ID 1
				// when its stored ID is 0.
				if(_rootPersonalGroup.ID == 0)
					_rootPersonalGroup.ID = 1;
				return _rootPersonalGroup;
			}
			set { PersonalRootGroup.Assign(value); }
		}

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public JewelryQuoteDoc JewelryQuote { 
			get { return _jewelryQuote ?? (_jewelryQuote = new JewelryQuoteDoc(this)); }
			set { JewelryQuote.Assign(value); } 
		}

		public bool JewelryQuoteDocExists() {
			Element node;
			// The path is built from the tag name, so it looks for the element directly under the
			// document rather than through the cached field, which may still be null when the
			// element exists.
			string XPath = "/" + XMLTagStrings.GetTagName(JewelryQuoteDoc.TAG_NAME);
			return GetByPath(XPath , out node);
		}

		public void SetJewelryQuoteDocToNull() {
			// Reading JewelryQuote here creates the child if it was never built, so it can be
			// removed right away. Clearing the field lets the next read build a fresh, empty
			// document.
			RemoveChild(JewelryQuote);
			_jewelryQuote = null;
		}

		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, RequiresReview = true)]
		public bool HasVisitedEstimateStatus {
			get { return ReadBool(ATTR_HAS_VISITED_ESTIMATE_STATUS); }
			set { Write(ATTR_HAS_VISITED_ESTIMATE_STATUS, value); }
		}

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public EmbeddedPLDoc EmbeddedPL { get { return _embPL ?? (_embPL = new EmbeddedPLDoc(this)); } set { EmbeddedPL.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ProjImagesDoc Images { get { return _projImages ?? (_projImages = new ProjImagesDoc(this)); } set { Images.Assign(value); } }

		/// <summary>
		/// The setter builds the child itself rather than reading the property, but the result
		/// matches the other setters: the value is copied into the existing child, which is never
		/// replaced.
		/// </summary>
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public RoofMeasurementsDoc RoofMeasurements { get { return _roofs ?? (_roofs = new RoofMeasurementsDoc(this)); } set { var roofs = _roofs ?? (_roofs = new RoofMeasurementsDoc(this)); roofs.Assign(value); } }

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public SketchUnderlayImagesDoc SketchUnderlayImages { get { return _sketchUnderlayImages ?? (_sketchUnderlayImages = new SketchUnderlayImagesDoc(this)); } set { SketchUnderlayImages.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public AuditEntriesDoc AuditEntries { get { return _auditEntries ?? (_auditEntries = new AuditEntriesDoc(this)); } set { AuditEntries.Assign(value); } }

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public SessionStatsDoc SessionStats { get { return _sessionStats ?? (_sessionStats = new SessionStatsDoc(this)); } set { SessionStats.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public AttachmentsDoc Attachments { get { return _attachments ?? (_attachments = new AttachmentsDoc(this)); } set { Attachments.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public AttachedDocuments AttachedDocs { get { return _attachedDocs ?? (_attachedDocs = new AttachedDocuments(this)); } set { AttachedDocs.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public XNetInfoDoc XNetInfo { get { return _XNetInfo ?? (_XNetInfo = new XNetInfoDoc(this)); } set { XNetInfo.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public QBAccountsDoc QBAccounts { get { return _qbAccounts ?? (_qbAccounts = new QBAccountsDoc(this)); } set { QBAccounts.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PaymentTrackerDoc PaymentTracker { get { return _paymentTracker ?? (_paymentTracker = new PaymentTrackerDoc(this)); } set { PaymentTracker.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public EstChangesDoc EstChanges { get { return _estChanges ?? (_estChanges = new EstChangesDoc(this)); } set { EstChanges.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public LMPayment LMPayment { get { return _lmPayment ?? (_lmPayment = new LMPayment(this)); } set { LMPayment.Assign(value); } }

		[SchemaMethod(ExcludeFromSchema = true)]
		public bool HasLMPayment {
			get {
				// The count is checked first because reading LMPayment would create the child on
				// first access; with no such child this returns false without adding one.
				if (GetChildCountCheckTag(ELE_LM_PAYMENT) == 0) {
					return false;
				}
				// True only when at least one system or manual payment exists; an element holding
				// two empty lists still counts as having no payment.
				return LMPayment.SystemPayment.Count > 0 || LMPayment.ManualPayments.Count > 0;
			}
		}

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ProjWorkOrdersDoc ProjWorkOrders { get { return _projWorkOrders ?? (_projWorkOrders = new ProjWorkOrdersDoc(this)); } set { ProjWorkOrders.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ChecklistDoc Checklist { get { return _checklist ?? (_checklist = new ChecklistDoc(this)); } set { Checklist.Assign(value); } }

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ProjReportColsDoc ProjReportCols { get { return _projReportCols ?? (_projReportCols = new ProjReportColsDoc(this)); } set { ProjReportCols.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ClaimInfoDoc ClaimInfo { get { return _claimInfo ?? (_claimInfo = new ClaimInfoDoc(this)); } set { ClaimInfo.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public XactInfoDoc XactInfo { get { return _xactInfo ?? (_xactInfo = new XactInfoDoc(this)); } set { XactInfo.Assign(value); } }

		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public InspectAuditDoc InspectionAudit { get { return _inspectionAudit ?? (_inspectionAudit = new InspectAuditDoc(this)); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ProjectSetting Setting { get { return _setting ?? (_setting = new ProjectSetting(this)); } set { Setting.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public TagReportDoc TagReport { get { return _tagRpt ?? (_tagRpt = new TagReportDoc(this)); } set { TagReport.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public SFPurchaseOrderDoc SFPurchaseOrder { get { return _sfPODoc ?? (_sfPODoc = new SFPurchaseOrderDoc(this)); } set { SFPurchaseOrder.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public Forty8HrInspection Forty8HrInspectionDoc { get { return _48HrInsp ?? (_48HrInsp = new Forty8HrInspection(this)); } set { Forty8HrInspectionDoc.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public XIDownloadsDoc XIDownloadsDoc { get { return _xiDownloads ?? (_xiDownloads = new XIDownloadsDoc(this)); } set { XIDownloadsDoc.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public CustomItemsDoc CustomItems { get { return _customItems ?? (_customItems = new CustomItemsDoc(this)); } set { CustomItems.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public VendorInvoicesDoc VendorInvoices { get { return _vendorInvoicesDoc ?? (_vendorInvoicesDoc = new VendorInvoicesDoc(this)); } set { VendorInvoices.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public VIRoofsDoc RoofsDoc { get { return _roofsDoc ?? (_roofsDoc = new VIRoofsDoc(this)); } set { RoofsDoc.Assign(value); } }


		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PriceAdjustmentsDoc PriceAdjustments { get { return _priceAdjustments ?? (_priceAdjustments = new PriceAdjustmentsDoc(this)); } set { PriceAdjustments.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public BSCBestPracticesDoc BSCBestPractices { get { return _bscBestPractices ?? (_bscBestPractices = new BSCBestPracticesDoc(this)); } set { BSCBestPractices.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PrevLossesISODoc PreviousLossesISO { get { return _previousLossesISO ?? (_previousLossesISO = new PrevLossesISODoc(this)); } set { PreviousLossesISO.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public PrevLossesXm8Doc PreviousLossesIxrerio { get { return _previousLossesIxrerio ?? (_previousLossesIxrerio = new PrevLossesXm8Doc(this)); } set { PreviousLossesIxrerio.Assign(value); } }

		[NotNull]
		[SchemaMethod(ExcludeFromSchema = true)]
		public SnapShotsDoc TestingSnapShots { get { return _testingSnapShots ?? (_testingSnapShots = new SnapShotsDoc(this)); } set { TestingSnapShots.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public ProjectSnapshotsDoc ProjectSnapshots { get { return _projectSnapshots ?? (_projectSnapshots = new ProjectSnapshotsDoc(this)); } set { ProjectSnapshots.Assign(value); } }

		[NotNull]
		[SchemaMethod(ExcludeFromSchema = true)]
		public ClientDoc Client { get { return Contacts.Client; } set { Contacts.Client.Assign(value); } }

		/// <summary>
		/// Holds all data for QR data
		/// </summary>
		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public QrDataDoc QrData { get { return _qrData ?? (_qrData = new QrDataDoc(this)); } set { QrData.Assign(value); } }
#endregion


		#region Referenced Data
		[NotNull]
		[SchemaMethod (ExcludeFromSchema=true)]
		public string PLCode { get { return Prm.PriceList; } }

		[SchemaMethod(ExcludeFromSchema = true)]
		public LaborEfficienciesType LaborEfficienciesType { get { return Prm.LaborEfficienciesTypeValue; } }

		[NotNull]
		[SchemaMethod(ExcludeFromSchema = true)]
		public CategoriesDoc Categories { get { return EmbeddedPL.Categories; } }

		[NotNull]
		[SchemaMethod(ExcludeFromSchema = true)]
		public ComponentsDoc Components { get { return EmbeddedPL.Components; } }

		[NotNull]
		[SchemaMethod(ExcludeFromSchema = true)]
		public SuppEventsDoc SupportingEvents { get { return EmbeddedPL.SupportingEvents; } }
        #endregion

        #region Statistical Data

        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
		public double LastCalculatedGrandTotal {
			get { return ReadDouble(ATTR_LAST_CALCULATED_GRAND_TOTAL); }
			set { Write(ATTR_LAST_CALCULATED_GRAND_TOTAL, value); }
		}

		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Int, Use = SchemaUsage.Optional, RequiresReview = true)]
		public int TotalLineItems {
			get { return ReadInt(ATTR_TOTAL_LINE_ITEMS); }
			set { Write(ATTR_TOTAL_LINE_ITEMS, value); }
		}

		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, RequiresReview = true)]
		public bool DontAskMILReprice {
			get { return ReadBool(ATTR_DONT_ASK_MIL_REPRICE); }
			set { Write(ATTR_DONT_ASK_MIL_REPRICE, value); }
		}

		/// <summary>
		/// Held only in memory, not as an attribute, so it is not saved with the document.
		/// </summary>
		bool _allowPre24Versions;
		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, ExcludeFromSchema = true)]
		public bool AllowPre24Versions {
			get { return _allowPre24Versions; }
			set { _allowPre24Versions = value; }
		}

		[SchemaMethod(ExcludeFromSchema = true)]
		public string OriginalVersion { get; private set; }

		[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, ExcludeFromSchema = true)]
		public bool WasConverted { get { return OriginalVersion != Info.Version; } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public MSMImportDoc MSMImport { get { return _MSMImport ?? (_MSMImport = new MSMImportDoc(this)); } set { MSMImport.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public RegionSettingsDoc RegionSettingsDoc { get { return _regionSettingsDoc ?? (_regionSettingsDoc = new RegionSettingsDoc(this)); } set { RegionSettingsDoc.Assign(value); } }

		[NotNull]
		[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.Required, RequiresReview = true)]
		public AppraisalFormDoc AppraisalFormDoc { get { return _appraisalFormDoc ?? (_appraisalFormDoc = new AppraisalFormDoc(this)); } set { AppraisalFormDoc.Assign(value); } }
		#endregion
	}
}
