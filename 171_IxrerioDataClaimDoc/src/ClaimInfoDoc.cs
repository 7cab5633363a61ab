/*
 * Wraps the CLAIM_INFO XML element of a claim and gives typed access to its attributes, its notes
 * and the form and report sub-documents stored beneath it. Each form is reached through a property
 * whose getter builds a wrapper on first use, passes this object as parent, and caches it in a
 * private field. DestroySubElements resets those caches, so later reads build new wrappers. The
 * Has... checks look for a child element by tag, and three of them also require a non-empty report
 * date. Explicit interface members forward to the public properties, converting XWDateTime values
 * to and from System.DateTime.
 */
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ClaimInfoDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc
    {
        /// <summary>
        /// Each explicit member of the claim-info interface forwards to the public property of the
        /// same name. A caller working only through the interface still triggers the lazy creation
        /// and caching of the form wrapper on first read, exactly as a direct caller would.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IActivitiesDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.Activities { get { return Activities; } }
        Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.AddlLivingExpenses { get { return AddlLivingExpenses; } }
        Jalterel.Core.Project.ClaimDoc.IAdminInfoDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.AdminInfo { get { return AdminInfo; } }
        Jalterel.Core.Project.ClaimDoc.IAgreedAppReportDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.AgreedAppReport { get { return AgreedAppReport; } }
        Jalterel.Core.Project.ClaimDoc.IAppraisalPlusDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.AppraisalPlus { get { return AppraisalPlus; } }
        Jalterel.Core.Project.ClaimDoc.IAppraisalRecapDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.AppraisalRecap { get { return AppraisalRecap; } }
        Jalterel.Core.Project.ClaimDoc.IAssignmentReferralDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.AssignmentReferral { get { return AssignmentReferral; } }
        Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.BillingSheet { get { return BillingSheet; } }
        Jalterel.Core.Project.ClaimDoc.IBuildingWksDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.BuildingWks { get { return BuildingWks; } }
        Jalterel.Core.Project.ClaimDoc.ICauseOfLossDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.CauseOfLoss { get { return CauseOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IContactLetterDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ContactLetter { get { return ContactLetter; } }
        Jalterel.Core.Project.ClaimDoc.IContentsWksDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ContentsWks { get { return ContentsWks; } }
        /// <summary>
        /// Interface date members translate between System.DateTime and XWDateTime. The getter
        /// returns the wrapped value's DateTime. The setter builds a new XWDateTime with
        /// SaveFormat.DateTime and stores it through the public property, so setting DateClosed
        /// here writes the closed attribute.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.DateClaimModified { get { return DateClaimModified.DateTime; } set { DateClaimModified = new XWDateTime(value, SaveFormat.DateTime); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.DateClaimUploaded { get { return DateClaimUploaded.DateTime; } set { DateClaimUploaded = new XWDateTime(value, SaveFormat.DateTime); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.DateClosed { get { return DateClosed.DateTime; } set { DateClosed = new XWDateTime(value, SaveFormat.DateTime); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.DateCreated { get { return DateCreated.DateTime; } set { DateCreated = new XWDateTime(value, SaveFormat.DateTime); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.DateLastModified { get { return DateLastModified.DateTime; } set { DateLastModified = new XWDateTime(value, SaveFormat.DateTime); } }
        /// <summary>
        /// The interface's Daycard maps to the EvvezoDayCardDoc wrapper cached in _dayCard; the
        /// interface type differs from the concrete type only by the leading I.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IEvvezoDayCardDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.Daycard { get { return Daycard; } }
        Jalterel.Core.Project.ClaimDoc.IEvvezoACVProofOfLossDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.EvvezoACVProofOfLoss { get { return EvvezoACVProofOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IFinalRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.FinalRpt { get { return FinalRpt; } }
        Jalterel.Core.Project.ClaimDoc.IGenACVProofOfLossDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.GenACVProofOfLoss { get { return GenACVProofOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.GeneralLossRpt { get { return GeneralLossRpt; } }
        Jalterel.Core.Project.ClaimDoc.IICCAdjusterReportDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ICCAdjusterReport { get { return ICCAdjusterReport; } }
        Jalterel.Core.Project.ClaimDoc.IInsuredCorrespondenceDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.InsuredCorrespondence { get { return InsuredCorrespondence; } }
        Jalterel.Core.Project.ClaimDoc.ILossInfoDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.LossInfo { get { return LossInfo; } }
        Jalterel.Core.Project.ClaimDoc.ILossRecapDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.LossRecap { get { return LossRecap; } }
        Jalterel.Core.Project.ClaimDoc.IMobileHomeWorksheetDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.MobileHomeWorksheet { get { return MobileHomeWorksheet; } }
        Jalterel.Core.Project.ClaimDoc.INarrativeRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.NarrativeRpt { get { return NarrativeRpt; } }
        Jalterel.Core.Project.ClaimDoc.INoticeOfLossDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.NoticeOfLoss { get { return NoticeOfLoss; } }
        /// <summary>
        /// Backed by the lazily created PrelimDmgAssessment property, whose element
        /// HasPreliminaryDmgRun tests for.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IPrelimDmgAssessmentDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.PrelimDmgAssessment { get { return PrelimDmgAssessment; } }
        // PrelimDamageAssessmentDoc is written against Core.Sys.XactDocs' XactDocMultiple and stays out of
        // this build (see the project file).
        Jalterel.Core.Project.ClaimDoc.IPrelimDamageAssessmentDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.PrelimDamageAssessment { get { throw new System.NotSupportedException("PrelimDamageAssessmentDoc is not built"); } }
        Jalterel.Core.Project.ClaimDoc.IPreliminaryRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.PreliminaryRpt { get { return PreliminaryRpt; } }
        Jalterel.Core.Project.ClaimDoc.IProgressRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ProgressRpt { get { return ProgressRpt; } }
        /// <summary>
        /// ProofOfLoss hands out the CombinedProofOfLoss wrapper; its presence is tested by
        /// HasCombinedProofOfLoss rather than by a method ending in Run.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.ICombinedProofOfLoss Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ProofOfLoss { get { return ProofOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IPropertyAdjTransDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.PropertyAdjTrans { get { return PropertyAdjTrans; } }
        Jalterel.Core.Project.ClaimDoc.IPropertyReportDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.PropertyReport { get { return PropertyReport; } }
        Jalterel.Core.Project.ClaimDoc.IRCVProofOfLossDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.RCVProofOfLoss { get { return RCVProofOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IReinspectionPlusDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ReinspectionPlus { get { return ReinspectionPlus; } }
        Jalterel.Core.Project.ClaimDoc.IReplacementCostRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ReplacementCostRpt { get { return ReplacementCostRpt; } }
        Jalterel.Core.Project.ClaimDoc.IServiceHistoryDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.ServiceHistory { get { return ServiceHistory; } }
        /// <summary>
        /// StatementOfLoss and StatementOfLossInfo are different forms: the first returns the
        /// StatementOfLossRptDoc cached in _statementDoc, the second the StatementOfLossDoc cached
        /// in _solDoc.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.StatementOfLoss { get { return StatementOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IStatementOfLossDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.StatementOfLossInfo { get { return StatementOfLossInfo; } }
        Jalterel.Core.Project.ClaimDoc.ITagRptDoc Jalterel.Core.Project.ClaimDoc.IClaimInfoDoc.TagRpt { get { return TagRpt; } }

        // ********************************* XML tag names **********************************
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CLAIM_INFO");
        /// <summary>
        /// Attribute names of the CLAIM_INFO element, resolved once through XMLTagStrings when the
        /// type is initialised. Each is used below by the property or method that reads or writes
        /// that attribute, for example claimModified by DateClaimModified.
        /// </summary>
        internal static readonly XMLTag ATTR_CLAIM_MODIFIED = XMLTagStrings.GetTag("claimModified");
        internal static readonly XMLTag ATTR_CLAIM_UPLOADED = XMLTagStrings.GetTag("claimUploaded");
        internal static readonly XMLTag ATTR_CLOSED = XMLTagStrings.GetTag("closed");
        internal static readonly XMLTag ATTR_COMPANY_HDR = XMLTagStrings.GetTag("companyHeader");
        internal static readonly XMLTag ATTR_CREATED = XMLTagStrings.GetTag("created");
        internal static readonly XMLTag ATTR_FILE_NOTES = XMLTagStrings.GetTag("fileNotes");
        internal static readonly XMLTag ATTR_MODIFIED = XMLTagStrings.GetTag("lastModified");
        internal static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");
        internal static readonly XMLTag ATTR_ADMIN_SCREEN_RUN = XMLTagStrings.GetTag("adminScreenRun");
        internal static readonly XMLTag ATTR_AUTO_UPDATE_CM = XMLTagStrings.GetTag("autoUpdateCM");
        internal static readonly XMLTag ATTR_AUTO_UPDATE_LOSS_RECAP = XMLTagStrings.GetTag("autoUpdateLossRecap");
        internal static readonly XMLTag ATTR_USE_NEW_FLOOD_FORM_UI = XMLTagStrings.GetTag("useNewFloodFormUI");
        /// <summary>
        /// printNFIPHeader and printFormNumber are written with WriteEmptyIsSig rather than Write,
        /// and read back only through GetPrintNFIPHeader and GetPrintFormNumber, because their
        /// properties have no getter.
        /// </summary>
        internal static readonly XMLTag ATTR_PRINT_NFIP_HEADER = XMLTagStrings.GetTag("printNFIPHeader");
        internal static readonly XMLTag ATTR_PRINT_FORM_NUMBER = XMLTagStrings.GetTag("printFormNumber");

        // Elements
        internal static readonly XMLTag ELE_NOTES = XMLTagStrings.GetTag("NOTES");

        #region --- Data Members for Forms ---

        /// <summary>
        /// Cached form wrappers. Each field starts null, is filled by its property getter on first
        /// read with this object as parent, and is set back to null by DestroySubElements.
        /// </summary>
        ActivitiesDoc _activitiesDoc;
        AddlLivingExpDoc _addlLivingExpDoc;
        AppraisalPlusDoc _appraisalPlusDoc;
        AppraisalRecapDoc _appraisalRecapDoc;
        AssignmentReferralDoc _assignmentReferralDoc;
        /// <summary>
        /// Field names do not always follow property names: _billingDoc backs BillingSheet, _solDoc
        /// backs StatementOfLossInfo, _statementDoc backs StatementOfLoss, and _combinedProofOfLoss
        /// backs ProofOfLoss.
        /// </summary>
        BillingSheetDoc _billingDoc;
        AgreedAppReportDoc _agreedAppReport;
        PropertyReportDoc _propertyReport;
        InsuredCorrespondenceDoc _insuredCorr;
        BuildingWksDoc _buildingDoc;
        CauseOfLossDoc _causeDoc;
        ContentsWksDoc _contentsDoc;
        EvvezoACVProofOfLossDoc _evvezoACVProofDoc;
        FinalRptDoc _finalDoc;
        CombinedProofOfLoss _combinedProofOfLoss;
        GenACVProofOfLossDoc _genACVProofDoc;
        GeneralLossRptDoc _generalDoc;
        LossInfoDoc _lossDoc;
        NarrativeRptDoc _narrativeDoc;
        NoticeOfLossDoc _noticeDoc;
        PreliminaryRptDoc _preliminaryDoc;
        ProgressRptDoc _progressRptDoc;
        PropertyAdjTransDoc _propAdjTransDoc;
        RCVProofOfLossDoc _rcvProofOfLossDoc;
        ReplacementCostRptDoc _replacementDoc;
        ServiceHistoryDoc _servHistDoc;
        StatementOfLossRptDoc _statementDoc;
        TagRptDoc _tagDoc;
        AdminInfoDoc _adminDoc;
        LossRecapDoc _lossRecapDoc;
        ReinspectionPlusDoc _reinspectionPlus;
        EvvezoDayCardDoc _dayCard;
        StatementOfLossDoc _solDoc;
        ContactLetterDoc _contactLetterDoc;
        ICCAdjusterReportDoc _iccAdjusterReport;
        MobileHomeWorksheetDoc _mobileHomeWorksheet;
        PrelimDmgAssessmentDoc _prelimDmgAssessment;

        #endregion --- Data Members for Forms ---

        #region --- Constructors ---

        /// <summary>
        /// Creates a CLAIM_INFO element without a parent argument; TAG_ID is the same tag that
        /// EleTag reports.
        /// </summary>
        public ClaimInfoDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Builds from an existing ClaimInfoDoc through the base peer constructor. The form cache
        /// fields of the new object start null, so its wrappers are created afresh on first access
        /// rather than taken from the peer's fields.
        /// </summary>
        public ClaimInfoDoc([NotNull]ClaimInfoDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Attaches a new CLAIM_INFO element under parent, the same way each form getter below
        /// passes this object into the constructor of the form it creates.
        /// </summary>
        public ClaimInfoDoc([NotNull]XactDoc parent)
            : base(parent, TAG_ID) { }

        #endregion --- Constructors ---

        /// <summary>
        /// Clears every cached form wrapper declared in the data-member region, so the next read of
        /// any form property constructs a new wrapper. A field added to that region must also be
        /// cleared here, or its old wrapper would still be returned after the reset.
        /// </summary>
        protected override void DestroySubElements()
        {
            _activitiesDoc = null;
            _addlLivingExpDoc = null;
            _appraisalPlusDoc = null;
            _appraisalRecapDoc = null;
            _assignmentReferralDoc = null;
            _billingDoc = null;
            _buildingDoc = null;
            _causeDoc = null;
            _combinedProofOfLoss = null;
            _contentsDoc = null;
            _evvezoACVProofDoc = null;
            _finalDoc = null;
            _genACVProofDoc = null;
            _generalDoc = null;
            _iccAdjusterReport = null;
            _lossDoc = null;
            _narrativeDoc = null;
            _noticeDoc = null;
            _mobileHomeWorksheet = null;
            _preliminaryDoc = null;
            _progressRptDoc = null;
            _propAdjTransDoc = null;
            _rcvProofOfLossDoc = null;
            _replacementDoc = null;
            _servHistDoc = null;
            _statementDoc = null;
            _tagDoc = null;
            _adminDoc = null;
            _lossRecapDoc = null;
            _reinspectionPlus = null;
            _dayCard = null;
            _solDoc = null;
            _contactLetterDoc = null;
            _agreedAppReport = null;
            _propertyReport = null;
            _insuredCorr = null;
            _prelimDmgAssessment = null;
        }

        /// <summary>
        /// Returns true when GetChildCountCheckTag reports at least one child for tag. It does not
        /// read or fill any cached wrapper field, so the Has... checks can run on a claim whose
        /// forms were never opened through their properties.
        /// </summary>
        public bool DoesElementExist(XMLTag tag)
        {
            return GetChildCountCheckTag(tag) > 0;
        }

        /// <summary>
        /// Existence-only checks like this one treat a form as run as soon as its element is
        /// present, whatever it contains.
        /// </summary>
        public bool HasBillingSheetRun() { return DoesElementExist(BillingSheetDoc.TAG_NAME); }

        /// <summary>
        /// Requires both the element and a non-empty ReportDate. The &amp;&amp; short-circuits, so
        /// the BuildingWks getter, which creates and caches a wrapper, is reached only when the
        /// element already exists. Example: an element whose report date is empty gives false; no
        /// element gives false without touching _buildingDoc.
        /// </summary>
        public bool HasBuildingWksRun() { return (DoesElementExist(BuildingWksDoc.TAG_NAME) && !XWDateTime.IsNullOrEmpty(BuildingWks.ReportDate)); }

        public bool HasCauseOfLossRun() { return DoesElementExist(CauseOfLossDoc.TAG_NAME); }

        public bool HasContentsWksRun() { return DoesElementExist(ContentsWksDoc.TAG_NAME); }

        /// <summary>
        /// Same two-part rule as HasBuildingWksRun, reading FinalRpt.ReportDate only after the
        /// element is found.
        /// </summary>
        public bool HasFinalRptRun() { return (DoesElementExist(FinalRptDoc.TAG_NAME) && !XWDateTime.IsNullOrEmpty(FinalRpt.ReportDate)); }

        public bool HasGeneralLossRptRun() { return DoesElementExist(GeneralLossRptDoc.TAG_NAME); }

        public bool HasLossRecapRun() { return DoesElementExist(LossRecapDoc.TAG_NAME); }

        public bool HasNarrativeRptRun() { return DoesElementExist(NarrativeRptDoc.TAG_NAME); }

        public bool HasNoticeOfLossRun() { return DoesElementExist(NoticeOfLossDoc.TAG_NAME); }

        /// <summary>
        /// Same two-part rule, using PreliminaryRpt.ReportDate. HasPreliminaryDmgRun below is a
        /// separate existence-only check on a different form.
        /// </summary>
        public bool HasPreliminaryRptRun() { return (DoesElementExist(PreliminaryRptDoc.TAG_NAME) && !XWDateTime.IsNullOrEmpty(PreliminaryRpt.ReportDate)); }

        public bool HasPreliminaryDmgRun() { return (DoesElementExist(PrelimDmgAssessmentDoc.TAG_NAME)); }

        /// <summary>
        /// Uses CombinedProofOfLoss.TAG_ID rather than a TAG_NAME field, as HasMobileHomeWorksheet
        /// does with MobileHomeWorksheetDoc.TAG_ID. The tag passed here has to be the one that form
        /// writes, or the check returns false for a form that is present.
        /// </summary>
        public bool HasCombinedProofOfLoss() { return DoesElementExist(CombinedProofOfLoss.TAG_ID); }

        public bool HasICCAdjusterReport() { return DoesElementExist(ICCAdjusterReportDoc.TAG_NAME); }

        public bool HasMobileHomeWorksheet() { return DoesElementExist(MobileHomeWorksheetDoc.TAG_ID); }

        public bool HasEvvezoACVProofOfLossRun() { return DoesElementExist(EvvezoACVProofOfLossDoc.TAG_NAME); }

        public bool HasPropertyAdjTransRun() { return DoesElementExist(PropertyAdjTransDoc.TAG_NAME); }

        public bool HasReplacementCostRptRun() { return DoesElementExist(ReplacementCostRptDoc.TAG_NAME); }

        public bool HasContactLetterRun() { return DoesElementExist(ContactLetterDoc.TAG_NAME); }

        /// <summary>
        /// These are child-element tests. HasAdminScreenRun, by contrast, is a stored boolean
        /// attribute that must be written explicitly.
        /// </summary>
        public bool HasPropertyReportRun() { return DoesElementExist(PropertyReportDoc.TAG_NAME); }


        /// <summary>
        /// Reports TAG_ID as this element's tag, matching the tag passed to the parameterless and
        /// parent constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return (TAG_ID); } }


        #region --- Attributes ---

        /// <summary>
        /// Reads the header flag, but first seeds a missing attribute with isFemaFlood through the
        /// PrintNFIPHeader setter, so this read can change the document. Example: with no attribute
        /// and isFemaFlood false, the setter writes false and cascades, also writing false to the
        /// form-number attribute; the method then returns false.
        /// </summary>
        public bool GetPrintNFIPHeader(bool isFemaFlood)
        {
            if (!AttributeExists(ATTR_PRINT_NFIP_HEADER))
            {
                PrintNFIPHeader = isFemaFlood;
            }
            return (ReadBool(ATTR_PRINT_NFIP_HEADER));
        }

        /// <summary>
        /// Same seed-then-read pattern for the form-number flag, except that seeding here never
        /// touches the header flag. Once GetPrintNFIPHeader(false) has cascaded, the form-number
        /// attribute exists, so a later GetPrintFormNumber(true) returns false instead of seeding
        /// true.
        /// </summary>
        public bool GetPrintFormNumber(bool isFemaFlood)
        {
            if (!AttributeExists(ATTR_PRINT_FORM_NUMBER))
            {
                PrintFormNumber = isFemaFlood;
            }
            return (ReadBool(ATTR_PRINT_FORM_NUMBER));
        }

        ///<Summary>
        ///<para>Automatically updates the Content Mitigation forms when set to TRUE</para>
        ///<para>If set to FALSE, the forms must be manually updated by using the Contents Wks tool</para>
        ///<para>This is a safety property to keep the estimator from having to manually remove all the records that
        ///where updated when the forms where just opened to be viewed (not intending to be changed)</para>
        ///</Summary>
        public bool AutoUpdateCM
        {
            // Plain read and write of the autoUpdateCM attribute. Nothing in this class acts on
            // the value; it is only stored here.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadBool(ATTR_AUTO_UPDATE_CM)); }
            set { Write(ATTR_AUTO_UPDATE_CM, value); }
        }

        ///<Summary>
        ///<para>Automatically updates the Loss Recap forms when set to TRUE</para>
        ///<para>If set to FALSE, the forms must be manually updated by using the Loss Recap tool</para>
        ///<para>This is a safety property to keep the estimator from having to manually remove all the records that
        ///where updated when the forms where just opened to be viewed (not intending to be changed)</para>
        ///</Summary>
        public bool AutoUpdateLossRecap
        {
            // Stored under its own attribute like AutoUpdateCM and independent of it. Nothing in
            // this class reads it to update the LossRecap wrapper.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadBool(ATTR_AUTO_UPDATE_LOSS_RECAP)); }
            set { Write(ATTR_AUTO_UPDATE_LOSS_RECAP, value); }
        }

        #endregion --- Attributes ---

        #region --- Sub Elements ---

        /// <summary>
        /// Activities for the claim
        /// </summary>
        [NotNull]
        public ActivitiesDoc Activities
        {
            // Recurrance.ZeroToOne declares the form as an optional child that appears at most
            // once, which fits the single cached wrapper each form has here.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // The first read creates the wrapper with this object as parent and caches it.
                // Later reads return that same instance until DestroySubElements clears the field.
                // Every form property below follows this pattern.
                if (_activitiesDoc.IsNull())
                {
                    _activitiesDoc = new ActivitiesDoc(this);
                }
                return (_activitiesDoc);
            }
            set
            {
                // The setter does not replace the cached reference. It goes through the getter,
                // creating the wrapper if needed, and calls Assign on it with value, so references
                // handed out earlier remain the instance in use.
                Activities.Assign(value);
            }
        }

        /// <summary>
        /// Day Card
        /// </summary>
        [NotNull]
        public EvvezoDayCardDoc Daycard
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_dayCard.IsNull())
                {
                    _dayCard = new EvvezoDayCardDoc(this);
                }
                return (_dayCard);
            }
            set
            {
                Daycard.Assign(value);
            }
        }

        /// <summary>
        /// Additional Living Expenses Spreadsheet
        /// </summary>
        [NotNull]
        public AddlLivingExpDoc AddlLivingExpenses
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_addlLivingExpDoc.IsNull())
                {
                    _addlLivingExpDoc = new AddlLivingExpDoc(this);
                }
                return (_addlLivingExpDoc);
            }
            set
            {
                AddlLivingExpenses.Assign(value);
            }
        }

        /// <summary>
        /// Appraisal Plus Form
        /// </summary>
        [NotNull]
        public AppraisalPlusDoc AppraisalPlus
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_appraisalPlusDoc.IsNull())
                {
                    _appraisalPlusDoc = new AppraisalPlusDoc(this);
                }
                return (_appraisalPlusDoc);
            }
            set
            {
                AppraisalPlus.Assign(value);
            }
        }

        /// <summary>
        /// Appraisal Recap Spreadsheet
        /// </summary>
        [NotNull]
        public AppraisalRecapDoc AppraisalRecap
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_appraisalRecapDoc.IsNull())
                {
                    _appraisalRecapDoc = new AppraisalRecapDoc(this);
                }
                return (_appraisalRecapDoc);
            }
            set
            {
                AppraisalRecap.Assign(value);
            }
        }

        /// <summary>
        /// Assignment / Referral Form
        /// </summary>
        [NotNull]
        public AssignmentReferralDoc AssignmentReferral
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_assignmentReferralDoc.IsNull())
                {
                    _assignmentReferralDoc = new AssignmentReferralDoc(this);
                }
                return (_assignmentReferralDoc);
            }
            set
            {
                AssignmentReferral.Assign(value);
            }
        }

        /// <summary>
        /// Billing Sheet Form
        /// </summary>
        [NotNull]
        public BillingSheetDoc BillingSheet
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_billingDoc.IsNull())
                {
                    _billingDoc = new BillingSheetDoc(this);
                }
                return (_billingDoc);
            }
            set
            {
                BillingSheet.Assign(value);
            }
        }

        /// <summary>
        /// Building Worksheet Form
        /// </summary>
        [NotNull]
        public BuildingWksDoc BuildingWks
        {
            // HasBuildingWksRun reads ReportDate through this getter, so a check on a claim that
            // has the element leaves a cached wrapper behind in _buildingDoc.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_buildingDoc.IsNull())
                {
                    _buildingDoc = new BuildingWksDoc(this);
                }
                return (_buildingDoc);
            }
            set
            {
                BuildingWks.Assign(value);
            }
        }

        /// <summary>
        /// Cause of Loss Report
        /// </summary>
        [NotNull]
        public CauseOfLossDoc CauseOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_causeDoc.IsNull())
                {
                    _causeDoc = new CauseOfLossDoc(this);
                }
                return (_causeDoc);
            }
            set
            {
                CauseOfLoss.Assign(value);
            }
        }

        /// <summary>
        /// Contents Worksheet Form
        /// </summary>
        [NotNull]
        public ContentsWksDoc ContentsWks
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_contentsDoc.IsNull())
                {
                    _contentsDoc = new ContentsWksDoc(this);
                }
                return (_contentsDoc);
            }
            set
            {
                ContentsWks.Assign(value);
            }
        }

        /// <summary>
        /// Actual Cash Value Proof Of Loss Form
        /// </summary>
        [NotNull]
        public EvvezoACVProofOfLossDoc EvvezoACVProofOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_evvezoACVProofDoc.IsNull())
                {
                    _evvezoACVProofDoc = new EvvezoACVProofOfLossDoc(this);
                }
                return (_evvezoACVProofDoc);
            }
            set
            {
                EvvezoACVProofOfLoss.Assign(value);
            }
        }

        #region --- Claim Info Attributes ---

        /// <summary>
        /// Company header
        /// </summary>
        [NotNull]
        public string CompanyHeader
        {
            // CompanyHeader, UserID and the date properties are attributes of this element itself,
            // read and written directly rather than through a cached child wrapper.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadString(ATTR_COMPANY_HDR)); }
            set { Write(ATTR_COMPANY_HDR, value); }
        }


        /// <summary>
        /// Date file was created
        /// </summary>
        [NotNull]
        public XWDateTime DateCreated
        {
            // Date attributes come back as XWDateTime. The interface members convert them to
            // System.DateTime and store with SaveFormat.DateTime, while this setter writes the
            // XWDateTime exactly as given.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadDateTime(ATTR_CREATED)); }
            set { Write(ATTR_CREATED, value); }
        }


        // The date the claim info was modified
        [NotNull]
        public XWDateTime DateClaimModified
        {
            // DateClaimModified (claimModified) and DateLastModified (lastModified) are separate
            // attributes; writing one does not update the other here.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadDateTime(ATTR_CLAIM_MODIFIED)); }
            set { Write(ATTR_CLAIM_MODIFIED, value); }
        }

        // The date the claim info was last uploaded
        [NotNull]
        public XWDateTime DateClaimUploaded
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadDateTime(ATTR_CLAIM_UPLOADED)); }
            set { Write(ATTR_CLAIM_UPLOADED, value); }
        }

        /// <summary>
        /// Date Closed
        /// </summary>
        [NotNull]
        public XWDateTime DateClosed
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadDateTime(ATTR_CLOSED)); }
            set { Write(ATTR_CLOSED, value); }
        }

        /// <summary>
        /// Date Last Modified
        /// </summary>
        [NotNull]
        public XWDateTime DateLastModified
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadDateTime(ATTR_MODIFIED)); }
            set { Write(ATTR_MODIFIED, value); }
        }

        #region -- Notes --

        [NotNull]
        public string FileNotes
        {
            // Read and written as editor text under the fileNotes tag. Notes, under the NOTES
            // element, is stored separately, and the two do not share content.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return (ReadEditorText(ATTR_FILE_NOTES)); }
            set { WriteEditorText(ATTR_FILE_NOTES, value); }
        }

        #endregion -- Notes --

        #endregion

        /// <summary>
        /// Final Report Form
        /// </summary>
        [NotNull]
        public FinalRptDoc FinalRpt
        {
            // HasFinalRptRun reaches this getter only after finding the element, in order to read
            // ReportDate.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_finalDoc.IsNull())
                {
                    _finalDoc = new FinalRptDoc(this);
                }
                return (_finalDoc);
            }
            set
            {
                FinalRpt.Assign(value);
            }
        }

        /// <summary>
        /// Flag to indicate if the new FEMA Flood form UI should be displayed.
        /// </summary>
        public bool UseNewFloodFormUI
        {
            // A plain boolean attribute with no side effects in this class, unlike the two print
            // flags below.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadBool(ATTR_USE_NEW_FLOOD_FORM_UI)); }
            set { Write(ATTR_USE_NEW_FLOOD_FORM_UI, value); }
        }

        /// <summary>
        /// Print the NFIP header; turning it off also turns off the form number
        /// </summary>
        public bool PrintNFIPHeader
        {
            // Set-only property. Reading goes through GetPrintNFIPHeader, which supplies
            // isFemaFlood as the value when the attribute is absent.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            set
            {
                WriteEmptyIsSig(ATTR_PRINT_NFIP_HEADER, value);

                // Turning the header off forces the form number off too; turning it on leaves the
                // form-number attribute as it was. Example: setting the header to true and then
                // false leaves false in both attributes.
                if (value == false)
                {
                    PrintFormNumber = false;
                }
            }
        }

        /// <summary>
        /// Print the form number
        /// </summary>
        public bool PrintFormNumber
        {
            // Set-only. Writing this never changes the header flag, so header off with form number
            // on is reachable by setting the header first and the form number afterward; the
            // reverse order would cascade the form number back to false.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            set
            {
                WriteEmptyIsSig(ATTR_PRINT_FORM_NUMBER, value);
            }
        }

        /// <summary>
        /// Combined Proof Of Loss Report
        /// </summary>
        [NotNull]
        public CombinedProofOfLoss ProofOfLoss
        {
            // Lazily caches a CombinedProofOfLoss in _combinedProofOfLoss, following the same
            // getter pattern as the other forms.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_combinedProofOfLoss.IsNull())
                {
                    _combinedProofOfLoss = new CombinedProofOfLoss(this);
                }
                return (_combinedProofOfLoss);
            }
            set
            {
                ProofOfLoss.Assign(value);
            }
        }

        /// <summary>
        /// Actual Cash Value Proof Of Loss form
        /// </summary>
        [NotNull]
        public GenACVProofOfLossDoc GenACVProofOfLoss
        {
            // GenACVProofOfLoss, EvvezoACVProofOfLoss and RCVProofOfLoss are distinct forms with
            // separate cache fields; none of their getters or setters reads or writes another.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_genACVProofDoc.IsNull())
                {
                    _genACVProofDoc = new GenACVProofOfLossDoc(this);
                }
                return (_genACVProofDoc);
            }
            set
            {
                GenACVProofOfLoss.Assign(value);
            }
        }

        /// <summary>
        /// General Loss Report
        /// </summary>
        [NotNull]
        public GeneralLossRptDoc GeneralLossRpt
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_generalDoc.IsNull())
                {
                    _generalDoc = new GeneralLossRptDoc(this);
                }
                return (_generalDoc);
            }
            set
            {
                GeneralLossRpt.Assign(value);
            }
        }

        /// <summary>
        /// Loss Information
        /// </summary>
        [NotNull]
        public LossInfoDoc LossInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_lossDoc.IsNull())
                {
                    _lossDoc = new LossInfoDoc(this);
                }
                return (_lossDoc);
            }
            set
            {
                LossInfo.Assign(value);
            }
        }

        /// <summary>
        /// Narrative Report
        /// </summary>
        [NotNull]
        public NarrativeRptDoc NarrativeRpt
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_narrativeDoc.IsNull())
                {
                    _narrativeDoc = new NarrativeRptDoc(this);
                }
                return (_narrativeDoc);
            }
            set
            {
                NarrativeRpt.Assign(value);
            }
        }

        /// <summary>
        /// SubElement NOTES Content
        /// </summary>
        [NotNull]
        public string Notes
        {
            // Kept in the NOTES child element and handled with editor-text reads and writes, not
            // with ReadString like the string attributes.
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return (ReadEditorText(ELE_NOTES)); }
            set { WriteEditorText(ELE_NOTES, value); }
        }

        /// <summary>
        /// Notice Of Loss Form
        /// </summary>
        [NotNull]
        public NoticeOfLossDoc NoticeOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_noticeDoc.IsNull())
                {
                    _noticeDoc = new NoticeOfLossDoc(this);
                }
                return (_noticeDoc);
            }
            set
            {
                NoticeOfLoss.Assign(value);
            }
        }

        /// <summary>
        /// Preliminary Estimate Report
        /// </summary>
        [NotNull]
        public PreliminaryRptDoc PreliminaryRpt
        {
            // HasPreliminaryRptRun reads ReportDate through this getter once the element is known
            // to exist, which creates this wrapper as a side effect.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_preliminaryDoc.IsNull())
                {
                    _preliminaryDoc = new PreliminaryRptDoc(this);
                }
                return (_preliminaryDoc);
            }
            set
            {
                PreliminaryRpt.Assign(value);
            }
        }

        /// <summary>
        /// Progress Report
        /// </summary>
        [NotNull]
        public ProgressRptDoc ProgressRpt
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_progressRptDoc.IsNull())
                {
                    _progressRptDoc = new ProgressRptDoc(this);
                }
                return (_progressRptDoc);
            }
            set
            {
                ProgressRpt.Assign(value);
            }
        }

        /// <summary>
        /// Property Adjustment Transmittal
        /// </summary>
        [NotNull]
        public PropertyAdjTransDoc PropertyAdjTrans
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_propAdjTransDoc.IsNull())
                {
                    _propAdjTransDoc = new PropertyAdjTransDoc(this);
                }
                return (_propAdjTransDoc);
            }
            set
            {
                PropertyAdjTrans.Assign(value);
            }
        }

        /// <summary>
        /// Replacement Cost Report
        /// </summary>
        [NotNull]
        public ReplacementCostRptDoc ReplacementCostRpt
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_replacementDoc.IsNull())
                {
                    _replacementDoc = new ReplacementCostRptDoc(this);
                }
                return (_replacementDoc);
            }
            set
            {
                ReplacementCostRpt.Assign(value);
            }
        }

        /// <summary>
        /// Actual Cash Value(RCV - Recoverable) form
        /// </summary>
        [NotNull]
        public RCVProofOfLossDoc RCVProofOfLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_rcvProofOfLossDoc.IsNull())
                {
                    _rcvProofOfLossDoc = new RCVProofOfLossDoc(this);
                }
                return (_rcvProofOfLossDoc);
            }
            set
            {
                RCVProofOfLoss.Assign(value);
            }
        }

        /// <summary>
        /// Service History Report
        /// </summary>
        [NotNull]
        public ServiceHistoryDoc ServiceHistory
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_servHistDoc.IsNull())
                {
                    _servHistDoc = new ServiceHistoryDoc(this);
                }
                return (_servHistDoc);
            }
            set
            {
                ServiceHistory.Assign(value);
            }
        }

        /// <summary>
        /// Statement Of Loss Report
        /// </summary>
        [NotNull]
        public StatementOfLossRptDoc StatementOfLoss
        {
            // Cached in _statementDoc and distinct from StatementOfLossInfo.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_statementDoc.IsNull())
                {
                    _statementDoc = new StatementOfLossRptDoc(this);
                }
                return (_statementDoc);
            }
            set
            {
                StatementOfLoss.Assign(value);
            }
        }

        /// <summary>
        /// Tag Report Spreadsheet
        /// </summary>
        [NotNull]
        public TagRptDoc TagRpt
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_tagDoc.IsNull())
                {
                    _tagDoc = new TagRptDoc(this);
                }
                return (_tagDoc);
            }
            set
            {
                TagRpt.Assign(value);
            }
        }

        /// <summary>
        /// Claim Worker's ID
        /// </summary>
        [NotNull]
        public string UserID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadString(ATTR_USER_ID)); }
            set { Write(ATTR_USER_ID, value); }
        }

        /// <summary>
        /// Admin Screen Spreadsheet
        /// </summary>
        [NotNull]
        public AdminInfoDoc AdminInfo
        {
            // The admin form wrapper is independent of HasAdminScreenRun. Creating or assigning
            // AdminInfo does not set that attribute, and setting the attribute does not create
            // this form.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_adminDoc.IsNull())
                {
                    _adminDoc = new AdminInfoDoc(this);
                }
                return (_adminDoc);
            }
            set
            {
                AdminInfo.Assign(value);
            }
        }

        /// <summary>
        /// Loss Recap Cost Form
        /// </summary>
        [NotNull]
        public LossRecapDoc LossRecap
        {
            // HasLossRecapRun tests only for this form's element. AutoUpdateLossRecap is an
            // attribute of the claim element, not of this wrapper.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_lossRecapDoc.IsNull())
                {
                    _lossRecapDoc = new LossRecapDoc(this);
                }
                return (_lossRecapDoc);
            }
            set
            {
                LossRecap.Assign(value);
            }
        }

        /// <summary>
        /// Reinspection Plus Form
        /// </summary>
        [NotNull]
        public ReinspectionPlusDoc ReinspectionPlus
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_reinspectionPlus.IsNull())
                {
                    _reinspectionPlus = new ReinspectionPlusDoc(this);
                }
                return (_reinspectionPlus);
            }
            set
            {
                ReinspectionPlus.Assign(value);
            }
        }

        /// <summary>
        /// Statement Of Loss Spreadsheet
        /// </summary>
        [NotNull]
        public StatementOfLossDoc StatementOfLossInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_solDoc.IsNull())
                {
                    _solDoc = new StatementOfLossDoc(this);
                }
                return (_solDoc);
            }
            set
            {
                StatementOfLossInfo.Assign(value);
            }
        }

        /// <summary>
        /// Contact Letter Form
        /// </summary>
        [NotNull]
        public ContactLetterDoc ContactLetter
        {
            // HasContactLetterRun checks for ContactLetterDoc.TAG_NAME without reading this
            // getter, so that check never fills _contactLetterDoc.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_contactLetterDoc.IsNull())
                {
                    _contactLetterDoc = new ContactLetterDoc(this);
                }
                return (_contactLetterDoc);
            }
            set
            {
                ContactLetter.Assign(value);
            }
        }

        /// <summary>
        /// Whether the admin screen has been run
        /// </summary>
        public bool HasAdminScreenRun
        {
            // A stored boolean rather than a child-element test like the Has...Run methods, so it
            // reflects what was last written to adminScreenRun.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (ReadBool(ATTR_ADMIN_SCREEN_RUN)); }
            set { Write(ATTR_ADMIN_SCREEN_RUN, value); }
        }

        /// <summary>
        /// Agreed Appraisal Report
        /// </summary>
        [NotNull]
        public AgreedAppReportDoc AgreedAppReport
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_agreedAppReport.IsNull())
                {
                    _agreedAppReport = new AgreedAppReportDoc(this);
                }
                return (_agreedAppReport);
            }
            set
            {
                AgreedAppReport.Assign(value);
            }
        }

        /// <summary>
        /// InsuredCorrespondence Report
        /// </summary>
        [NotNull]
        public InsuredCorrespondenceDoc InsuredCorrespondence
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_insuredCorr.IsNull())
                {
                    _insuredCorr = new InsuredCorrespondenceDoc(this);
                }
                return (_insuredCorr);
            }
            set
            {
                InsuredCorrespondence.Assign(value);
            }
        }

        /// <summary>
        /// Property Report
        /// </summary>
        [NotNull]
        public PropertyReportDoc PropertyReport
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_propertyReport.IsNull())
                {
                    _propertyReport = new PropertyReportDoc(this);
                }
                return (_propertyReport);
            }
            set
            {
                PropertyReport.Assign(value);
            }
        }

        /// <summary>
        /// ICC Adjuster Report
        /// </summary>
        [NotNull]
        public ICCAdjusterReportDoc ICCAdjusterReport
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_iccAdjusterReport.IsNull())
                {
                    _iccAdjusterReport = new ICCAdjusterReportDoc(this);
                }
                return (_iccAdjusterReport);
            }
            set
            {
                ICCAdjusterReport.Assign(value);
            }
        }

        /// <summary>
        /// Mobile Home Worksheet
        /// </summary>
        [NotNull]
        public MobileHomeWorksheetDoc MobileHomeWorksheet
        {
            // Presence of this form is tested through MobileHomeWorksheetDoc.TAG_ID by
            // HasMobileHomeWorksheet, which does not read this getter.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_mobileHomeWorksheet.IsNull())
                {
                    _mobileHomeWorksheet = new MobileHomeWorksheetDoc(this);
                }
                return (_mobileHomeWorksheet);
            }
            set
            {
                MobileHomeWorksheet.Assign(value);
            }
        }

        /// <summary>
        /// Preliminary Damage Assessment Report
        /// </summary>
        [NotNull]
        public PrelimDmgAssessmentDoc PrelimDmgAssessment
        {
            // HasPreliminaryDmgRun tests for this form's element by
            // PrelimDmgAssessmentDoc.TAG_NAME and, unlike HasPreliminaryRptRun, ignores any report
            // date.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_prelimDmgAssessment.IsNull())
                {
                    _prelimDmgAssessment = new PrelimDmgAssessmentDoc(this);
                }
                return (_prelimDmgAssessment);
            }
            set
            {
                // As with the other forms, this assigns into the wrapper cached in
                // _prelimDmgAssessment, which DestroySubElements clears along with the rest.
                PrelimDmgAssessment.Assign(value);
            }
        }

        #endregion
    }
}
