/*
 * Two WPF views for project filters: a modal dialog that edits one filter, and a list window that
 * manages saved filters. The list window routes its smart list's button, menu and double-click
 * events to the presenter, passing the currently selected rows. When the presenter raises its
 * show-dialog event, the list window creates a dialog and shows it. The dialog removes
 * project-type checkboxes for unavailable modules, fills its date pickers from the presenter, and
 * passes OK, Cancel and warnings between the presenter and the user.
 */
using Core.Interface.ITables;
using Core.MP.Model;
using Core.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Global.Presenter;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{
    public partial class ProjFilterDialogView : ProjFilterDialogViewWrapper
    {
        public ProjFilterDialogView()
        {
            InitializeComponent();

            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;

            // The pricing-task checkbox is removed from the project-types panel in every case,
            // before any presenter is attached.
            projectTypesPanel.Children.Remove(_showPricingTask);

            // Limits the filter name to 30 characters at the control level.
            nameTextBox.MaxLength = 30;
        }
        protected override void OnInitialize(ProjFilterDialogPresenter presenter)
        {
            InitEvents();

            _statPend.Visibility = Visibility.Visible;

            // Checkboxes for unavailable modules are removed from the panel rather than only
            // hidden, so the size-to-content window is laid out without them.
            if (presenter.Xm8State.IsAvailable(AvailableEnum.ValuationModules))
            {
                _showVal.Visibility = Visibility.Visible;
            }
            else
            {
                projectTypesPanel.Children.Remove(_showVal);
            }

            if (presenter.Xm8State.IsAvailable(AvailableEnum.Valuation360))
            {
                _showVal360.Visibility = Visibility.Visible;
            }
            else
            {
                projectTypesPanel.Children.Remove(_showVal360);
            }

            // The date pickers are filled from the presenter before base.OnInitialize runs.
            _dateTo.SelectedXWDate = _presenter.DateTo;
            _dateFrom.SelectedXWDate = _presenter.DateFrom;

            base.OnInitialize(presenter);

            // The FEMA flood checkbox is removed after base initialization, through the group
            // box's content panel. The presenter's flag is then cleared so that an option the user
            // cannot see does not stay set in the filter.
            if (presenter.HasFemaFlood == false)
            {
                StackPanel panel = (StackPanel)grpBoxProjectTypes.Content;
                panel.Children.Remove(_showFemaFlood);

                presenter.SetFemaFloodToFalse();
            }
        }

        private void InitEvents()
        {
            // Routes presenter warnings to a message box owned by this dialog.
            _presenter.EventShowWarning += ShowWarning;
        }

        private void ShowWarning(string msg)
        {
            MessageBoxNew.Warning(this, msg, null);
        }

        private void CancelBtnClick(object sender, RoutedEventArgs e)
        {
            _presenter.CancelPressed();
        }

        private void _ok_OnClick(object sender, RoutedEventArgs e)
        {
            _presenter.OkPressed();
        }

        private void ProjFilterDialogView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Puts the caret after any prefilled name, so typing appends to the text instead of
            // replacing a selection.
            nameTextBox.Select(nameTextBox.Text.Length, 0);
            nameTextBox.Focus();
        }
    }

    public partial class ProjFilterSLView
    {
        public ProjFilterSLView()
        {
            InitializeComponent();
        }
        protected override void OnInitialize(ProjFilterSLPresenter presenter)
        {
            // The smart list is bound to SlPresenter before its events are subscribed, and both
            // steps come before base.OnInitialize.
            InitSmartList();
            InitEvents();
            base.OnInitialize(presenter);
        }

        private void InitSmartList()
        {
            _projFilterSLViewSmartList.Initialize(_presenter.SlPresenter);
        }

        private void InitEvents()
        {
            _presenter.SlPresenter.OkButtonClick += _presenter_OkButtonClick;
            _presenter.SlPresenter.AddButtonClick += _presenter_AddButtonClick;
            _presenter.SlPresenter.EditButtonClick += _presenter_EditButtonClick;
            _presenter.SlPresenter.CancelButtonClick += _presenter_CancelButtonClick;
            _presenter.SlPresenter.DeleteButtonClick += _presenter_DeleteButtonClick;
            _presenter.SlPresenter.MouseDoubleClick += _presenter_MouseDoubleClick;

            _presenter.WarningMessage += _presenter_WarningMessage;
            _presenter.ShowProjFilterDialog += _presenter_ShowProjFilterDialog;
            _presenter.SlPresenter.DuplicateMenuClick += _presenter_DuplicateMenuClick;
        }

        private void DoDup()
        {
            // Each list action passes the rows selected at the time of the click, so the presenter
            // acts on the current selection.
            _presenter.DuplicateMenuClicked(this._projFilterSLViewSmartList.GetSelectedRows());
        }

        private void DoOK()
        {
            _presenter.OkButtonClicked(this._projFilterSLViewSmartList.GetSelectedRows());
        }
        private void DoEdit()
        {
            _presenter.EditButtonClicked(this._projFilterSLViewSmartList.GetSelectedRows());
        }
        private void DoAdd()
        {
            _presenter.AddButtonClicked();
        }
        private void DoDelete()
        {
            _presenter.DeleteButtonClicked(this._projFilterSLViewSmartList.GetSelectedRows());
        }
        
        private void _presenter_DuplicateMenuClick(object sender, System.EventArgs e)
        {
            DoDup();
        }

        private void _presenter_ShowProjFilterDialog(ProjFilterDialogPresenter projFilterDialogPresenter)
        {
            // Each request builds a new dialog owned by the smart list and shows it modally, so
            // this handler returns only after the dialog closes.
            ProjFilterDialogView view = new ProjFilterDialogView();
            view.SetOwnerControl(_projFilterSLViewSmartList);
            view.Initialize(projFilterDialogPresenter);
            view.ShowDialog();
        }

        private void _presenter_MouseDoubleClick(object sender, System.EventArgs e)
        {
            // When SetNoSelect is false, a double-click confirms the selection like OK. When it is
            // true, a double-click opens the row for editing instead.
            if (!this._presenter.SlPresenter.SetNoSelect)
            {
                DoOK();
            }
            else
            {
                DoEdit();
            }
        }

        private void _presenter_AddButtonClick(object sender, EventArgs e)
        {
            DoAdd();
        }

        private void _presenter_EditButtonClick(object sender, System.EventArgs e)
        {
            DoEdit();
        }

        private void _presenter_CancelButtonClick(object sender, EventArgs e)
        {
            // Cancel closes the window directly and does not call the presenter.
            Close();
        }

        private void _presenter_DeleteButtonClick(object sender, System.EventArgs e)
        {
            DoDelete();
        }

        private void _presenter_WarningMessage(string message)
        {
            MessageBoxNew.Warning(this, message, null);
        }

        private void _presenter_CloseForm(bool dialogresult)
        {
            this.DialogResult = dialogresult;
            this.Close();
        }

        private void _presenter_OkButtonClick(object sender, EventArgs e)
        {
            DoOK();
        }
    }
}
