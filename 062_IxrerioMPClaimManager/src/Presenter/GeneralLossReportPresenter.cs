/*
 * Drives the general loss report screen by binding the report's fields, attachment flags, custom
 * remarks and recommendation choices to a GeneralLossReportModel, and by exposing totals read from
 * the model's GeneralLossCalculations. It keeps an ordered list of remarks, each a heading with an
 * RTF description, and mirrors every change into the model's GeneralLossRptDoc.Notes. The screen
 * has two modes. An upper list section selects, moves and deletes remarks; a bottom editor section
 * is opened by Add, Edit or Import and closed by Save or Cancel. Template and advance-payment
 * dialogs are handed to the view through events, which expects subscribers to the template and
 * selected-remark events before those commands run.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Presenter for the AdminFlag.GeneralLoss report; the remark commands switch the screen
    /// between list mode and editor mode.
    /// </summary>
    public class GeneralLossReportPresenter : ClaimManagerPresenter<GeneralLossReportModel, AdminFlag>
    {
        /// <summary>
        /// Edit, Delete, Up and Down start disabled in the constructor and are turned on later
        /// according to the remark selection; Add, Import, Save, Cancel and AdvancedPayments start
        /// enabled.
        /// </summary>
        public RelayCommandBase AddBtnCommand { get; private set; }
        public RelayCommandBase EditBtnCommand { get; private set; }
        public RelayCommandBase DeleteBtnCommand { get; private set; }
        public RelayCommandBase UpBtnCommand { get; private set; }
        public RelayCommandBase DownBtnCommand { get; private set; }
        public RelayCommandBase ImportBtnCommand { get; private set; }
        public RelayCommandBase SaveBtnCommand { get; private set; }
        public RelayCommandBase CancelBtnCommand { get; private set; }
        public RelayCommandBase AdvancedPaymentsCommand { get; private set; }

        /// <summary>
        /// Held only in the presenter, not in the model; Initialized sets it when neither
        /// supplement nor reinspection is checked.
        /// </summary>
        private bool _isNoneChecked;
        private string _headingText;
        /// <summary>
        /// Backing delegate for ShowTemplateSl; ImportBtnCommandMethod invokes it directly to hand
        /// the template chooser to the view.
        /// </summary>
        private Action<RtfTemplateSlPresenter> ShowTemplateSlEvent;
        private bool _bottomSectionEnabled;
        private bool _upperSectionEnabled;
        private string _rtfHeadingContent;
        /// <summary>
        /// True between Edit and Save/Cancel; it tells Save whether to update an existing remark or
        /// add a new one, and tells Import whether to append or replace text.
        /// </summary>
        private bool _isEditing;
        /// <summary>
        /// The remark captured at Edit; Save finds it in RemarksList by reference and finds its
        /// note by its old heading and text.
        /// </summary>
        private Remark _oldEditingRemark;
        private Action<AdvancePaymentSLPresenter> showAdvancePaymentSlPresenterEvent;
        /// <summary>
        /// Optional callback run after the advance payments dialog closes; it is null-checked
        /// before use.
        /// </summary>
        public Action UpdateResetPaymentsBackstageItem;
        /// <summary>
        /// Kept so that OnAdvancePaymentsClosed can detach itself from the same dialog presenter it
        /// was attached to.
        /// </summary>
        private AdvancePaymentSLPresenter _advancePaymentSlPresenter;
        /// <summary>
        /// Backing delegate for SelectedRemarkChanged; the move, save and selection methods invoke
        /// it directly after changing SelectedRemark.
        /// </summary>
        private Action<Remark> selectedRemarkChanged;

        public event Action<RtfTemplateSlPresenter> ShowTemplateSl
        {
            add { ShowTemplateSlEvent += value; }
            remove { ShowTemplateSlEvent -= value; }
        }

        public event Action<AdvancePaymentSLPresenter> ShowAdvancePaymentSlPresenter
        {
            add { showAdvancePaymentSlPresenterEvent += value; }
            remove { showAdvancePaymentSlPresenterEvent -= value; }
        }

        public event Action<Remark> SelectedRemarkChanged
        {
            add { selectedRemarkChanged += value; }
            remove { selectedRemarkChanged -= value; }
        }

        /// <summary>
        /// The combo boxes are filled before the recommendation default is applied. SetDefaults
        /// runs before the totals are first read, and Documents gets one claim report merge item
        /// built from the model's template.
        /// </summary>
        public GeneralLossReportPresenter(GeneralLossReportModel model)
            : base(model)
        {
            Header = RS.GENERAL_LOSS_REPORT;
            AddBtnCommand = new RelayCommand(AddBtnCommandMethod);
            EditBtnCommand = new RelayCommand(EditBtnCommandMethod) { IsEnabled = false };
            DeleteBtnCommand = new RelayCommand(DeleteBtnCommandMethod) { IsEnabled = false };
            UpBtnCommand = new RelayCommand(UpBtnCommandMethod) { IsEnabled = false };
            DownBtnCommand = new RelayCommand(DownBtnCommandMethod) { IsEnabled = false };
            ImportBtnCommand = new RelayCommand(ImportBtnCommandMethod);
            SaveBtnCommand = new RelayCommand(SaveBtnCommandMethod);
            CancelBtnCommand = new RelayCommand(CancelBtnCommandMethod);
            AdvancedPaymentsCommand = new RelayCommand(OnAdvancedPaymentsClicked);
            _upperSectionEnabled = true;
            InitializeRecommendationsComboboxes();
            // A null or empty Recommendation becomes "Payment", so one of the four recommendation
            // options is always shown as chosen.
            if (string.IsNullOrEmpty(_model.Recommendation))
                RecommendPaymentChecked = true;
            AllSelectedRemarks = new ObservableCollection<Remark>();

            _model.GeneralLossCalculations.SetDefaults();

            Documents = new ObservableCollection<MergeDocumentItem>
                            {
                                new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                            };
        }

        /// <summary>
        /// When the stored value is empty, PaymentTo falls back to "Insured" and AmountType falls
        /// back to RCV. Both stored strings are read through Length, so they are expected to be
        /// non-null.
        /// </summary>
        private void InitializeRecommendationsComboboxes()
        {
            PaymentToItems = new ObservableCollection<string> { "Insured", "Mortgagee", "Insured & Mortgagee" };
            AmountItems = new ObservableCollection<string>(new[] { RS.EWD2_RCV, RS.EWD2_ACV });
            PaymentToSelectedItem = _model.RecommendDoc.PaymentTo.Length > 0 ? _model.RecommendDoc.PaymentTo : "Insured";
            AmountTypeSelectedItem = _model.RecommendDoc.AmountType.Length > 0 ? _model.RecommendDoc.AmountType : RS.EWD2_RCV;
        }

        /// <summary>
        /// Recomputes the calculations, refreshes the coverage lines presenter, then raises change
        /// for every total so that the bindings re-read them. GLCoverageLinesPresenter is assigned
        /// only in GetCoverageLinePresenter, so that method has to run before Refresh.
        /// </summary>
        public override void Refresh()
        {
            _model.GeneralLossCalculations.SetDefaults();
            
            GLCoverageLinesPresenter.Refresh();

            OnChange(() => LessPriorVisible);
            OnChange(() => DeductibleStatementTotal);
            OnChange(() => LessPriorStatementTotal);
            OnChange(() => ClaimPayableStatementTotal);
            OnChange(() => DueInsuredStatementTotal);
            OnChange(() => DepreciationTotal);
            OnChange(() => LessAmountOverLimitsTotal);
            OnChange(() => RecovDepStatementTotal);
            OnChange(() => NonRecovDeprStatementTotal);
            OnChange(() => NetClaimStatementTotal);
            OnChange(() => RecommendPaymentTextTotal);

            base.Refresh();
        }

        public override void Initialized()
        {
            // Neither supplement nor reinspection set means the third radio option, None, is the
            // one shown checked.
            if (_model.IsSupplementChecked == false && _model.IsReinspectionChecked == false) IsNoneChecked = true;
            base.Initialized();
        }

        public override AdminFlag Type
        {
            get { return AdminFlag.GeneralLoss; }
        }

        /// <summary>
        /// Toggles the five list commands together; callers adjust single commands afterwards where
        /// the selection calls for it.
        /// </summary>
        private void SetUpperButtonEnabling(bool enableButtons)
        {
            AddBtnCommand.IsEnabled = enableButtons;
            EditBtnCommand.IsEnabled = enableButtons;
            DeleteBtnCommand.IsEnabled = enableButtons;
            UpBtnCommand.IsEnabled = enableButtons;
            DownBtnCommand.IsEnabled = enableButtons;
        }

        /// <summary>
        /// Detects RTF by its leading marker after trimming whitespace. For example, "  {\rtf1 ..."
        /// gives true, while null and "plain text" both give false.
        /// </summary>
        public static bool IsRichText(string testString)
        {
            return testString != null && testString.Trim().StartsWith(@"{\rtf");
        }

        /// <summary>
        /// Rebuilds Notes from scratch in RemarksList order, so after a delete or a move the
        /// document's note order matches the list exactly.
        /// </summary>
        private void UpdateGeneralLossReportDoc()
        {
            _model.GeneralLossRptDoc.Notes.RemoveAll();

            foreach (var note in RemarksList)
            {
                _model.GeneralLossRptDoc.Notes.Add(new GLNoteDoc { Heading = note.Heading, Text = note.Description });
            }
        }

        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
        }

        #region

        #region Btn commands

        /// <summary>
        /// Opens a blank editor and locks the list. Save stays disabled until HeadingText is set to
        /// a non-empty value.
        /// </summary>
        private void AddBtnCommandMethod()
        {
            _isEditing = false;
            UpperSectionEnabled = false;
            SetUpperButtonEnabling(false);
            BottomSectionEnabled = true;
            HeadingText = string.Empty;
            RtfHeadingDesc = string.Empty;
            SaveBtnCommand.IsEnabled = false;
        }
        /// <summary>
        /// Edits the first selected remark. Edit is enabled only for a single selection, so that
        /// remark is the whole selection.
        /// </summary>
        private void EditBtnCommandMethod()
        {
            _isEditing = true;
            _oldEditingRemark = AllSelectedRemarks[0];
            UpperSectionEnabled = false;
            SetUpperButtonEnabling(false);
            BottomSectionEnabled = true;
            HeadingText = AllSelectedRemarks[0].Heading;
            RtfHeadingDesc = AllSelectedRemarks[0].Description;
        }
        private void DeleteBtnCommandMethod()
        {
            // One selected remark gives a confirmation naming its heading; several give one with
            // the count, for example 3.
            var caption = AllSelectedRemarks.Count == 1 ? RS.XC_CM_ACT_D_DEL_CONFIRM(AllSelectedRemarks[0].Heading) : RS.XC_CM_ACT_D_DEL_SEL_CONFIRM(AllSelectedRemarks.Count);
            AskYesNoQuestion(caption, answer =>
            {
                if (!answer) return;

                // MovingRemarks is true while RemarksList is being changed and is reset once the
                // notes are rebuilt.
                MovingRemarks = true;
                // Removal happens on RemarksList while iterating the separate selection
                // collection. The selection is cleared afterwards, which is why every
                // selection-based command is turned off.
                foreach (var remark in AllSelectedRemarks)
                {
                    RemarksList.Remove(remark);
                }

                AllSelectedRemarks.Clear();
                DeleteBtnCommand.IsEnabled = false;
                UpBtnCommand.IsEnabled = false;
                DownBtnCommand.IsEnabled = false;
                EditBtnCommand.IsEnabled = false;
                UpdateGeneralLossReportDoc();
                MovingRemarks = false;
                HeadingText = string.Empty;
                RtfHeadingDesc = string.Empty;
            });
        }
        /// <summary>
        /// Public entry to the same confirmed delete, so callers other than the Delete button get
        /// the same prompt.
        /// </summary>
        public void QueryDeleteRows()
        {
            DeleteBtnCommandMethod();
        }
        /// <summary>
        /// Moves each selected remark one place up by removing it and reinserting it at index minus
        /// one. If the first selected remark sits at index 1, it lands at 0 and Up is disabled;
        /// Down is always possible afterwards. The previous SelectedRemark is restored and
        /// announced after the list changes.
        /// </summary>
        private void UpBtnCommandMethod()
        {
            var previousSelectedRowTag = SelectedRemark;
            MovingRemarks = true;
            if (RemarksList.IndexOf(AllSelectedRemarks[0]) == 1)
            {
                UpBtnCommand.IsEnabled = false;
            }
            DownBtnCommand.IsEnabled = true;

            foreach (var remark in AllSelectedRemarks)
            {
                var indexOf = RemarksList.IndexOf(remark);
                RemarksList.RemoveAt(indexOf);
                RemarksList.Insert(indexOf - 1, remark);
            }
            UpdateGeneralLossReportDoc();
            MovingRemarks = false;
            SelectedRemark = previousSelectedRowTag;
            selectedRemarkChanged(SelectedRemark);
        }
        /// <summary>
        /// Mirror of the Up move. With 5 remarks, a remark at index 3 (Count - 2) lands at index 4,
        /// the last place, so Down is disabled; Up is always enabled afterwards.
        /// </summary>
        private void DownBtnCommandMethod()
        {
            var previousSelectedRowTag = SelectedRemark;
            MovingRemarks = true;
            if (RemarksList.IndexOf(AllSelectedRemarks[0]) == RemarksList.Count - 2)
            {
                DownBtnCommand.IsEnabled = false;
            }
            UpBtnCommand.IsEnabled = true;
            foreach (var remark in AllSelectedRemarks)
            {
                var indexOf = RemarksList.IndexOf(remark);
                RemarksList.RemoveAt(indexOf);
                RemarksList.Insert(indexOf + 1, remark);
            }
            UpdateGeneralLossReportDoc();
            MovingRemarks = false;
            SelectedRemark = previousSelectedRowTag;
            selectedRemarkChanged(SelectedRemark);
        }
        /// <summary>
        /// Shows the GeneralLossRemarks template chooser. When the dialog is confirmed, the first
        /// selected row's Code is used as the template name, and that template's bytes are fetched
        /// asynchronously. Only a successful fetch opens the editor with the template loaded.
        /// </summary>
        private void ImportBtnCommandMethod()
        {
            var rtfTemplateModel = new RtfTemplateSlModel(InstanceDataType.GeneralLossRemarks, _model.Xm8State);
            var rtfTemplatePresenter = new RtfTemplateSlPresenter(rtfTemplateModel);
            rtfTemplatePresenter.WindowClosedEvent += returnedModel =>
            {
                if (returnedModel.DialogResult)
                {
                    var selectedRow = (RtfTemplateSlRow)returnedModel.GetSelectedRows()[0];
                    var templateName = selectedRow.Code;

                    _model.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.GeneralLossRemarks, templateName, (retrieved, desc, bytes) =>
                    {
                        if (!retrieved) return;

                        UpperSectionEnabled = false;
                        SetUpperButtonEnabling(false);
                        BottomSectionEnabled = true;
                        var textDoc = new TextDoc();
                        // Missing bytes or a failed load leave an empty TextDoc, so the editor
                        // opens with an empty description rather than partial content.
                        if (bytes == null || !textDoc.Load(bytes, true))
                        {
                            textDoc = new TextDoc();
                        }
                        HeadingText = templateName;
                        // While editing, the template's plain text is appended to the current
                        // description's plain text, so RTF formatting is dropped. Example: "Roof
                        // damage." plus "See photos." gives "Roof damage.See photos.". When
                        // adding, the template's RTF replaces the description as is.
                        if (_isEditing)
                        {
                            var currentDescription = RtfParser.PlainTextFromRtf(RtfHeadingDesc);
                            currentDescription += RtfParser.PlainTextFromRtf(textDoc.Text);
                            RtfHeadingDesc = currentDescription;
                        }
                        else
                        {
                            RtfHeadingDesc = textDoc.Text;
                        }
                    });
                }
            };

            // The view has to subscribe to ShowTemplateSl before Import runs, since the delegate
            // is invoked without a subscriber check.
            ShowTemplateSlEvent(rtfTemplatePresenter);
        }
        /// <summary>
        /// Returns to list mode and commits the editor. An edit updates the remark in place and
        /// every note whose heading and text both equal the old values. An add appends a remark and
        /// a note, and makes the new remark the sole selection. Up and Down are then recomputed
        /// from the selection's position.
        /// </summary>
        private void SaveBtnCommandMethod()
        {
            UpperSectionEnabled = true;
            SetUpperButtonEnabling(true);
            BottomSectionEnabled = false;
            if (_isEditing)
            {
                _isEditing = false;
                // The old values are copied first because _oldEditingRemark is the same object the
                // next loop overwrites; without the copies, the note search would compare against
                // the new text.
                var description = _oldEditingRemark.Description;
                var heading = _oldEditingRemark.Heading;
                foreach (var remark in RemarksList)
                {
                    if (_oldEditingRemark == remark)
                    {
                        remark.Heading = HeadingText;
                        remark.Description = RtfHeadingDesc;
                    }
                }
                foreach (GLNoteDoc glNoteDoc in _model.GeneralLossRptDoc.Notes)
                {
                    if (glNoteDoc.Text == description && glNoteDoc.Heading == heading)
                    {
                        glNoteDoc.Text = RtfHeadingDesc;
                        glNoteDoc.Heading = HeadingText;
                    }
                }
            }
            else
            {
                // The new remark becomes the only selected item, so after an add Up is enabled
                // unless the list had been empty, and Down is off because the remark is last.
                var remark = new Remark { Description = RtfHeadingDesc, Heading = HeadingText };
                RemarksList.Add(remark);
                AllSelectedRemarks.Clear();
                AllSelectedRemarks.Add(remark);
                SelectedRemark = remark;
                selectedRemarkChanged(SelectedRemark);
                _model.GeneralLossRptDoc.Notes.Add(new GLNoteDoc { Heading = HeadingText, Text = RtfHeadingDesc });
            }
            UpBtnCommand.IsEnabled = AllSelectedRemarks.Count > 0 && !AllSelectedRemarks.Contains(RemarksList[0]);
            DownBtnCommand.IsEnabled = AllSelectedRemarks.Count > 0 && !AllSelectedRemarks.Contains(RemarksList[RemarksList.Count - 1]);
            RtfHeadingDesc = string.Empty;
            HeadingText = string.Empty;
        }
        /// <summary>
        /// Leaves editor mode without touching RemarksList or Notes, and clears the editor fields.
        /// </summary>
        private void CancelBtnCommandMethod()
        {
            _isEditing = false;
            UpperSectionEnabled = true;
            SetUpperButtonEnabling(true);
            BottomSectionEnabled = false;
            EditBtnCommand.IsEnabled = AllSelectedRemarks.Count == 1;
            DeleteBtnCommand.IsEnabled = true;
            // Cancel turns on Delete even when nothing is selected, and Edit only for a single
            // selection. The Up and Down
            // checks below guard against an empty selection, but not against an empty RemarksList.
            UpBtnCommand.IsEnabled = AllSelectedRemarks.Count > 0 && !AllSelectedRemarks.Contains(RemarksList[0]);
            DownBtnCommand.IsEnabled = AllSelectedRemarks.Count > 0 && !AllSelectedRemarks.Contains(RemarksList[RemarksList.Count - 1]);
            RtfHeadingDesc = string.Empty;
            HeadingText = string.Empty;
        }

        #endregion

        #endregion
        /// <summary>
        /// The approval workflow flag is on if either payment approval feature is available. A
        /// fresh dialog presenter is built on every click, and its close is routed to
        /// OnAdvancePaymentsClosed.
        /// </summary>
        private void OnAdvancedPaymentsClicked()
        {
            var workflowEnabled = _model.Xm8State.IsAvailable(AvailableEnum.PAYMENT_APPROVAL_WORKFLOW_ENABLED) ||
                _model.Xm8State.IsAvailable(AvailableEnum.PAYMENT_APPROVALS_ENABLED);
            var advancePaymentModel = new AdvancePaymentSLModel(_model.EstData, workflowEnabled);
            _advancePaymentSlPresenter = new AdvancePaymentSLPresenter(advancePaymentModel);
            _advancePaymentSlPresenter.WindowClosedEvent += OnAdvancePaymentsClosed;
            showAdvancePaymentSlPresenterEvent.RunAction(_advancePaymentSlPresenter);
        }
        /// <summary>
        /// Recomputes project amounts with nothing ignored, then updates the loss recap and
        /// statement of loss from them. OnChange with an empty name follows the change-notification
        /// convention for "all properties", so every bound total is re-read. The handler then
        /// detaches from the dialog presenter.
        /// </summary>
        private void OnAdvancePaymentsClosed(AdvancePaymentSLModel model)
        {
            ProjAmounts projAmounts;
            ProjAccumUtils.CalculateProjAmounts(_model.EstData, ProjAmountsIgnore.IgnoreNone, out projAmounts);
            StatementOfLossCalc.UpdateLossRecapAndSOL(_model.EstData, projAmounts);
            OnChange(string.Empty);
            if (UpdateResetPaymentsBackstageItem != null)
                UpdateResetPaymentsBackstageItem.RunAction();
            _advancePaymentSlPresenter.WindowClosedEvent -= OnAdvancePaymentsClosed;
        }

        #region Data binding props

        #region General Information
        /// <summary>
        /// Values below 1 are shown as 1 (for example 0 or -2 read as 1); the setter stores
        /// whatever it is given.
        /// </summary>
        public int ReportNumber
        {
            get { return _model.ReportNumber < 1 ? 1 : _model.ReportNumber; }
            set { _model.ReportNumber = value; }
        }

        public string AttnText
        {
            get { return _model.AttnText; }
            set { _model.AttnText = value; }
        }

        public bool FinalChecked
        {
            get { return _model.FinalChecked; }
            set { _model.FinalChecked = value; }
        }

        public bool StatusChecked
        {
            get { return _model.StatusChecked; }
            set { _model.StatusChecked = value; }
        }

        /// <summary>
        /// Not persisted; only IsSupplementChecked and IsReinspectionChecked are stored in the
        /// model.
        /// </summary>
        public bool IsNoneChecked
        {
            get { return _isNoneChecked; }
            set { _isNoneChecked = value; OnChange(() => IsNoneChecked); }
        }

        public bool IsSupplementChecked
        {
            get { return _model.IsSupplementChecked; }
            set { _model.IsSupplementChecked = value; }
        }

        public bool IsReinspectionChecked
        {
            get { return _model.IsReinspectionChecked; }
            set { _model.IsReinspectionChecked = value; }
        }

        /// <summary>
        /// The claim details below are read-only and come straight from the model.
        /// </summary>
        public string CatastropheText
        {
            get { return _model.CatastropheText; }
        }

        public string PolicyText
        {
            get { return _model.PolicyText; }
        }

        public string ClaimNoText
        {
            get { return _model.ClaimNoText; }
        }

        public string TypeOfLossText
        {
            get { return _model.TypeOfLossText; }
        }

        public string DateOfLossText
        {
            get { return _model.DateOfLossText; }
        }

        public string FileNumberText
        {
            get { return _model.FileNumberText; }
        }

        /// <summary>
        /// CoInsuranceYes and CoInsuranceNo are separate model flags; setting one does not clear
        /// the other here.
        /// </summary>
        public bool CoInsuranceYes
        {
            get { return _model.CoInsuranceYes; }
            set { _model.CoInsuranceYes = value; }
        }

        public bool CoInsuranceNo
        {
            get { return _model.CoInsuranceNo; }
            set { _model.CoInsuranceNo = value; }
        }

        #endregion

        #region Attachments

        public bool IsEstimateChecked
        {
            get { return _model.IsEstimateChecked; }
            set { _model.IsEstimateChecked = value; }
        }

        public bool StatementOfLossChecked
        {
            get { return _model.StatementOfLossChecked; }
            set { _model.StatementOfLossChecked = value; }
        }

        public bool ReplacementCostReportChecked
        {
            get { return _model.ReplacementCostReportChecked; }
            set { _model.ReplacementCostReportChecked = value; }
        }

        public bool BillForServicesChecked
        {
            get { return _model.BillForServicesChecked; }
            set { _model.BillForServicesChecked = value; }
        }

        /// <summary>
        /// Unlike the other attachment flags, this one raises change, so anything bound to it
        /// updates when the photos box toggles.
        /// </summary>
        public bool IsPhotosChecked
        {
            get { return _model.IsPhotosChecked; }
            set { _model.IsPhotosChecked = value; OnChange(() => IsPhotosChecked); }
        }

        public int PhotoNumValue
        {
            get { return _model.PhotoNumValue; }
            set { _model.PhotoNumValue = value; }
        }

        public bool IsDiagramsChecked
        {
            get { return _model.IsDiagramsChecked; }
            set { _model.IsDiagramsChecked = value; }
        }

        public bool IsFloorplanChecked
        {
            get { return _model.IsFloorplanChecked; }
            set { _model.IsFloorplanChecked = value; }
        }

        public bool IsContractorsEstimateChecked
        {
            get { return _model.IsContractorsEstimateChecked; }
            set { _model.IsContractorsEstimateChecked = value; }
        }

        public bool IsContractorsInvoiceChecked
        {
            get { return _model.IsContractorsInvoiceChecked; }
            set { _model.IsContractorsInvoiceChecked = value; }
        }

        public bool IsReceiptsChecked
        {
            get { return _model.IsReceiptsChecked; }
            set { _model.IsReceiptsChecked = value; }
        }
        #endregion

        #region Remarks

        /// <summary>
        /// Each custom remark flag raises change when set, while the matching description setters
        /// do not.
        /// </summary>
        public bool IsCustom1Checked
        {
            get { return _model.IsCustom1Checked; }
            set { _model.IsCustom1Checked = value; OnChange(() => IsCustom1Checked); }
        }

        public bool IsCustom2Checked
        {
            get { return _model.IsCustom2Checked; }
            set { _model.IsCustom2Checked = value; OnChange(() => IsCustom2Checked); }
        }

        public bool IsCustom3Checked
        {
            get { return _model.IsCustom3Checked; }
            set { _model.IsCustom3Checked = value; OnChange(() => IsCustom3Checked); }
        }

        public bool IsCustom4Checked
        {
            get { return _model.IsCustom4Checked; }
            set { _model.IsCustom4Checked = value; OnChange(() => IsCustom4Checked); }
        }

        public bool IsCustom5Checked
        {
            get { return _model.IsCustom5Checked; }
            set { _model.IsCustom5Checked = value; OnChange(() => IsCustom5Checked); }
        }

        public string Custom1Desc
        {
            get { return _model.Custom1Desc; }
            set { _model.Custom1Desc = value; }
        }

        public string Custom2Desc
        {
            get { return _model.Custom2Desc; }
            set { _model.Custom2Desc = value; }
        }

        public string Custom3Desc
        {
            get { return _model.Custom3Desc; }
            set { _model.Custom3Desc = value; }
        }

        public string Custom4Desc
        {
            get { return _model.Custom4Desc; }
            set { _model.Custom4Desc = value; }
        }

        public string Custom5Desc
        {
            get { return _model.Custom5Desc; }
            set { _model.Custom5Desc = value; }
        }

        /// <summary>
        /// May be null. The model is written only when the value differs, and no change
        /// notification is raised here; callers announce the new selection through
        /// SelectedRemarkChanged.
        /// </summary>
        [CanBeNull]
        public Remark SelectedRemark
        {
            get { return _model.SelectedRemark; }
            set
            {
                if (SelectedRemark != value)
                {
                    _model.SelectedRemark = value;
                }
            }
        }

        public string DateReceivedText
        {
            get { return _model.DateReceivedText; }
        }

        public string DateContactedText
        {
            get { return _model.DateContactedText; }
        }

        public string DateInspectedText
        {
            get { return _model.DateInspectedText; }
        }

        /// <summary>
        /// Backed by the model's collection; replacing the whole collection raises change, while
        /// adding or removing items relies on the collection's own notifications.
        /// </summary>
        public ObservableCollection<Remark> RemarksList
        {
            get { return _model.RemarksList; }
            set { _model.RemarksList = value; OnChange(() => RemarksList); }
        }

        public bool BottomSectionEnabled
        {
            get { return _bottomSectionEnabled; }
            set { _bottomSectionEnabled = value; OnChange(() => BottomSectionEnabled); }
        }

        public bool UpperSectionEnabled
        {
            get { return _upperSectionEnabled; }
            set { _upperSectionEnabled = value; OnChange(() => UpperSectionEnabled); }
        }

        /// <summary>
        /// Multi-selection of remarks. After changing it, callers run
        /// AllSelectedRemarksChangedMethod so that the commands and editor fields follow it.
        /// </summary>
        public ObservableCollection<Remark> AllSelectedRemarks { get; set; }

        public bool MovingRemarks { get; set; }

        /// <summary>
        /// One selected remark loads into the editor fields, enables Edit and Delete, and enables
        /// Up unless it is first and Down unless it is last. Example: with 3 remarks, selecting
        /// index 2 enables Up and disables Down. Several selected allow only Delete; none disables
        /// all four commands. The first selected remark then becomes SelectedRemark and is
        /// announced.
        /// </summary>
        public void AllSelectedRemarksChangedMethod()
        {
            if (AllSelectedRemarks.Count == 1)
            {
                HeadingText = AllSelectedRemarks[0].Heading;
                RtfHeadingDesc = AllSelectedRemarks[0].Description;
                EditBtnCommand.IsEnabled = true;
                DeleteBtnCommand.IsEnabled = true;
                UpBtnCommand.IsEnabled = !AllSelectedRemarks.Contains(RemarksList[0]);
                DownBtnCommand.IsEnabled = !AllSelectedRemarks.Contains(RemarksList[RemarksList.Count - 1]);
            }
            else if (AllSelectedRemarks.Count >= 1)
            {
                EditBtnCommand.IsEnabled = false;
                DeleteBtnCommand.IsEnabled = true;
                UpBtnCommand.IsEnabled = false;
                DownBtnCommand.IsEnabled = false;
            }
            else
            {
                EditBtnCommand.IsEnabled = false;
                DeleteBtnCommand.IsEnabled = false;
                UpBtnCommand.IsEnabled = false;
                DownBtnCommand.IsEnabled = false;
            }

            if (AllSelectedRemarks.Count > 0)
            {
                SelectedRemark = AllSelectedRemarks[0];
                selectedRemarkChanged(AllSelectedRemarks[0]);
            }
        }

        #region Special Remark properties

        /// <summary>
        /// Save is enabled exactly when the heading is non-empty; the value is read through Length,
        /// so it is expected to be non-null.
        /// </summary>
        public string HeadingText
        {
            get { return _headingText; }
            set { SaveBtnCommand.IsEnabled = value.Length > 0; _headingText = value; OnChange(() => HeadingText); }
        }

        public string RtfHeadingDesc
        {
            get { return _rtfHeadingContent; }
            set { _rtfHeadingContent = value; OnChange(() => RtfHeadingDesc); }
        }
        #endregion

        #endregion

        #region Recommendations

        /// <summary>
        /// The prior-payments line shows only when the supplement advance payment feature is
        /// available and the estimate includes advance payments.
        /// </summary>
        public bool LessPriorVisible
        {
            get { return _model.EstData.Xm8State.IsAvailable(AvailableEnum.EWD2_SUPP_ADV_PMT_AMT) && _model.EstData.Prm.IncludeAdvancePayments; }
        }

        public double DeductibleStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedDeductible; }
        }

        public double LessPriorStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedAdvPayments; }
        }

        public double ClaimPayableStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedClaimPayable; }
        }

        public double DueInsuredStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedDueInsured; }
        }

        public double DepreciationTotal
        {
            get { return _model.GeneralLossCalculations.TotalDeprec; }
        }

        /// <summary>
        /// Shown as a negative deduction; for example, a CalculatedOverLimits of 250 reads as -250.
        /// </summary>
        public double LessAmountOverLimitsTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedOverLimits * -1; }
        }

        /// <summary>
        /// Recoverable depreciation reduced by the over-limit amount; for example, 1000 recoverable
        /// with 250 over limits gives 1000 + (-250) = 750.
        /// </summary>
        public double RecovDepStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedRecDeprec + LessAmountOverLimitsTotal; }
        }

        public double RecommendPaymentTextTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedPayable; }
        }

        public double NonRecovDeprStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedNonRecDeprec; }
        }

        public double NetClaimStatementTotal
        {
            get { return _model.GeneralLossCalculations.CalculatedNetClaim; }
        }

        public string ExplainationText
        {
            get { return _model.StatementDoc.UserSetExplanation; }
            set { _model.StatementDoc.UserSetExplanation = value; }
        }

        public string OtherRecommendationText
        {
            get { return _model.RecommendDoc.Other; }
            set { _model.RecommendDoc.Other = value; }
        }

        public int DiaryDays
        {
            get { return _model.RecommendDoc.Days; }
            set { _model.RecommendDoc.Days = value; }
        }

        public double ReserveAmount
        {
            get { return _model.RecommendDoc.Reserve; }
            set { _model.RecommendDoc.Reserve = value; }
        }

        /// <summary>
        /// Property names passed to OnChange(string) so that the recommendation options re-read
        /// together.
        /// </summary>
        public const string PROPERTY_RECOMMEND_PAYMENT_CHECKED = "RecommendPaymentChecked";

        /// <summary>
        /// The four recommendation options share the single string _model.Recommendation, so
        /// choosing one makes the others read false. Setting any option to false does nothing.
        /// </summary>
        public bool RecommendPaymentChecked
        {
            get { return _model.Recommendation == "Payment"; }
            set
            {
                if (value)
                {
                    _model.Recommendation = "Payment";
                    OnChange(PROPERTY_OTHER_CHECKED);
                    OnChange(PROPERTY_DIARYFORFILECHECKED);
                    OnChange(PROPERTY_RECOMMEND_PAYMENT_CHECKED);
                }
            }
        }

        public bool EstimateBelowDeductChecked
        {
            get { return _model.Recommendation == "NoPayment"; }
            set { if (value) { _model.Recommendation = "NoPayment"; OnChange(PROPERTY_OTHER_CHECKED);  OnChange(PROPERTY_DIARYFORFILECHECKED); OnChange(PROPERTY_RECOMMEND_PAYMENT_CHECKED); } }
        }

        public const string PROPERTY_DIARYFORFILECHECKED = "DiaryForFileChecked";

        public bool DiaryForFileChecked
        {
            get { return _model.Recommendation == "Diary"; }
            set { if (value) { _model.Recommendation = "Diary"; OnChange(PROPERTY_OTHER_CHECKED); OnChange(PROPERTY_DIARYFORFILECHECKED); OnChange(PROPERTY_RECOMMEND_PAYMENT_CHECKED); } }
        }

        public const string PROPERTY_OTHER_CHECKED = "OtherChecked";

        public bool OtherChecked
        {
            get { return _model.Recommendation == "Other"; }
            set { if (value) { _model.Recommendation = "Other"; OnChange(PROPERTY_OTHER_CHECKED); OnChange(PROPERTY_DIARYFORFILECHECKED); OnChange(PROPERTY_RECOMMEND_PAYMENT_CHECKED); } }
        }

        public ObservableCollection<string> PaymentToItems { get; set; }

        public ObservableCollection<string> AmountItems { get; set; }

        public string PaymentToSelectedItem
        {
            get { return _model.RecommendDoc.PaymentTo; }
            set { _model.RecommendDoc.PaymentTo = value; }
        }

        /// <summary>
        /// Switching between RCV and ACV reruns SetDefaults, and then announces the payable total,
        /// which depends on the amount type.
        /// </summary>
        public string AmountTypeSelectedItem
        {
            get { return _model.RecommendDoc.AmountType; }
            set { _model.RecommendDoc.AmountType = value; _model.GeneralLossCalculations.SetDefaults(); OnChange(() => RecommendPaymentTextTotal); }
        }

        #endregion

        #region Form Controls

        /// <summary>
        /// Length limits for the bound text boxes: 40 for short fields and 32767 for long text.
        /// </summary>
        public int AttentionTxtMaxLen { get { return 40; } }
        public int HeadingTxtMaxLen { get { return 40; } }
        public int ExplanationTxtMaxLen { get { return 32767; } }
        public int OtherTxtMaxLen { get { return 32767; } }

        #endregion

        #region Rtf Editors

        /// <summary>
        /// Each call builds a new editor presenter over the shared state.
        /// </summary>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            var model = new RtfEditorModel(_model.Xm8State);
            return new RtfEditorPresenter(model);
        }

        /// <summary>
        /// The new presenter shares the model's EstData and the same GeneralLossCalculations
        /// instance. It is stored so that Refresh reaches the most recently created one.
        /// </summary>
        public GLCoverageLinesPresenter GetCoverageLinePresenter()
        {
            var model = new GLCoverageLinesModel(_model.EstData, _model.GeneralLossCalculations);
            GLCoverageLinesPresenter = new GLCoverageLinesPresenter(model);
            return GLCoverageLinesPresenter;
        }

        [CanBeNull]
        private GLCoverageLinesPresenter GLCoverageLinesPresenter { get; set; }
        #endregion

        #endregion

    }
}
