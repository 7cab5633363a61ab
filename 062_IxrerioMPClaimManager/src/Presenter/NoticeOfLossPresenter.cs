/*
 * Presents a flood notice-of-loss form: most properties read and write fields of the model's
 * NoticeDoc directly, while coverage amounts, mortgagee name and loss payee are read-only values
 * taken from the estimate data and the insured document. The constructor sets the header, fills
 * family and story counts with 1 on the model's first use, and then builds the Documents list of
 * merge items. For FEMA flood projects that list is loaded from, and saved back to, the merge-list
 * settings under the template name, and changes to it can trigger a save; other projects get one
 * fixed item that is never saved. Fixed maximum text lengths are exposed for the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class NoticeOfLossPresenter : ClaimManagerPresenter<NoticeOfLossModel, FloodFlag>
    {
        /// <summary>
        /// HasTemplate, Header and the NFIP header flag are set before InitializeMergeDocuments,
        /// which uses Header when it builds a default item.
        /// </summary>
        public NoticeOfLossPresenter([NotNullAttribute]NoticeOfLossModel model)
            : base(model)
        {
            HasTemplate = true;
            Header = RS.NOTICE_OF_LOSS;
            IsIncludeNFIPHeaderSelectionVisible = true;

            // Set defaults
            if (_model.FirstTime)
            {
                // Defaults apply only on the model's first use, so later openings keep entered
                // values; building and contents both start at one family and one story.
                BuildingFamilyAmount = 1;
                BuildingStoryAmount = 1;

                ContentsFamilyAmount = 1;
                ContentsStoryAmount = 1;
            }

            this.InitializeMergeDocuments();
        }

        private void InitializeMergeDocuments()
        {
            // Only FEMA flood projects keep a saved, editable document list; the template name is
            // the key read here and written in SaveMergeDocsList.
            if (IsProjFemaFlood())
            {
                var prefix = _model.Template;
                DocumentMergeListsDoc docList = EstData.Setting.MergeLists;
                DocumentMergeListDoc list;
                if (docList.GetByName(prefix, out list))
                {
                    // SaveMergeDocsList is passed along when the stored string is parsed into
                    // items; UpdateAttTemDocsIfNecessary and UpdateImageCountIfNecessary then
                    // refresh entries against current data.
                    Documents = MergeDocumentItem.CreateCollectionFromString(list.List, SaveMergeDocsList);
                    UpdateAttTemDocsIfNecessary();
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    // create default items list
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    // With no saved list, one claim-report item is built whose description is the
                    // report description for the translator's culture and the header.
                    var cultureString = EstData.Xm8State.Translator.Culture;
                    Documents.Add(new MergeDocumentItem(
                        Report.GetReportDescription(cultureString, Header), _model.Template, true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                }
                // Documents is announced and only then watched, so items added while building it
                // trigger no save; the handler is attached only in this branch.
                OnChange(() => Documents);
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                // Non-flood projects get one claim-report item with no change handler, and
                // SaveMergeDocsList returns early for them, so the list is never stored.
                Documents = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Header, _model.Template, false, 
                        MergeDocumentItem.DocType.CLAIM_REPORTS)
                };
            }
        }


        /// <summary>
        /// Identifies this presenter to the ClaimManagerPresenter base as the notice-of-loss form.
        /// </summary>
        public override FloodFlag Type
        {
            get { return FloodFlag.NoticeOfLoss; }
        }

        /// <summary>
        /// Serializes the whole collection to one string and stores it under the template name that
        /// InitializeMergeDocuments reads back; does nothing outside FEMA flood projects.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            if (!IsProjFemaFlood())
                return;

            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        private void OnDocumentsChanged(object sender, 
                                        NotifyCollectionChangedEventArgs e)
        {
            // Null OldItems or NewItems, as with an Add or a Reset, become empty sequences so
            // ResetMDIHandlers gets non-null input; a true result from it triggers a save.
            var deletions = e.OldItems == null ? new List<MergeDocumentItem>() :
                e.OldItems.OfType<MergeDocumentItem>();

            var inserts = e.NewItems == null ? new List<MergeDocumentItem>() :
                e.NewItems.OfType<MergeDocumentItem>();

            if (ResetMDIHandlers(e.Action, deletions, inserts, SaveMergeDocsList))
                this.SaveMergeDocsList();
        }

        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood())
                return;

            // Only photograph items are touched; each gets a description rebuilt from the current
            // image set.
            foreach (var doc in Documents.Where(mdi => mdi.DocumentType == 
                MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                doc.Description = AddMergeDocumentsModel.GetPhotoDescription(
                             false, EstData.Images);
            }

        }

        /// <summary>
        /// Detaches the handler attached in InitializeMergeDocuments; in the non-flood case none
        /// was attached and the removal does nothing.
        /// </summary>
        public override void Deinitialized()
        {
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        /// <summary>
        /// Plain pass-throughs to NoticeDoc that store the value without raising a change
        /// notification.
        /// </summary>
        public Boolean IsFloodChecked
        {
            get { return _model.NoticeDoc.Flood; }
            set { _model.NoticeDoc.Flood = value; }
        }
        public Boolean IsMudslideChecked
        {
            get { return _model.NoticeDoc.Mudslide; }
            set { _model.NoticeDoc.Mudslide = value; }
        }
        public double ProbableLossValue
        {
            get { return _model.NoticeDoc.ProbableLoss; }
            set { _model.NoticeDoc.ProbableLoss = value; }
        }
        public double EstimateOfLossValue
        {
            get { return _model.NoticeDoc.EstimatedLoss; }
            set { _model.NoticeDoc.EstimatedLoss = value; }
        }
        /// <summary>
        /// Unlike most setters here, this one raises a change notification after storing, so
        /// listeners see the new value.
        /// </summary>
        public Boolean IsOtherInsuranceChecked
        {
            get { return _model.NoticeDoc.OtherInsurance.Any; }
            set { _model.NoticeDoc.OtherInsurance.Any = value; 
                OnChange(() => IsOtherInsuranceChecked); }
        }
        public Boolean IsBuildingOtherInsuranceChecked
        {
            get { return _model.NoticeDoc.OtherInsurance.Building; }
            set { _model.NoticeDoc.OtherInsurance.Building = value; }
        }
        public Boolean IsContentsOtherInsuranceChecked
        {
            get { return _model.NoticeDoc.OtherInsurance.Contents; }
            set { _model.NoticeDoc.OtherInsurance.Contents = value; }
        }


        [CanBeNull]
        public String LocationOfPropertyText
        {
            get { return _model.NoticeDoc.PropertyLocation; }
            set { _model.NoticeDoc.PropertyLocation = value; }
        }

        [CanBeNull]
        public String RemarksText
        {
            get { return _model.NoticeDoc.Remarks; }
            set { _model.NoticeDoc.Remarks = value; }
        }
        #region "Building Info" Section
        /// <summary>
        /// Read-only: the first structural policy limit, formatted with the standard "C" currency
        /// format.
        /// </summary>
        [CanBeNull]
        public String BuildingCoverageAmountText
        {
            get { return _model.EstData.GetFirstStructuralPolicyLimit().ToString("C"); }
        }

        public int BuildingFamilyAmount
        {
            get { return _model.NoticeDoc.Building.Families; }
            set { _model.NoticeDoc.Building.Families = value; }
        }
        public int BuildingStoryAmount
        {
            get { return _model.NoticeDoc.Building.Stories; }
            set { _model.NoticeDoc.Building.Stories = value; }
        }
        [CanBeNull]
        public String BuildingConstructructionTypeText
        {
            get { return _model.NoticeDoc.Building.Construction; }
            set { _model.NoticeDoc.Building.Construction = value; }
        }
        public Boolean HasBasement
        {
            get { return _model.NoticeDoc.Building.HasBasement; }
            set { _model.NoticeDoc.Building.HasBasement = value; }
        }
        #endregion
        #region "Contents Info" Section
        /// <summary>
        /// Read-only: unlike the building amount, this uses the summed policy limit for the
        /// Contents coverage type before formatting as currency.
        /// </summary>
        [CanBeNull]
        public String ContentsCoverageAmountText
        {
            get { return _model.EstData.GetSummedPolicyLimit(CovBaseType.Contents).ToString("C"); }
        }

        /// <summary>
        /// Raises a change notification after storing, like IsOtherInsuranceChecked.
        /// </summary>
        public Boolean ContentsInBuildingAbove
        {
            get { return _model.NoticeDoc.Contents.InBuilding; }
            set { _model.NoticeDoc.Contents.InBuilding = value; 
                OnChange(() => ContentsInBuildingAbove); }
        }

        public int ContentsFamilyAmount
        {
            get { return _model.NoticeDoc.Contents.Families; }
            set { _model.NoticeDoc.Contents.Families = value; }
        }
        public int ContentsStoryAmount
        {
            get { return _model.NoticeDoc.Contents.Stories; }
            set { _model.NoticeDoc.Contents.Stories = value; }
        }
        [CanBeNull]
        public String ContentsConstructionTypeText
        {
            get { return _model.NoticeDoc.Contents.Construction; }
            set { _model.NoticeDoc.Contents.Construction = value; }
        }
        public Boolean ContentsHasBasement
        {
            get { return _model.NoticeDoc.Contents.HasBasement; }
            set { _model.NoticeDoc.Contents.HasBasement = value; }
        }
        #endregion
        #region "Notify" section
        /// <summary>
        /// Read-only, taken from the client contact's mortgages rather than from NoticeDoc; only
        /// the mortgagee address is stored on the notice.
        /// </summary>
        [CanBeNull]
        public String MortgageeName
        {
            get { return _model.EstData.Contacts.Client.Mortgages.GetSingleMortgagee(); }
        }

        [CanBeNull]
        public String MortgageeAddress
        {
            get { return _model.NoticeDoc.MortgageeAddress; }
            set { _model.NoticeDoc.MortgageeAddress = value; }
        }
        /// <summary>
        /// Loss payee name and address come from the insured document and cannot be set here.
        /// </summary>
        [CanBeNull]
        public String LossPayeeText
        {
            get { return _model.InsuredDoc.Name; }
        }
        [CanBeNull]
        public String LossPayeeAddressText
        {
            get { return GetAddress(_model.InsuredDoc.Addresses); }
        }
        [CanBeNull]
        public String OtherInsuranceDescription
        {
            get { return _model.NoticeDoc.OtherInsurance.Description; }
            set { _model.NoticeDoc.OtherInsurance.Description = value; }
        }
        [CanBeNull]
        public String CopySentTo1
        {
            get { return _model.NoticeDoc.Copy1; }
            set { _model.NoticeDoc.Copy1 = value; }
        }
        [CanBeNull]
        public String CopySentTo2
        {
            get { return _model.NoticeDoc.Copy2; }
            set { _model.NoticeDoc.Copy2 = value; }
        }
        [CanBeNull]
        public String CopySentTo3
        {
            get { return _model.NoticeDoc.Copy3; }
            set { _model.NoticeDoc.Copy3 = value; }
        }
        [CanBeNull]
        public String CategorySerialNumText
        {
            get { return _model.NoticeDoc.CatSerialNo; }
            set { _model.NoticeDoc.CatSerialNo = value; }
        }
        [CanBeNull]
        public String CategoryZoneNumText
        {
            get { return _model.NoticeDoc.CatZone; }
            set { _model.NoticeDoc.CatZone = value; }
        }
        #endregion
        #region "ADJUSTER INFORMATION" Section
        /// <summary>
        /// Report date and adjuster names are stored straight on NoticeDoc without checks or change
        /// notification.
        /// </summary>
        [CanBeNull]
        public XWDateTime ReportDate
        {
            get { return _model.NoticeDoc.ReportDate; }
            set { _model.NoticeDoc.ReportDate = value; }
        }
        [CanBeNull]
        public String ForwardedAdjusterText
        {
            get { return _model.NoticeDoc.ForwardedAdjuster; }
            set { _model.NoticeDoc.ForwardedAdjuster = value; }
        }
        [CanBeNull]
        public String EcAdjusterText
        {
            get { return _model.NoticeDoc.ECAdjuster; }
            set { _model.NoticeDoc.ECAdjuster = value; }
        }
        #endregion
        #region "Limits" Section
        /// <summary>
        /// Fixed caps the view can apply to the text fields; the setters above store values as
        /// given.
        /// </summary>
        public int RemarksTxtMaxLen
        {
            get { return 850; }
        }

        public int LocationOfPropertyTxtMaxLen
        {
            get { return 100; }
        }
        public int ConstructionTxtMaxLen
        {
            get { return 21; }
        }
        public int NotificationAddressTxtMaxLen
        {
            get { return 60; }
        }
        public int AdditionalInsTxtMaxLen
        {
            get { return 200; }
        }
        public int CopiesSentToTxtMaxLen
        {
            get { return 25; }
        }
        public int CatSerialNumTxtMaxLen
        {
            get { return 24; }
        }
        public int CatZoneNumTxtMaxLen
        {
            get { return 10; }
        }
        public int AdjusterNameTxtMaxLen
        {
            get { return 50; }
        }
        #endregion
    }
}
