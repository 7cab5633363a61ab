/*
 * Shows a modal dialog bound to a GroupReceiptSLViewModel. The static ShowDialog builds it through
 * the private constructor, wires the view model, then shows it over an owner that may be null. The
 * view model drives the window through two events: CloseDialog closes it, and ShowDeleteConfirm
 * asks a yes/no question and runs the supplied callback only on Yes. Both handlers are detached
 * and the view model reference is dropped when the dialog closes.
 */
using System;
using Core.UI;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Core.Sys;
using Core.UI.WPF;
using Core.Rpt.Print;
using Core.MP.Model;
using Core.UI.Reporting;
using Core.Data.Res;
using Ixrerio.UI.PrintLib;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.PaymentTracker
{
	/// <summary>
	/// Interaction logic for GroupReceiptSLDialog.xaml
	/// </summary>
	public partial class GroupReceiptSLDialog : DialogBase
	{
        private Ixrerio.MP.Proj.ViewModel.PaymentTracker.GroupReceiptSLViewModel _viewModel;

		private GroupReceiptSLDialog() : base(false)
		{
			this.InitializeComponent();
		}

        private void Initialize([NotNullAttribute]Ixrerio.MP.Proj.ViewModel.PaymentTracker.GroupReceiptSLViewModel viewModel)
        {
            _viewModel = viewModel;
            this.DataContext = _viewModel;
            _viewModel.CloseDialog += this.Close;
            _viewModel.ShowDeleteConfirm += new Action<Action, bool>(_viewModel_ShowDeleteConfirm);
        }

        void _viewModel_ShowDeleteConfirm(Action callback, bool moreThanOne)
        {
            // moreThanOne only picks plural or singular wording; a No answer does nothing, so the
            // deletion callback is never run.
            string msg = moreThanOne
                ? RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS 
                : RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;
            MessageBoxNew.YesNoQuestion(this, msg, delegate(Result result, MessageBoxModel model)
            {
                if (result == Result.Yes)
                {
                    SysAction.RunAction(callback);
                }
            });
        }

        protected override void OnClosedCleanUp()
        {
            if (_viewModel != null)
            {
                _viewModel.CloseDialog -= this.Close;
                // A fresh delegate over the same method and target still removes the earlier
                // subscription, because delegate equality compares target and method.
                _viewModel.ShowDeleteConfirm -= new Action<Action, bool>(_viewModel_ShowDeleteConfirm);
                _viewModel = null;
            }
            base.OnClosedCleanUp();
        }

        public static void ShowDialog([NotNullAttribute]Ixrerio.MP.Proj.ViewModel.PaymentTracker.GroupReceiptSLViewModel viewModel, [CanBeNullAttribute]UIWindowBase owner)
        {
            var dialog = new GroupReceiptSLDialog();
            // Initialize runs before the modal show, so DataContext and the event handlers are in
            // place when the window opens.
            dialog.Initialize(viewModel);
            dialog.ShowDialog(owner);
        }

    }
}
