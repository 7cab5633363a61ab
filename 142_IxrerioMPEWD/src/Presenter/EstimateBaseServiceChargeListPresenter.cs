/*
 * Presents the estimate's base service charge list and lets the user set how charges apply to the
 * selected rows. The constructor builds the context-menu commands and forwards the model's yes/no
 * questions and errors to the view through events. On first initialization the model data is
 * refreshed and a visited flag is stored in the estimate parameters, so later initializations skip
 * the refresh. The factor-in, apply and do-not-apply commands walk the selected rows one at a
 * time, each waiting for the model to finish before the next starts, and refresh the list at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using System.Diagnostics.CodeAnalysis;

namespace Ixrerio.MP.EWD.Presenter
{
    public class EstimateBaseServiceChargeListPresenter :
        Presenter<EstimateBaseServiceChargeListModel>,
        IInspectionPresenter
        {
        #region Events

        public event Action SelectAllRows;
        public Action<ComponentDialogPresenter> ShowComponentDialog;
        public event Action<string, Action<bool>> ShowYesNo;
        public event Action<string> ErrorEvent;

        public event Action SendDataToExcel;

        #endregion Events

        private RelayCommand _selectAllCommand;
        private RelayCommand _infoCommand;
        private RelayCommand _factorInCommand;
        private RelayCommand _applyCommand;
        private RelayCommand _doNotApplyCommand;

        /// <summary>
        /// A yes/no question raised while no view listens to ShowYesNo is dropped, and its callback
        /// is never called.
        /// </summary>
        public EstimateBaseServiceChargeListPresenter(EstimateBaseServiceChargeListModel model)
            : base(model)
            {
            // initialize commands
            InitializeCommands();
            // initialize events
            model.YesNoQuestion += (message, callback) => { if (ShowYesNo != null) ShowYesNo(message, callback); };
            model.Error += error => SysAction.RunAction(ErrorEvent, error);

            // initialize data
            SelectedItems = new ObservableCollection<EstimateBSCListItem>();
            }

        #region Setup

        public override void Initialized()
            {
            // The flag lives on the estimate parameters rather than in this presenter, so the
            // first-visit refresh happens once per estimate data, not once per presenter instance.
            if (!_model.ED.Prm.BscPageVisited)
                {
                _model.ED.Prm.BscPageVisited = true;
                _model.RefreshData();
                }
            }

        private void InitializeCommands()
            {
            _selectAllCommand = new RelayCommand(() => SysAction.RunAction(SelectAllRows));
            // Each command passes the Apply text that means "already in this state" as skipValue;
            // rows already showing it are left untouched. Factor-in is the only one with factor
            // set to true.
            _factorInCommand = new RelayCommand(() => SetBscApplyToSelectedItems(true, true, RS.EWD2_FACTOR_IN, true));
            _doNotApplyCommand = new RelayCommand(() => SetBscApplyToSelectedItems(false, false, RS.EWD2_DONT_APPLY, true));
            _applyCommand = new RelayCommand(() => SetBscApplyToSelectedItems(true, false, RS.EWD2_YES, true));
            // Info acts only when exactly one row is selected; with none or several selected it
            // does nothing.
            _infoCommand = new RelayCommand(() => { if (1 == SelectedItems.Count) { DoDefaultBSCForm(SelectedItems[0]); } });
            }

        #endregion Setup

        #region Properties

        public ICommand InfoCommand
            {
            get { return _infoCommand; }
            }
        public ICommand FactorInCommand
            {
            get { return _factorInCommand; }
            }
        public ICommand ApplyCommand
            {
            get { return _applyCommand; }
            }
        public ICommand DoNotApplyToCommand
            {
            get { return _doNotApplyCommand; }
            }
        public ICommand SelectAllCommand
            {
            get { return _selectAllCommand; }
            }

        public ObservableCollection<EstimateBSCListItem> EstimateBSCList
            {
            get { return _model.EstimateBSCList; }
            }

        public ObservableCollection<EstimateBSCListItem> SelectedItems { get; set; }

        public ObservableCollection<string> ApplyChoices
            {
            get { return _model.ApplyChoices; }
            }

        public bool ApplyReadOnly
            {
            get { return !_model.CanApply; }
            }

        public bool CanApply
            {
            get { return _model.CanApply; }
            }

        #endregion Properties

        #region Commands / Actions

        public void SendToExcel()
            {
            SysAction.RunAction(SendDataToExcel);
            }

        /// <summary>
        /// Called as the context menu opens so enablement reflects the current counts: Info needs
        /// exactly one selected row, the three apply commands need at least one selected row and a
        /// writable model, and Select All needs at least one row in the list.
        /// </summary>
        public void ContextMenuOpening(int totalItemCount, int selectedItemCount)
            {
            bool readOnly = _model.IsReadOnly;
            bool anySelected = selectedItemCount > 0;

            _infoCommand.IsEnabled = selectedItemCount == 1;
            _factorInCommand.IsEnabled = readOnly ? false : anySelected;
            _applyCommand.IsEnabled = readOnly ? false : anySelected;
            _doNotApplyCommand.IsEnabled = readOnly ? false : anySelected;
            _selectAllCommand.IsEnabled = totalItemCount > 0;
            }

        /// <summary>
        /// The returned value tells the view whether default double-click handling should go ahead;
        /// when it is false the cell keeps the click for editing. A double-click on Apply opens the
        /// form only when applying is not allowed, on BSCHours only when the hours are read-only,
        /// and on any other column always.
        /// </summary>
        public bool RowDoubleClicked(EstimateBSCListItem item, string columnUniqueName)
            {
            bool allowDefaultBehavior = true;
            switch (columnUniqueName)
                {
                case "Apply":
                    allowDefaultBehavior = !CanApply;
                    break;
                case "BSCHours":
                    allowDefaultBehavior = item.BscHoursReadOnly;
                    break;
                default:
                    break;
                }

            if (allowDefaultBehavior)
                {
                DoDefaultBSCForm(item);
                }

            return allowDefaultBehavior;
            }

        private void SetBscApplyToSelectedItems(bool applies, bool factor, string skipValue, bool refreshWhenComplete)
            {
            // The selection is copied into a new list because the recursive pass removes entries
            // as it goes and must not alter SelectedItems.
            var itemList = new List<EstimateBSCListItem>(SelectedItems);
            SetBscApplyToSelectedItemsRecursive(itemList, applies, factor, skipValue, refreshWhenComplete);
            }

        /// <summary>
        /// The list head is processed, removed, then the method calls itself with the shorter list.
        /// Skipped rows are removed at once, while other rows are removed only when the model
        /// invokes its completion callback, so later rows wait for that callback. Example:
        /// selection [A with Apply equal to skipValue, B]: A is dropped, B goes to the model, and
        /// once B's callback runs the list is empty and a refresh follows.
        /// </summary>
        private void SetBscApplyToSelectedItemsRecursive(IList<EstimateBSCListItem> items, bool applies, bool factor, string skipValue, bool refreshWhenComplete)
            {
            if (items.Count > 0)
                {
                var firstItem = items[0];
                
                if (firstItem.Apply == skipValue)
                    {
                    items.RemoveAt(0);
                    SetBscApplyToSelectedItemsRecursive(items, applies, factor, skipValue, refreshWhenComplete);
                    }
                else
                    {
                    _model.SetBscApplyToSelectedItems(applies, items[0], factor, () =>
                        {
                        items.RemoveAt(0);
                        SetBscApplyToSelectedItemsRecursive(items, applies, factor, skipValue, refreshWhenComplete);
                        });
                    }
                return;
                }

            if (refreshWhenComplete)
                {
                _model.RefreshData();
                }
            }

        /// <summary>
        /// No dialog is shown when the model returns no dialog model for the row's ID.
        /// </summary>
        private void DoDefaultBSCForm(EstimateBSCListItem pRow)
            {
            ComponentDialogModel dlgModel = _model.GetComponentDialogModel(pRow.ID);
            if (null != dlgModel)
                {
                var dlgPresenter = new ComponentDialogPresenter(dlgModel);
                SysAction.RunAction(ShowComponentDialog, dlgPresenter);
                }
            }

        public void RefreshData()
            {
            _model.RefreshData();
            }

        /// <summary>
        /// Always reports success without saving, since this page writes its changes through the
        /// model as the user acts.
        /// </summary>
        public bool SaveData()
            {
            return true;
            }

        public bool ReloadData()
            {
            _model.RefreshData();
            return true;
            }

        #endregion Commands / Actions
        }
    }
