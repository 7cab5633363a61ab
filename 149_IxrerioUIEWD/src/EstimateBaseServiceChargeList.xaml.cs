/*
 * Code-behind for a grid of EstimateBSCListItem rows that passes user actions to an
 * EstimateBaseServiceChargeListPresenter and does the UI work the presenter asks for. Initialize
 * links the two: it subscribes to the presenter's events and delegates for dialogs, yes/no
 * questions, errors, select-all and Excel export, binds the layout root to the presenter and then
 * calls Initialized. After that, grid double clicks, context menu opening and selection changes
 * are passed back, and the presenter's SelectedItems list is kept in step with the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Ixrerio.MP.EWD.Presenter;
using Core.Sys;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.UI.Proj;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Core.MP.Model;
using Ixrerio.Data.Res;
namespace Ixrerio.UI.EWD {
    public partial class EstimateBaseServiceChargeList : ControlBase, IViewControl<EstimateBaseServiceChargeListPresenter, EstimateBaseServiceChargeListModel>, IInspectionView {
        #region Initialization and Closing
        EstimateBaseServiceChargeListPresenter _presenter;
        public EstimateBaseServiceChargeList() {
            this.InitializeComponent();
            // The handler is registered with handledEventsToo set to true, so a double click still
            // reaches it when the grid or a cell has already marked the event handled.
            this._mainGrid.AddHandler(GridViewCellBase.CellDoubleClickEvent, new EventHandler<RadRoutedEventArgs>(this._mainGrid_CellDoubleClick), true);
        }

        protected override void OnInitialized(EventArgs e) {

            // Menu headers are filled from resources before base.OnInitialized runs.
            this._ctx_info.Header = Core.Data.Res.RS.INFO;
            this._ctx_ApplyBSC.Header = Ixrerio.Data.Res.RS.APPLY_BSC;
            this._ctx_DontApplyBSC.Header = RS.DO_NOT_APPLY_BSC;
            this._ctx_factorIntoCosts.Header = Ixrerio.Data.Res.RS.EWD2_FACTOR_IN;
            this._ctx_SelectAll.Header = Core.Data.Res.RS.SELECT_ALL;

            base.OnInitialized(e);

        }

        /// <summary>
        /// Initialize must run before the grid is used, because the grid and context menu handlers
        /// use _presenter without a null check. The DataContext is set before
        /// presenter.Initialized() so that bindings already target the presenter when it starts.
        /// </summary>
        public void Initialize(EstimateBaseServiceChargeListPresenter presenter) {
            _presenter = presenter;
            _presenter.SelectAllRows += SelectAll;
            _presenter.ShowComponentDialog = new Action<ComponentDialogPresenter>(
                (cmpDialogPresenter) => {
                    var diag = new ComponentDialogView();
                    diag.Initialize(cmpDialogPresenter);
                    diag.SetOwner(this);
                    diag.ShowDialog();
                });
            _presenter.ShowYesNo += new Action<string, Action<bool>>((message, callback) => {
                // The message box result is reduced to a bool, and any result other than Yes is
                // reported as false.
                MessageBoxNew.YesNoQuestion(this, message, (result, mbModel) => {
                    callback(result == Result.Yes);
                });
            });
            _presenter.ErrorEvent += (error) => MessageBoxNew.SeriousError(this, error, null);
            _presenter.SendDataToExcel += SendToExcel;
            this._layoutRoot.DataContext = presenter;
            presenter.Initialized();

        }

        void _mainGrid_CellDoubleClick(object sender, RadRoutedEventArgs e) {

            var cell = e.OriginalSource as GridViewCellBase;

            if (cell != null) {

                // A cell whose row item is not an EstimateBSCListItem is marked handled without
                // asking the presenter.
                var row = cell.ParentRow.Item as EstimateBSCListItem;

                var propName = cell.Column.UniqueName;

                if (row != null) {

                    // The presenter gets the column's UniqueName, and its return value decides
                    // whether the event counts as handled.
                    e.Handled = this._presenter.RowDoubleClicked(row, propName);

                } else

                    e.Handled = true;
            }
        }

        #endregion Initialization and Closing

        #region Sonstiges

        private void SelectAll() {

            this._mainGrid.SelectAll();
        }

        private void SendToExcel() {

            SLGridUtils.SendToExcel(_mainGrid, false, null, null);
        }

        #endregion Sonstiges


        #region Handling of _mainGrid and context menu

        private void RadContextMenu_Opening(object sender, RadRoutedEventArgs e) {

            this._presenter.ContextMenuOpening(_mainGrid.Items.Count, _mainGrid.SelectedItems.Count);
        }

        /// <summary>
        /// Rebuilds the selection from the grid's SelectedItems with this event's removals and
        /// additions applied, so the result is the same whether or not SelectedItems already
        /// reflects the change; for example, [A, B] with B removed and C added gives [A, C]. The
        /// presenter's list is then cleared and refilled with only the EstimateBSCListItem entries.
        /// </summary>
        void _mainGrid_SelectionChanged(object sender, SelectionChangeEventArgs e) {

            var selectedItems = new List<object>(_mainGrid.SelectedItems);

            foreach (var item in e.RemovedItems) {

                selectedItems.Remove(item);
            }

            foreach (var item in e.AddedItems.Where(selectedItem => !selectedItems.Contains(selectedItem))) {

                selectedItems.Add(item);
            }

            var selItems = this._presenter.SelectedItems;

            int count = selectedItems.Count;

            selItems.Clear();

            for (int i = 0; i < count; ++i) {

                var row = selectedItems[i] as EstimateBSCListItem;

                if (row != null)
                    selItems.Add(row);
            }
        }

        #endregion Handling of _mainGrid and context menu

        public bool SetFocus(object arg) {
            return this._mainGrid.Focus();
        }

        /// <summary>
        /// Does nothing when Initialize has not yet been called.
        /// </summary>
        public void RefreshBSC() {
            if (_presenter != null) {
                _presenter.RefreshData();
            }
        }
    }
}
