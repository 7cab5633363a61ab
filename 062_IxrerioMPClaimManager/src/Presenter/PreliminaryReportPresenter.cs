/*
 * Binds the fields of a preliminary flood report form to the model's PrelimReportDoc, AdminDoc and
 * DocumentsDoc, so that most setters write to the model, often set EstData.Changed, rerun
 * CheckReqInput and raise a change notification. For FEMA flood projects, the constructor builds a
 * merge document list, either from the list saved under the model's template name or as a default
 * of the report plus a photo sheet. Later edits to that list are saved back through
 * OnDocumentsChanged and SaveMergeDocsList until Deinitialized detaches the handler.
 * Required-input checking clears every error label, then passes the fixed Rules list to the
 * injected CheckRequiredInputAsync, whose callback UpdateFields maps violations back onto labels;
 * a flag blocks a new check while one is pending. The water info button builds a WaterInfoModel
 * from the model's dates, raises ShowWaterInfoView, and writes the dates back only when the dialog
 * is confirmed.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using Core.Data;
    using Core.Rpt.Data;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.ClaimManager.Model;

    /// <summary>
    /// Presenter for the preliminary report page; its FloodFlag type argument matches Type, which
    /// returns PreliminaryRpt, and it implements IInspectionPresenter alongside the other claim
    /// manager presenters.
    /// </summary>
    public class PreliminaryReportPresenter
        : ClaimManagerPresenter<PreliminaryReportModel, FloodFlag>, IInspectionPresenter
    {
        public PreliminaryReportPresenter(
            [NotNull] PreliminaryReportModel model)
            : base(model)
        {
            Header = RS.PCV_PRELIM_RPT;
            WaterInfoBtnCommand = new RelayCommand(OnWaterInfoButtonClicked);
            HasTemplate = true;
            IsIncludeNFIPHeaderSelectionVisible = true;
            // Runs last because the merge document list uses Header as the report item's
            // description, so Header must already be set.
            InitializeMergeDocuments();
        }

        private void InitializeMergeDocuments()
        {
            // Only FEMA flood projects get an editable, persisted merge list; other projects get
            // one fixed report item with no change handler.
            if (IsProjFemaFlood())
            {
                var documentMergeListsDoc = ((ProjectDoc)EstData).Setting.MergeLists;
                DocumentMergeListDoc prelimReportDocMergeList;
                // The saved list is looked up by the model's template name, the same key
                // SaveMergeDocsList writes under, so a list saved earlier is restored here with
                // SaveMergeDocsList passed as the callback for item edits.
                if (documentMergeListsDoc.GetByName(_model.Template, out prelimReportDocMergeList))
                {
                    Documents = MergeDocumentItem.CreateCollectionFromString(prelimReportDocMergeList.List, SaveMergeDocsList);
                    UpdateAttTemDocsIfNecessary();
                }
                else
                {
                    // No saved list exists, so a default is built: the claim report item, then a
                    // photo item whose description carries the project's image count, for example
                    // 12 images gives "Preliminary Photos (12)".
                    Documents = new ObservableCollection<MergeDocumentItem>();
                    string culture = ((Core.Interface.ITables.Translator)EstData.Xm8State.Translator).Culture;
                    Documents.Add(new MergeDocumentItem(Report.GetReportDescription(culture, Header), _model.Template, true, false, false, MergeDocumentItem.DocType.CLAIM_REPORTS));
                    Documents.Add(new MergeDocumentItem("Preliminary Photos" + " (" + ((ProjectDoc)EstData).Images.Count + ")", "PHOTO_SHEET", true, true, false, MergeDocumentItem.DocType.PHOTOGRAPHS));
                }
                // Rewrites the description of every photograph item from the current images, so
                // the count text of either a restored or a default list reflects the present image
                // collection.
                UpdateImageCountIfNecessary();
                OnChange(() => Documents);
                // The handler is attached only after the list is fully built, so the initial Add
                // calls above do not trigger a save.
                Documents.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                // Non-flood projects get a single claim report item; SaveMergeDocsList and
                // UpdateImageCountIfNecessary both return early for them, so this list is never
                // persisted.
                Documents =
                    new ObservableCollection<MergeDocumentItem>
                    {
                        new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                    };
            }
        }

        public bool SaveData()
        {
            return _model.Save();
        }

        /// <summary>
        /// Reruns the required-input check and then raises a notification with an empty property
        /// name, which in property-change notification conventionally means that every bound
        /// property should be reread.
        /// </summary>
        public bool ReloadData()
        {
            CheckReqInput();
            OnChange(string.Empty);
            return true;
        }        

        public override void SaveMergeDocsList()
        {
            if (!IsProjFemaFlood()) return;
            // Serializes the whole current collection to one string and stores it under the
            // template name, replacing the list read by InitializeMergeDocuments.
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Documents));
        }

        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems or NewItems is null for actions that have no old or new items, such as an
            // Add with no removed items, so an empty list stands in to keep the call below
            // uniform.
            var oldItems = e.OldItems == null ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            var newItems = e.NewItems == null ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();
            // The list is saved only when ResetMDIHandlers returns true for this action and these
            // items.
            if (ResetMDIHandlers(e.Action, oldItems, newItems, SaveMergeDocsList))
            {
                SaveMergeDocsList();
            }
        }

        public override void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood()) return;
            
            // Every item of photograph type gets the same recomputed description; other document
            // types are left unchanged.
            foreach (var mdi in Documents.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(true, ((ProjectDoc)EstData).Images);
            }
        }

        public override void Deinitialized()
        {        
            // Removes the handler added for FEMA flood projects; for other projects none was
            // added, and removing a handler that is not subscribed does nothing.
            Documents.CollectionChanged -= OnDocumentsChanged;
        }

        #region Water Info Button Methods

        /// <summary>
        /// Command bound to the water info button; it runs OnWaterInfoButtonClicked.
        /// </summary>
        public RelayCommandBase WaterInfoBtnCommand { get; private set; }

        /// <summary>
        /// First: create the model with the data you want
        /// Second: create the presenter with the model
        /// Third: subscribe to the ClosedAction event because the user can use the 'X' button
        /// Fourth: display the window that's associated with the presenter
        /// </summary>
        public void OnWaterInfoButtonClicked()
        {
            XWDateTime waterEnteredDate;
            XWDateTime waterRecededDate;
            // The dialog starts from the dates currently stored in the model.
            _model.GetWaterInfoDates(out waterEnteredDate, out waterRecededDate);
            var model = new WaterInfoModel {WaterEnteredDate = waterEnteredDate, WaterRecededDate = waterRecededDate};

            var presenter = new WaterInfoPresenter(model);
            presenter.WindowClosedEvent += handleWaterInfoClosed;

            // ShowWaterInfoView is raised directly, so a view must subscribe to it before the
            // button is used, because raising an event that has no subscribers throws.
            ShowWaterInfoView(presenter);
        }

        /// <summary>
        /// The model is assumed to hold valid dates when the user clicks 'OK'
        /// </summary>
        private void handleWaterInfoClosed(WaterInfoModel returnedModel)
        {
            // A null result or a cancelled dialog leaves the model's dates untouched.
            if (returnedModel == null || !returnedModel.DialogResult) return;
            _model.SetWaterInfoDates(returnedModel.WaterEnteredDate, returnedModel.WaterRecededDate);
            // Only the button text is refreshed, because it is derived from the stored dates
            // through GetWaterInfoHours.
            OnChange(() => WaterInfoButtonContent);
        }

        /// <summary>
        /// Raised by the button handler; the subscriber is expected to display a dialog for the
        /// given presenter.
        /// </summary>
        public event Action<WaterInfoPresenter> ShowWaterInfoView;

        #endregion

        #region Rules

        /// <summary>
        /// Rule names passed to the checker on every CheckReqInput run; the violations that come
        /// back are matched to labels in UpdateFields by their RequiredField, not by these names.
        /// </summary>
        private static List<string> Rules = new List<string>
        {
            "INSPECT_FLD_INSURANCE_COVERAGE_VERIFIED_FROM",
            "INSPECT_FLD_INSURANCE_PROGRAM",
            "INSPECT_FLD_INSURANCE_FORM",
            "INSPECT_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED",
            "INSPECT_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING",
            "INSPECT_PRELIM_RPT_DATE_OF_REPORT",
            "INSPECT_ADM_DATE_ASSIGNED",
            "INSPECT_ADVANCE_TO_RESERVE"
        };

        #endregion

        /// <summary>
        /// Text for each required-field error label, set by CheckReqInput and UpdateFields.
        /// </summary>
        private string _durationBuildingNotHabitableReqErrorText;
        private string _insuredQualifiesForReqErrorText;
        private string _certificationCountyReqErrorText;
        private string _certificationStateReqErrorText;

        private string _originGeneralAndTempConditionOfFloodingReqErrorText;
        private string _causeOfLossReqErrorText;
        private string _floodCharacteristicsReqErrorText;
        private string _prelimReportDateErrorText;
        private string _dateLossAssignedReqErrorText;

        /// <summary>
        /// Visibility flags for those labels; some getters below also require ShowErrors, while
        /// others return the flag alone.
        /// </summary>
        private bool _durationBuildingNotHabitableReqVisible;
        private bool _insuredQualifiesForReqVisible;
        private bool _certificationCountyReqVisible;
        private bool _certificationStateReqVisible;

        private bool _originGeneralAndTempConditionOfFloodingReqErrorVisible;
        private bool _causeOfLossReqErrorVisible;
        private bool _floodCharacteristicsReqErrorVisible;
        private bool _prelimReportDateErrorVisible;
        private bool _dateLossAssignedReqErrorVisible;
        
        /// <summary>
        /// Set while a check is in progress; while it is true, CheckReqInput returns at once, so
        /// overlapping or reentrant checks do not start.
        /// </summary>
        private bool _checkingReqInput;

        public override Ixrerio.Data.ProjDoc.FloodFlag Type
        {
            get { return Ixrerio.Data.ProjDoc.FloodFlag.PreliminaryRpt; }
        }

        public string PrelimHeader
        {
            get { return RS.PRELIMINARY_REPORT; }
        }

        public string VerifiedFromText
        {
            get { return RS.COVERAGE_VERIFIED_FROM; }
        }

        [CanBeNull]
        public ObservableCollection<string> VerifiedFromList
        {
            get { return FloodFormUtils.GetVerifiedFromEnumStrings(); }
        }

        /// <summary>
        /// The combo index maps to the CoverageVerifiedFrom value through FloodFormUtils, with
        /// Policy passed as the default for that mapping.
        /// </summary>
        public int VerifiedSelectedIndex
        {
            get
            {
                return FloodFormUtils.GetIndexFromEnum(_model.PrelimReportDoc.CoverageVerifiedFrom, VerifiedFromEnum.Policy);
            }

            set
            {
                // Compares against the value read back from the model, so a binding writing the
                // same index again does not set Changed or rerun checks.
                if (VerifiedSelectedIndex == value)
                {
                    return;
                }

                _model.PrelimReportDoc.CoverageVerifiedFrom = FloodFormUtils.GetEnumFromIndex(value, VerifiedFromEnum.Policy);

                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => VerifiedSelectedIndex);
            }
        }
		        
        public string ReportDateText
        {
            get { return RS.REPORT_DATE; }
        }

        [CanBeNull]
        public XWDateTime ReportDate
        {
            get
            {
                // On the first visit, an empty report date is filled with today's date through the
                // setter, so reading this property can itself store a value, set Changed, run the
                // checks and raise a notification.
                if (_model.FirstTime && _model.PrelimReportDoc.ReportDate.IsEmpty)
                {
                    var xwToday = new XWDateTime(DateTime.Today, SaveFormat.Date);
                    ReportDate = xwToday;
                    return xwToday;
                } 

                return _model.PrelimReportDoc.ReportDate;
            }

            set
            {
                // No equality test here: every assignment, including one of the same value, sets
                // Changed and reruns the checks.
                _model.PrelimReportDoc.ReportDate = value;

                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => ReportDate);
            }
        }
		
        public string ProgramText
        {
            get { return RS.PROGRAM; }
        }

        [CanBeNull]
        public ObservableCollection<string> ProgramList
        {
            get { return FloodFormUtils.GetProgramEnumStrings(); }
        }

        public int ProgramSelectedIndex
        {
            get
            {
                return FloodFormUtils.GetIndexFromEnum(_model.PrelimReportDoc.Program, ProgramEnum.Regular);
            }

            set
            {
                if (ProgramSelectedIndex == value)
                {
                    return;
                }

                _model.PrelimReportDoc.Program = FloodFormUtils.GetEnumFromIndex(value, ProgramEnum.Regular);

                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => ProgramSelectedIndex);
            }
        }
        
        public string DateLossAsgnText
        {
            get { return RS.DATE_LOSS_ASSIGNED; }
        }

        [CanBeNull]
        public XWDateTime DateLossAssigned
        {
            get
            {
                return _model.AdminDoc.DateAssigned;
            }

            set
            {
                // Null is ignored. The new value supplies only the day; the time part of the
                // stored value is kept, so a stored time of 14:30:00 stays 14:30:00 on the newly
                // chosen day.
                if (value != null && DateLossAssigned != value)
                {
                    _model.AdminDoc.DateAssigned = new XWDateTime(value.Year, value.Month, value.Day,
                        TimeLossAssigned.Hour, TimeLossAssigned.Minute, TimeLossAssigned.Second,
                        SaveFormat.DateTime);

                    CheckReqInput();
                    OnChange(() => DateLossAssigned);
                }
            }
        }

        [CanBeNull]
        public XWDateTime TimeLossAssigned
        {
            get
            {
                return _model.AdminDoc.DateAssigned;
            }

            set
            {
                if (value != null && TimeLossAssigned != value)
                {
                    // Mirrors DateLossAssigned: the stored day is kept and only hour, minute and
                    // second come from the new value; this setter does not rerun the checks.
                    _model.AdminDoc.DateAssigned = new XWDateTime(DateLossAssigned.Year, DateLossAssigned.Month, DateLossAssigned.Day,
                        value.Hour, value.Minute, value.Second, SaveFormat.DateTime);
                    OnChange(() => TimeLossAssigned);
                }
            }
        }
        
        public string FormText
        {
            get { return RS.FORM; }
        }

        [CanBeNull]
        public ObservableCollection<string> FormList
        {
            get { return FloodFormUtils.GetFormEnumStrings(); }
        }

        public int FormSelectedIndex
        {
            get
            {
                return FloodFormUtils.GetIndexFromEnum(_model.PrelimReportDoc.Form, FormEnum.Dwelling);
            }

            set
            {
                if (FormSelectedIndex == value)
                {
                    return;
                }

                _model.PrelimReportDoc.Form = FloodFormUtils.GetEnumFromIndex(value, FormEnum.Dwelling);

                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => FormSelectedIndex);
            }
        }

        /// <summary>
        /// The form choice is shown only when the project type is not FEMA flood.
        /// </summary>
        public bool FormDropDownIsVisible
        {
            get { return ((ProjectDoc)EstData).Info.ProjType != ProjectType.FemaFlood; }
        }
        
        public bool IsAdvancePaymentRequested
        {
            get
            {
                return _model.PrelimReportDoc.AdvancePayment.Requested;
            }

            set
            {
                // Same-value writes are ignored, so Changed is set only when the checkbox actually
                // flips.
                if (IsAdvancePaymentRequested == value)
                {
                    return;
                }

                _model.PrelimReportDoc.AdvancePayment.Requested = value;
                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => IsAdvancePaymentRequested);
            }
        }

        public string BuildingText
        {
            get { return RS.BUILDING; }
        }

        public double AdvancedPaymentBuildingValue
        {
            get
            {
                return _model.PrelimReportDoc.AdvancePayment.Building;
            }

            set
            {
                // A result of 0 from CompareDoubles counts as equal, so a write that compares
                // equal to the stored amount is ignored.
                if (SysMath.CompareDoubles(value, AdvancedPaymentBuildingValue) == 0)
                {
                    return;
                }

                _model.PrelimReportDoc.AdvancePayment.Building = value;
                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => AdvancedPaymentBuildingValue);
            }
        }

        public string ContentsText
        {
            get { return RS.CONTENTS; }
        }

        public double AdvancedPaymentContentsValue
        {
            get
            {
                return _model.PrelimReportDoc.AdvancePayment.Contents;
            }

            set
            {
                if (SysMath.CompareDoubles(value, AdvancedPaymentContentsValue) == 0)
                {
                    return;
                }

                _model.PrelimReportDoc.AdvancePayment.Contents = value;
                EstData.Changed = true;
                CheckReqInput();
            }
        }
        
        public string ConditionOfFloodingText
        {
            get { return RS.CONDITION_OF_FLOODING; }
        }

        public static List<string> FloodingConditions
        {
            get
            {
                return FloodFormUtils.GetFloodingEnumStrings();
            }
        }

        /// <summary>
        /// The index is kept in the model; -1 is the value used for no selection, here and in
        /// UpdateFields.
        /// </summary>
        public int SelectedFloodingCondition
        {
            get { return _model.SelectedFloodingCondition; }

            set
            {
                _model.SelectedFloodingCondition = value;

                // When the model says cause of loss does not apply to the chosen condition, both
                // dependent selections are cleared to -1 through their setters. Each setter calls
                // CheckReqInput, and any call made while an earlier check is still pending returns
                // early because of the guard flag.
                if (!_model.IndicateCauseOfLoss())
                {
                    SelectedCauseType = -1;
                    SelectedFloodChar = -1;
                }
                        
                CheckReqInput();
                OnChange(() => SelectedFloodingCondition);
                // The enabled state is derived from the flooding condition, so it is announced
                // here; it has no setter of its own.
                OnChange(() => IsCauseOfLossFloodCharsEnabled);
            }
        }

        public bool IsCauseOfLossFloodCharsEnabled
        {
            get { return _model.IndicateCauseOfLoss(); }
        }

        public string CauseOfLossText
        {
            get { return RS.CAUSE_OF_LOSS + ":"; }
        }

        public static List<string> CauseTypes
        {
            get
            {
                return FloodFormUtils.GetCauseEnumStrings();
            }
        }

        /// <summary>
        /// No equality test: each assignment, including the -1 reset above, reruns the checks.
        /// </summary>
        public int SelectedCauseType
        {
            get
            {
                return _model.SelectedCauseType;
            }

            set
            {
                _model.SelectedCauseType = value;
                CheckReqInput();
                OnChange(() => SelectedCauseType);
            }
        }

        public string FloodCharsText
        {
            get { return RS.FLOOD_CHARACTERISTICS; }
        }

        public static List<string> FloodChars
        {
            get
            {
                return FloodFormUtils.GetCharacteristicEnumStrings();
            }
        }
        
        public int SelectedFloodChar
        {
            get { return _model.SelectedFloodChar; }

            set
            {
                _model.SelectedFloodChar = value;
                CheckReqInput();
                OnChange(() => SelectedFloodChar);
            }
        }

        public bool DamFailure
        {
            get { return _model.PrelimReportDoc.Origin.DamFailure; }

            set
            {
                _model.PrelimReportDoc.Origin.DamFailure = value;
                OnChange(() => DamFailure);
            }
        }

        public bool UnnaturalCause
        {
            get { return _model.PrelimReportDoc.Origin.UnnaturalCause; }

            set
            {
                _model.PrelimReportDoc.Origin.UnnaturalCause = value;
                OnChange(() => UnnaturalCause);
            }
        }
        
        /// <summary>
        /// Text derived from the stored water entered and receded dates; it changes only after the
        /// water info dialog is confirmed.
        /// </summary>
        public string WaterInfoButtonContent
        {
            get { return _model.GetWaterInfoHours(); }
        }

        public double MainExteriorHeight
        {
            get { return _model.PrelimReportDoc.Origin.MainExterior; }

            set
            {
                _model.PrelimReportDoc.Origin.MainExterior = value;
                OnChange(() => MainExteriorHeight);
            }
        }
        
        public double MainInteriorHeight
        {
            get
            {
                return _model.PrelimReportDoc.Origin.MainInterior;
            }

            set
            {
                _model.PrelimReportDoc.Origin.MainInterior = value;
                OnChange(() => MainInteriorHeight);
            }
        }
        
        public double ApptExteriorHeight
        {
            get
            {
                return _model.PrelimReportDoc.Origin.ApptExterior;
            }

            set
            {
                _model.PrelimReportDoc.Origin.ApptExterior = value;
                OnChange(() => ApptExteriorHeight);
            }
        }
        
        public double ApptInteriorHeight
        {
            get
            {
                return _model.PrelimReportDoc.Origin.ApptInterior;
            }

            set
            {
                _model.PrelimReportDoc.Origin.ApptInterior = value;
                OnChange(() => ApptInteriorHeight);
            }
        }

        public int BuildingWorksheetsNum
        {
            get { return _model.DocumentsDoc.BuildingWorksheets; }

            set
            {
                // The count is stored in the model's DocumentsDoc; writing the same value again
                // neither sets Changed nor raises a notification.
                if (BuildingWorksheetsNum == value)
                {
                    return;
                }

                _model.DocumentsDoc.BuildingWorksheets = value;
                EstData.Changed = true;
                OnChange(() => BuildingWorksheetsNum);
            }
        }

        public int ContentsWorksheetsNum
        {
            get { return _model.DocumentsDoc.ContentsWorksheets; }

            set
            {
                if (ContentsWorksheetsNum == value)
                {
                    return;
                }

                _model.DocumentsDoc.ContentsWorksheets = value;
                EstData.Changed = true;
                OnChange(() => ContentsWorksheetsNum);
            }
        }

        public int PhotosNum
        {
            get { return _model.DocumentsDoc.Photographs; }

            set
            {
                if (PhotosNum == value)
                {
                    return;
                }

                _model.DocumentsDoc.Photographs = value;
                EstData.Changed = true;
                OnChange(() => PhotosNum);
            }
        }

        public int NarrativesNum
        {
            get { return _model.DocumentsDoc.Narratives; }

            set
            {
                if (NarrativesNum == value)
                {
                    return;
                }

                _model.DocumentsDoc.Narratives = value;
                EstData.Changed = true;
                OnChange(() => NarrativesNum);
            }
        }
        
        public bool ProofOfLossChecked
        {
            get { return _model.DocumentsDoc.ProofOfLoss; }

            set
            {
                if (ProofOfLossChecked == value)
                {
                    return;
                }

                _model.DocumentsDoc.ProofOfLoss = value;
                EstData.Changed = true;
                OnChange(() => ProofOfLossChecked);
            }
        }

        public bool RcProofChecked
        {
            get { return _model.DocumentsDoc.RCProof; }

            set
            {
                if (RcProofChecked == value)
                {
                    return;
                }

                _model.DocumentsDoc.RCProof = value;
                EstData.Changed = true;
                OnChange(() => RcProofChecked);
            }
        }
        
        /// <summary>
        /// Fixed limit of 30 characters exposed for the two free-text Other document fields.
        /// </summary>
        public int OtherTxtMaxLen
        {
            get { return 30; }
        }

        [CanBeNull]
        public string Other1Text
        {
            get { return _model.DocumentsDoc.Other1; }

            set
            {
                // Uses ordinary string equality, so writing the same text, or null over null, is
                // ignored.
                if (Other1Text == value)
                {
                    return;
                }

                _model.DocumentsDoc.Other1 = value;
                EstData.Changed = true;
                OnChange(() => Other1Text);
            }
        }

        [CanBeNull]
        public string Other2Text
        {
            get { return _model.DocumentsDoc.Other2; }

            set
            {
                if (Other2Text == value)
                {
                    return;
                }

                _model.DocumentsDoc.Other2 = value;
                EstData.Changed = true;
                OnChange(() => Other2Text);
            }
        }
        
        #region CheckRequiredInput

        /// <summary>
        /// Injected checker that takes the rule names and a callback for the resulting violations.
        /// CheckReqInput ignores its bool result, and when the checker is null no rules are
        /// evaluated.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        public string OriginGeneralAndTempConditionOfFloodingReqErrorText
        {
            get { return _originGeneralAndTempConditionOfFloodingReqErrorText; }

            set
            {
                _originGeneralAndTempConditionOfFloodingReqErrorText = value;
                OnChange(() => OriginGeneralAndTempConditionOfFloodingReqErrorText);
            }
        }

        public bool OriginGeneralAndTempConditionOfFloodingReqErrorVisible
        {
            get
            {
                // These three labels are shown only while the model's ShowErrors is on; the date
                // and certification labels below return their flag alone.
                return ShowErrors && _originGeneralAndTempConditionOfFloodingReqErrorVisible;
            }
            set
            {
                _originGeneralAndTempConditionOfFloodingReqErrorVisible = value;
                OnChange(() => OriginGeneralAndTempConditionOfFloodingReqErrorVisible);
            }
        }

        public string CauseOfLossReqErrorText
        {
            get { return _causeOfLossReqErrorText; }

            set
            {
                _causeOfLossReqErrorText = value;
                OnChange(() => CauseOfLossReqErrorText);
            }
        }

        public bool CauseOfLossReqErrorVisible
        {
            get
            {
                return ShowErrors && _causeOfLossReqErrorVisible;
            }
            set
            {
                _causeOfLossReqErrorVisible = value;
                OnChange(() => CauseOfLossReqErrorVisible);
            }
        }

        public string FloodCharacteristicsReqErrorText
        {
            get { return _floodCharacteristicsReqErrorText; }

            set
            {
                _floodCharacteristicsReqErrorText = value;
                OnChange(() => FloodCharacteristicsReqErrorText);
            }
        }

        public bool FloodCharacteristicsReqErrorVisible
        {
            get
            {
                return ShowErrors && _floodCharacteristicsReqErrorVisible;
            }
            set
            {
                _floodCharacteristicsReqErrorVisible = value;
                OnChange(() => FloodCharacteristicsReqErrorVisible);
            }
        }

        public string DateLossAssignedReqErrorText
        {
            get { return _dateLossAssignedReqErrorText; }

            set
            {
                _dateLossAssignedReqErrorText = value;
                OnChange(() => DateLossAssignedReqErrorText);
            }
        }

        public bool DateLossAssignedReqErrorVisible
        {
            get { return _dateLossAssignedReqErrorVisible; }
            set
            {
                _dateLossAssignedReqErrorVisible = value;
                OnChange(() => DateLossAssignedReqErrorVisible);
            }
        }

        public string PrelimReportDateErrorText
        {
            get { return _prelimReportDateErrorText; }

            set
            {
                _prelimReportDateErrorText = value;
                OnChange(() => PrelimReportDateErrorText);
            }
        }

        public bool PrelimReportDateErrorVisible
        {
            get { return _prelimReportDateErrorVisible; }
            set
            {
                _prelimReportDateErrorVisible = value;
                OnChange(() => PrelimReportDateErrorVisible);
            }
        }

        public string DurationBuildingNotHabitableReqErrorText
        {
            get
            {
                return _durationBuildingNotHabitableReqErrorText;
            }

            set
            {
                _durationBuildingNotHabitableReqErrorText = value;
                OnChange(() => DurationBuildingNotHabitableReqErrorText);
            }
        }

        public bool DurationBuildingNotHabitableReqVisible
        {
            get { return _durationBuildingNotHabitableReqVisible; }
            set
            {
                _durationBuildingNotHabitableReqVisible = value;
                OnChange(() => DurationBuildingNotHabitableReqVisible);
            }
        }

        public string InsuredQualifiesForReqErrorText
        {
            get
            {
                return _insuredQualifiesForReqErrorText;
            }

            set
            {
                _insuredQualifiesForReqErrorText = value;
                OnChange(() => InsuredQualifiesForReqErrorText);
            }
        }

        public bool InsuredQualifiesForReqVisible
        {
            get { return _insuredQualifiesForReqVisible; }
            set
            {
                _insuredQualifiesForReqVisible = value;
                OnChange(() => InsuredQualifiesForReqVisible);
            }
        }

        public string CertificationCountyReqErrorText
        {
            get
            {
                return _certificationCountyReqErrorText;
            }

            set
            {
                _certificationCountyReqErrorText = value;
                OnChange(() => CertificationCountyReqErrorText);
            }
        }

        public bool CertificationCountyReqVisible
        {
            get { return _certificationCountyReqVisible; }
            set
            {
                _certificationCountyReqVisible = value;
                OnChange(() => CertificationCountyReqVisible);
            }
        }

        public string CertificationStateReqErrorText
        {
            get
            {
                return _certificationStateReqErrorText;
            }

            set
            {
                _certificationStateReqErrorText = value;
                OnChange(() => CertificationStateReqErrorText);
            }
        }

        public bool CertificationStateReqVisible
        {
            get { return _certificationStateReqVisible; }
            set
            {
                _certificationStateReqVisible = value;
                OnChange(() => CertificationStateReqVisible);
            }
        }

        public bool ShowErrors
        {
            // Read from the model each time; when it is false, CheckReqInput does nothing and the
            // labels gated on it stay hidden.
            get { return _model.ShowErrors; }
        }

        public void CheckReqInput()
        {
            // The guard is set before clearing, so the notifications raised by the setters below
            // cannot start a second check.
            if (!ShowErrors || _checkingReqInput) return;
            _checkingReqInput = true;
            // Every label is cleared before rules run, so a message from the previous run does not
            // linger when its rule no longer reports, and the state certification label, which
            // appends text, starts empty.
            DurationBuildingNotHabitableReqErrorText = string.Empty;
            DurationBuildingNotHabitableReqVisible = false;
            InsuredQualifiesForReqErrorText = string.Empty;
            InsuredQualifiesForReqVisible = false;
            CertificationCountyReqErrorText = string.Empty;
            CertificationCountyReqVisible = false;
            CertificationStateReqErrorText = string.Empty;
            CertificationStateReqVisible = false;
            OriginGeneralAndTempConditionOfFloodingReqErrorText = string.Empty;
            CauseOfLossReqErrorText = string.Empty;
            FloodCharacteristicsReqErrorText = string.Empty;
            PrelimReportDateErrorText = string.Empty;
            DateLossAssignedReqErrorText = string.Empty;
            OriginGeneralAndTempConditionOfFloodingReqErrorVisible = false;
            CauseOfLossReqErrorVisible = false;
            FloodCharacteristicsReqErrorVisible = false;
            PrelimReportDateErrorVisible = false;
            DateLossAssignedReqErrorVisible = false;
            // Without a checker or Xm8State the method clears _checkingReqInput and returns.
            if (CheckRequiredInputAsync == null || EstData.Xm8State == null)
            {
                _checkingReqInput = false;
                return;
            }
            // The callback UpdateFields applies the results and clears the guard; whether it runs
            // before this call returns depends on the injected checker.
            CheckRequiredInputAsync(Rules, UpdateFields);
        }

        /// <summary>
        /// Applies the rule results to the error fields. A violation with no RequiredFieldStatus
        /// is skipped.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            // Becomes true for any violation that carries a RequiredFieldStatus, even when its
            // field matches none of the cases below.
            var viewNeedsUpdating = false;
            foreach (var violation in violations)
            {
                var rfs = violation.RequiredFieldStatus;
                // Only this violation is skipped; the remaining violations are still applied.
                if (rfs == null) continue;
                var inputStatus = rfs.InputStatus;
                // Description text for the label, resolved from the status and the current
                // Xm8State.
                var desc = RequiredFieldStatus.GetDesc(rfs, EstData.Xm8State);

                switch (rfs.Field)
                {
                    case RequiredField.FLD_DURATION_BLDG_NOT_HABITABLE:
                        DurationBuildingNotHabitableReqErrorText = desc;
                        DurationBuildingNotHabitableReqVisible = inputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_INSURED_QUALIFIES_FOR_RCV:
                        InsuredQualifiesForReqErrorText = desc;
                        InsuredQualifiesForReqVisible = inputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.OriginGeneralNfaCountyCert:
                        CertificationCountyReqErrorText = desc;
                        CertificationCountyReqVisible = inputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.OriginGeneralNfaStateCert:
                        // The state certification text goes before any text already present, while
                        // ADVANCE_TO_RESERVE appends after it. Whichever arrives first, state text
                        // "A" and reserve text "B" give "A, B".
                        CertificationStateReqErrorText = (!string.IsNullOrEmpty(CertificationStateReqErrorText) ?
                            desc + ", " + CertificationStateReqErrorText : desc);
                        CertificationStateReqVisible = CertificationStateReqVisible || inputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING:
                        OriginGeneralAndTempConditionOfFloodingReqErrorText = desc;
                        OriginGeneralAndTempConditionOfFloodingReqErrorVisible = inputStatus != RequiredInputStatus.OK;

                        // With no flooding condition selected, the cause and characteristics
                        // errors are not evaluated, even though the condition's own label was set
                        // above.
                        if (SelectedFloodingCondition == -1) break;
                        // A cause of loss error is raised only when the flooding condition rule is
                        // not OK and no cause is selected; its text is built from the cause label
                        // rather than taken from the rule.
                        if (SelectedCauseType == -1 && inputStatus != RequiredInputStatus.OK)
                        {
                            CauseOfLossReqErrorText = RS.EWD2__CANT_BE_EMPTY(CauseOfLossText);
                            CauseOfLossReqErrorVisible = true;
                        }
                        // Same pattern for flood characteristics, built from their label text.
                        if (SelectedFloodChar == -1 && inputStatus != RequiredInputStatus.OK)
                        {
                            FloodCharacteristicsReqErrorText = RS.EWD2__CANT_BE_EMPTY(FloodCharsText);
                            FloodCharacteristicsReqErrorVisible = true;
                        }
                        break;
                    case RequiredField.PRELIM_RPT_DATE_OF_REPORT:
                        PrelimReportDateErrorText = desc;
                        PrelimReportDateErrorVisible = inputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.ADM_DATE_ASSIGNED:
                        DateLossAssignedReqErrorText = desc;
                        DateLossAssignedReqErrorVisible = inputStatus != RequiredInputStatus.OK;
                        break;
                    case RequiredField.ADVANCE_TO_RESERVE:
                        // This shares the state certification label and adds its text after any
                        // text already there, so both messages show when both rules are violated.
                        // The visibility flag is set when either of the two cases is not OK.
                        CertificationStateReqErrorText = (!string.IsNullOrEmpty(CertificationStateReqErrorText) ?
                            CertificationStateReqErrorText + ", " + desc : desc);
                        CertificationStateReqVisible = CertificationStateReqVisible || inputStatus != RequiredInputStatus.OK;
                        break;
                }
                viewNeedsUpdating = true;
            }

            if (viewNeedsUpdating)
            {
                // One notification per batch, sent only when at least one violation carried a
                // status.
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
            // The guard is cleared here once results arrive, so a callback that never arrives
            // leaves every later CheckReqInput call as a no-op.
            _checkingReqInput = false;
        }

        #endregion
    }
}
