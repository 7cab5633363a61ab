/*
 * Binds a property report form to the model's PropReportDoc. Most properties read and write one
 * field of that document directly and call no OnChange. ClaimantText instead reads the claim's
 * contacts, and TotalReserveValue chooses its source by whether the property report has run.
 * Paired yes/no properties for subrogation, salvage and agent contact share one stored flag, with
 * the negative side inverting it. The class also exposes fixed text-length limits and builds an
 * RTF editor presenter on request; only the two "other" enclosure boxes call OnChange, and the
 * merge-list and image-count overrides are empty.
 */
using System;
using System.Collections.ObjectModel;

using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;

using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class PropertyReportPresenter : ClaimManagerPresenter<PropertyReportModel, AdminFlag>
    {
        public PropertyReportPresenter(PropertyReportModel model)
            : base(model)
        {
            Header = RS.PROPERTY_REPORT;
            // One-entry Documents list built from the header and the model's template, passed with
            // false and CLAIM_REPORTS as given.
            Documents = new ObservableCollection<MergeDocumentItem> { new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
        }

        #region ClaimManagerPresenter Members

        /// <summary>
        /// Fixed kind for this presenter: the PropertyReport admin flag.
        /// </summary>
        public override AdminFlag Type { get { return AdminFlag.PropertyReport; } }

        #endregion
        #region Ixrerio_Report_Property Bindables
        
        /// <summary>
        /// Constant limits for the view: 50 characters for the report number and 30 for
        /// other-enclosure descriptions; none of the setters here enforce them.
        /// </summary>
        public int ReportNumTxtMaxLength { get { return 50; } }

        public int OtherEnclosuresMaxLength { get { return 30; } }

        public string ReportNumText
        {
            get { return _model.PropReportDoc.ReportNumber; }
            set { _model.PropReportDoc.ReportNumber = value; }
        }

        public string ClaimantText
        {
            // Read-only and read again from the claimant contact on every get; it throws if
            // Contacts or Claimant is null.
            get { return _model.EstData.Contacts.Claimant.Name; }
        }

        public bool ProofOfLossChecked
        {
            get { return _model.PropReportDoc.EnclosedProofOfLoss; }
            set { _model.PropReportDoc.EnclosedProofOfLoss = value; }
        }

        public bool StatementOfInsuredChecked
        {
            get { return _model.PropReportDoc.EnclosedStatementOfInsured; }
            set { _model.PropReportDoc.EnclosedStatementOfInsured = value; }
        }

        public bool ContentsInventoryChecked
        {
            get { return _model.PropReportDoc.EnclosedContentsInventory; }
            set { _model.PropReportDoc.EnclosedContentsInventory = value; }
        }

        public bool DetailedEstimateChecked
        {
            get { return _model.PropReportDoc.EnclosedDetailedEstimate; }
            set { _model.PropReportDoc.EnclosedDetailedEstimate = value; }
        }

        public bool DiagramsChecked
        {
            get { return _model.PropReportDoc.EnclosedDiagrams; }
            set { _model.PropReportDoc.EnclosedDiagrams = value; }
        }

        public bool RepCostFormChecked
        {
            get { return _model.PropReportDoc.EnclosedRepCostForm; }
            set { _model.PropReportDoc.EnclosedRepCostForm = value; }
        }

        public bool ValuationChecked
        {
            get { return _model.PropReportDoc.EnclosedValuation; }
            set { _model.PropReportDoc.EnclosedValuation = value; }
        }

        public bool IsoClaimSearchChecked
        {
            get { return _model.PropReportDoc.EnclosedISOCS; }
            set { _model.PropReportDoc.EnclosedISOCS = value; }
        }

        public bool PublicRecordsChecked
        {
            get { return _model.PropReportDoc.EnclosedPublicRecords; }
            set { _model.PropReportDoc.EnclosedPublicRecords = value; }
        }

        /// <summary>
        /// Unlike the other enclosure flags, the two "other" boxes call OnChange, so bindings on
        /// Other1Checked and Other2Checked refresh when set from code.
        /// </summary>
        public bool Other1Checked
        {
            get { return _model.PropReportDoc.EnclosedOther1; }
            set
            {
                _model.PropReportDoc.EnclosedOther1 = value;
                OnChange("Other1Checked");
            }
        }

        public bool Other2Checked
        {
            get { return _model.PropReportDoc.EnclosedOther2; }
            set
            {
                _model.PropReportDoc.EnclosedOther2 = value;
                OnChange("Other2Checked");
            }
        }
        
        /// <summary>
        /// Descriptions are stored as given, whether or not the matching Other box is checked.
        /// </summary>
        public string Other1Desc
        {
            get { return _model.PropReportDoc.EnclosedOther1Desc; }
            set { _model.PropReportDoc.EnclosedOther1Desc = value; }
        }

        public string Other2Desc
        {
            get { return _model.PropReportDoc.EnclosedOther2Desc; }
            set { _model.PropReportDoc.EnclosedOther2Desc = value; }
        }

        /// <summary>
        /// Stored as given; zero or negative counts are not rejected here.
        /// </summary>
        public int NumberOfPhotos
        {
            get { return _model.PropReportDoc.NumPhotos; }
            set { _model.PropReportDoc.NumPhotos = value; }
        }

        public bool VerifiedInsuredPolicyChecked
        {
            get { return _model.PropReportDoc.CoverageVerifiedInsuredPolicy; }
            set { _model.PropReportDoc.CoverageVerifiedInsuredPolicy = value; }
        }

        public bool VerifiedAgentAdvice
        {
            get { return _model.PropReportDoc.CoverageVerifiedAgentAdvice; }
            set { _model.PropReportDoc.CoverageVerifiedAgentAdvice = value; }
        }

        public bool VerifiedCompanyAdvice
        {
            get { return _model.PropReportDoc.CoverageVerfiedCompanyAdvice; }
            set { _model.PropReportDoc.CoverageVerfiedCompanyAdvice = value; }
        }

        public string CoverageAnalysisText
        {
            get { return _model.PropReportDoc.CovAnalysis; }
            set { _model.PropReportDoc.CovAnalysis = value; }
        }

        public double TotalReserveValue
        {
            get
            {
                //get PropReportDoc.TotalReserve if propert report is run, otherwise get from reserve
                return _model.EstData.ClaimInfo.HasPropertyReportRun() ? _model.PropReportDoc.TotalReserve : _model.EstData.ClaimInfo.ServiceHistory.Reserve.Total;
            }
            // The setter always writes PropReportDoc.TotalReserve. Before the property report has
            // run, the getter still reads ServiceHistory.Reserve.Total, so a value set then is not
            // read back until HasPropertyReportRun returns true.
            set { _model.PropReportDoc.TotalReserve = value; }
        }

        public string RiskDesc
        {
            get { return _model.PropReportDoc.DescRisk; }
            set { _model.PropReportDoc.DescRisk = value; }
        }

        public string CauseDesc
        {
            get { return _model.PropReportDoc.CauseDesc; }
            set { _model.PropReportDoc.CauseDesc = value; }
        }

        #region Damage

        public bool WorksheetAttachedChecked
        {
            get { return _model.PropReportDoc.AdjustmentWorksheetAttached; }
            set { _model.PropReportDoc.AdjustmentWorksheetAttached = value; }
        }

        public bool PerAdjusterChecked
        {
            get { return _model.PropReportDoc.AdjustmentPerAdjuster; }
            set { _model.PropReportDoc.AdjustmentPerAdjuster = value; }
        }

        public bool PerInvChecked
        {
            get { return _model.PropReportDoc.AdjustmentPerInv; }
            set { _model.PropReportDoc.AdjustmentPerInv = value; }
        }

        public string AdjustmentDesc
        {
            get { return _model.PropReportDoc.AdjustmentDesc; }
            set { _model.PropReportDoc.AdjustmentDesc = value; }
        }

        #endregion

        #region Recovery

        public bool IsSubrogation
        {
            get { return _model.PropReportDoc.Subrogation; }
            set { _model.PropReportDoc.Subrogation = value; }
        }

        /// <summary>
        /// Has no storage of its own. Reading it inverts Subrogation, and setting it to true stores
        /// Subrogation as false, so the yes/no pair can never both be true; neither side calls
        /// OnChange.
        /// </summary>
        public bool IsNotSubrogation
        {
            get { return !IsSubrogation; }
            set { IsSubrogation = !value; }
        }

        public string SubrogationDesc
        {
            get { return _model.PropReportDoc.SubrogationDesc; }
            set { _model.PropReportDoc.SubrogationDesc = value; }
        }

        public bool IsSalvage
        {
            get { return _model.PropReportDoc.Salvage; }
            set { _model.PropReportDoc.Salvage = value; }
        }

        /// <summary>
        /// Inverse view of IsSalvage over the same stored flag, as with IsNotSubrogation.
        /// </summary>
        public bool NotSalvage
        {
            get { return !IsSalvage; }
            set { IsSalvage = !value; }
        }

        public string SalvageDesc
        {
            get { return _model.PropReportDoc.SalvageDesc; }
            set { _model.PropReportDoc.SalvageDesc = value; }
        }

        #endregion

        #region Contacts

        public bool AgentWasContacted
        {
            get { return _model.PropReportDoc.AgentContacted; }
            set { _model.PropReportDoc.AgentContacted = value; }
        }

        /// <summary>
        /// Inverse view of AgentWasContacted; setting it true stores AgentContacted as false.
        /// </summary>
        public bool AgentNotContacted
        {
            get { return !AgentWasContacted; }
            set { AgentWasContacted = !value; }
        }

        public string AgentContactedDesc
        {
            get { return _model.PropReportDoc.AgentContactedDesc; }
            set { _model.PropReportDoc.AgentContactedDesc = value; }
        }

        #endregion
        #region To Be Done

        public string ToBeDoneDesc
        {
            get { return _model.PropReportDoc.ToBeDone; }
            set { _model.PropReportDoc.ToBeDone = value; }
        }

        #endregion

        /// <summary>
        /// The RTF text is passed through as a plain string; nothing here checks or converts it.
        /// </summary>
        public string AdditionalCommentsRtf
        {
            get { return _model.PropReportDoc.AdditionalComments; }
            set { _model.PropReportDoc.AdditionalComments = value; }
        }

        #endregion
        #region Ixrerio_Report_Property Bindables
        
        /// <summary>
        /// 500-character limit for the general text boxes; like the other limits it is only a
        /// constant and no setter enforces it.
        /// </summary>
        public int GeneralTextBoxesMaxLength
        {
            get
            {
                return 500;
            }
        }

        /// <summary>
        /// Every call creates a new RtfEditorModel from the estimate's Xm8State and a new presenter
        /// over it, so callers never share an editor instance.
        /// </summary>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            var editorModel = new RtfEditorModel(_model.EstData.Xm8State);
            return new RtfEditorPresenter(editorModel);
        }

        #endregion

        /// <summary>
        /// Both overrides are empty, so saving the merge list or updating the image count has no
        /// effect for this presenter.
        /// </summary>
        public override void SaveMergeDocsList() { }

        public override void UpdateImageCountIfNecessary() { }
    }
}
