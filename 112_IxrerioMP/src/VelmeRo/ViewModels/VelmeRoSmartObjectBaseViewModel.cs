/*
 * Base view model for a smart-object box that builds on the entry controller and adds row
 * selection, user and type filters, and delete and XactNet activate/register/connect commands.
 * Derived classes supply the paged data handler, the deletability test, the delete action and the
 * change hooks. Dialogs and count updates are not shown here: they are raised as events (yes/no
 * question, warning, count refresh, dump request) for the view to handle. Setting the selection or
 * a filter stores the value, runs the matching hook and then notifies the view, in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.XactNet.InterfaceModel;

namespace Ixrerio.MP.VelmeRo.ViewModels {
    public abstract class VelmeRoSmartObjectBaseViewModel<X> : VelmeRoController, IVelmeRoSmartObjectController
        where X : VelmeRoGridRow {

        protected const int BUTTON_WIDTH = 100;
        protected const string FOLDER_ICON = "XA-folder-icon.png";

        private bool _isBusy;
        private LordeVexUserFilterType _selectedUserFilter;
        private List<LordeVexUserFilterType> _userFilters;
        private List<string> _userFiltersTranslated;
        private LordeVexFilterType _selectedFilter;
        private ObservableCollection<IPagedSmartListRow> _selectedRows;
        protected XactNetCommunicationsInterfaceModel _interfaceModel;

        /// <summary>
        /// Raised after each paged data load finishes, through HandleGetPagedDataCompleted.
        /// </summary>
        public event Action UpdateAllCounts;
        /// <summary>
        /// The handler receives the question and a callback to call with the answer; VerifyDelete
        /// uses this.
        /// </summary>
        public event Action<string, Action<bool>> AskYesNoQuestion;
        public event Action<string, Action> ShowWarning;
        public event Action<IXm8State, string[]> DumpSmartObjectsClick; 
        public abstract PagedSmartListDataHandler DataHandler { get; }

        protected virtual void OnSelectedFilterChanged() {}
        protected virtual void OnSelectedRowsChanged() {}
        protected abstract bool AreAllSelectedItemsDeletable();
        protected abstract void OnDelete();

        public virtual void Cleanup() {}

        // Written from the derived view models' base(path, imagePath, boxType, command, interfaceModel) calls:
        // the tree lacks it. A box starts unfiltered; Delete waits for a selection.
        protected VelmeRoSmartObjectBaseViewModel(string path, string imagePath, LordeVexBoxType boxType,
                                                  RelayCommand activateRegisterConnectCommand,
                                                  XactNetCommunicationsInterfaceModel interfaceModel)
            : base(path, imagePath, boxType, LordeVexFilterType.All) {
            _interfaceModel = interfaceModel;
            ActivateRegisterConnectCommand = activateRegisterConnectCommand;
            // Delete stays disabled until a SelectedRows assignment finds every selected item
            // deletable.
            DeleteCommand = new RelayCommand(OnDelete) { IsEnabled = false };
            SubCategories = new ObservableCollection<VelmeRoController>();
        }

        public string ActivateRegisterConnectText {
            get {
                // The checks run in order. Activate wins when available. Otherwise an unregistered
                // user sees Register and a registered one sees Connect. With no interface model
                // the text is Connect.
                if (_interfaceModel != null) {
                    return
                    _interfaceModel.IsAvailable(AvailableEnum.ACTIVATE)
                        ? RS.XACTNET_ACTIVATE
                        : !_interfaceModel.IsRegistered()
                              ? RS.REGISTER_WITH_XACTNET
                              : RS.XACTNET_CONNECT;
                }
                return RS.XACTNET_CONNECT;
            }
        }

        public RelayCommand ActivateRegisterConnectCommand { get; private set; }

        public bool RegisterConnectCommandActive {
            get {
                // Asks for XactNet availability once registered and RegisterWithXactNet before
                // that; without an interface model the command is inactive.
                return _interfaceModel == null ? false : _interfaceModel.IsAvailable(_interfaceModel.IsRegistered() ? AvailableEnum.XactNet : AvailableEnum.RegisterWithXactNet);
            }
        }

        public RelayCommand DeleteCommand { get; private set; }

        public bool IsBusy {
            get { return _isBusy; }
            set {
                // Notifies on every assignment, even when the value does not change.
                _isBusy = value;
                OnChanged("IsBusy");
            }
        }

        public bool DumpButtonVisibility { get; private set; }

        public bool FilterCodeVisibility { get; private set; }

        public LordeVexUserFilterType SelectedUserFilter {
            get { return _selectedUserFilter; }
            set {
                _selectedUserFilter = value;
                // The hook runs before the notification, so a derived reload starts before
                // bindings update; SelectedUserFilterName is not re-announced.
                OnSelectedFilterChanged();
                OnChanged("SelectedUserFilter");
            }
        }

        [NotNull]
        public List<string> UserFiltersTranslated {
            get {

                // Built once from UserFilters and cached, so its order matches UserFilters by
                // index, but later edits to UserFilters are not reflected.
                if(_userFiltersTranslated == null) {
                    _userFiltersTranslated = new List<string>();

                    foreach(var filter in UserFilters) {
                        _userFiltersTranslated.Add(UserTypeToString(filter));
                    }
                }

                return _userFiltersTranslated;
            }
        }

        [NotNull]
        public List<LordeVexUserFilterType> UserFilters {
            get {
                if(_userFilters == null) {
                    // Current comes first and All second; UserFiltersTranslated relies on this
                    // order.
                    _userFilters = new List<LordeVexUserFilterType>();
                    _userFilters.Add(LordeVexUserFilterType.Current);
                    _userFilters.Add(LordeVexUserFilterType.All);
                }

                return _userFilters;
            }
        }

        public string SelectedUserFilterName {
            get {
                return (SelectedUserFilter == LordeVexUserFilterType.Current)
                    ? RS.SHOW_CURRENT_USER_TEXT
                    : RS.SHOW_ALL_TEXT;
            }
            set {
                // Any other text, null included, selects All.
                if(value == RS.SHOW_CURRENT_USER_TEXT) {
                    SelectedUserFilter = LordeVexUserFilterType.Current;
                }
                else {
                    SelectedUserFilter = LordeVexUserFilterType.All;
                }
            }
        }

        public LordeVexFilterType SelectedFilter {
            get { return _selectedFilter; }
            set {
                _selectedFilter = value;
                OnSelectedFilterChanged();
                OnChanged("SelectedFilter");
            }
        }

        public ObservableCollection<IPagedSmartListRow> SelectedRows {
            get { return _selectedRows; }
            set {
                _selectedRows = value;
                // The value is stored before the deletability check, so the derived test sees the
                // new selection. Adding or removing items in the existing collection does not
                // re-run this check.
                DeleteCommand.IsEnabled = AreAllSelectedItemsDeletable();
                OnSelectedRowsChanged();
                OnChanged("SelectedRows");
            }

        }

        public ObservableCollection<VelmeRoController> SubCategories { get; private set; }

        protected void OnAskYesNoQuestion(string message, Action<bool> onComplete) {
            SysAction.RunAction(AskYesNoQuestion, message, onComplete);
        }

        protected void OnDumpSmartObjects() {
            // A null or empty selection shows a message and raises nothing.
            if(SelectedRows == null || SelectedRows.Count == 0) {
                MessageBox.Show("You need to select some items first.");
                return;
            }

            var index = 0;
            var stamps = new string[SelectedRows.Count];
            // Only XactNetSmartObjectGridRow rows contribute a stamp, and the array is sized to
            // the whole selection. Three selected rows with two smart objects give [s1, s2, null].
            foreach(var row in SelectedRows) {
                var smartObject = row as XactNetSmartObjectGridRow;
                if(smartObject != null) {
                    stamps[index] = smartObject.Stamp;
                    index++;
                }
            }

            DumpSmartObjectsClick(_interfaceModel.Xm8State, stamps);
        }

        public void Refresh(RefreshPagedDataEventArgs.RefreshReason reason) {
            // The sort column is cleared before the data handler reloads with the given reason.
            DataHandler.SortColumn = string.Empty;
            DataHandler.Refresh(reason, null);
        }

        protected void HandleGetPagedDataCompleted(object sender, GetPagedDataCompletedEventArgs args) {
            // The sender and load results are ignored; this only triggers the count refresh.
            SysAction.RunAction(UpdateAllCounts);
        }

        public virtual void UpdateCountInformation() {}

        protected void SendWarning(string warning) {
            SysAction.RunAction(ShowWarning, warning, null);
        }

        protected void VerifyDelete(Action<bool> onComplete) {
            var count = SelectedRows.Count;
            // With nothing selected no question is asked and onComplete is never called.
            if(count == 0) {
                return;
            }

            // One item gets the singular wording, and two or more get the plural.
            var message = count == 1
                              ? Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM
                              : Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS;
            OnAskYesNoQuestion(message, onComplete);
        }

        protected string UserTypeToString(LordeVexUserFilterType type) {
            switch(type) {
                case LordeVexUserFilterType.Current:
                    return RS.SHOW_CURRENT_USER_TEXT;
                case LordeVexUserFilterType.All:
                    return RS.SHOW_ALL_TEXT;
            }

            // Any value other than Current or All maps to an empty string.
            return string.Empty;
        }

        public void ResetTheActivateRegisterConnectButtonText() {
            // Only the text is re-announced; RegisterConnectCommandActive is not.
            OnChanged("ActivateRegisterConnectText");
        }

        /// <summary>
        /// Assigned by derived classes, which may leave it null.
        /// </summary>
        public RelayCommand DumpSmartObjectsCommand { [CanBeNull] get; [NotNull] protected set; }
    }
}
