/*
 * Shows an activities document as a grid of activity rows and turns the grid's button clicks into
 * events for an owning screen. The constructor builds the inner smart-list presenter, then
 * rearranges its buttons, defines five columns and ends in the idle state through StopEdit.
 * Setting ActivitiesDoc rebuilds every row from the document. Add and ReplaceExpenseDoc then
 * change both the document and the rows, while RemoveRows changes only the rows. The Add button
 * doubles as Save: StartEdit and StopEdit switch its label and lock or free the grid around an
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter {

    public class ActivityDiaryProcessSmartListPresenter : Presenter<ActivityDiaryProcessSmartListModel> {

        /// <summary>
        /// Raised with the filtered selection after the Edit and Delete buttons have been
        /// re-enabled for it.
        /// </summary>
        public event Action<IList<ActivityDiaryProcessRow>> SelectedRowsChanged;
        public event Action NewSaveButtonClicked;
        public event Action<ActivityDiaryProcessRow> EditButtonClicked;
        public event Action<IList<ActivityDiaryProcessRow>> DeleteButtonClicked;
        public event Action CancelButtonClicked;
        public event Action ImportButtonClicked;

        [NotNull]
        public SmartListPresenter SmartListPresenter { get; private set; }

        [NotNull]
        public IList<ActivityDiaryProcessRow> SelectedRows {
            get {
                // If the model has no GetSelectedRows delegate, or the delegate returns null, the
                // result is an empty list rather than null. OfType then drops any row that is not
                // an ActivityDiaryProcessRow, so the count can be lower than the grid's own
                // selection.
                var selectedRows = _model.GetSelectedRows != null ? _model.GetSelectedRows() : null;
                if (selectedRows == null) { selectedRows = new List<SmartListRow>(); }
                return selectedRows.OfType<ActivityDiaryProcessRow>().ToList();
            }
        }
        /// <summary>
        /// Write-only: selection is passed to the model, and SelectedRows is the way to read it
        /// back.
        /// </summary>
        public ActivityDiaryProcessRow SelectedRow {
            set { _model.SelectRow(value); }
        }
        public ActivityDiaryProcessRow LastRow {
            // Enumerable.Last throws InvalidOperationException when ListData is empty, and the
            // cast throws if the last row is of another row type.
            get { return (ActivityDiaryProcessRow)_model.ListData.Last(); }
        }
        public ActivitiesDoc ActivitiesDoc {
            get { return _model.ActivitiesDoc; }
            // Every assignment rebuilds the rows, including null, which leaves the list empty.
            set {
                _model.ActivitiesDoc = value;
                LoadDataFromActivitiesDoc();
            }
        }

        public ButtonController ImportButtonController { get; private set; }

        public ActivityDiaryProcessSmartListPresenter(ActivityDiaryProcessSmartListModel model)
            : base(model) {
            // Must exist before the setup calls below, because they all reach into its buttons and
            // column list.
            SmartListPresenter = new SmartListPresenter(_model, false);
            SmartListPresenter.SelectionChanged += SelectionChanged;

            SetUpSmartListButtons();
            SetUpSmartListOptions();
            SetUpSmartListColumns();
            SetUpSmartListVisiblePieces();
            // Leaves the list idle: the grid is usable, Add is labelled New and Cancel is
            // disabled.
            StopEdit();
        }

        public override void Initialized() {
            // A model that disables new entries switches off Add, Edit, Delete and Import here.
            // Later StopEdit and SelectionChanged calls set Add, Edit and Delete again by their
            // own rules.
            var isLocked = _model.DisableNew;
            SmartListPresenter.AddButton.IsEnabled = !isLocked;
            SmartListPresenter.EditButton.IsEnabled = !isLocked;
            SmartListPresenter.DeleteButton.IsEnabled = !isLocked;
            ImportButtonController.IsEnabled = !isLocked;
        }

        private void SetUpSmartListButtons() {
            // Drops the five listed stock buttons. The model's Cancel is then inserted relative to
            // Delete, and Import relative to Cancel, so Cancel has to be placed before Import.
            _model.RemoveButtons(new List<ButtonController> { SmartListPresenter.CancelButton, SmartListPresenter.OkButton, SmartListPresenter.OpenButton, SmartListPresenter.OptionsButton, SmartListPresenter.ViewButton });
            _model.InsertButton(_model.CancelButton, _model.DeleteButton, false);
            // Only the import button's label depends on the profile code; its click handler is the
            // same in both branches.
            if (_model.Xm8State.ProfileCode == "8H") {
                ImportButtonController = new ButtonController(true, "ImportButton", OnImportClicked) { ButtonName = RS.XC_UI_ACT_LIST, IsEnabled = true };
            } else {
                ImportButtonController = new ButtonController(true, "ImportButton", OnImportClicked) { ButtonName = Core.Data.Res.RS.IMPORT, IsEnabled = true };
            }
            _model.InsertButton(ImportButtonController, _model.CancelButton, false);
            // Strips any "..." from the Edit label, so "Edit..." becomes "Edit".
            SmartListPresenter.EditButton.ButtonName = SmartListPresenter.EditButton.ButtonName.Replace("...", String.Empty);

            // Each handler only forwards the click to one of this presenter's public events.
            SmartListPresenter.AddButtonClick += AddButtonClick;
            SmartListPresenter.EditButtonClick += EditButtonClick;
            SmartListPresenter.DeleteButtonClick += DeleteButtonClick;
            SmartListPresenter.CancelButtonClick += CancelButtonClick;

        }

        private void SetUpSmartListOptions() {
            _model.RemoveCutCopyPasteDuplicate();
        }

        private void SetUpSmartListColumns() {
            // Every column is a string column over a formatted property of the row.
            var colProcess = new SmartListColumn("ProcessCodeFormatted", RS.ACTIVITY_PROCESS, typeof(string), true, false, false, false, true, true) { Width = 116 };
            SmartListPresenter.ColumnsList.Add(colProcess);

            var colActivity = new SmartListColumn("ActivityCodeFormatted", RS.ACTIVITY_CALENDAR_ACTIVITY, typeof(string), true, false, false, false, true, true) { Width = 116 };
            SmartListPresenter.ColumnsList.Add(colActivity);

            // Both date columns sort by their DateDueSystem and DateCompletedSystem members
            // instead of by the displayed text.
            var colDueDate = new SmartListColumn("DateDueFormatted", RS.DUE_DATE_HEADER, typeof(string), true, false, false, false, true, true) { Width = 72, SortMemberPath = "DateDueSystem" };
            SmartListPresenter.ColumnsList.Add(colDueDate);

            var colCompleted = new SmartListColumn("DateCompletedFormatted", RS.ACTIVITY_COMPLETED, typeof(string), true, false, false, false, true, true) { Width = 72, SortMemberPath = "DateCompletedSystem" };
            SmartListPresenter.ColumnsList.Add(colCompleted);

            // Description fills the remaining width, while the other four columns have fixed
            // widths.
            var colDesc = new SmartListColumn("DescriptionCodeFormatted", RS.DESCRIPTION, typeof(string), true, false, false, false, true, true) { FillWidthProportion = 100 };
            SmartListPresenter.ColumnsList.Add(colDesc);
        }

        private void SetUpSmartListVisiblePieces() {
            SmartListPresenter.ShowButtonsPanel = true;
            SmartListPresenter.ShowGroupPanel = false;
            SmartListPresenter.ShowSearchPanel = false;
        }

        public void StartEdit() {
            // Locks the grid so the selection cannot change during an edit. Add becomes Save, and
            // its click still raises NewSaveButtonClicked.
            SmartListPresenter.IsGridEnabled = false;
            SmartListPresenter.AddButton.ButtonName = RS.XC_SAVE;
            SmartListPresenter.EditButton.IsEnabled = false;
            SmartListPresenter.DeleteButton.IsEnabled = false;
            SmartListPresenter.CancelButton.IsEnabled = true;
        }

        public void StopEdit() {
            SmartListPresenter.IsGridEnabled = true;
            // Removes every "&" from the New resource text before using it as the label.
            SmartListPresenter.AddButton.ButtonName = RS.XC_NEW.Replace("&", String.Empty);
            SmartListPresenter.AddButton.IsEnabled = true;
            SmartListPresenter.EditButton.IsEnabled = true;
            SmartListPresenter.DeleteButton.IsEnabled = true;
            SmartListPresenter.CancelButton.IsEnabled = false;
        }

        private void SelectionChanged(object sender, EventArgs e) {
            var rows = SelectedRows;

            // Edit needs exactly one row and ModifyActivityReportEntries availability; Delete
            // needs at least one row and DeleteActivityReportEntries availability. With two rows
            // selected and both available, Edit is off and Delete is on.
            SmartListPresenter.EditButton.IsEnabled = rows.Count == 1 && _model.Xm8State.IsAvailable(AvailableEnum.ModifyActivityReportEntries);
            SmartListPresenter.DeleteButton.IsEnabled = rows.Count > 0 && _model.Xm8State.IsAvailable(AvailableEnum.DeleteActivityReportEntries);

            SysAction.RunAction(SelectedRowsChanged, rows);
        }

        private void AddButtonClick(object sender, EventArgs e) {
            SysAction.RunAction(NewSaveButtonClicked);
        }

        private void EditButtonClick(object sender, EventArgs e) {
            var rows = SelectedRows;
            // The click is ignored unless exactly one row is selected, which matches the rule that
            // enables the button.
            if (rows.Count == 1) {
                SysAction.RunAction(EditButtonClicked, rows[0]);
            }
        }

        private void DeleteButtonClick(object sender, EventArgs e) {
            // Passes every selected row, which can be an empty list.
            SysAction.RunAction(DeleteButtonClicked, SelectedRows);
        }

        private void CancelButtonClick(object sender, EventArgs e) {
            SysAction.RunAction(CancelButtonClicked);
        }

        private void OnImportClicked() {
            SysAction.RunAction(ImportButtonClicked);
        }

        public void Add(ActivityDoc activityDoc) {
            Add(activityDoc, true);
        }

        /// <summary>
        /// Null documents are ignored. The public overload also appends to ActivitiesDoc, while
        /// loading passes false because the document already holds the item.
        /// </summary>
        private void Add(ActivityDoc activityDoc, Boolean addToActivitiesDoc) {
            if (activityDoc == null) { return; }
            // When addToActivitiesDoc is true, ActivitiesDoc must be set, or this dereference
            // fails.
            if (addToActivitiesDoc) { ActivitiesDoc.Add(activityDoc); }
            _model.AddRow(new ActivityDiaryProcessRow(activityDoc, _model.Xm8State.Translator));
        }

        public void RemoveRows([NotNull] IEnumerable<ActivityDiaryProcessRow> rows) {
            // Change notifications are held back for the whole batch and resumed afterwards. Rows
            // leave only the list; ActivitiesDoc keeps their documents.
            SupressNotifications();
            foreach (var row in rows) {
                _model.ListData.Remove(row);
            }
            StopSupressingNotifications();
        }

        public void ReplaceExpenseDoc([NotNull] ActivityDiaryProcessRow row, [NotNull] ActivityDoc activityDoc) {
            // Swaps the entry in the document and points the existing row at the new one, so the
            // row object stays in ListData at its place.
            ActivitiesDoc.Remove(row.ActivityDoc);
            ActivitiesDoc.Add(activityDoc);
            row.ActivityDoc = activityDoc;
        }

        private void LoadDataFromActivitiesDoc() {
            // Clears first, so a null document leaves an empty list instead of stale rows.
            _model.ListData.Clear();
            if (ActivitiesDoc == null) { return; }
            foreach (ActivityDoc activityDoc in ActivitiesDoc) {
                Add(activityDoc, false);
            }
        }


        /// <summary>
        /// Public so an owner can wrap its own batch of list changes; each call pairs with
        /// StopSupressingNotifications.
        /// </summary>
        public void SupressNotifications() {
            _model.ListData.SuppressNotifications();
        }
        public void StopSupressingNotifications() {
            _model.ListData.StopSuppressingNotifications();
        }
    }

}
