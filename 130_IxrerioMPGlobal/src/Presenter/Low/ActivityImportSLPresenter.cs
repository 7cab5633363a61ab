/*
 * Shows process/activity records in a smart list and lets the user add, edit, duplicate, delete
 * and pick them. The constructor builds a SmartListPresenter, InitSL adds six columns and wires
 * the list's button events, and RefreshSLData loads rows asynchronously from
 * State.Xm8Tables.ProcessActivity, turning codes into display text. Add, edit and duplicate open
 * an AddEditActivityImportPresenter through ShowAddEditActivityImport. When that dialog closes
 * with OK, the saved record's keys are preselected and the list is reloaded. OK fetches the full
 * record for each selected row into _model.SelectedRecords before closing with a true dialog
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Core.Data;
using Core.Sys;
using Core.MP.Presenter;
using Core.MP.Model;

namespace Ixrerio.MP.Global.Presenter.Low
{
    public class ActivityImportSLPresenter : PresenterDialog<ActivityImportSLModel>, IDataSelectionProvider
    {
        #region Column Names
        /// <summary>
        /// Column keys for the raw code values. Process and activity are public, while the
        /// description and display keys stay private.
        /// </summary>
        public const string COL_PROC = "process";
        public const string COL_ACT = "activity";
        const string COL_DESC = "description";
        const string COL_PROC_DISP = "processDescription";
        const string COL_ACT_DISP = "activityDescription";
        const string COL_DESC_DISP = "descriptionDisplay";
        #endregion

        #region Events
        /// <summary>
        /// Backing delegate for the event below. The explicit accessors let outside code subscribe,
        /// while only this class can invoke it.
        /// </summary>
        System.Action<AddEditActivityImportPresenter, string> _showAddEditActivityImport;
        public event System.Action<AddEditActivityImportPresenter, string> ShowAddEditActivityImport
        {
            add { _showAddEditActivityImport += value; }
            remove { _showAddEditActivityImport -= value; }
        }
        /// <summary>
        /// Optional callbacks the view assigns. GetSelectedRowsFromView backs GetSelectedRows, so
        /// selection from the view is empty until it is set.
        /// </summary>
        public System.Action<string> ShowWarning;
        public System.Func<List<SmartListRow>> GetSelectedRowsFromView;
        #endregion

        public SmartListPresenter SLPresenter { get; private set; }

        /// <summary>
        /// Shared application state from the model. It supplies both the Translator and the
        /// ProcessActivity table used by every data call here.
        /// </summary>
        private IXm8State State
        {
            get { return _model.State; }
        }

        internal SmartListColumn ProcColumn { get; private set; }
        internal SmartListColumn ActColumn { get; private set; }
        internal SmartListColumn DescColumn { get; private set; }
        internal SmartListColumn ProcDispColumn { get; private set; }
        internal SmartListColumn ActDispColumn { get; private set; }
        internal SmartListColumn DescDispColumn { get; private set; }

        /// <summary>
        /// SLPresenter must exist before InitSL runs, because InitSL adds columns to it and
        /// subscribes to its events.
        /// </summary>
        public ActivityImportSLPresenter(ActivityImportSLModel model) : base(model)
        { 
            SLPresenter = new SmartListPresenter(model, false);
            InitSL();
        }

        private void InitSL()
        {
            // The two display-column headers default to the process and activity resource strings.
            // When the model reports IsGaltavexCompType, they switch to the action and
            // object-person strings instead.
            string procColName = RS.XC_UI_ACT_PROCESS;
            string actColName = RS.XC_UI_ACT_ACT;
            if (_model.IsGaltavexCompType)
            {
                procColName = RS.XC_UI_ACT_ACTION;
                actColName = RS.XC_UI_ACT_OBJ_PERSON;
            }

            // Columns are added in this order: process, activity, description, then their three
            // display forms. SetSelectedKeys builds its key arrays in the same order. The raw-code
            // and display columns differ only in the eighth constructor flag.
            SLPresenter.ColumnsList.Add(ProcColumn = new SmartListColumn(COL_PROC, COL_PROC, typeof(string), true, false, false, true, false, true));
            SLPresenter.ColumnsList.Add(ActColumn = new SmartListColumn(COL_ACT, COL_ACT, typeof(string), true, false, false, true, false, true));
            SLPresenter.ColumnsList.Add(DescColumn = new SmartListColumn(COL_DESC, COL_DESC, typeof(string), true, false, false, true, false, true));
            SLPresenter.ColumnsList.Add(ProcDispColumn = new SmartListColumn(COL_PROC_DISP, procColName, typeof(string), true, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(ActDispColumn = new SmartListColumn(COL_ACT_DISP, actColName, typeof(string), true, false, false, true, true, true));
            SLPresenter.ColumnsList.Add(DescDispColumn = new SmartListColumn(COL_DESC_DISP, RS.XC_UI_ACT_DESC, typeof(string), true, false, false, true, true, true));
            // Hides the column chooser button and shows the export button, keeping any other flags
            // already set.
            SLPresenter.Flags |= SmartListModel.SLFlags.HideColumnChooserButton | SmartListModel.SLFlags.ShowExportButton;
            SLPresenter.ShowSearchPanel = true;

            SLPresenter.OkButtonClick += OkButtonClick;
            SLPresenter.CancelButtonClick += CancelButtonClick;
            SLPresenter.AddButtonClick += AddButtonClick;
            SLPresenter.EditButtonClick += EditButtonClick;
            SLPresenter.DeleteButtonClick += DeleteButtonClick;
            SLPresenter.DuplicateMenuClick += DuplicateMenuClick;
            SLPresenter.SelectionChanged += SelectionChanged;

            // The first load runs as soon as the columns and handlers are in place.
            RefreshSLData();
        }

        public override void Initialized()
        {
        }

        #region Data Updating
        /// <summary>
        /// Rebuilds the whole list from the table. The list fills later inside the async callback,
        /// not when this method returns.
        /// </summary>
        void RefreshSLData()
        {
            // Stops early if called before the constructor has created SLPresenter.
            if (SLPresenter == null) return;
            Translator trans = State.Translator;
            List<ActivityImportSLRow> slList = new List<ActivityImportSLRow>();
            // If the fetch returns null, the callback clears WaitingForData and returns without
            // refreshing the list.
            _model.WaitingForData = true;
            State.Xm8Tables.ProcessActivity.GetSelectionItemsAsync(null, (items) =>
                {
                    if (items == null) { _model.WaitingForData = false; return; }
                    foreach (var i in items)
                    {
                        // An activity of "N/A" is stored as an empty string before the row is
                        // built. Its display text is also translated from that empty value.
                        if (i.Activity == "N/A") i.Activity = "";
                        var process = i.Process;
                        // Items without a process are left out of the list entirely.
                        if (process == null) continue;
                        var activity = i.Activity;
                        var description = i.Description;
                        var row = new ActivityImportSLRow(process, activity, description, trans.ProcessCodeToDisplay(process), trans.ProcessActivityToDisplay(process, activity), trans.ProcessActivityDescToDisplay(description));
                        slList.Add(row);
                    }
                    // The model gets the finished list only after every item has been processed,
                    // and then WaitingForData is cleared.
                    _model.RefreshSLData(slList);
                    _model.WaitingForData = false;
                });
        }

        /// <summary>
        /// Used in add button click and dup button click
        /// </summary>
        void InsertProcessActivityItem(bool duplicate, [NotNull]ProcessActivityRecord record)
        {
            // The duplicate flag only chooses the window title. The add/edit model is always
            // created with false, the same as for a new add.
            if (record == null || State == null) return;
            var addEditModel = new AddEditActivityImportModel(State, record, false);
            var addEditPresenter = new AddEditActivityImportPresenter(addEditModel);
            // The closed handler is attached before the window is shown, so the list can update
            // once the dialog is dismissed.
            addEditPresenter.WindowClosedEvent += OnAddEditProcessActivityItemClosed;
            SysAction.RunAction(_showAddEditActivityImport, addEditPresenter, duplicate ? RS.XC_UI_ACT_DUP_ACT : RS.XC_UI_ACT_ADD_ACT);
        }

        /// <summary>
        /// When the add / dup windows are closed, we show them.  This updates the SL.
        /// </summary>
        /// <param name="returnedModel">The AddEditActivityImportModel that was used in the add edit window,
        /// contains data needed to determine what items to add to the SL (if they clicked OK)</param>
        void OnAddEditProcessActivityItemClosed(AddEditActivityImportModel returnedModel)
        {
            // A null model or a false DialogResult, such as a cancelled dialog, leaves the list
            // unchanged.
            if (returnedModel == null) return;
            if (returnedModel.DialogResult)
            {
                // Selection keys are set before the reload so the saved record is selected when
                // the new rows arrive.
                SetSelectedKeys(returnedModel);
                RefreshSLData();
            }
        }

        #region Data Update Helper Methods
        void SetSelectedKeys([NotNull]AddEditActivityImportModel addEditModel)
        {
            Translator trans = State.Translator;
            string process = addEditModel.ProcessRecord.Process;
            string activity = addEditModel.ProcessRecord.Activity;
            string description = addEditModel.ProcessRecord.Description;
            string processDisplay = trans.ProcessCodeToDisplay(process);
            string activityDisplay = trans.ProcessActivityToDisplay(process, activity);
            string descriptionDisplay = trans.ProcessActivityDescToDisplay(description);
            // Builds one key array in column order from the dialog's saved record, with the three
            // raw values followed by their translated display text. For process P and activity A,
            // that gives { P, A, description, display(P), display(P, A), display(description) }.
            SLPresenter.SelectedKeys = new List<object[]>() { new object[] { process, activity, description, processDisplay, activityDisplay, descriptionDisplay } };
        }
        #endregion
        #endregion

        #region IDataSelectionProvider Implementation
        /// <summary>
        /// Satisfies IDataSelectionProvider using the view's callback. It returns an empty list
        /// when no callback is assigned.
        /// </summary>
        public List<SmartListRow> GetSelectedRows()
        {
            return GetSelectedRowsFromView == null ? new List<SmartListRow>() : GetSelectedRowsFromView();
        }
        #endregion

        #region Button Click Event Handlers
        void CancelButtonClick(object sender, System.EventArgs e)
        {
            _model.DialogResult = false;
            CloseWindow();
        }

        void OkButtonClick(object sender, System.EventArgs e)
        {
            // The selected rows are cast to ActivityImportSLRow, and their enumerator drives the
            // async loop below.
            var rows = _model.GetSelectedRows().Cast<ActivityImportSLRow>();
            var rowEnu = rows.GetEnumerator();
            // Fetches records one at a time. Each pass runs only after the previous lookup calls
            // completer.Continue, and the loop ends when MoveNext returns false.
            AsyncTask.Begin().While(rowEnu.MoveNext, (completer) =>
                                                      {
                                                          var row = rowEnu.Current;
                                                          if (row != null)
                                                          {
                                                              var db = _model.State.Xm8Tables.ProcessActivity;
                                                              // Records are looked up by process and activity.
                                                              // Rows whose lookup fails are skipped without
                                                              // stopping the loop.
                                                              db.GetAsync(row.Process, row.Activity, (wasGotten, retrievedRecord) =>
                                                              {
                                                                  if (wasGotten)
                                                                      _model.SelectedRecords.Add(retrievedRecord);
                                                                  completer.Continue();
                                                              });
                                                          }
                                                          else
                                                              completer.Continue();
                                                      }).Next(completer =>
                                                                  {
                                                                      // Runs after all fetches finish. For example, with
                                                                      // two rows selected and one lookup failing, one
                                                                      // record is kept and the dialog closes accepted. If
                                                                      // nothing was fetched, including when nothing was
                                                                      // selected, a warning is sent and the window stays
                                                                      // open.
                                                                      if (_model.SelectedRecords.Count == 0)
                                                                      {
                                                                          SendWarning("Database error, record not retrieved");

                                                                          return;
                                                                      }
                                                                      _model.DialogResult = true;
                                                                      CloseWindow();
                                                                  }).Start();
        }

        void AddButtonClick(object sender, System.EventArgs e)
        {
            // A new, empty record opens the add dialog.
            InsertProcessActivityItem(false, new ProcessActivityRecord());
        }

        public void EditButtonClick(object sender, System.EventArgs e)
        {
            // Only the first selected row is edited.
            var rows = _model.GetSelectedRows().Cast<ActivityImportSLRow>();
            var c = rows.FirstOrDefault();
            if (c == null) return;
            var db = State.Xm8Tables.ProcessActivity;
            // Loads the full record asynchronously before the edit dialog opens. The model's third
            // argument is true here, unlike add and duplicate.
            db.GetAsync(c.Process, c.Activity, (wasRetrieved, record) =>
                                                   {
                                                       var addEditModel = new AddEditActivityImportModel(State, record, true);
                                                       var addEditPresenter = new AddEditActivityImportPresenter(addEditModel);
                                                       addEditPresenter.WindowClosedEvent += OnAddEditProcessActivityItemClosed;
                                                       _showAddEditActivityImport(addEditPresenter, RS.XC_UI_ACT_EDIT_ACT);
                                                   });
        }

        void DeleteButtonClick(object sender, System.EventArgs e)
        {
            // Delete keys hold only process and activity, and rows of any other type are ignored.
            // The list reloads only when the delete callback reports success.
            List<ProcessActivityKey> rowsToDelete = new List<ProcessActivityKey>();
            foreach (var c in _model.GetSelectedRows())
            {
                var ap = c as ActivityImportSLRow;
                if (ap == null) continue;
                rowsToDelete.Add(new ProcessActivityKey() { Process = ap.Process, Activity = ap.Activity });
            }
            State.Xm8Tables.ProcessActivity.DeleteAsync(rowsToDelete, result =>
                                                                          {
                                                                              if (result) RefreshSLData();
                                                                          });
        }

        void DuplicateMenuClick(object sender, System.EventArgs e)
        {
            // Does nothing when the list has no selected keys. Otherwise the first row from the
            // view's selection is duplicated.
            if (SLPresenter.SelectedKeys.Count <= 0) return;
            var row = GetSelectedRows()[0] as ActivityImportSLRow;
            if (row != null)
            {
                var db = _model.State.Xm8Tables.ProcessActivity;
                db.GetAsync(row.Process, row.Activity, (wasRetrieved, record) =>
                {
                    // A retrieved record opens the add dialog prefilled and titled as a duplicate.
                    // A failed lookup sends a warning instead.
                    if (wasRetrieved)
                        InsertProcessActivityItem(true, record);
                    else
                        SendWarning("COULDN'T RETRIEVE VALUE FROM DB");
                });
            }
        }

        void SelectionChanged(object sender, System.EventArgs e)
        {
            // Passes the list's selection change to the model's callback, if one is set.
            if (_model.SLSelectionChanged != null) _model.SLSelectionChanged();
        } 
        #endregion

        /// <summary>
        /// Reads from the model's selection delegate, not the view's. It returns an empty array
        /// when that delegate is null.
        /// </summary>
        public IEnumerable<object> GetSelectedItems()
        {
            var selectedItems = new List<object>();
            if (_model.GetSelectedRows != null)
                selectedItems.AddRange(_model.GetSelectedRows().Cast<object>());

            return selectedItems.ToArray();
        }
    }
}
