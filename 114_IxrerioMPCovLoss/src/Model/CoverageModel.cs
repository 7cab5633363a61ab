/*
 * Backs a dialog that adds, duplicates or edits one coverage entry in a profile list. The
 * constructor fills the bound properties and picks insert or edit mode, and each property setter
 * raises PropertyChanged so the view can refresh. OnOk checks the trimmed name, compares the
 * values with the originals, asks the list asynchronously whether the name already exists, then
 * calls SaveData and raises CloseWindow. OnCancel only sets Cancel and closes. The
 * _waitCloseOnAsync flag links the two close paths, so the window stays open while an existence
 * check is pending.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model {
    public class CoverageModel : IModel {
        internal event OnChangedDelegate PropertyChanged;

        internal event EventHandler CloseWindow;
        
        internal event WarningMessageDelegate WarningMessage;

        public delegate string GetFieldNameHandler(CovFieldEnum fieldEnum);

        public delegate void OnChangedDelegate(string propertyName);

        public delegate void WarningMessageDelegate(string message);

        /// <summary>
        /// Passed to GetFieldName so the view can supply the field label used in the empty-name
        /// warning.
        /// </summary>
        public enum CovFieldEnum {
            CovName
        }
        /// <summary>
        /// Set by the view; when it is null, OnOk still stops on an empty name but raises no
        /// warning.
        /// </summary>
        public GetFieldNameHandler GetFieldName;

        public ButtonController CancelButton { get; set; }

        public ButtonController OkButton { get; set; }


        private string _title;
        private string _coverageName;
        private bool _isEstimateOnly;
        
        private bool _isEstimateOnlyVisible;

        private bool _setRoofingFactorDefault;
        
        private bool _setRoofingFactorDefaultVisibility;
        
        private string _selectedCoverage;

        private bool _isCovTypeEnabled;

        private readonly IProfileLists _covList;
        private readonly ObservableCollection<SmartListRow> _rows;
        private readonly string _origDispCovName;
        private readonly CovBaseType _origCovType;
        private readonly bool _duplicate;
        private readonly bool _readOnly;
        /// <summary>
        /// True when duplicating or when the original name is empty; it picks the title, allows the
        /// local duplicate check and makes SaveData add rather than update.
        /// </summary>
        private readonly bool _insertMode;
        private readonly bool _origIsEstimateOnly;
        private readonly bool _origSetRoofingFactorDefault;
        /// <summary>
        /// True while OnOk waits for ItemExistsAsync to answer; CloseWindowFunction does nothing
        /// while it is set.
        /// </summary>
        private bool _waitCloseOnAsync;

        private readonly List<string> _covTypes = new List<string> { };
        private bool _isCoverageEnabled = true;

        /// <summary>
        /// Starts as Cancel, so closing the window any way other than a successful OK reports
        /// Cancel.
        /// </summary>
        private Result _dialogResult = Result.Cancel;

        public CoverageModel(IProfileLists covList, ObservableCollection<SmartListRow> rows, string origDispCovName, CovBaseType origCovType, bool estOnly, bool dup, bool readOnly, bool isEstOnlyVisible, bool setRoofingFactorDefault, bool setRoofingFactorDefaultVisibility, bool isXactContentsOnline) {
            // The buttons are built first because the read-only branch below disables OkButton.
            SetDefaultButtonList();
            _covList = covList;
            _rows = rows;
            _origDispCovName = origDispCovName;
            _origCovType = origCovType;
            // The original values are kept so IsChangedFromOrig can tell whether OK should save
            // anything.
            _origIsEstimateOnly = IsEstimateOnly = estOnly;
            _origSetRoofingFactorDefault = SetRoofingFactorDefault = setRoofingFactorDefault;
            SetRoofingFactorDefaultVisibility = setRoofingFactorDefaultVisibility;
            IsEstimateOnlyVisible = isEstOnlyVisible;
            _duplicate = dup;
            _readOnly = readOnly;
            _isCovTypeEnabled = !isXactContentsOnline;

            // origDispCovName must not be null, since its Length is read. Example: an empty name
            // with dup false gives insert mode and the add title; a non-empty name with dup true
            // also inserts, with the duplicate title.
            _insertMode = _duplicate || _origDispCovName.Length == 0;
            Title = _insertMode ? (_duplicate ? RS.DUP_COVERAGE : RS.ADD_COV_INFO) : RS.EDIT_COVERAGE;
            CoverageName = _origDispCovName;

            // Each CovBaseType except All becomes a description string; SelectedCoverage and
            // NewCoverageType convert through these descriptions.
            foreach (CovBaseType t in SysEnum<CovBaseType>.GetValues(typeof(CovBaseType))) {
                if (t != CovBaseType.All) {
                    CovTypes.Add(Coverage.GetDescriptionFromType(t));
                 }
            }
            // With isXactContentsOnline set, the selection is forced to that type and the type
            // picker stays disabled, whatever the original type was.
            SelectedCoverage = Coverage.GetDescriptionFromType(isXactContentsOnline ? CovBaseType.XactContentsOnline : _origCovType);
            
            if (_readOnly) {
                IsCoverageEnabled = false;
                IsCovTypeEnabled = false;
                OkButton.IsEnabled = false;
            }
        }

        public Result DialogResult {
            get { return _dialogResult; }
        }

        internal bool IsCovTypeEnabled {
            get { return _isCovTypeEnabled;}
            set {
                _isCovTypeEnabled = value;
                OnChange("IsCovTypeEnabled");
            }
        }

        internal bool IsCoverageEnabled {
            get { return _isCoverageEnabled; }
            set {
                _isCoverageEnabled = value;
                OnChange("IsCoverageEnabled");
            }
        }

        internal ButtonListModel ButtonList { get; private set; }

        public string SelectedCoverage {
            get { return _selectedCoverage;}
            internal set {
                _selectedCoverage = value;
                OnChange("SelectedCoverage");
            }
        }

        internal List<string> CovTypes {
            get { return _covTypes;}
        }


        internal string Title {
            get { return _title; }
            set {
                _title = value;
                OnChange("Title");
            }
        }

        public string CoverageName {
            get { return _coverageName; }
            internal set {
                _coverageName = value;
                OnChange("CoverageName");
            }
        }

        internal bool IsEstimateOnly {
            get { return _isEstimateOnly; }
            set {
                _isEstimateOnly = value;
                OnChange("IsEstimateOnly");
            }
        }

        internal bool IsEstimateOnlyVisible {
            get { return _isEstimateOnlyVisible; }
            set {
                _isEstimateOnlyVisible = value;
                OnChange("IsEstimateOnlyVisible");
            }
        }

        internal bool SetRoofingFactorDefault {
            get { return _setRoofingFactorDefault; }
            set {
                _setRoofingFactorDefault = value;
                OnChange("SetRoofingFactorDefault");
            }
        }

        internal bool SetRoofingFactorDefaultVisibility {
            get { return _setRoofingFactorDefaultVisibility; }
            set {
                _setRoofingFactorDefaultVisibility = value;
                OnChange("SetRoofingFactorDefaultVisibility");
            }
        }

        /// <summary>
        /// Converted from the selected description on every read, so it follows SelectedCoverage
        /// with no stored copy.
        /// </summary>
        internal CovBaseType NewCoverageType {
            get { return Coverage.GetTypeFromDescription(SelectedCoverage);}
        }

        private void SetDefaultButtonList() {
            ButtonList = new ButtonListModel {
                ListOrientation = Orientation.Horizontal
            };
            OkButton = new ButtonController(true, Core.Data.Res.RS.OK, OnOk) { IsDefault = true };
            CancelButton = new ButtonController(true, Core.Data.Res.RS.CANCEL, OnCancel) { IsCancel = true };

            ButtonList.CreateButton(OkButton);
            ButtonList.CreateButton(CancelButton);
        }

        /// <summary>
        /// Returns at once for estimate-only entries, so they are not written to the list. The type
        /// is stored as its integer value in text, e.g. a type with value 3 is saved as "3". Edit
        /// mode looks up the original name and updates it to CoverageName; insert mode adds a new
        /// item. The update and add callbacks ignore their results.
        /// </summary>
        internal void SaveData() {

            if(IsEstimateOnly)
                return;

            string desc = ((int)Coverage.GetTypeFromDescription(SelectedCoverage)).ToString();
            bool needToAddItem = false;
            if (!_insertMode) {
                _covList.ItemExistsAsync(_origDispCovName, ProfileListType.Coverage, (itemExisted => {
                    if (itemExisted)
                        _covList.UpdateItemAsync(_origDispCovName, CoverageName, desc, _covList.Type, (wasUpdated => { }));
                    else
                        needToAddItem = true;
                }));
            }   else {
                needToAddItem = true;
            }
            if (needToAddItem) {
                _covList.AddItemAsync(CoverageName, desc, _covList.Type, (wasAdded => { }));
            }
        }

        private void OnChange(string propName) {
            var handler = PropertyChanged;
            if (handler != null) handler(propName);
        }

        /// <summary>
        /// A change to any one of name, type, estimate-only or roofing default counts; if none
        /// changed, OnOk reports Cancel even though OK was pressed.
        /// </summary>
        private bool IsChangedFromOrig() {
            return (_origDispCovName != _coverageName || _origCovType != NewCoverageType ||
                _isEstimateOnly != _origIsEstimateOnly || _origSetRoofingFactorDefault != SetRoofingFactorDefault);
        }

        /// <summary>
        /// Compares each row's Coverage column with covName by exact, case-sensitive string
        /// equality; with no rows it returns false. On a match it raises the already-exists warning
        /// and returns true.
        /// </summary>
        private bool ItemAreadyExistInSmartList(string covName) {

            if (_rows == null) return false;
            foreach ( SmartListRow row in _rows ) {
                string currentCov = row.GetColVal("Coverage").ToString();
                if ( currentCov == covName ) {
                    // Example: original name "A" that was estimate-only, now unchecked with the
                    // name still "A"; the match is its own row, so no warning is given.
                    if (_origDispCovName == _coverageName && _origIsEstimateOnly && !IsEstimateOnly) {
                        return false; // just changing this property don't want this msg
                    }
                    string displayName = RS.EWD2_COVERAGE;
                    string msg = RS.IXRERIO_ALREADY_EXISTS(displayName, currentCov);
                    var handler = WarningMessage;
                    if (handler != null)
                        handler(msg);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks run in order: empty name, no change, local rows (insert only), then an async
        /// lookup when the name is new or renamed. An edit that keeps the same name saves at once
        /// without the lookup.
        /// </summary>
        public void OnOk() {

            // The empty check looks at the trimmed name, so a name made only of spaces counts
            // as empty.
            if (_coverageName.Trim().Length == 0) {
                WarningMessageDelegate warn = WarningMessage;
                if (warn != null && GetFieldName != null)
                    warn(RS.FIELD_CANT_BE_EMPTY(GetFieldName(CovFieldEnum.CovName)));
                return;
            }
            // The trimmed value goes straight into the field, bypassing the setter, so no
            // PropertyChanged is raised for it.
            _coverageName = _coverageName.Trim();

            if (IsChangedFromOrig()) {
                // Only insert mode checks the local rows; a rename in edit mode relies on the
                // async lookup alone.
                if (_insertMode && ItemAreadyExistInSmartList(_coverageName)) {
                    return;
                }

                if (_insertMode || _origDispCovName != _coverageName) {
                    // Set before the call, so the CloseWindowFunction call at the end of OnOk
                    // returns early while the answer is still outstanding.
                    _waitCloseOnAsync = true;

                    _covList.ItemExistsAsync(_coverageName, ProfileListType.Coverage, (itemExisted => {
                        // On a duplicate the flag is cleared and a warning is raised, but the
                        // window is not closed, so the user can change the name.
                        if (itemExisted) {
                            _waitCloseOnAsync = false;
                            string displayName = RS.EWD2_COVERAGE;
                            string msg = RS.IXRERIO_ALREADY_EXISTS(displayName, _coverageName);
                            var handler = WarningMessage;
                            if (handler != null)
                                handler(msg);
                        }   else {
                            // Saves, marks OK and clears the flag before closing, because
                            // CloseWindowFunction would return early while the flag is still set.
                            SaveData();

                            _dialogResult = Result.OK;
                            _waitCloseOnAsync = false;
                            CloseWindowFunction();
                        }
                        
                    }));
                }   else {
                    // Same name in edit mode: nothing can clash, so it saves directly and the
                    // trailing CloseWindowFunction closes the window.
                    SaveData();
                    _dialogResult = Result.OK;
                }
            }   else {
                // Nothing changed, so no save is done and the result is Cancel.
                _dialogResult = Result.Cancel;
            }

            // we have to wait until data is checked
            CloseWindowFunction();
        }

        /// <summary>
        /// Raises CloseWindow only when no existence check is pending.
        /// </summary>
        private void CloseWindowFunction() {
            if (_waitCloseOnAsync) return;

            var handler = CloseWindow;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes at once without checking _waitCloseOnAsync.
        /// </summary>
        private void OnCancel() {
            _dialogResult = Result.Cancel;
            var handler = CloseWindow;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
