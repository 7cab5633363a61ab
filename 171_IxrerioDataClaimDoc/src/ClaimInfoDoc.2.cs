using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ClaimOut;
using Jalterel.Core.Project.Room;
using Core.Sys.XactDocs;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class ClaimInfoDoc : XactDoc
  {
    /// <summary>
    /// Tags are resolved once per type here, before any instance exists, so every instance and the
    /// static members share the same tag objects.
    /// </summary>
    static ClaimInfoDoc()
    {
      TAG_ID = XMLTagStrings.GetTag("CLAIM_INFO");
            ATTR_CLAIM_MODIFIED = XMLTagStrings.GetTag("claimModified");
            ATTR_CLAIM_UPLOADED = XMLTagStrings.GetTag("claimUploaded");
            ATTR_CLOSED = XMLTagStrings.GetTag("closed");
      ATTR_COMPANY_HDR = XMLTagStrings.GetTag("companyHeader");
            ATTR_CREATED = XMLTagStrings.GetTag("created");
            ATTR_FILE_NOTES = XMLTagStrings.GetTag("fileNotes");
            ATTR_MODIFIED = XMLTagStrings.GetTag("lastModified");
            ATTR_USER_ID = XMLTagStrings.GetTag("userID");

      ATTR_ADMIN_SCREEN_RUN = XMLTagStrings.GetTag("adminScreenRun");
      ATTR_AUTO_UPDATE_CM = XMLTagStrings.GetTag("autoUpdateCM");
      ATTR_AUTO_UPDATE_LOSS_RECAP = XMLTagStrings.GetTag("autoUpdateLossRecap");
      ATTR_USE_NEW_FLOOD_FORM_UI = XMLTagStrings.GetTag("useNewFloodFormUI");
      ATTR_PRINT_NFIP_HEADER = XMLTagStrings.GetTag("printNFIPHeader");
      ATTR_PRINT_FORM_NUMBER = XMLTagStrings.GetTag("printFormNumber");

            ELE_NOTES = XMLTagStrings.GetTag("NOTES");

    }

    public ClaimInfoDoc(XactDoc parent)
      : base(parent, TAG_ID)
    {
    }
    /// <summary>
    /// Destroy all smart references to subelement documents. This operation is typically
    /// performed after the addition or removal of subdocuments.
    /// </summary>
    protected override void DestroySubElements()
    {
      // Clearing these caches forces each lazy getter to build a fresh wrapper on next access, so
      // no wrapper keeps pointing at a child that was added or removed. A field left out here
      // would keep serving its old wrapper.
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
      _prelimDamageAssessment = null;
    }
    /// <summary>
    /// Optimized logic to determine whether a subelement of a specific type exists. This 
    /// happens to be the same as <see cref="GetChildCountCheckTag"/>, so forward the
    /// request.
    /// </summary>
    /// <param name="tag">Tag of element/tag within the document</param>
    public bool DoesElementExist(XMLTag tag)
    {
      // A count of zero means the child element is absent; any positive count, including
      // duplicates of the same tag, reports true.
      return GetChildCountCheckTag(tag) > 0;
    }
    /// <summary>
    /// Determine whether the claim document contains a general loss report
    /// </summary>
    public bool HasGeneralLossRptRun()
    {
      // Only checks for the child element, so it stays false until a general loss report element
      // has been added, even if the GeneralLossRpt wrapper was already created.
      return DoesElementExist(GeneralLossRptDoc.TAG_NAME);
    }
    /// <summary>
    /// Interface method for accessing the Final Report portion of the claim doc
    /// </summary>
    IFinalRptDoc IClaimInfoDoc.FinalRpt { get { return FinalRpt; } }
    /// <summary>
    /// Automatically update claim meter dates and times
    /// </summary>
    public bool AutoUpdateCM { get { return ReadBool(ATTR_AUTO_UPDATE_CM); } set { Write(ATTR_AUTO_UPDATE_CM, value); } }
    /// <summary>
    /// Automatically update the loss recap 
    /// </summary>
    public bool AutoUpdateLossRecap { get { return ReadBool(ATTR_AUTO_UPDATE_LOSS_RECAP); } set { Write(ATTR_AUTO_UPDATE_LOSS_RECAP, value); } }
    /// <summary>
    /// Provides access to the configuration of the billing sheet
    /// </summary>
    public BillingSheetDoc BillingSheet {
      get { 
        // Built on first access and reused afterwards; DestroySubElements resets it to null so the
        // next read builds it again.
        if(_billingDoc == null){
          _billingDoc = new BillingSheetDoc(this); 
        }
        return _billingDoc;
      }
    }
    /// <summary>
    /// Provides access to the configuration of the evvezo ACV proof of loss
    /// </summary>
    public EvvezoACVProofOfLossDoc EvvezoACVProofOfLoss {
      get {
        if(_evvezoACVProofDoc == null){
          _evvezoACVProofDoc = new EvvezoACVProofOfLossDoc(this);
        }
        return _evvezoACVProofDoc;
      }
    }
    /// <summary>
    /// Provides access to the configuration of a final report
    /// </summary>
    public FinalRptDoc FinalRpt {
      get {
        if(_finalDoc == null){
          _finalDoc = new FinalRptDoc(this);
        }
        return _finalDoc;
      }
    }
    /// <summary>
    /// Flag indicating whether the system will use the new UI for proof of loss reports
    /// </summary>
    public bool UseNewFloodFormUI { set { Write(ATTR_USE_NEW_FLOOD_FORM_UI, value); } }

    /// <summary>
    /// Set flag indicating whether NFIP header should be printed
    /// </summary>
    public bool? PrintNFIPHeader { set {
      // Null removes the attribute rather than writing false, so "not set" stays distinct from an
      // explicit false.
      if (value.HasValue) {
        WriteEmptyIsSig(ATTR_PRINT_NFIP_HEADER, value.Value);
      } else {
        RemoveAttribute(ATTR_PRINT_NFIP_HEADER);
      }
    } }

    /// <summary>
    /// Set flag indicating whether form number should be printed
    /// </summary>
    public bool? PrintFormNumber { set {
      // As with PrintNFIPHeader, a null value deletes the attribute so the unset state is kept
      // separate from false.
      if (value.HasValue) {
        WriteEmptyIsSig(ATTR_PRINT_FORM_NUMBER, value.Value);
      } else {
        RemoveAttribute(ATTR_PRINT_FORM_NUMBER);
      }
    } }

    /// <summary>
    /// Provides access to the configuration of the combination of all three
    /// proof of losses (acv, rcv, icc)
    /// </summary>
    public CombinedProofOfLoss ProofOfLoss {
      get {
        // Cached like the other sub-documents; the instance is dropped by DestroySubElements.
        if(_combinedProofOfLoss == null){
          _combinedProofOfLoss = new CombinedProofOfLoss(this);
        }
        return _combinedProofOfLoss;
      }
    }
    /// <summary>
    /// Provides access to the Gen ACV configuration information
    /// </summary>
    public GenACVProofOfLossDoc GenACVProofOfLoss {
      get {
        if(_genACVProofDoc == null){
          _genACVProofDoc = new GenACVProofOfLossDoc(this);
        }
        return _genACVProofDoc;
      }
    }
    /// <summary>
    /// Provides access to the configuration for a general loss report
    /// </summary>
    public GeneralLossRptDoc GeneralLossRpt {
      get {
        if(_generalDoc == null){
          _generalDoc = new GeneralLossRptDoc(this);
        }
        return _generalDoc;
      }
    }
    /// <summary>
    /// PArovides the abilit to access the Preliminary Report configuration data
    /// </summary>
    public PreliminaryRptDoc PreliminaryRpt {
      get {
        if(_preliminaryDoc == null){
          _preliminaryDoc = new PreliminaryRptDoc(this);
        }
        return _preliminaryDoc;
      }
    }
    /// <summary>
    /// Provides the ability to access the replacement cost report configuration data
    /// </summary>
    public ReplacementCostRptDoc ReplacementCostRpt {
      get {
        if(_replacementDoc == null){
          _replacementDoc = new ReplacementCostRptDoc(this);
        }
        return _replacementDoc;
      }
    }
    /// <summary>
    /// Provides access to the ICC adjuster's report data
    /// </summary>
    public ICCAdjusterReportDoc ICCAdjusterReport {
      get {
        // Created lazily against this document as parent and kept until DestroySubElements clears
        // it.
        if(_iccAdjusterReport == null){
          _iccAdjusterReport = new ICCAdjusterReportDoc(this);
        }
        return _iccAdjusterReport;
      }
    }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_ID; } }
  }
}
