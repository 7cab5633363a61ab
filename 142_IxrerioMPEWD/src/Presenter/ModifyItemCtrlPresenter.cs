using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// Class ModifyItemCtrlPresenter.
    /// </summary>
    public class ModifyItemCtrlPresenter : Presenter<ModifyItemCtrlModel>, IInspectionPresenter, IPresenter
    {
        //Ext_Door_And_Lockset, INT_Door_And_Lockset
        protected const int MinusHeight = 248;
        /// <summary>
        /// Rule names used to single out door-and-lockset and contents-sublimit findings.
        /// </summary>
        protected const string ExtDoor = "Inspect_Ext_Door_And_Lockset";
        protected const string IntDoor = "Inspect_Int_Door_And_Lockset";
        protected const string CONTENTS_SUBLIMITS_FIREARMS = "Contents_Sublimits_Firearms";
        protected const string CONTENTS_SUBLIMITS_JEWELRY = "Contents_Sublimits_Jewelry";
        protected const string CONTENTS_SUBLIMITS_CASH = "Contents_Sublimits_Money";
        protected const string CONTENTS_SUBLIMITS_DOCUMENTS = "Contents_Sublimits_Documents";
        protected const string CONTENTS_SUBLIMITS_BUSINESS_PROPERTY = "Contents_Sublimits_Business_Property";
        protected const string CONTENTS_LARGE_QUANTITY = "Contents_Large_Quantity";
        #region Fields

        private AddLineItemDelegate _onAddLineItemHandler;
        private Action<IncompleteItemPresenter> _onShowIncompleteItemViewEvent;
        private Action<AssignCoveragePresenter> _onShowAssignCoverageViewEvent;
        private Action<LineItemPadDialogPresenter> _onShowLineItemPadDialogEvent;

        /// <summary>
        /// Gets or sets the SmartList presenter.
        /// </summary>
        /// <value>The SmartList presenter.</value>
        public SmartListPresenter SmartListPresenter { get; private set; }
        /// <summary>
        /// Gets or sets the main control presenter.
        /// </summary>
        /// <value>The main control presenter.</value>
        public IInspectionPresenter MainCtrlPresenter { get; private set; }

        public Ixrerio.Busi.EDPL.EDPL EDPL
        {
            get { return _model.EDPL; }
        }

        #endregion

        public event AddLineItemDelegate AddLineItemHandler
        {
            // Explicit accessors keep the invocation lists in private fields, which are read as
            // local copies before they are raised.
            add { _onAddLineItemHandler = (AddLineItemDelegate)Delegate.Combine(_onAddLineItemHandler, value); }
            remove { _onAddLineItemHandler = (AddLineItemDelegate)Delegate.Remove(_onAddLineItemHandler, value); }
        }

        public event Action<IncompleteItemPresenter> ShowIncompleteItemViewEvent
        {
            add { _onShowIncompleteItemViewEvent = (Action<IncompleteItemPresenter>)Delegate.Combine(_onShowIncompleteItemViewEvent, value); }
            remove { _onShowIncompleteItemViewEvent = (Action<IncompleteItemPresenter>)Delegate.Remove(_onShowIncompleteItemViewEvent, value); }
        }

        public event Action<AssignCoveragePresenter> ShowAssignCoverageViewEvent
        {
            add { _onShowAssignCoverageViewEvent = (Action<AssignCoveragePresenter>)Delegate.Combine(_onShowAssignCoverageViewEvent, value); }
            remove { _onShowAssignCoverageViewEvent = (Action<AssignCoveragePresenter>)Delegate.Remove(_onShowAssignCoverageViewEvent, value); }
        }

        public event Action<LineItemPadDialogPresenter> ShowLineItemPadDialogEvent
        {
            add { _onShowLineItemPadDialogEvent = (Action<LineItemPadDialogPresenter>)Delegate.Combine(_onShowLineItemPadDialogEvent, value); }
            remove { _onShowLineItemPadDialogEvent = (Action<LineItemPadDialogPresenter>)Delegate.Remove(_onShowLineItemPadDialogEvent, value); }
        }

        public delegate void ReplaceMainControlDelegate(object newControl);

        /// <summary>
        /// Delegate EditViolationLineItemDelegate
        /// </summary>
        /// <param name="editLineItems">The line items to modify.</param>
        public delegate bool EditViolationLineItemDelegate([NotNull] List<EditLineItem> editLineItems);

        /// <summary>
        /// Delegate GetSelectedSLRowsDelegate
        /// </summary>
        /// <returns>List&lt;SmartListRow&gt;.</returns>
        public delegate List<SmartListRow> GetSelectedSLRowsDelegate();

        public GetSelectedSLRowsDelegate GetSelectedSLRows;

        /// <summary>
        /// Delegate DisplayWarningBoxDelegate
        /// </summary>
        /// <param name="Message">The message.</param>
        public delegate void DisplayWarningBoxDelegate(string Message);

        public DisplayWarningBoxDelegate ShowWarningBox;

        /// <summary>
        /// The apply command
        /// </summary>
        public ICommand ApplyCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [apply to all similar visible].
        /// </summary>
        /// <value><c>true</c> if [apply to all similar visible]; otherwise, <c>false</c>.</value>
        public bool ApplyToAllSimilarVisible
        {
            get { return _model.ApplyToAllSimilarVisible; }
            set { _model.ApplyToAllSimilarVisible = value; }
        }

        /// <summary>
        /// Gets or sets the apply to all similar text.
        /// </summary>
        /// <value>The apply to all similar text.</value>
        public string ApplyToAllSimilarText
        {
            get { return _model.ApplyToAllSimilarText; }
            set { _model.ApplyToAllSimilarText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore checked].
        /// </summary>
        /// <value><c>true</c> if [ignore checked]; otherwise, <c>false</c>.</value>
        public bool IgnoreChecked
        {
            get { return _model.IgnoreChecked; }
            set
            {
                if (value != IgnoreChecked)
                {
                    _model.IgnoreChecked = value;
                    OnChange(() => IgnoreChecked);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [ignore visible].
        /// </summary>
        /// <value><c>true</c> if [ignore visible]; otherwise, <c>false</c>.</value>
        public bool IgnoreVisible
        {
            get { return _model.IgnoreVisible; }
            set { _model.IgnoreVisible = value; }
        }
        /// <summary>
        /// Gets or sets the instructions LBL text.
        /// </summary>
        /// <value>The instructions LBL text.</value>
        public string InstructionsLblText
        {
            get { return _model.InstructionsLblText; }
            set { _model.InstructionsLblText = value; }
        }

        /// <summary>
        /// Gets or sets the items LBL text.
        /// </summary>
        /// <value>The items LBL text.</value>
        public string ItemsLblText
        {
            get { return _model.ItemsLblText; }
            set { _model.ItemsLblText = value; }
        }

        /// <summary>
        /// Gets or sets the room LBL text.
        /// </summary>
        /// <value>The room LBL text.</value>
        public string RoomLblText
        {
            get { return _model.RoomLblText; }
            set { _model.RoomLblText = value; }
        }

        /// <summary>
        /// Gets or sets the rule group LBL text.
        /// </summary>
        /// <value>The rule group LBL text.</value>
        public string RuleGroupLblText
        {
            get { return _model.RuleGroupLblText; }
            set { _model.RuleGroupLblText = value; }
        }

        /// <summary>
        /// Gets or sets the rule LBL text.
        /// </summary>
        /// <value>The rule LBL text.</value>
        public string RuleLblText
        {
            get { return _model.RuleLblText; }
            set { _model.RuleLblText = value; }
        }

        /// <summary>
        /// Gets or sets the room text.
        /// </summary>
        /// <value>The room text.</value>
        public string RoomText
        {
            get { return _model.RoomText; }
            set { _model.RoomText = value; }
        }

        /// <summary>
        /// Gets or sets the text Editor text.
        /// </summary>
        /// <value>The text Editor text.</value>
        [NotNull]
        public string TextEditorText
        {
            get { return _model.TextEditorText; }
            set { _model.TextEditorText = value; }
        }

        public string NameLabel
        {
            get; set;
        }

        [CanBeNull]
        public Func<string, string, bool, string> AppendText { get; set; }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModifyItemCtrlPresenter"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        public ModifyItemCtrlPresenter(ModifyItemCtrlModel model, Dispatcher dispatcher)
            : base(model)
        {
            _dispatcher = dispatcher;
            // The model raises these requests, and the presenter forwards them to the view through
            // the public delegates below.
            _model.ShowWarningBox += ShowWarning;
            _model.GetSelectedSLRows += GetSLRows;
            _model.AppendText += AppendTextHandler;

            SetupSmartListPresenter(model.SmartListModel);

            InitCommand();
        }
        #endregion

        #region Helper functions

        /// <summary>
        /// Setups the smart list presenter.
        /// </summary>
        /// <param name="smartListModel">The smart list model.</param>
        private void SetupSmartListPresenter(SmartListModel smartListModel)
        {
            SmartListPresenter = new SmartListPresenter(smartListModel, true);
            SmartListPresenter.EditButtonClick += OnSmartListPresenterOnEditButtonClick;
            SmartListPresenter.DeleteButtonClick += _model.SmartListDeleteKeyPressed;
        }

        /// <summary>
        /// Sometimes we lose the event and we need to reattach it
        /// Otherwise edit twice it will not work duto a new edit presenter is newed up
        /// </summary>
        public void ReattachEvents()
        {
            // Each handler is removed before it is added, so repeated calls never subscribe it
            // twice.
            if (SmartListPresenter != null)
            {
                SmartListPresenter.EditButtonClick -= OnSmartListPresenterOnEditButtonClick;
                SmartListPresenter.EditButtonClick += OnSmartListPresenterOnEditButtonClick;
                SmartListPresenter.DeleteButtonClick -= _model.SmartListDeleteKeyPressed;
                SmartListPresenter.DeleteButtonClick += _model.SmartListDeleteKeyPressed;
            }
        }

        /// <summary>
        /// This is called due to drag and drop of LineItems 
        /// It seems Violation data is not being set correctly if we do not do this.
        /// </summary>
        public void VerifySmartList()
        {
            _model.VerifyButtonCommands();

            // Each hook is attached only when the model has none, so repeated verification never
            // adds a duplicate handler.
            if (_model.ShowWarningBox == null)
            {
                _model.ShowWarningBox += ShowWarning;
            }

            if (_model.GetSelectedSLRows == null)
            {
                _model.GetSelectedSLRows += GetSLRows;
            }

            if (_model.AppendText == null)
            {
                _model.AppendText += AppendTextHandler;
            }
        }

        /// <summary>
        /// Initializes the command.
        /// </summary>
        private void InitCommand()
        {
            // The apply-to-all option is offered only when the model supplies a callback and the
            // finding is not in the estimate-wide group; otherwise ApplyCommand stays null.
            ApplyToAllSimilarVisible = _model.ApplyIgnoreToAllSimilar != null && !_model.Violation.GrpName.Equals(Data.InspRes.RS.INSP_ESTIMATE_WIDE);
            if (ApplyToAllSimilarVisible)
            {
                ApplyToAllSimilarText = Data.Res.RS.INSPECTION_VIOLATIONS_APPLY_IGNORE_TO_ALL(_model.Violation.RuleDesc);
                ApplyCommand = new RelayCommand(ApplyIgnoreToAllSimilarHandler);
            }
        }

        /// <summary>
        /// Applies the ignore to all similar handler.
        /// </summary>
        private void ApplyIgnoreToAllSimilarHandler()
        {
            var applyIgnoreToAllSimilar = _model.ApplyIgnoreToAllSimilar;
            // Nothing is applied while the explanation has no plain text, so an RTF body holding
            // only formatting never reaches the similar findings.
            if (applyIgnoreToAllSimilar != null && !string.IsNullOrEmpty(_model.GetPlainTextFromRTF()))
            {
                // The user name is stamped into the explanation before it is handed on, so every
                // similar finding gets the same signed text.
                _model.AddUserName();
                applyIgnoreToAllSimilar(_model.Violation.RuleName, TextEditorText);
            }
        }

        private void OnSmartListPresenterOnEditButtonClick(object sender, EventArgs args)
        {
            _model.SmartListEditButtonClick();
        }

        /// <summary>
        /// Initializeds this instance.
        /// </summary>
        public override void Initialized()
        {
            // These model subscriptions are made in Initialized rather than in the constructor,
            // and CleanUpPresenter removes them.
            _model.PropertyChanged += OnChange;
            _model.AddLineItem += AddLineItem;
            _model.EditViolationLineItemEvent += EditViolationLineItem;
            SetupSmartList();
        }

        /// <summary>
        /// Cleans up presenter. Called from UnInitialize method(to make sure no memory leak happens).
        /// </summary>
        public void CleanUpPresenter()
        {
            _model.ShowWarningBox -= ShowWarning;
            _model.GetSelectedSLRows -= GetSLRows;
            _model.AppendText -= AppendTextHandler;

            // SmartListPresenter is set in the constructor, so it is never null here.
            SmartListPresenter.EditButtonClick -= OnSmartListPresenterOnEditButtonClick;
            SmartListPresenter.DeleteButtonClick -= _model.SmartListDeleteKeyPressed;

            _model.PropertyChanged -= OnChange;
            _model.AddLineItem -= AddLineItem;
            _model.EditViolationLineItemEvent -= EditViolationLineItem;

            SmartListPresenter.CleanUpMemory();
            _model.CleanUpModel();
        }

        /// <summary>
        /// Changes the main control presenter.
        /// </summary>
        /// <param name="newPresenter">The new presenter.</param>
        public void ChangeMainControlPresenter(IInspectionPresenter newPresenter)
        {
            MainCtrlPresenter = newPresenter;
        }

        [CanBeNull]
        private string AppendTextHandler(string rtf, string str, bool addToBeginning)
        {
            var appendText = AppendText;
            if (appendText != null)
            { 
                return appendText(rtf, str, addToBeginning);
            }

            return null;
        }


        /// <summary>
        /// Gets the RTF editor presenter.
        /// </summary>
        /// <returns>RtfEditorPresenter.</returns>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            // The editor presenter is created once on first use and reused after that.
            return _rtfPresenter ?? (_rtfPresenter = new RtfEditorPresenter(_model.GetRtfEditorModel()));
        }

        private void SetupSmartList()
        {
        }

        /// <summary>
        /// Gets the selected rows in the smart list
        /// </summary>
        /// <returns></returns>
        private List<SmartListRow> GetSLRows()
        {
            var handler = GetSelectedSLRows;
            // With no view hook attached, an empty list is returned, so callers never see null.
            return handler != null ? handler() : new List<SmartListRow>();
        }

        /// <summary>
        /// Shows the warning.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowWarning(string message)
        {
            var handler = ShowWarningBox;
            if (handler != null) handler(message);
        }

        private TransferItemDoc GetItemToModify(int itemId)
        {
            // Without a PL the item cannot be resolved, and null is returned.
            if (_model.PL == null) { return null; }
            var tr = TransferItemDoc.Create();
            ItemDoc itemDoc;
            if (_model.ED.Get(itemId, out itemDoc) && itemDoc != null)
            {
                tr.GetFromLinObj(_model.ED, itemDoc);
                return tr;
            }
            return null;
        }

        public bool AnySketchItems(out List<EditLineItem> lineItems)
        {
            var anySketchPresence = false;
            var selectedRows = GetSLRows();
            lineItems = new List<EditLineItem>();
            for (int i = 0; i < selectedRows.Count; i++)
            {
                var selectedRow = selectedRows[i];
                var itemKey = (string)selectedRow.GetColVal("Key");
                var itemId = Convert.ToInt32(itemKey);
                var trItem = GetItemToModify(itemId);
                // GetItemToModify can return null, and this call would then throw a
                // NullReferenceException.
                if (trItem.SketchAlgorithmType != (int)global::Sketch.Interface.AlgorithmType.None)
                {
                    anySketchPresence = true;
                }

                // The ModifyType column holds the numeric ViolationEditor value as text.
                var modifyType = (ViolationEditor)Convert.ToInt32((string)selectedRow.GetColVal("ModifyType"));
                lineItems.Add(new EditLineItem(itemId, trItem, modifyType));
            }
            return anySketchPresence;

        }

        /// <summary>
        /// Edits the violation line item.
        /// </summary>
        /// <param name="editLineItems">The line items to modify value.</param>
        private void EditViolationLineItem([NotNull] List<EditLineItem> editLineItems)
        {
            // save for use with handler
            _editLineItems = editLineItems;

            // Only the first selected row decides which editor opens; an empty selection falls
            // through to the line item pad.
            var valueEditor = editLineItems.Count > 0 ? editLineItems[0].ViolationEditor : ViolationEditor.None;

            // An item with no coverage base cannot go to the incomplete-item dialog, so it opens
            // in the line item pad instead.
            if (valueEditor == ViolationEditor.IncompleteItem && editLineItems[0].TrItem.CoverageBaseType == CovBaseType.None)
            {
                valueEditor = ViolationEditor.None;
            }

            switch (valueEditor)
            {
                case ViolationEditor.IncompleteItem:
                    {
                        TransferItemDoc incomleteItemDoc = null;
                        if (editLineItems.Count > 0)
                        {
                            incomleteItemDoc = editLineItems[0].TrItem;
                        }

                        if (incomleteItemDoc != null)
                        {
                            var model = new IncompleteItemModel(incomleteItemDoc, _model.EDPL);
                            _incompleteItemPresenter = new IncompleteItemPresenter(model);
                            _incompleteItemPresenter.WindowClosedEvent += IncompleteItemWindowClosed;
                            SysAction.RunAction(_onShowIncompleteItemViewEvent, _incompleteItemPresenter);
                        }
                    }
                    break;

                case ViolationEditor.AssignCoverage:
                    {
                        var transferItems = editLineItems.Select(eli => eli.TrItem).ToList();
                        var model = new AssignCoverageModel();
                        model.Initialize(EDPL.ED, transferItems);
                        _assignCoveragePresenter = new AssignCoveragePresenter(model);
                        _assignCoveragePresenter.WindowClosedEvent += AssignCoverageWindowClosed;
                        SysAction.RunAction(_onShowAssignCoverageViewEvent, _assignCoveragePresenter);
                    }
                    break;

                default:
                    {
                        // This branch indexes the first row directly, so an empty list throws here
                        // rather than opening an empty pad.
                        var eli = editLineItems[0];

                        var groupMarks = new GroupMarks();
                        // Only the item's own group is marked, so the pad edits the item within
                        // that group.
                        groupMarks.Mark(eli.TrItem.RefGrpID);

                        var lineItemData = new LineItemData(EDPL) { Flags = LinFlags.NONE };
                        lineItemData.ModifyItem(eli.ItemID, groupMarks, true);

                        var validCategories = new ObservableCollection<CategoryInfo>();
                        // The estimate's own (default) line item label filter, as GetLineItemPadPresenter takes it.
                        EDPL.GetValidCategoriesList(EDPL.ED.UI.LINLabelFilter).ForEach(validCategories.Add);

                        var model = new LineItemPadModel(lineItemData, validCategories, false);
                        model.SetSelectedCategory();

                        _lineItemPadDialogPresenter = new LineItemPadDialogPresenter(model, LineItemPadDialogPresenter.LineItemPadMode.Edit, _dispatcher);
                        _lineItemPadDialogPresenter.WindowClosedEvent += LineItemPadDialogClosed;
                        SysAction.RunAction(_onShowLineItemPadDialogEvent, _lineItemPadDialogPresenter);
                        break;
                    }
            }
        }

        private List<EditLineItem> _editLineItems;
        private RtfEditorPresenter _rtfPresenter;
        private readonly Dispatcher _dispatcher;

        private void AssignCoverageWindowClosed(AssignCoverageModel model)
        {
            // The handler detaches itself first, so a reused dialog presenter does not call back
            // twice on a later close.
            _assignCoveragePresenter.WindowClosedEvent -= AssignCoverageWindowClosed;
            AfterEditViolationLineItem(model.DialogResult);
        }

        private void IncompleteItemWindowClosed(IncompleteItemModel model)
        {
            _incompleteItemPresenter.WindowClosedEvent -= IncompleteItemWindowClosed;
            AfterEditViolationLineItem(model.DialogResult);
        }

        private LineItemPadDialogPresenter _lineItemPadDialogPresenter;
        private AssignCoveragePresenter _assignCoveragePresenter;
        private IncompleteItemPresenter _incompleteItemPresenter;

        private void LineItemPadDialogClosed(LineItemPadModel lineItemPadModel)
        {
            _lineItemPadDialogPresenter.WindowClosedEvent -= LineItemPadDialogClosed;
            // The data is reloaded only on a positive dialog result; cancel or close leaves the
            // finding list as it is, yet inspection is still notified below.
            if (_lineItemPadDialogPresenter.DialogResult.HasValue && _lineItemPadDialogPresenter.DialogResult.Value)
            {
                _model.LoadInspectData(false);
            }

            ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }

        private void AfterEditViolationLineItem(Result result)
        {
            // Nothing is written unless the dialog reports Saved; the items come from the list
            // stored when the dialog was opened.
            if (result == Result.Saved)
            {
                bool update = false;

                foreach (EditLineItem eLI in _editLineItems)
                {
                    // Items with no transfer document are skipped, and one successful modify is
                    // enough to trigger a reload.
                    if (eLI.TrItem != null && EDPL.LIN_ModifyItemIgnoreSplit(eLI.ItemID, eLI.TrItem))
                    {
                        update = true;
                    }
                }

                if (update)
                {
                    _model.LoadInspectData(true);
                }
            }

            // Inspection is notified on every close, saved or not, so other views can refresh
            // their state.
            ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
        }

        #region IInspectionPresenter Members

        /// <summary>
        /// Generals the lost focus.
        /// </summary>
        public void GeneralLostFocus()
        {
        }

        /// <summary>
        /// Adds the default bypass.
        /// </summary>
        /// <param name="defaultBypassNote">The default bypass note.</param>
        public void AddDefaultBypass(string defaultBypassNote)
        {
            if (_model != null && string.IsNullOrEmpty(_model.TextEditorText))
            {
                // An explanation the user has already typed is never replaced; a null default note
                // becomes an empty string.
                _model.TextEditorText = defaultBypassNote ?? "";
            }
        }

        /// <summary>
        /// Updates the violation information.
        /// </summary>
        /// <param name="violation">The violation.</param>
        /// <param name="forceSetup">if set to <c>true</c> [force setup].</param>
        /// <returns>The result of setting up the violation information.</returns>
        public bool UpdateViolationInfo(Violation violation, bool forceSetup)
        {
            _model.Violation = violation;
            return _model.SetupViolationInfo(forceSetup);
        }

        #endregion

        private void AddLineItem([NotNull] TransferItemDoc itemToAdd)
        {
            var handler = _onAddLineItemHandler;
            if (handler != null) handler(itemToAdd);
        }

        /// <summary>
        /// Gets the line item pad presenter.
        /// </summary>
        /// <param name="itemToAdd">The item to add.</param>
        /// <returns>LineItemPadDialogPresenter.</returns>
        public LineItemPadDialogPresenter GetLineItemPadPresenter(TransferItemDoc itemToAdd)
        {
            var labelFilter = _model.ED.UI.LINLabelFilter;
            var validCategories = new ObservableCollection<CategoryInfo>();
            _model.EDPL.GetValidCategoriesList(labelFilter).ForEach(validCategories.Add);

            _model.LineItemData.TransferItem = itemToAdd;

            var lineItemPadModel = new LineItemPadModel(_model.LineItemData, validCategories, false);
            lineItemPadModel.SetSelectedCategory();
            lineItemPadModel.GroupMarks.UnmarkAll();
            lineItemPadModel.GroupMarks.Mark(itemToAdd.RefGrpID);
            var lineItemPadPresenter = new LineItemPadDialogPresenter(lineItemPadModel, LineItemPadDialogPresenter.LineItemPadMode.Add, _dispatcher);

            return lineItemPadPresenter;
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <returns><c>true</c> if anything was changed, <c>false</c> otherwise.</returns>
        public bool SaveData()
        {
            // Unchecking Ignore means an empty explanation is saved, which clears any earlier one.
            var explanationToSave = IgnoreChecked ? TextEditorText : "";

            // Both sides are compared as trimmed plain text, so a change in RTF formatting alone
            // does not count as a change.
            var doesExplanationForViolationChange = RtfParser.PlainTextFromRtf(_model.Violation.IgnoredExplanationForViolation ?? "").Trim() != RtfParser.PlainTextFromRtf(explanationToSave).Trim();
            if (doesExplanationForViolationChange)
            {
                _model.AddUserName();
                // The text is read again because AddUserName above can change TextEditorText.
                explanationToSave = IgnoreChecked ? TextEditorText : "";
                // An explanation that is only whitespace or formatting is stored as empty.
                _model.Violation.IgnoredExplanationForViolation = explanationToSave.Length > 0 && _model.GetPlainTextFromRTF().Trim().Length > 0 ? explanationToSave : "";
                if (_model.InspDataNew != null)
                {
                    _model.InspDataNew.SetExplanationInViolation(_model.Violation.GrpId, _model.Violation.RuleName, _model.Violation.IgnoredExplanationForViolation);
                }
            }


            if (MainCtrlPresenter != null)
            {
                // The main control is saved only when the explanation did not change, because the
                // OR stops at the first true value.
                doesExplanationForViolationChange = doesExplanationForViolationChange || MainCtrlPresenter.SaveData();
            }

            return doesExplanationForViolationChange;
        }

        /// <summary>
        /// Reloads the data.
        /// </summary>
        /// <returns>The main control presenter's result, or <c>true</c> if there is none.</returns>
        public bool ReloadData()
        {
            var violation = _model.Violation;
            if (violation != null)
            {
                // Findings that hide the bypass field, are treated as warnings, or are not saved
                // in the XML keep their Ignore state as it is.
                if (!violation.HideBypassField && !violation.TreatAsWarning && !violation.DoNotSaveViolationInXml)
                {
                    var explanation = violation.IgnoredExplanationForViolation;


                    // Setting IgnoreChecked raises a change notice only when the value differs.
                    IgnoreChecked = !string.IsNullOrEmpty(explanation);

                    if (IgnoreChecked)
                    {
                        violation.IgnoredExplanationForViolation = explanation;
                        TextEditorText = explanation;
                    }
                }
            }
            else
            {
                IgnoreChecked = false;
            }

            // When a main control exists, it reloads and the local inspection data is left
            // unloaded.
            if (MainCtrlPresenter != null)
            {
                return MainCtrlPresenter.ReloadData();
            }

            // This forces a full reload of the inspection data, and the method then always returns
            // true.
            _model.LoadInspectData(true);

            return true;
        }

        #endregion
    }
}
