/*
 * Connects the events of an EstimateDialogs instance, chosen by profile and project, to the
 * windows and message boxes that answer them, each owned by the estimate writer window. The
 * constructor subscribes one handler per event and records the dispatcher of the constructing
 * thread. CleanUp removes the same handlers and drops the window reference, so it belongs at the
 * end of this object's life. Yes/no questions are moved onto the recorded dispatcher when they
 * arrive from another thread, and the answer comes back through a callback rather than a return
 * value.
 */
using System;
using System.Collections.Generic;
using Core.MP;
using Core.UI;
using Core.UI.Extended;
using Core.MP.Model;
using Core.Sys;
using System.Windows.Threading;
using System.Windows;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.EW;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EW.ViewModel;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.UI.Proj;
using Ixrerio.UI.WorkOrder;

namespace Ixrerio.UI.EW
{
    public partial class EstimateDialogsView
    {
        /// <summary>
        /// Subscribed in the constructor and unsubscribed in CleanUp; both lists must be kept in
        /// step when an event is added.
        /// </summary>
        private EstimateDialogs _dialogs;
        /// <summary>
        /// Dispatcher of the thread that ran the constructor (Dispatcher.CurrentDispatcher), used
        /// to decide where yes/no questions are shown.
        /// </summary>
        private Dispatcher _dispatcher;
        /// <summary>
        /// Owner for every dialog opened here; set to null by CleanUp, after which handlers here
        /// would pass a null owner.
        /// </summary>
        private EstimateWriterView _ewv;

        public EstimateDialogsView(String profile, String project, EstimateWriterView ewv)
            {
            _ewv = ewv;
            _dialogs = EstimateDialogs.GetInstance(profile, project);
            _dialogs.OpenPLSmartList += OpenSelectPriceListDialog;
            // A closed generic method group becomes a delegate here; CleanUp must name the
            // identical type arguments or the -= will not match and the handler stays attached.
            _dialogs.OpenTaxJuirisdictionSmartList += OpenDialogView<TaxJurisdictionSLModel, TaxJurisdictionSLView, TaxJurisdictionSLPresenter>;
            _dialogs.ShowRequestWindow += OnShowRequest;
            _dialogs.OpenPrepareReprice += OpenDialogView<PrepareEstimateRepriceModel, Ixrerio.UI.EWD.PrepareEstimateRepriceView, PrepareEstimateRepricePresenter>;
            _dialogs.YesNoQuestion += this.AskYesNoQuestion;
            _dialogs.Warning += this.SendWarning;
            // Captured last, so the constructor should run on the UI thread for questions to be
            // marshalled there.
            _dispatcher = Dispatcher.CurrentDispatcher;
            }

        private void OnShowRequest(DataTransferConfigViewModel viewModel)
            {
            DataTransfer.DataTransferConfigView v = new Ixrerio.UI.DataTransfer.DataTransferConfigView();
            v.Initialize(viewModel);
            v.SetOwnerControl(_ewv);
            v.ShowDialog();
            }

        private void OpenSelectPriceListDialog(SelectPLViewModel viewModel)
            {
            Global.SelectPLView v = new Global.SelectPLView();
            v.Initialize(viewModel);
            v.SetOwner(_ewv);
            v.ShowDialog();
            }

        /// <summary>
        /// Opens the presenter's dialog over the estimate window (the window's own OpenDialog).
        /// </summary>
        private void OpenDialogView<DM, DV, DP>(DP presenter) where DM : IModel
            where DV : IWindowBase<DP, DM>, new()
            where DP : PresenterDialog<DM>
            {
            _ewv.OpenDialog<DM, DV, DP>(presenter);
            }

        /// <summary>
        /// Detaches exactly the six handlers attached in the constructor, in a different order,
        /// which is harmless for event removal.
        /// </summary>
        public void CleanUp()
            {
            _dialogs.OpenPLSmartList -= OpenSelectPriceListDialog;
            _dialogs.OpenTaxJuirisdictionSmartList -= OpenDialogView<TaxJurisdictionSLModel, TaxJurisdictionSLView, TaxJurisdictionSLPresenter>;
            _dialogs.OpenPrepareReprice -= OpenDialogView<PrepareEstimateRepriceModel, Ixrerio.UI.EWD.PrepareEstimateRepriceView, PrepareEstimateRepricePresenter>;
            _dialogs.ShowRequestWindow -= OnShowRequest;
            _dialogs.YesNoQuestion -= this.AskYesNoQuestion;
            _dialogs.Warning -= this.SendWarning;
            _ewv = null;
            }

        /// <summary>
        /// When called from a thread other than _dispatcher's, the question is queued with
        /// BeginInvoke and this method returns before the user answers; onAnswer is the only way
        /// the result comes back.
        /// </summary>
        private void AskYesNoQuestion(string question, DefaultButton? defaultButton, [NotNull]Action<bool> onAnswer)
            {
            if (_dispatcher.CheckAccess())
                FinishAskYesNoQuestion(question, defaultButton, onAnswer);
            else
                _dispatcher.BeginInvoke((Action)(() => FinishAskYesNoQuestion(question, defaultButton, onAnswer)));
            }

        /// <summary>
        /// Without a default button the overload without one is used; otherwise the value is
        /// unwrapped and passed on. Only Result.Yes yields true, so No or any other result reaches
        /// onAnswer as false.
        /// </summary>
        private void FinishAskYesNoQuestion(string question, DefaultButton? defaultButton, [NotNull]Action<bool> onAnswer)
            {
            var parent = this._ewv;
            if (!defaultButton.HasValue)
                Core.UI.MessageBoxNew.YesNoQuestion(parent, question, "", (o, e) => onAnswer(e.Result == Result.Yes));
            else
                Core.UI.MessageBoxNew.YesNoQuestion(parent, question, "", defaultButton.GetValueOrDefault(), (o, e) => onAnswer(e.Result == Result.Yes));
            }

        /// <summary>
        /// Shown on the calling thread; unlike AskYesNoQuestion it does not go through _dispatcher.
        /// </summary>
        private void SendWarning(string warning)
            {
            Core.UI.MessageBoxNew.Warning(_ewv, warning, null);
            }
        }
}
