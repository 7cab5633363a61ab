using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;
using Jalterel.Core.Report;
using Ixrerio.MP.DataTransfer.ViewModel.Pricelist;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Ixrerio.MP.QualityReviewWizard.ViewModel;
using Ixrerio.UI.PaymentTracker;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.QualityReviewWizard;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Provides implementations for all of the view-specific actions that the
    /// <see cref="IChangeStatusPresenterViewActionProvider"/> defines.
    /// </summary>
    public class ChangeStatusPresenterViewActionProvider : IChangeStatusPresenterViewActionProvider
    {
        #region Members

        /// <summary>
        /// Owner for every dialog and message box raised on behalf of the presenter.
        /// </summary>
        private readonly UIWindowBase _owner;

        private ChangeStatusPresenter _presenter;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeStatusPresenterViewActionProvider"/> class.
        /// </summary>
        /// <param name="windowBase">The window base.</param>
        public ChangeStatusPresenterViewActionProvider(UIWindowBase windowBase)
        {
            _owner = windowBase;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Used to wire up properties of the interface to methods in the view.
        /// </summary>
        /// <param name="presenter">The <see cref="ChangeStatusPresenter"/> whose view
        /// actions are being attached and whose events are being listened to.</param>
        public void AttachEvents([NotNull] ChangeStatusPresenter presenter)
        {
            // The presenter is kept so DetachEvents can unhook exactly what was hooked here and so
            // the quality review close handler can report back.
            _presenter = presenter;

            _presenter.ShowSuppCorrDialog += PresenterShowSuppCorrDialog;

            // Delegate properties are assigned rather than subscribed, so attaching replaces
            // whatever handler the presenter held before.
            _presenter.CompleteYesNoQuestion = ShowYesNo;

            _presenter.CompleteWarning = Warning;

#if false // 142's ChangeStatusPresenter (another version) raises no ShowMessage and holds no ShowRequestPriceListDialog.
            _presenter.ShowMessage += ShowMessage;
#endif

            _presenter.ShowRecordPayments += OnShowRecordPayment;

            _presenter.ShowQualityReview = ShowQualityReview;

            _presenter.PrintPreview += PrintLibUI.PrintPreview;

#if false // 142's ChangeStatusPresenter (another version) raises no ShowMessage and holds no ShowRequestPriceListDialog.
            _presenter.ShowRequestPriceListDialog = ShowRequestPriceListDialog;
#endif

        }

        /// <summary>
        /// Detaches the event handlers provided by this object.
        /// </summary>
        public void DetachEvents()
        {
            // DetachEvents before AttachEvents is a no-op.
            if (_presenter != null)
            {
                _presenter.ShowSuppCorrDialog -= PresenterShowSuppCorrDialog;

#if false // 142's ChangeStatusPresenter (another version) raises no ShowMessage and holds no ShowRequestPriceListDialog.
                _presenter.ShowMessage -= ShowMessage;
#endif

            _presenter.CompleteYesNoQuestion = null;

            _presenter.CompleteWarning = null;

                _presenter.ShowRecordPayments -= OnShowRecordPayment;

                _presenter.ShowQualityReview = null;

                // ShowPLRequest is cleared although AttachEvents never sets it.
                _presenter.ShowPLRequest = null;

                _presenter.PrintPreview -= PrintLibUI.PrintPreview;

#if false // 142's ChangeStatusPresenter (another version) raises no ShowMessage and holds no ShowRequestPriceListDialog.
                _presenter.ShowRequestPriceListDialog = null;
#endif

            }
        }

        #endregion Public Methods

        #region Private MEthods

        private void ShowMessage(MessageType type, string message, MessageBoxInfo info, MessageBoxAutoId autoId)
        {
            // A null info is replaced so the owner can still be filled in below.
            if (info == null)
                info = new MessageBoxInfo();

            // An owner supplied by the caller is kept; only a missing one falls back to this
            // window.
            if (info.Owner == null)
                info.Owner = _owner;

            MessageBoxNew.Show(type, message, info, autoId);
        }

        private void OnShowRecordPayment(RecordPaymentsViewModel vm)
        {
            RecordPaymentsDialog.ShowDialog(vm, _owner);
        }

        private void PresenterShowSuppCorrDialog(SuppCorrViewModel obj)
        {
            // The dialog must be created on the owner's UI thread; from another thread it is
            // queued asynchronously, so the call returns before the dialog is shown.
            if (_owner.CheckAccess())
            {
                Ixrerio.UI.PaymentTracker.SuppCorrDialog.ShowDialog(_owner, obj);
            }
            else
            {
                _owner.Dispatcher.BeginInvoke((System.Action)(() => Ixrerio.UI.PaymentTracker.SuppCorrDialog.ShowDialog(_owner, obj)));
            }
        }

        private void ShowYesNo(string message, System.Action<bool> onComplete)
        {
             MessageBoxInfo i = new MessageBoxInfo()
                {
                    Owner = _owner,
                    ClosedEvent = (r, m) =>
                    {
                        // Any result other than Yes, including closing the box, is reported as
                        // false.
                        onComplete.Invoke(r == Result.Yes);
                    }
                };

            MessageBoxNew.Show(MessageType.YesNo, message, i);


        }

        private void Warning(string message, System.Action<bool, System.Action> onComplete)
        {


            MessageBoxNew.Show(MessageType.Warning, message, new MessageBoxInfo()
                {
                    ClosedEvent = (r, m) =>
                        {
                            // The callback always receives false and a null action, whatever
                            // button closed the warning.
                            SysAction.RunAction(onComplete, false, (System.Action)null);
                        }
                });
        }

        private void ShowQualityReview(QualityReviewShellViewModel viewModel)
        {
            var dialog = new QualityReviewShell();
            dialog.Initialize(viewModel);

            // The handler is added before the modal ShowDialog so it is in place when the dialog
            // closes.
            dialog.Closed += QualityReviewClosedHandler;

            dialog.SetOwner(_owner);
            dialog.ShowDialog();
        }

        private void QualityReviewClosedHandler(object sender, System.EventArgs eventArgs)
        {
            var qrShell = sender as QualityReviewShell;

            if (qrShell != null)
            {
                // Unhooking on close keeps the shell from holding a reference back to this
                // provider.
                qrShell.Closed -= QualityReviewClosedHandler;

                // Only an explicit true result counts as completion; false or no result leaves the
                // presenter untouched.
                if (qrShell.DialogResult.HasValue)
                {
                    if (qrShell.DialogResult.Value)
                        _presenter.QualityReviewCompleted();
                }
            }
        }


        private void ShowRequestPriceListDialog(RequestPriceListViewModel requestPriceListViewModel)
        {
#if false // 089's RequestPriceListView stays out of 089 (see 089's project file).
                var requestPriceListView = new RequestPriceListView(requestPriceListViewModel);
                // The price list request dialog is shown read-only.
                requestPriceListView.DisableAllFields();
                requestPriceListView.ShowDialog();
#endif
        }
        #endregion Private Methods
    }
}
