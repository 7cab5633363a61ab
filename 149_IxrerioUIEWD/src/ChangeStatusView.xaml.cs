/*
 * Hosts the change-status screen of an estimate and turns presenter requests into UI. Initialize
 * binds the presenter as DataContext and wires its events and callback properties to methods here
 * that open dialogs, message boxes, a progress window and print preview. Callbacks report answers
 * back through the actions the presenter supplies, such as a bool from a yes/no box.
 * CleanUpControl detaches these wirings before the base cleanup, so Initialize must have run
 * first. NavigateToDestination and a Ctrl+Shift+Alt click on the status label run presenter
 * commands directly.
 */
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

#pragma warning disable 67

namespace Ixrerio.UI.EWD
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Markup;
  using Core.MP.Model;
  using Core.MP.Presenter.UI;
  using Core.MP.XactNet.Presenter;
  using Core.Sys;
  using Core.UI;
  using Core.UI.Extended;
  using Core.UI.XactNet;
  using Ixrerio.Busi.DataTransfer;
  using Ixrerio.Busi.Transfer;
  using Ixrerio.MP.CovLoss.Presenter;
  using Ixrerio.MP.EWD.Presenter;
  using Ixrerio.MP.Proj.Presenter;
  using Ixrerio.UI.CovLoss;
  using Ixrerio.UI.Proj;

	public partial class ChangeStatusView : EstimateChild, IViewControl<ChangeStatusPresenter, Ixrerio.MP.EWD.Model.ChangeStatusModel>
	{
		/// <summary>
		/// Set only by a non-null Initialize; read by cleanup, navigation and the callbacks that
		/// reply to the presenter.
		/// </summary>
		ChangeStatusPresenter _presenter;

    public ChangeStatusView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Shows the record-payments dialog for the view model the presenter built, owned by this view.
    /// </summary>
    void OnShowRecordPayment(RecordPaymentsViewModel vm)
    {
      PaymentTracker.RecordPaymentsDialog.ShowDialog(vm, this);
    }

		public void Initialize([NotNull] ChangeStatusPresenter presenter)
		{
			// A null presenter leaves the view unbound and nothing wired.
			if (presenter != null)
			{
				// The presenter is also the binding source for the XAML.
				DataContext = _presenter = presenter;
				_presenter.ShowSuppCorrDialog += PresenterShowSuppCorrDialog;
		    _presenter.Warning += SendWarning;
		    // These are assignments, not subscriptions: each property holds one callback, so a
		    // later assignment replaces it rather than adding another.
		    _presenter.CompleteYesNoQuestion = ShowYesNo;
		    _presenter.CompleteYesNoQuestionDontAskAgain = ShowYesNoDontAskAgain;
		    _presenter.CompleteWarning = Warning;
		    _presenter.ShowInfoWithNoParentEvent += ShowInfoWithNoParent;
        _presenter.ShowRecordPayments += OnShowRecordPayment;
        // Print preview is handled by a static print-library method, and the same delegate is
        // removed in CleanUpControl.
        _presenter.PrintPreview += Ixrerio.UI.PrintLib.PrintLibUI.PrintPreview;
		    _presenter.ShowClaimStatusSelector += ShowClaimStatusSelector;

				_presenter.ShowQualityReview = ShowQualityReview;
				_presenter.ShowLanneraCheck = ShowLanneraCheck;
				_presenter.ShowPLRequest = ShowPLRequest;
        _presenter.ShowProgressAsync += ShowProgressAsync;
        // SendPLQuickRequest is a static member of ChangeStatusPresenter, so this assignment
        // applies to every presenter instance.
        ChangeStatusPresenter.SendPLQuickRequest = SendPLQuickRequest;
      }
    }
    void PresenterShowSuppCorrDialog(SuppCorrViewModel obj)
    {
      // CheckAccess is true on the view's UI thread; otherwise BeginInvoke queues the dialog, and
      // this method returns before it appears.
      if (CheckAccess())
      {
        PaymentTracker.SuppCorrDialog.ShowDialog(this, obj);
      }
      else
      {
        this.Dispatcher.BeginInvoke(new Action(() => PaymentTracker.SuppCorrDialog.ShowDialog(this, obj)));
      }
    }
    void ShowClaimStatusSelector(Ixrerio.MP.EWD.ViewModel.ClaimStatusSelectorViewModel vm)
    {
      var csd = new ClaimStatusSelector();
      csd.DataContext = vm;
      csd.SetOwnerControl(this);
      csd.ShowDialog();
    }
    /// <summary>
    /// Result.Yes maps to true; any other result, including closing the box, maps to false.
    /// </summary>
    void ShowYesNo(string message, Action<bool> OnComplete)
    {
      MessageBoxNew.YesNoQuestion(this, message, null,
                               (result, model) => OnComplete(result == Result.Yes));
    }
    /// <summary>
    /// The second flag passed back is the state of the "Don't ask this again" checkbox.
    /// </summary>
    void ShowYesNoDontAskAgain(string message, Action<bool, bool> OnComplete)
    {
      MessageBoxNew.YesNoQuestionWithShowAgain(this, message, "Don't ask this again",
                                                (result, model) => OnComplete(result == Result.Yes, model.IsShowAgainChecked));
    }
    /// <summary>
    /// Whatever the user clicks, OnComplete receives false and a null action.
    /// </summary>
    void Warning(string message, Action<bool, Action> OnComplete)
    {
      MessageBoxNew.Warning(this, message, null,
                           (result, model) => OnComplete(false, null));
    }

		/// <summary>
		/// Removes the handlers and clears the delegate properties before the base cleanup runs.
		/// </summary>
		public override void CleanUpControl()
		{
            _presenter.Warning -= SendWarning;
            _presenter.ShowProgressAsync -= ShowProgressAsync;
		    _presenter.ShowSuppCorrDialog -= PresenterShowSuppCorrDialog;
		    _presenter.ShowClaimStatusSelector -= ShowClaimStatusSelector;
			_presenter.ShowLanneraCheck = null;
			_presenter.ShowQualityReview = null;
            _presenter.ShowRecordPayments -= OnShowRecordPayment;
		    _presenter.PrintPreview -= Ixrerio.UI.PrintLib.PrintLibUI.PrintPreview;
		    _presenter.ShowInfoWithNoParentEvent -= ShowInfoWithNoParent;
            _presenter.ShowPLRequest = null;
			base.CleanUpControl();

		}

		/// <summary>
		/// Show is non-modal, so this returns while the progress window stays open; the owner is
		/// set before it is shown.
		/// </summary>
		private void ShowProgressAsync([NotNull] IProgressFormViewModel progFormPresenter)
		{
			ProgressFormView progForm = new ProgressFormView();
			progForm.SetOwnerControl(this);
			progForm.Initialize(progFormPresenter);
			progForm.Show();
		}

	    /// <summary>
	    /// Static because it is stored in a static property of ChangeStatusPresenter.
	    /// </summary>
	    private static void SendPLQuickRequest(Core.MP.VelmeRo.Presenter.StandardClientPresenter presenter)
	    {
	      var cp = new Core.UI.VelmeRo.StandardClientView();
	      cp.Initialize(presenter);
	      cp.ShowDialog(true);
	    }

	    private void ShowLanneraCheck([NotNull] LanneraCheckPresenter presenter, [NotNull] Action onComplete)
		{
      var dialog = new LanneraCheckView();
			dialog.Initialize(presenter);
			dialog.CallBackAction = onComplete;
			dialog.ShowDialog();
		}

		private void ShowQualityReview(MP.QualityReviewWizard.ViewModel.QualityReviewShellViewModel viewModel)

		{
            var qualityReviewShell = new QualityReviewWizard.QualityReviewShell();
            qualityReviewShell.Initialize(viewModel);
            // The Closed handler is attached before ShowDialog so the close of the modal run is
            // observed.
            qualityReviewShell.Closed += QualityReviewClosedHandler;
            qualityReviewShell.SetOwner(this);
            qualityReviewShell.ShowDialog();
		}

        private void QualityReviewClosedHandler(object sender, EventArgs eventArgs)
        {
            var qualityReview = sender as QualityReviewWizard.QualityReviewShell;
            if (qualityReview != null)
            {
                qualityReview.Closed -= QualityReviewClosedHandler;
                // A null or false DialogResult, as from cancelling, skips the presenter; only true
                // reports the review as completed.
                if (qualityReview.DialogResult.HasValue && qualityReview.DialogResult.Value)
                {
                    _presenter.QualityReviewCompleted();
                }
            }
        }

		void ShowPLRequest(string profile, string priceListId, Action<bool, bool,string,string> onComplete)
		{
			// Gets a client from the singleton's delegate and passes the presenter's culture, the
			// caller's onComplete and UpdateConnectionStatus as the status callback.
			var client = ControlCenterSingleton.Instance.XfrDelegates.GetXactNetClientFunction();
			client.CreateCustomPlRequest(profile, priceListId, _presenter.CultureCode, onComplete, 
				UpdateConnectionStatus);
		}

		/// <summary>
		/// Four destinations run their presenter command with a null parameter; any other skips the
		/// switch. The base method runs in every case and its result is returned.
		/// </summary>
		public override bool NavigateToDestination(EWDestination destination)
		{
			switch (destination)
			{
				case EWDestination.QualityReview:
					_presenter.QualityReviewCommand.Execute(null);
					break;
				case EWDestination.UWChecklist:
					_presenter.UnderwritingChecklistCommand.Execute(null);
					break;
				case EWDestination.PaymentTracker:
					_presenter.PaymentTrackerCommand.Execute(null);
					break;
				case EWDestination.WorkOrder:
					_presenter.WorkOrderCommand.Execute(null);
					break;
			}

			return base.NavigateToDestination(destination);
		}

		/// <summary>
		/// Status callback for CreateCustomPlRequest; its body takes no action on the updates.
		/// </summary>
		void UpdateConnectionStatus(string status, string errorLog, IEnumerable<Core.Data.XnItemMessage> messages, bool complete)
		{
		}

		void _estimateStatusLbl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var ctrlKeyPressed = PlatformHelpers.IsControlOrCommandPressed();

			// Exact match apart from Control, so any other modifier beyond Shift and Alt fails;
			// ctrl is checked separately through the platform helper.
			if ((Keyboard.Modifiers & ~ModifierKeys.Control) == (ModifierKeys.Shift |
			                           ModifierKeys.Alt))
			{
				// For example, Ctrl+Shift+Alt+click passes both checks and opens the payment
				// tracker, while Shift+Alt+click without Ctrl does nothing.
				if (ctrlKeyPressed)
				{
					_presenter.PaymentTrackerCommand.Execute(null);
				}
			}
		}
    }
}
