using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Represents a Cause Of Loss Report Control's Presenter
    /// </summary>
    public class CauseOfLossReportPresenter : ClaimManagerPresenter<CauseOfLossReportModel, FloodFlag>
    {
        /// <summary>
        /// Creates a new instance of the presenter
        /// </summary>
        /// <param name="model">The model to use in this presenter</param>
        public CauseOfLossReportPresenter(CauseOfLossReportModel model) :
            base(model)
        {
            // The NFIP header choice is shown and a template is used, the same as the building
            // worksheet.
            IsIncludeNFIPHeaderSelectionVisible = true;
            HasTemplate = true;
            Header = RS.CAUSE_OF_LOSS;

            // Runs after the model and template are set by the base constructor.
            InitializeMergeDocuments();
        }

        /// <summary>
        /// Initialized what is needed for the Merge Docs section
        /// </summary>
        private void InitializeMergeDocuments()
        {
            // Only Flood has Documents
            if (IsProjFemaFlood())
            {
                // A saved merge list for this template restores the chosen documents; without one,
                // the default entry is the cause-of-loss report description in the current
                // culture.
                var mergeLists = ((ProjectDoc)EstData).Setting.MergeLists;
                DocumentMergeListDoc mergeList;
                if (mergeLists.GetByName(_model.Template, out mergeList))
                {
                    Documents = MergeDocumentItem.CreateCollectionFromString(mergeList.List, SaveMergeDocsList);

                    // Attachment and photo entries are refreshed before the collection is
                    // announced or hooked.
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    var culture = EstData.Xm8State.Translator.Culture;
                    Documents.Add(new MergeDocumentItem(Report.GetReportDescription(culture, Core.Rpt.Res.RS.RES_TOK_3925),
                                                        _model.Template, true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                }

                // Announced before the handler is attached, so setting up the collection triggers
                // no save.
                OnChange(() => Documents);

                // Later edits to Documents are saved through OnDocumentsChanged.
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                // A project that is not a flood project gets a single report entry with no change
                // handler, so nothing is persisted.
                Documents = new ObservableCollection<MergeDocumentItem> { new MergeDocumentItem(Header,_model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
            }
        }

        /// <summary>
        /// Gets whether Improper Diversion is checked
        /// </summary>
        public bool ImproperDiversionChecked
        {
            // The cause checkboxes write straight to the model without notifications, so they rely
            // on two-way binding and nothing else in the view depends on them.
            get { return _model.CauseLossDoc.Cause.ImproperDiversionOfWater; }
            set { _model.CauseLossDoc.Cause.ImproperDiversionOfWater = value; }
        }

        /// <summary>
        /// Gets whether the Improper Building is checked
        /// </summary>
        public bool ImproperBuildingChecked
        {
            get { return _model.CauseLossDoc.Cause.ImproperBuilding; }
            set { _model.CauseLossDoc.Cause.ImproperBuilding = value; }
        }

        /// <summary>
        /// Gets whether Improper Grading is checked
        /// </summary>
        public bool ImproperGradingChecked
        {
            get { return _model.CauseLossDoc.Cause.ImproperGrading; }
            set { _model.CauseLossDoc.Cause.ImproperGrading = value; }
        }

        /// <summary>
        /// Gets whether Debris Accumualation is checked
        /// </summary>
        public bool DebrisAccumulationChecked
        {
            get { return _model.CauseLossDoc.Cause.DebrisAccumulation; }
            set { _model.CauseLossDoc.Cause.DebrisAccumulation = value; }
        }

        /// <summary>
        /// Gets whether Inadequate Sewer Lines is checked
        /// </summary>
        public bool InadequateSewerLinesChecked
        {
            get { return _model.CauseLossDoc.Cause.InadequateSewerLines; }
            set { _model.CauseLossDoc.Cause.InadequateSewerLines = value; }
        }

        /// <summary>
        /// Gets whether the Ignoring Floodplain Management is checked
        /// </summary>
        public bool IgnoringFloodplainManagementChecked
        {
            get { return _model.CauseLossDoc.Cause.IgnoringFloodplainManagement; }
            set { _model.CauseLossDoc.Cause.IgnoringFloodplainManagement = value; }
        }

        /// <summary>
        /// Gets whether the Negligent Maintenance of Sewer Lines is checked
        /// </summary>
        public bool NegligentMaintenanceOfSewerLinesChecked
        {
            get { return _model.CauseLossDoc.Cause.NegligentMaintenanceOfSewerLines; }
            set { _model.CauseLossDoc.Cause.NegligentMaintenanceOfSewerLines = value; }
        }

        /// <summary>
        /// Gets whether Failure To Use Pumps is checked
        /// </summary>
        public bool FailureToUsePumpsChecked
        {
            get { return _model.CauseLossDoc.Cause.FailureToUsePumps; }
            set { _model.CauseLossDoc.Cause.FailureToUsePumps = value; }
        }

        /// <summary>
        /// Gets whether Inadequate Pumps is checked
        /// </summary>
        public bool InadequatePumpsChecked
        {
            get { return _model.CauseLossDoc.Cause.InadequatePumps; }
            set { _model.CauseLossDoc.Cause.InadequatePumps = value; }
        }

        /// <summary>
        /// Gets whether Excessive Dam Water Release is checked
        /// </summary>
        public bool ExcessiveDamWaterReleaseChecked
        {
            get { return _model.CauseLossDoc.Cause.ExcessiveDamWaterRelease; }
            set { _model.CauseLossDoc.Cause.ExcessiveDamWaterRelease = value; }
        }

        /// <summary>
        /// Gets whether Excessive Water Release is checked
        /// </summary>
        public bool ExcessiveWaterReleaseChecked
        {
            get { return _model.CauseLossDoc.Cause.ExcessiveWaterRelease; }
            set { _model.CauseLossDoc.Cause.ExcessiveWaterRelease = value; }
        }

        /// <summary>
        /// Gets whether Other Factors is checked
        /// </summary>
        public bool OtherFactorsChecked
        {
            get { return _model.CauseLossDoc.Cause.OtherFactors; }
            set 
            { 
                // This setter raises a change notification, unlike the other cause flags, so that
                // dependent bindings update when the value is toggled.
                _model.CauseLossDoc.Cause.OtherFactors = value;
                OnChange(() => OtherFactorsChecked);
            }
        }

        /// <summary>
        /// Gets the Explanation of Loss text
        /// </summary>
        public string ExplainationOfLossText
        {
            get { return _model.CauseLossDoc.Cause.Explanation; }
            set { _model.CauseLossDoc.Cause.Explanation = value; }
        }

        /// <summary>
        /// Gets the Explanation of Loss Max Text Length
        /// </summary>
        public int ExplanationMaxTxtMaxLength
        {
            // These limits are fixed character counts that the view applies to its text boxes; the
            // model itself does not enforce them.
            get { return 325; }
        }

        /// <summary>
        /// Gets the Responsible Party's Name Max Text Length
        /// </summary>
        public int ResponsiblePartyNameMaxTxtMaxLength
        {
            get { return 80; }
        }

        /// <summary>
        /// Gets the Responsible Party's Addrees Max Text Length
        /// </summary>
        public int ResponsiblePartyAddressTxtMaxLenght
        {
            get { return 500; }
        }

        /// <summary>
        /// Gets the Insured By Whom Max Text Length
        /// </summary>
        public int InsuredByWhomTxtMaxLength
        {
            get { return 65; }
        }

        /// <summary>
        /// Gets the Limiting Statutes & Further Investigation Max Text Length
        /// </summary>
        public int LimitingStatutesAndInvestigationMaxTxtLength
        {
            get { return 750; }
        }

        /// <summary>
        /// Gets the Name Of Attorney Max Text Length
        /// </summary>
        public int NameOfAttorneyTxtMaxLength
        {
            get { return 40; }
        }

        /// <summary>
        /// Gets the Responsible Party's Name
        /// </summary>
        public string ResponsiblePartyName
        {
            get { return _model.CauseLossDoc.Party.Name; }
            set { _model.CauseLossDoc.Party.Name = value; }
        }

        /// <summary>
        /// Gets the Responsible Party's Address
        /// </summary>
        public string ResponsiblePartyCompleteAddress
        {
            get { return _model.CauseLossDoc.Party.Address; }
            set { _model.CauseLossDoc.Party.Address = value; }
        }

        /// <summary>
        /// Gets whether the Reponsible Party is insrued
        /// </summary>
        public bool ResponsiblePartyIsInsured
        {
            get { return _model.CauseLossDoc.Party.IsInsured; }
            set 
            { 
                // Notifies the view so that bindings depending on the insured flag can refresh.
                _model.CauseLossDoc.Party.IsInsured = value;
                OnChange(() => ResponsiblePartyIsInsured);
            }
        }

        /// <summary>
        /// Gets the Responsible Party's Insured By 
        /// </summary>
        public string ResponsiblePartyInsuredBy
        {
            get { return _model.CauseLossDoc.Party.InsuredBy; }
            set { _model.CauseLossDoc.Party.InsuredBy = value; }
        }

        /// <summary>
        /// Gets the Limiting Statutes Text
        /// </summary>
        public string LimitingStatutesText
        {
            get { return _model.CauseLossDoc.LimitingStatutes; }
            set { _model.CauseLossDoc.LimitingStatutes = value; }
        }

        /// <summary>
        /// Gets the State Investigation Text
        /// </summary>
        public string StateInvestigationText
        {
            get { return _model.CauseLossDoc.StateInvestigation; }
            set { _model.CauseLossDoc.StateInvestigation = value; }
        }

        /// <summary>
        /// Gets the Futher Investigation Text
        /// </summary>
        public string FurtherInvestigationText
        {
            get { return _model.CauseLossDoc.FurtherInvestigation; }
            set { _model.CauseLossDoc.FurtherInvestigation = value; }
        }

        /// <summary>
        /// Gets whether the Insured has been Advised
        /// </summary>
        public bool IsInsuredAdvised
        {
            get { return _model.CauseLossDoc.Insured.Advised; }
            set 
            { 
                _model.CauseLossDoc.Insured.Advised = value;
                // Notifies the view so that bindings depending on whether the insured was advised
                // can refresh.
                OnChange(() => IsInsuredAdvised);
            }
        }

        /// <summary>
        /// Gets the Insured's Date Advised
        /// </summary>
        public XWDateTime DateAdvised
        {
            get { return _model.CauseLossDoc.Insured.DateAdvised; }
            set { _model.CauseLossDoc.Insured.DateAdvised = value; }
        }

        /// <summary>
        /// Gets whether or not the Insured has an attorney
        /// </summary>
        public bool InsuredHasAttorney
        {
            get { return _model.CauseLossDoc.Insured.HasAttorney; }
            set 
            { 
                // Notifies the view so that bindings depending on whether the insured has an
                // attorney can refresh.
                _model.CauseLossDoc.Insured.HasAttorney = value;
                OnChange(() => InsuredHasAttorney);
            }
        }

        /// <summary>
        /// Gets the Insured's Attorney's Name
        /// </summary>
        public string AttorneyName
        {
            get { return _model.CauseLossDoc.Insured.Attorney; }
            set { _model.CauseLossDoc.Insured.Attorney = value; }
        }

        

        /// <summary>
        /// Saves the merge IDs that are referenced in the Documents collection to the document being modelled
        /// </summary>
        public override void SaveMergeDocsList()
        {
            // Only flood projects store merge lists.
            if (!IsProjFemaFlood())
                return;

            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        /// <summary>
        /// Called when the Documents collection is modified
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments of the event</param>
        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Null item lists become empty sequences before the handlers are reset.
            var oldMdis = e.OldItems == null ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            var newMdis = e.NewItems == null ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();

            // The list is saved only when ResetMDIHandlers reports that the change needs it.
            if (ResetMDIHandlers(e.Action, oldMdis, newMdis, SaveMergeDocsList))
                SaveMergeDocsList();
        }

        // ReSharper disable once CSharpWarnings::CS1591
        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood())
                return;

            // Photo entries are relabelled from the project's current images.
            foreach (var doc in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                doc.Description = AddMergeDocumentsModel.GetPhotoDescription(false, ((ProjectDoc)EstData).Images);
            }
        }

        /// <summary>
        /// Virtual method to let the presenters unhook events & do any other cleanup needed when a presenter is closed
        /// </summary>
        public override void Deinitialized()
        {
            // Detaches the save handler when the presenter closes.
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        /// <summary>
        /// Gets the FloodFlag type
        /// </summary>
        public override FloodFlag Type
        {
            get { return FloodFlag.CauseOfLoss; }
        }
    }
}
