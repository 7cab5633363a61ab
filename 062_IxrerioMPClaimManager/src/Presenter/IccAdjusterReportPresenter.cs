/*
 * Presenter for the ICC adjuster report. It builds the list of merge documents shown with the
 * report and exposes the report's fields to the view as pass-through properties over the model's
 * IccReportDoc. The merge list is built once, in the constructor. Only in a Flood FEMA project is
 * that list read from the project's saved merge lists, watched for changes and written back
 * through SaveMergeDocsList. Other projects get one fixed entry for the report itself, and that
 * entry is never saved. Deinitialized detaches the collection handler that
 * InitializeMergeDocuments attached. None of the field setters raises a change notification: they
 * write straight into the model's document.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Core.Sys;
    using Data.ClaimDoc;
    using Data.ProjDoc;
    using MP.ClaimManager.Model;

    public class IccAdjusterReportPresenter : ClaimManagerPresenter<IccAdjusterReportModel, FloodFlag>
    {
        public IccAdjusterReportPresenter(IccAdjusterReportModel model)
            : base(model)
        {
            IsIncludeNFIPHeaderSelectionVisible = true;

            // Header must be set before InitializeMergeDocuments runs, because both the fallback
            // entry and the non-FEMA entry use Header as their description.
            Header = Data.Res.RS.ICC_ADJUSTER_REPORT;
            HasTemplate = true;
            InitializeMergeDocuments();
        }

        /// <summary>
        /// Chooses the source of Documents by project type. In the FEMA case it also subscribes to
        /// collection changes, so that later edits are saved.
        /// </summary>
        private void InitializeMergeDocuments()
        {
            // The merged document section is visible only for a Flood FEMA project.
            if (IsProjFemaFlood())
            {
                // Saved merge lists live on the project's settings and are looked up by the
                // model's template name, the same key that SaveMergeDocsList writes under.
                Core.Data.DocumentMergeListsDoc containerDoc = ((ProjectDoc)EstData).Setting.MergeLists;
                Core.Data.DocumentMergeListDoc document;
                // When a list is stored for this template, its string is parsed back into items,
                // and SaveMergeDocsList is passed in as the callback.
                if (containerDoc.GetByName(_model.Template, out document))
                {
                    Documents = MergeDocumentItem.CreateCollectionFromString(document.List, SaveMergeDocsList);
                    // Special case the logic for the claim report graphs, photographs and maps.
                    UpdateAttTemDocsIfNecessary();
                    // Rewrites the photograph entries' descriptions from the project's current
                    // images instead of keeping the text parsed from the saved string.
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    // No list is stored for this template, so it starts with one claim-report
                    // entry. Its description comes from the report description for the
                    // translator's culture and Header.
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    var culture = ((Core.Interface.ITables.Translator)EstData.Xm8State.Translator).Culture;
                    Documents.Add(new MergeDocumentItem(Core.Rpt.Data.Report.GetReportDescription(culture, Header), this._model.Template,
                        true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                }
                // Raised after Documents is replaced, so views bound to the old collection pick up
                // the new one.
                OnChange<ObservableCollection<MergeDocumentItem>>(() => Documents);
                // Attached only after the initial fill. Adding the fallback entry or parsing the
                // saved list therefore triggers no handler and no save.
                Documents.CollectionChanged += OnDocumentsChanged; 
            }
            else
            {
                // Non-FEMA projects get a single entry with no change handler, so edits to this
                // list are not persisted.
                Documents = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                }; 
            }
        }

        /// <summary>
        /// Save the current list of mergeable document to the project's doc.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            // Same FEMA test as in InitializeMergeDocuments. Outside a Flood FEMA project the
            // method returns without writing anything.
            if (false == IsProjFemaFlood())
            {
                return;
            }
            // Serializes the whole collection to one string, in its current order, and stores it
            // under the template name.
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        /// <summary>
        /// Raised by Documents for every add, remove, replace, move or reset, but only in FEMA
        /// projects, where the handler was attached.
        /// </summary>
        private void OnDocumentsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Some actions leave OldItems or NewItems null; for example, an Add has no OldItems.
            // Empty lists stand in, so ResetMDIHandlers always receives sequences. OfType drops
            // any element that is not a MergeDocumentItem.
            var oldMergeDocs = e.OldItems == null ? new System.Collections.Generic.List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            var newMergeDocs = e.NewItems == null ? new System.Collections.Generic.List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();            
            // ResetMDIHandlers gets the action, the removed and added items and the save callback.
            // The whole list is written only when it returns true.
            if (true == ResetMDIHandlers(e.Action, oldMergeDocs, newMergeDocs, SaveMergeDocsList))
            {
                SaveMergeDocsList();
            }
        }

        /// Update image count for all photographs in the merge document list.
        public override void UpdateImageCountIfNecessary()
        {
            // Non-FEMA lists carry no photograph entries from a saved list, so the update is
            // skipped.
            if (!IsProjFemaFlood())
            {
                return;
            }

            // Every PHOTOGRAPHS entry gets the same description, computed from all images on the
            // project. With two photograph entries, both show the same text.
            foreach (var item in Documents.Where((mdi) => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                item.Description = AddMergeDocumentsModel.GetPhotoDescription(false, ((ProjectDoc)EstData).Images);
            }
        }

        public override void Deinitialized()
        {
            // Also runs for non-FEMA projects, where the handler was never attached. In C#,
            // removing a delegate that was never added does nothing.
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        public override FloodFlag Type
        {
            get
            {
                return FloodFlag.ICCAdjusterReport;
            }
        }

        /// <summary>
        /// From here on, each report property reads or writes a field of _model.IccReportDoc
        /// directly, so that document must be non-null for any get or set.
        /// </summary>
        public string CommunityNameOrNum
        {
            get
            {
                return _model.IccReportDoc.CommunityName;
            }
            set
            {
                _model.IccReportDoc.CommunityName = value;
            }
        }
        public bool WasToldByOffical
        {
            get
            {
                return _model.IccReportDoc.ToldByOfficial;
            }
            set
            {
                _model.IccReportDoc.ToldByOfficial = value;
            }
        }
        public XWDateTime DateOfDeclaration
        {
            get
            {
                return _model.IccReportDoc.DateOfDeclaration;
            }
            set
            {
                _model.IccReportDoc.DateOfDeclaration = value;
            }
        }
        public string LocalOfficialName
        {
            get
            {
                return _model.IccReportDoc.LocalOfficial;
            }
            set
            {
                _model.IccReportDoc.LocalOfficial = value;
            }
        }
        public string LocalOfficialPhone
        {
            get
            {
                return _model.IccReportDoc.LocalOfficialPhone;
            }
            set
            {
                _model.IccReportDoc.LocalOfficialPhone = value;
            }
        }
        public bool MeetsNfipAccReq
        {
            get
            {
                return _model.IccReportDoc.NFIPACCRequirement;
            }
            set
            {
                _model.IccReportDoc.NFIPACCRequirement = value;
            }
        }
        /// <summary>
        /// SubstantialDamage and RepetitiveLoss share the one Provision field and act as a radio
        /// pair. Setting RepetitiveLoss to true makes SubstantialDamage read false. Setting either
        /// to false is ignored, so the only way to clear one is to select the other.
        /// </summary>
        public bool SubstantialDamage
        {
            get
            {
                return _model.IccReportDoc.Provision == ICCAdjusterProvisionEnum.SubstantialDamage;
            }
            set
            {
                if (value)
                {
                   _model.IccReportDoc.Provision = ICCAdjusterProvisionEnum.SubstantialDamage;
                }
            }
        }
        public bool RepetitiveLoss
        {
            get
            {
                return _model.IccReportDoc.Provision == ICCAdjusterProvisionEnum.RepetitiveLoss;
            }
            set
            {
                if (value)
                {
                    _model.IccReportDoc.Provision = ICCAdjusterProvisionEnum.RepetitiveLoss;
                }
            }
        }
        /// <summary>
        /// The mitigation options, unlike the provision pair, are independent booleans, and any
        /// number of them can be true at once.
        /// </summary>
        public bool DemolitionChecked
        {
            get
            {
                return _model.IccReportDoc.MitDemolition;
            }
            set
            {
                _model.IccReportDoc.MitDemolition = value;
            }
        }
        public bool ElevationChecked
        {
            get
            {
                return _model.IccReportDoc.MitElevation;
            }
            set
            {
                _model.IccReportDoc.MitElevation = value;
            }
        }
        public bool FloodProofingChecked
        {
            get
            {
                return _model.IccReportDoc.MitFloodProofing;
            }
            set
            {
                _model.IccReportDoc.MitFloodProofing = value;
            }
        }
        public bool RelocationChecked
        {
            get
            {
                return _model.IccReportDoc.MitRelocation;
            }
            set
            {
                _model.IccReportDoc.MitRelocation = value;
            }
        }
        public bool DemolitionAndElevationChecked
        {
            get
            {
                return _model.IccReportDoc.MitDemoElevFP;
            }
            set
            {
                _model.IccReportDoc.MitDemoElevFP = value;
            }
        }
        public bool RelocationAndElevationChecked
        {
            get
            {
                return _model.IccReportDoc.MitRelocElevFP;
            }
            set
            {
                _model.IccReportDoc.MitRelocElevFP = value;
            }
        }
        public string NewAddress
        {
            get
            {
                return _model.IccReportDoc.NewAddr;
            }
            set
            {
                _model.IccReportDoc.NewAddr = value;
            }
        }
        public string NewFloodRiskZone
        {
            get
            {
                return _model.IccReportDoc.NewFloodRiskZone;
            }
            set
            {
                _model.IccReportDoc.NewFloodRiskZone = value;
            }
        }
        public double ValuationByOfficial
        {
            get
            {
                return _model.IccReportDoc.CurrentValByOfficial;
            }
            set
            {
                _model.IccReportDoc.CurrentValByOfficial = value;
            }
        }
        public string BasisOfValuation
        {
            get
            {
                return _model.IccReportDoc.ValBasis;
            }
            set
            {
                _model.IccReportDoc.ValBasis = value;
            }
        }
        public double FullCostNotLimited
        {
            get
            {
                return _model.IccReportDoc.FullCostNotLimited;
            }
            set
            {
                _model.IccReportDoc.FullCostNotLimited = value;
            }
        }
        public double AmountPaidUnderIcc
        {
            get
            {
                return _model.IccReportDoc.AmountPaidUnderICC;
            }
            set
            {
                _model.IccReportDoc.AmountPaidUnderICC = value;
            }
        }
        public XWDateTime DatePriorClaim
        {
            get
            {
                return _model.IccReportDoc.DatePriorClaim;
            }
            set
            {
                _model.IccReportDoc.DatePriorClaim = value;
            }
        }
        /// <summary>
        /// Backed by the document's Insurer field. PolicyNumberInRepetitiveLoss below is backed by
        /// PolicyNumber.
        /// </summary>
        public string InsuredInRepetitiveLoss
        {
            get
            {
                return _model.IccReportDoc.Insurer;
            }
            set
            {
                _model.IccReportDoc.Insurer = value;
            }
        }
        public string PolicyNumberInRepetitiveLoss
        {
            get
            {
                return _model.IccReportDoc.PolicyNumber;
            }
            set
            {
                _model.IccReportDoc.PolicyNumber = value;
            }
        }
        public double BuildingPayment
        {
            get
            {
                return _model.IccReportDoc.BldgPayment;
            }
            set
            {
                _model.IccReportDoc.BldgPayment = value;
            }
        }
        public double RcvDamages
        {
            get
            {
                return _model.IccReportDoc.RCVDamages;
            }
            set
            {
                _model.IccReportDoc.RCVDamages = value;
            }
        }
        public double AcvDamages
        {
            get
            {
                return _model.IccReportDoc.ACVDamages;
            }
            set
            {
                _model.IccReportDoc.ACVDamages = value;
            }
        }
        public double ValuationOfStructurePriorLoss
        {
            get
            {
                return _model.IccReportDoc.ValOfStructPrior;
            }
            set
            {
                _model.IccReportDoc.ValOfStructPrior = value;
            }
        }
        public string PriorValuationBasis
        {
            get
            {
                return _model.IccReportDoc.PriorValBasis;
            }
            set
            {
                _model.IccReportDoc.PriorValBasis = value;
            }
        }
        public XWDateTime DatePriorValuation
        {
            get
            {
                return _model.IccReportDoc.DatePriorValuation;
            }
            set
            {
                _model.IccReportDoc.DatePriorValuation = value;
            }
        }

        /// <summary>
        /// Returns the constant 100 on every get. The string setters above do not check it, so any
        /// cut-off depends on whatever binds to this value.
        /// </summary>
        public int IccTextFieldsMaxLength
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Returns the constant 40, which is narrower than the general limit. The BasisOfValuation
        /// setter does not check it either.
        /// </summary>
        public int BasisOfValuationMaxTxtLength
        {
            get
            {
                return 40;
            }
        }
    }
}
