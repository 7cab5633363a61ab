using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Global.Model {
    /// <summary>
    /// Smart list model that will be used in ProjFilterSLView.
    /// </summary>
    public class ProjFilterSLModel: SmartListModel {
        #region delegates
        public delegate void ShowProjFilterDialogDelegate(ProjFilterDialogPresenter projFilterDialogPresenter);

        public delegate void ProjFilterSLClosedDelegate(Result dialogResult, string selectedFilterName);

        public delegate void CloseFormDelegate(bool dialogResult);

        public delegate bool DuplicateProjFilterDelegate(string plCoode);
        #endregion

        #region Constructors

        /// <summary>
        /// Best constructor for use with dependency injection.
        /// </summary>
        /// <param name="xm8State">Reference to a IXm8State class.</param>
        public ProjFilterSLModel(IXm8State xm8State) : base(SmartListIDEnum.XM8ProjectFilterSmartListID) {
            // CommonInit must run before InitSmartList, because InitSmartList starts the data load
            // through Xm8State.
            CommonInit(xm8State);
            InitSmartList();
        }

        /// <summary>
        /// Common initialization to all constructors.
        /// </summary>
        void CommonInit(IXm8State xm8State) {

            Xm8State = xm8State;
            Title = RS.PROJ_FILTER_SMARTLIST;
            // set the message to be false
            ShowMsg = false;
        }

        /// <summary>
        /// The row currently being edited in the project filter dialog.
        /// </summary>
        protected ProjectFilterRow _currentlyEditingItem;

        /// <summary>
        /// Name column.
        /// </summary>
        public SmartListColumn NameCol { get; set; }

        /// <summary>
        /// Desc column.
        /// </summary>
        public SmartListColumn DescCol { get; set; }

        /// <summary>
        /// Gives reference to the IXm8State.
        /// </summary>
        internal IXm8State Xm8State { get; set; }

        /// <summary>
        /// Gives reference to the ED class.
        /// </summary>
        internal EstData ED { get; set; }

        private string _message;
        /// <summary>
        /// The message.
        /// </summary>
        internal string Message {
            get { return _message; }
            set {
                _message = value;
                OnChange(nameof(Message));
            }
        }

        private bool _showMsg;
        /// <summary>
        /// Show or hide the message.
        /// </summary>
        internal bool ShowMsg {
            get { return _showMsg; }
            set {
                _showMsg = value;
                OnChange(nameof(ShowMsg));
            }
        }

        /// <summary>
        /// title of the dialog.
        /// </summary>
        private string _title;

        internal string Title {
            get { return _title; }
            set {
                _title = value;
                OnChange(nameof(Title));
            }
        }

        /// <summary>
        /// Initializes the SmartList.
        /// </summary>
        void InitSmartList() {
            // Initialize the columns we need
            InitColumn();
            // configure smart list
            ShowGroupPanel   = false;
            ShowSearchPanel  = true;
            ShowComboBox     = false;
            ShowButtonsPanel = true;
            ButtonListDockingSide = ButtonListDockSide.Right;
            NoneItemText = RS.PROJ_FILTER_NONE;

            // These buttons do not apply to project filters, so they are taken off before the list
            // is shown.
            RemoveButtons(new List<ButtonController> {
                OpenButton,
                ViewButton,
                OptionsButton });

            // Lets the user close with no row selected, which OkButtonClicked accepts as "no
            // filter" and NoneLinkClicked allows directly.
            Flags |= SLFlags.SL_OK_NONE_SELECTED;

            // remove context menu
            SetContextMenu();

            // load smartlist
            GetData(SetListData);
        }

        /// <summary>
        /// Initializes the columns.
        /// </summary>
        void InitColumn() {
            // Only the name column is added; DescCol is never created here, so the list shows a
            // single column even though rows carry a description.
            NameCol = new SmartListColumn(ProjectFilterRow.NAME_COL, RS.PA_NAME, typeof(string), true, false, false,
                true, true, true) {Width = 100};

            ColumnsList.Add(NameCol);
        }

        /// <summary>
        /// Set context menu.
        /// </summary>
        void SetContextMenu() {
            // remove cut, copy and paste
            RemoveOptions(new List<ContextMenuController>() { CutMni, CopyMni, PasteMni });
            RemoveSeparator(SEND_TO_MENU);
        }

        /// <summary>
        /// Get Project filter item list
        /// </summary>
        /// <param name="onGetDataComplete"></param>
        internal void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
            GetProjectFilterItemsAsync(items => {
                if (items != null) {
                    var smartListRows = new List<SmartListRow>();
                    foreach (var item in items) {
                        if (item != null) {
                            // Skips the filter currently open in the edit dialog, so a reload
                            // while editing does not list it. The field is cleared when a filter
                            // dialog closes, except after a rename: the old name's record is
                            // deleted only after the dialog closes, so the reload must not list it.
                            if (_currentlyEditingItem == null || _currentlyEditingItem.Name != item.Code) {
                                smartListRows.Add(RowFromSelectionItem(item));
                            }
                        }
                    }
                    // An empty item list gives an empty row list; only a null item list gives a
                    // null result, so callers must handle both.
                    onGetDataComplete(smartListRows);
                }
                else {
                    onGetDataComplete(null);
                }
            });
        }

        private void GetProjectFilterItemsAsync(Action<List<UserDataSelectionItem>> onGetFilterItemsComplete) {
            var dataTypes = new List<UserDataType> {UserDataType.ProjectFilter};
            Xm8State.CoreTables.UserData.GetSelectionItemsAsync(Xm8State.UserCode, dataTypes, onGetFilterItemsComplete);
        }

        /// <summary>
        /// Only the code and description are copied into the row; the row's Name holds the item's
        /// Code, which is the key later passed to GetAsync and DeleteAsync.
        /// </summary>
        private static ProjectFilterRow RowFromSelectionItem([NotNull]UserDataSelectionItem item) {
            return new ProjectFilterRow(item.Code, item.Desc);
        }

        /// <summary>
        /// Event for a property that was associated with the smart list changes.
        /// </summary>
        /// <param name="propName">The name of the property that was changed.</param>
        private void OnChange(string propName) {
            PropertyChanged?.Invoke(propName);
        }

        #region Event Functions

        internal void NoneLinkClicked() {
            CloseForm?.Invoke(true);
        }


        internal void OkButtonClicked(List<SmartListRow> selectedRows) {

            if (selectedRows == null) return;
            // Cleared first so keys from an earlier pick or an earlier OK press do not carry over
            // into this selection.
            SelectedKeys.Clear();

            // Fill the list from selected row
            foreach (var row in selectedRows) {
                var plRow = row as ProjectFilterRow; 
                // if there is a pl to select
                if (plRow != null) {
                    // Each key is a one-element array holding the filter name, matching the single
                    // key column of ProjectFilterRow.
                    SelectedKeys.Add(new object[] { plRow.Name });
                }
            }

            var doAccept = true;
            var msg = "";
            switch (SelectedKeys.Count) {
                case 0:
                    // With no row selected this is refused only when the none option is off;
                    // InitSmartList turns that option on, so here it is normally accepted.
                    if (SysMath.IsFlagOff((ulong)Flags, (ulong)SLFlags.SL_OK_NONE_SELECTED)) {
                        msg = RS.PL_UI_SEL_AT_LEAST_1_PL;
                        doAccept = false;
                    }
                    break;
                case 1: // Do nothing, accepted
                    break;
                default: // more than 1
                    // Several rows are refused unless multi-select is allowed; then msg holds the
                    // warning text and the form stays open.
                    if (SysMath.IsFlagOff((ulong)Flags, (ulong)SLFlags.SL_OK_MULTIPLE)) {
                        msg = RS.PL_UI_SEL_ONLY_1_PL;
                        doAccept = false;
                    }
                    break;
            }
            if (doAccept == false) {
                WarningMessage?.Invoke(msg);
            }
            else {
                CloseForm?.Invoke(true);
            }
        }

        protected override void OnCancel() {
            CloseForm?.Invoke(false);
        }

        internal void Closed(Result dialogResult) {
            string filterName = RS.NO_FILTER_TEXT;

            if (SelectedKeys != null && SelectedKeys.Count > 0) {
                // Only the first key is reported, so with several rows selected the caller
                // receives only one name. With no selection the caller gets the "no filter" text.
                filterName = SelectedKeys[0][0].ToString();
            }

            ProjFilterSLClosed?.Invoke(dialogResult, filterName);
        }

        internal void DuplicateMenuClicked(List<SmartListRow> selectedRows) {
            if (selectedRows != null) {
                // The rows are processed one at a time; the first filter that loads opens a dialog
                // and Break stops the loop, so only one duplicate is made per click.
                AsyncTask.Begin().ForEach(selectedRows, (SmartListRow rowObj, AsyncLoopCompleter completer) => {
                    if (rowObj is ProjectFilterRow) {
                        //Get project filter doc and launch dialog
                        Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode, UserDataType.ProjectFilter, ((ProjectFilterRow)rowObj).Name, (userDataObj) => {
                            if (userDataObj.Result) {
                                // Create a ProjFilterDoc and load userDataObj.Doc into it
                                var projFilterDoc = new ProjFilterDoc();
                                projFilterDoc.Load(userDataObj.Doc, true);
                                // An empty name marks the dialog as a new filter, so saving it
                                // adds a copy instead of overwriting the source.
                                ShowProjFilterDialogAddEdit(projFilterDoc, string.Empty);
                                completer.Break();
                            }
                            else {
                                completer.Continue(); // hit error loading, skip this row
                            }
                        });
                    }
                }).Start();
            }
        }

        internal void AddButtonClicked() {
            var projFilterDoc = new ProjFilterDoc();
            // showing the dialog to add a new proj filter
            ShowProjFilterDialogAddEdit(projFilterDoc, String.Empty);
        }

        private void ShowProjFilterDialogAddEdit(ProjFilterDoc filter, [NotNull] string name) {
            // create instantce of ProjFilterDialogModel
            var dialogModel = new ProjFilterDialogModel(Xm8State, name, filter);
            var presenter   = new ProjFilterDialogPresenter(dialogModel);
            // attaching closed event to FilterDialogClosed method
            presenter.WindowClosedEvent += FilterDialogClosed;
            // show project filter dialog
            ShowProjFilterDialog?.Invoke(presenter);
        }

        private void FilterDialogClosed(ProjFilterDialogModel model) {
            if (!model.DialogAccepted || model.Add || model.OldFilterName == model.FilterName) {
                _currentlyEditingItem = null;
            }
            if (model.DialogAccepted) {
                // An edit that kept the same name needs no reload; a rename or an add reloads the
                // list and selects the saved name.
                if (model.Add == false && model.OldFilterName == model.FilterName) {
                    return; //No change to model from closing project filter dialog
                }

                // Set before the reload so RefreshList can highlight the saved filter.
                SelectedKeys = new List<object[]> { new object[] { model.FilterName } };
                GetData(RefreshList);
            }
        }

        internal void EditButtonClicked(List<SmartListRow> selectedRows) {
            if (selectedRows != null) {
                // Each selected row starts its own request and may open its own dialog; the order
                // they finish in is not fixed, and _currentlyEditingItem ends up as whichever row
                // finished last.
                foreach (var row in selectedRows) {
                    if (row is ProjectFilterRow) {
                        var selectedRow = (ProjectFilterRow) row;

                        Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode, UserDataType.ProjectFilter, selectedRow.Name, (userDataObject) => {
                            if (userDataObject.Result) {
                                ProjFilterDoc projFilterDoc = new ProjFilterDoc();
                                if (userDataObject.Doc != null) {
                                    var doc = new XactDoc();
                                    doc.Load(userDataObject.Doc, true);
                                    // The stored document is loaded through XactDoc and then
                                    // cloned into a ProjFilterDoc; a null document leaves an empty
                                    // filter in the dialog.
                                    projFilterDoc.CloneReferenceFrom(doc);
                                }

                                if (selectedRow.Name != null) {
                                    _currentlyEditingItem = selectedRow;
                                    ShowProjFilterDialogAddEdit(projFilterDoc, selectedRow.Name);
                                }
                            }
                        });

                    }
                }
            }
        }

        internal void DeleteButtonClicked(List<SmartListRow> selectedRows) {
            if (selectedRows != null) {
                foreach (var row in selectedRows) {
                    if (row is ProjectFilterRow) {
                        var selectedRow = (ProjectFilterRow) row;

                        // The record is fetched first so a delete is only attempted for a filter
                        // that still exists; the row leaves the list only after the store confirms
                        // it.
                        Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode, UserDataType.ProjectFilter, selectedRow.Name, (userDataObject) => {
                            if (userDataObject.Result) {
                                // Delete
                                Xm8State.CoreTables.UserData.DeleteAsync(Xm8State.UserCode, UserDataType.ProjectFilter, selectedRow.Name, wasDeleted => {
                                    // asynch call complete, continue here
                                    if (wasDeleted) {
                                        ListData.Remove(selectedRow);
                                    }
                                });
                            }
                        });
                    }
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Event to close the dialog box that contains the smart list model this class encloses.
        /// </summary>
        internal event CloseFormDelegate CloseForm;

        /// <summary>
        /// Event raised when the dialog box that contains the smart list has closed, with the selected filter name.
        /// </summary>
        internal event ProjFilterSLClosedDelegate ProjFilterSLClosed;

        /// <summary>
        /// Event that happens when there is a warning.
        /// </summary>
        internal event MessageDelegate WarningMessage;

        /// <summary>
        /// Event that happens when a new change to the smart list is added.
        /// </summary>
        internal event OnChangedDelegate PropertyChanged;

        internal event ShowProjFilterDialogDelegate ShowProjFilterDialog;
        #endregion
        #endregion
    }
}
