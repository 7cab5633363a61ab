/*
 * Drives the group-code smart-list dialog: the constructor routes every list button and key event
 * to a handler, and Add, Edit and Duplicate all funnel into HandleAddEdit. HandleAddEdit builds a
 * GroupCodeViewModel and passes it to whatever the view assigned to ShowAddEdit. The host is
 * expected to open the add/edit dialog and hand the same model back to AddEditClosed, which saves
 * it only when that dialog was accepted. OK saves the whole model before closing, while Cancel
 * closes without saving, and both set DialogAccepted before DialogClosed runs.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class EstGroupSLPresenter : PresenterDialog<EstGroupSLModel>
    {
        /// <summary>
        /// Assigned by the view; while it is null, add, edit and duplicate requests do nothing.
        /// </summary>
        public Action<GroupCodeViewModel> ShowAddEdit;

        public SmartListPresenter SmartListPresenter { get; private set; }

        public string Title { get { return _model.Title; } set { _model.Title = value; } }

        public EstGroupSLPresenter([NotNull] EstGroupSLModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(_model, false);
            SmartListPresenter.ComboBoxWidth = 120;

            SmartListPresenter.OkButtonClick      += OkButtonClicked;
            SmartListPresenter.CancelButtonClick  += CancelButtonClicked;
            // The Insert key and the Add button share one handler, so both start a blank entry.
            SmartListPresenter.InsertKeyEvent     += AddButtonClicked;
            SmartListPresenter.AddButtonClick     += AddButtonClicked;
            SmartListPresenter.EditButtonClick    += EditButtonClicked;
            SmartListPresenter.DeleteButtonClick  += DeleteButtonClicked;
            SmartListPresenter.DuplicateMenuClick += DuplicateButtonClicked;
        }

        public override void Initialized()
        {

        }

        public void AddEditClosed(GroupCodeViewModel model)
        {
            // A cancelled add/edit dialog leaves the group codes unchanged.
            if (model.DialogAccepted)
            {
                _model.SaveAddEdit(model);
            }
        }

        private void OkButtonClicked(object obj, EventArgs e)
        {
            _model.Save();
            _model.DialogAccepted = true;
            DialogClosed();
            CloseWindow();
        }

        private void CancelButtonClicked(object obj, EventArgs e)
        {
            _model.DialogAccepted = false;
            DialogClosed();
            CloseWindow();
        }

        private void AddButtonClicked(object obj, EventArgs e)
        {
            // An empty name and the Unknown type start a fresh entry, and false marks it as not a
            // duplicate.
            HandleAddEdit("", Core.Data.Estimation.GroupingType.Unknown, false);
        }

        private void EditButtonClicked(object obj, EventArgs e)
        {
            // Edit and Duplicate work on the single row GetSelectedRow returns, and with nothing
            // selected they do nothing.
            var selectedRow = _model.GetSelectedRow();
            if (selectedRow != null)
            {
                HandleAddEdit(selectedRow.Name, selectedRow.Type, false);
            }
        }

        private void DeleteButtonClicked(object obj, EventArgs e)
        {
            _model.DeleteSelectedRows();
        }

        private void DuplicateButtonClicked(object obj, EventArgs e)
        {
            var selectedRow = _model.GetSelectedRow();
            if (selectedRow != null)
            {
                HandleAddEdit(selectedRow.Name, selectedRow.Type, true);
            }
        }

        private void HandleAddEdit(string name, Core.Data.Estimation.GroupingType type, bool isDuplicate)
        {
            // Copying the delegate to a local before the null check means a handler cleared
            // between the check and the call cannot cause a null call.
            var showAddEdit = ShowAddEdit;
            if (showAddEdit != null)
            {
                // The active list filter seeds the type. Any filter other than Unknown passes true
                // as the fifth argument, and Unknown passes false.
                var filterType = _model.GetCurrentFilterType();
                var model = new GroupCodeViewModel(_model.GroupCodes, name, type, filterType,
                    filterType != Core.Data.Estimation.GroupingType.Unknown, isDuplicate, false, _model.Xm8State);
                showAddEdit(model);
            }
        }
    }
}
