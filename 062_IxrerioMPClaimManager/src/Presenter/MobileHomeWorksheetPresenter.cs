/*
 * Presents the mobile-home worksheet form, and for FEMA flood projects it also manages the list of
 * documents merged with the report. Most properties read and write fields of the model's worksheet
 * document directly, while a few are read-only values taken from the preliminary report. The
 * computed totals have no backing field: each setter that feeds them raises change notifications
 * for the totals that depend on it. For flood projects, the merge list is loaded from the stored
 * settings under the template name and saved back whenever an item's Merge flag changes or the
 * collection changes. Deinitialized must be called to detach the collection handler.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Core.Rpt.Data;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Ixrerio.MP.ClaimManager.Presenter
{
   
    public class MobileHomeWorksheetPresenter : ClaimManagerPresenter<MobileHomeWorksheetModel,FloodFlag>
    {
        #region Constructors

        public MobileHomeWorksheetPresenter(MobileHomeWorksheetModel model)
            : base(model)
        {
            HasTemplate = true;
            // Header must be set before InitializeMergeDocuments, because it is used to build the
            // default document description.
            Header = RS.MOBILE_HOME_WORKSHEET;
            IsIncludeNFIPHeaderSelectionVisible = true;

            InitializeMergeDocuments();
        }

        #endregion

        #region Merge Docs

        private void InitializeMergeDocuments()
        {
            if (IsProjFemaFlood())
            {
                var dmlsDoc = EstData.Setting.MergeLists;
                DocumentMergeListDoc soilSettingsReport;
                // The stored list is found by the template name, the same key that
                // SaveMergeDocsList writes under.
                if (dmlsDoc.GetByName(_model.Template, out soilSettingsReport))
                {
                    // Passes SaveMergeDocsList as each item's MergeChanged, so toggling any Merge
                    // checkbox saves the whole list again.
                    Documents = MergeDocumentItem.CreateCollectionFromString(soilSettingsReport.List, SaveMergeDocsList);
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    Documents = new ObservableCollection<MergeDocumentItem>();

                    string culture = EstData.Xm8State.Translator.Culture;
                    // The default entry is a claim report with merge on, and it is neither enabled
                    // nor deletable, so the user cannot remove or untick it.
                    Documents.Add(new MergeDocumentItem(Report.GetReportDescription(culture, Header), _model.Template,
                            true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                }
                // Documents was replaced, so the view is told to rebind to it before the
                // collection handler is attached.
                OnChange(() => Documents);
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                // Non-flood projects get a single fixed claim-report entry. That entry has no
                // change handler and is never saved.
                Documents = new ObservableCollection<MergeDocumentItem>
                                {
                                    new MergeDocumentItem(Header, _model.Template,
                                        false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                                };
            }
        }

        #endregion

        #region Doc Type

        public override FloodFlag Type
        {
            get { return FloodFlag.MobileHomeWorksheet; }
            
        }

        #endregion

        #region Main Actions
        public override void SaveMergeDocsList()
        {
            if (!IsProjFemaFlood())
                return;

            // Serializes the whole current collection and stores it under the template name,
            // replacing any earlier list.
            SaveMergeDocsLists(_model.Template,
                    MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        /// <summary>
        /// save after merge documents have changed.
        /// </summary>
        private void OnDocumentsChanged(object sender,
                NotifyCollectionChangedEventArgs e)
        {
            // A missing OldItems or NewItems is treated as an empty list, so ResetMDIHandlers
            // always receives two sequences.
            var oldDocs = (e.OldItems == null) ? new List<MergeDocumentItem>() :
                e.OldItems.OfType<MergeDocumentItem>();
            var newDocs = (e.NewItems == null) ? new List<MergeDocumentItem>() :
                e.NewItems.OfType<MergeDocumentItem>();

            // Saves only when ResetMDIHandlers returns true for this change.
            if (ResetMDIHandlers(e.Action, oldDocs, newDocs, SaveMergeDocsList))
                SaveMergeDocsList();
        }

        /// <summary>
        /// using the current image count, change the photograph item if necessary.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood()) return;

            foreach (var mdi in Documents.Where(mdi =>
                    mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                // Every photograph entry gets the same description, rebuilt from the current
                // EstData.Images.
                mdi.Description =
                    AddMergeDocumentsModel.GetPhotoDescription(false, EstData.Images);
            }
        }

        /// <summary>
        /// remove event handlers from this presenter.
        /// </summary>
        public override void Deinitialized()
        {
            // Also runs for non-flood projects, where no handler was attached; removing a handler
            // that was never added does nothing.
            this.Documents.CollectionChanged -= this.OnDocumentsChanged;
        }

        #endregion


        [CanBeNull]
        public string FoundationDescription
        {
            get
            {
                return FloodFormUtils.GetFoundationTypeString(
                    _model.PrelimReportDoc.Foundation, true);
            }
        }

        [CanBeNull]
        public string ManufacturersDesc
        {
            get { return _model.PrelimReportDoc.Building.Make; }
        }

        [CanBeNull]
        public string ModelDesc
        {
            get { return _model.PrelimReportDoc.Building.Model; }
        }

        [CanBeNull]
        public string SerialNumDesc
        {
            get { return _model.PrelimReportDoc.Building.SerialNo; }
        }

        [CanBeNull]
        public string YearText
        {
            get { return _model.MobileHomeWorksheetDoc.Year; }
            set { _model.MobileHomeWorksheetDoc.Year = value; }
        }

        [CanBeNull]
        public string SizeText
        {
            get { return _model.MobileHomeWorksheetDoc.Size; }
            set { _model.MobileHomeWorksheetDoc.Size = value; }
        }

        [CanBeNull]
        public string ColorText
        {
            get { return _model.MobileHomeWorksheetDoc.Color; }
            set { _model.MobileHomeWorksheetDoc.Color = value; }
        }

        public bool AreWheelsOnUnit
        {
            get { return _model.MobileHomeWorksheetDoc.WheelsOnUnit; }
            set { _model.MobileHomeWorksheetDoc.WheelsOnUnit = value; }
        }

        [CanBeNull]
        public string TypeTieDownText
        {
            get { return _model.MobileHomeWorksheetDoc.TypeTieDown; }
            set { _model.MobileHomeWorksheetDoc.TypeTieDown = value; }
        }


        public int NumOfBedrooms
        {
            get { return _model.MobileHomeWorksheetDoc.NumBedrooms; }
            set { _model.MobileHomeWorksheetDoc.NumBedrooms = value; }
        }

        public int NumAxles
        {
            get { return _model.MobileHomeWorksheetDoc.NumAxles; }
            set { _model.MobileHomeWorksheetDoc.NumAxles = value; }
        }

        [CanBeNull]
        public string ExaminerText
        {
            get { return _model.MobileHomeWorksheetDoc.Examiner; }
            set { _model.MobileHomeWorksheetDoc.Examiner = value; }
        }

        [CanBeNull]
        public XWDateTime PurchaseDate
        {
            get { return _model.MobileHomeWorksheetDoc.PurchaseDate; }
            set { _model.MobileHomeWorksheetDoc.PurchaseDate = value; }
        }

        public double CostOfMobileHome
        {
            get { return _model.MobileHomeWorksheetDoc.Cost; }
            set { _model.MobileHomeWorksheetDoc.Cost = value; }
        }

        public bool NewChecked
        {
            get { return _model.MobileHomeWorksheetDoc.New; }
            set { _model.MobileHomeWorksheetDoc.New = value; }
        }

        public bool UsedChecked
        {
            get { return _model.MobileHomeWorksheetDoc.Used; }
            set { _model.MobileHomeWorksheetDoc.Used = value; }
        }

        public bool IsFurnitureIncluded
        {
            get { return _model.MobileHomeWorksheetDoc.FurnitureIncl; }
            set { _model.MobileHomeWorksheetDoc.FurnitureIncl = value; }
        }

        public bool IsLandIncluded
        {
            get { return _model.MobileHomeWorksheetDoc.LandIncluded; }
            set { _model.MobileHomeWorksheetDoc.LandIncluded = value; }
        }

        public bool RepairsAgreedYes
        {
            get { return _model.MobileHomeWorksheetDoc.Repairable; }
            set { _model.MobileHomeWorksheetDoc.Repairable = value; }
        }

        public bool RepairsAgreedNo
        {
            get { return !(_model.MobileHomeWorksheetDoc.Repairable); }
            // Reads and writes Repairable inverted, so setting this to true stores Repairable as
            // false.
            set { _model.MobileHomeWorksheetDoc.Repairable = !value; }
        }

        public double SalvageAmount
        {
            get { return _model.MobileHomeWorksheetDoc.SalvageVal; }
            set { _model.MobileHomeWorksheetDoc.SalvageVal = value; }
        }

        public double RcRepairAmount
        {
            get { return _model.MobileHomeWorksheetDoc.Amount; }
            set { _model.MobileHomeWorksheetDoc.Amount = value; }
        }

        public string SalvorText
        {
            get { return _model.MobileHomeWorksheetDoc.Salvor; }
            set { _model.MobileHomeWorksheetDoc.Salvor = value; }
        }

        public double ValueNew
        {
            get { return _model.MobileHomeWorksheetDoc.ValueNew; }
            set 
            { 
                _model.MobileHomeWorksheetDoc.ValueNew = value;
                // Only the derived values are notified here, because ValueUsed, TotalRc and
                // TotalAcv all read ValueNew.
                OnChange(() => ValueUsed);
                OnChange(() => TotalRc);
                OnChange(() => TotalAcv);
            }
        }

        public double StructureDepreciation
        {
            get { return _model.MobileHomeWorksheetDoc.StructureDepreciation; }
            set 
            {
                _model.MobileHomeWorksheetDoc.StructureDepreciation = value;
                OnChange(() => StructureDepreciation);
                OnChange(() => ValueUsed);
                OnChange(() => TotalDepreciation);
                OnChange(() => TotalAcv);
            }
        }

        public double AdditionalOptionsRc
        {
            get { return _model.MobileHomeWorksheetDoc.AdditionalOptionsRC; }
            set
            {
                _model.MobileHomeWorksheetDoc.AdditionalOptionsRC = value;
                OnChange(() => AdditionalOptionsRc);
                OnChange(() => AdditionalOptionsAc);
                OnChange(() => TotalRc);
                OnChange(() => TotalAcv);
            }
        }

        public double AdditionalOptionsRcDepreciation
        {
            get { return _model.MobileHomeWorksheetDoc.AdditionalOptionsRCDepreciation; }
            set
            {
                _model.MobileHomeWorksheetDoc.AdditionalOptionsRCDepreciation = value;
                OnChange(() => AdditionalOptionsRcDepreciation);
                OnChange(() => AdditionalOptionsAc);
                OnChange(() => TotalDepreciation);
                OnChange(() => TotalAcv);
            }
        }

        public double UsedBookValue
        {
            get { return _model.MobileHomeWorksheetDoc.UsedBookValue; }
            set 
            { 
                _model.MobileHomeWorksheetDoc.UsedBookValue = value;
                OnChange(() => UsedBookValue);
                OnChange(() => UsedBookValueTotal);
                OnChange(() => MaxAmountPayable);
            }
        }

        public double RcActionsAndOptions
        {
            get { return _model.MobileHomeWorksheetDoc.RCActionsOptions; }
            set
            {
                _model.MobileHomeWorksheetDoc.RCActionsOptions = value;
                OnChange(() => RcActionsAndOptions);
                OnChange(() => MaxAmountPayable);
            }
        }

        public double ValueUsed
        {
            // Takes ValueNew minus StructureDepreciation and passes the result through
            // SysMath.AtLeastZero.
            get { return SysMath.AtLeastZero(ValueNew - StructureDepreciation); }
        }

        public double AdditionalOptionsAc
        {
            get { return SysMath.AtLeastZero(AdditionalOptionsRc - AdditionalOptionsRcDepreciation); }
        }

        public double TotalRc
        {
            // Example: ValueNew 40000 plus AdditionalOptionsRc 5000 gives 45000.
            get { return ValueNew + AdditionalOptionsRc; }
        }

        public double TotalDepreciation
        {
            get { return StructureDepreciation + AdditionalOptionsRcDepreciation; }
        }

        public double TotalAcv
        {
            // Uses TotalRc and TotalDepreciation, so it changes whenever any of the four input
            // fields changes.
            get { return SysMath.AtLeastZero(TotalRc - TotalDepreciation); }
        }

        public double UsedBookValueTotal
        {
            // The 1.5 multiplier must match the one shown in UsedBookValMultiplierText. For
            // example, a book value of 20000 gives 30000.
            get { return UsedBookValue * 1.5; }
        }

        public double MaxAmountPayable
        {
            // Example: RcActionsAndOptions 2500 plus a UsedBookValueTotal of 30000 gives 32500.
            get { return RcActionsAndOptions + UsedBookValueTotal; }
        }

        [CanBeNull]
        public string UsedBookValMultiplierText
        {
            // The number is turned into text using the current culture, so it shows "x 1.5 =" or
            // "x 1,5 =" depending on the decimal separator.
            get { return "x " + 1.5 + " ="; }
        }

        [CanBeNull]
        public string OtherInsuranceCompany
        {
            get { return _model.MobileHomeWorksheetDoc.OtherInsCo; }
            set { _model.MobileHomeWorksheetDoc.OtherInsCo = value; }
        }

        [CanBeNull]
        public string PolicyNumberText
        {
            get { return _model.MobileHomeWorksheetDoc.PolicyNum; }
            set { _model.MobileHomeWorksheetDoc.PolicyNum = value; }
        }

        public bool CoversFlood
        {
            get { return _model.MobileHomeWorksheetDoc.CoversFlood; }
            set { _model.MobileHomeWorksheetDoc.CoversFlood = value; }
        }

        public double BuildingCoverageAmount
        {
            get { return _model.MobileHomeWorksheetDoc.AmountsB; }
            set { _model.MobileHomeWorksheetDoc.AmountsB = value; }
        }

        public double ContentsCoverageAmount
        {
            get { return _model.MobileHomeWorksheetDoc.AmountsC; }
            set { _model.MobileHomeWorksheetDoc.AmountsC = value; }
        }

        public int TxtFieldMaxLength
        {
            // A fixed 40-character input limit exposed for binding by the form's text fields.
            get { return 40; }
        }
    }
}
