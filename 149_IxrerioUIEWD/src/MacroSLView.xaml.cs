/*
 * Shows the macro smart list: Initialize binds the presenter and gives it a delegate that opens a
 * modal macro dialog owned by this view, and CleanUpControl removes that delegate. The view also
 * exposes the grid's selected rows and can make Tab cycle inside it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.Model.Macro;
using Core.Sys;
using Core.UI;
using Core.Data;

namespace Ixrerio.UI.EWD
{
    public partial class MacroSLView : IViewControl<MacroSLPresenter, MacroSLModel>
    {
        private MacroSLPresenter _presenter;

        public MacroSLView()
        {
            InitializeComponent();
        }

        public void Initialize(MacroSLPresenter presenter)
        {
            DataContext = _presenter = presenter;

            _smartList.Initialize(presenter.SLPresenter);
            // A single delegate, not an event; assigning replaces any previous opener.
            _presenter.ShowMacroDialog = ShowMacroDialog;
        }

        public override void CleanUpControl()
        {
            // Cleared before the base cleanup so the presenter cannot open a dialog from a view
            // being torn down.
            _presenter.ShowMacroDialog = null;
            base.CleanUpControl();
        }

        private void ShowMacroDialog(MacroDialogPresenter presenter)
        {
            MacroDialogView view = new MacroDialogView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        public List<SmartListRow> GetSelectedRows()
        {
            return _smartList.GetSelectedRows();
        }

        public void SetTabNavigationToCycle()
        {
            // Tab from the last element wraps to the first inside _root instead of leaving the
            // view.
            KeyboardNavigation.SetTabNavigation(_root, KeyboardNavigationMode.Cycle);
        }
    }
}
