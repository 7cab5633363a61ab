/*
 * Hosts one contents sub-tab and its toolbar in two placeholders and turns the view model's
 * requests for dialogs into shown windows. Initialize must run first: it stores the view model,
 * points its dialog delegates at this control's handlers, registers for busy-cursor messages and
 * sets the DataContext. LoadView then places the sub-tab and toolbar, CleanUI takes them out
 * again, and CleanUpControl undoes the delegate and message wiring. Most handlers build the view,
 * pass it its presenter or view model, make this control its owner and call ShowDialog.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    using System;
    using Ixrerio.Busi.Search;
    using Ixrerio.MP.EWD.Model.Jewelry;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Core.Sys;
    using Core.Sys.MVVM;
    using Core.UI;
    using GalaSoft.MvvmLight.Messaging;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.MP.EWD.Model.XactContents.Messages;
    using Ixrerio.MP.EWD.Presenter;
    using Ixrerio.MP.EWD.Presenter.Jewelry;
    using Ixrerio.MP.EWD.Presenter.Macro;
    using Ixrerio.MP.EWD.ViewModel;
    using Ixrerio.MP.EWD.ViewModel.XactContents;
    using Ixrerio.UI.Low;
    using Ixrerio.UI.EWD.Jewelry;
    using Ixrerio.UI.EWD.XactContents.Search;
    using Ixrerio.Busi;
    using Ixrerio.MP.GlobalChanges.Presenter;
    using Ixrerio.UI.GlobalChanges;
    using Ixrerio.MP.EWD.ViewModel.Search;
    using Ixrerio.UI.VendorInvoice;
    using Ixrerio.MP.ProjCalcFormula.Presenter;

    /// <summary>
    /// Interaction logic for XactContentsSubTabWrapper.xaml
    /// </summary>
    public partial class XactContentsSubTabWrapper
    {
        #region Fields

        /// <summary>
        /// Set only by LoadView; IsCurrentlyVisible dereferences it, so LoadView has to run before
        /// that property is used. Derived wrappers cast it to their concrete view.
        /// </summary>
        [NotNull]
        protected IContentsSubTab _subTab;

        /// <summary>
        /// Placed in _toolbarPlaceholder whenever that placeholder is empty during LoadView.
        /// </summary>
        [NotNull]
        private Toolbar _toolbar;

        /// <summary>
        /// View model, which is responsible for wrapping data for the view
        /// It is set as the DataContext,
        /// so that the UI layer can data bind to its properties
        /// </summary>
        protected XactContentsViewModel _viewModel;

        /// <summary>
        /// Static, so one value is shared by every wrapper instance: it records whether the view
        /// passed to the most recent LoadView call on any instance was an InterviewView, and
        /// PresentExcelImport reads it.
        /// </summary>
        private static bool _isInterviewTab;

        #endregion Fields

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public XactContentsSubTabWrapper()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model invokes these delegates when it needs a dialog, so each one opens from
        /// this control. _viewModel must be assigned before Messenger.Register because the
        /// Messenger property reads it; DataContext is set last, once the wiring is complete.
        /// </summary>
        public void Initialize(XactContentsViewModel presenter)
        {
            _viewModel = presenter;
            _viewModel.PresentTagDialog = PresentTagDialog;
            _viewModel.PresentEmailVendorItems = PresentEmailVendorItems;
            _viewModel.ShowImportFromExcel = PresentExcelImport;
            _viewModel.ShowJewelryReferral = PresentJewelryReferral;
            _viewModel.ShowGlobalChangesView = PresentGlobalChanges;
            _viewModel.ShowGroupingControlView = PresentGroupingDialog;
            _viewModel.OnShowPlAskUser = ShowPLAskUser;
            _viewModel.OnMacroSave = ShowMacroSaveView;
            _viewModel.OnMacroRetrieve = ShowMacroRetrieveSL;
            _viewModel.ShowLinDupView = ShowLinDupView;
            _viewModel.ShowVariationSL = ShowVariationSl;
            _viewModel.PresentReferenceSearch = PresentReferenceSearch;
            // Unlike the others, this is not a handler in this class but the generic OpenDialogVM
            // method with the three type arguments shown.
            _viewModel.PresentViewFilters = OpenDialogVM<ViewFiltersView, ViewModelBaseEventArgs, ViewFiltersViewModel>;
            _viewModel.PresentDistributeClaim = PresentDistributeClaim;
            _viewModel.PresentClaimDashboard = PresentClaimDashboard;

            Messenger.Register<BusyCursorMessage>(this, HandleBusyCursorMessage);
            DataContext = _viewModel;
        }

        public bool IsCurrentlyVisible
        {
            get { return _subTab.IsCurrentlyVisible; }
            set { _subTab.IsCurrentlyVisible = value; }
        }

        /// <summary>
        /// Looked up again on every access from the view model's estimate data, so Initialize must
        /// have set _viewModel. Registration and unregistration reach the same messenger only while
        /// EstDataPriceList.ED still refers to the same object.
        /// </summary>
        private Messenger Messenger
        {
            get { return EstimateMessenger.GetMessenger(this._viewModel.EstDataPriceList.ED); }
        }

        /// <summary>
        /// Unregisters the busy-cursor handler and clears each of the fifteen delegates Initialize
        /// assigned, so the view model keeps no delegate pointing back at this control. It
        /// dereferences _viewModel with no check, so it must follow Initialize.
        /// </summary>
        public override void CleanUpControl()
        {
            base.CleanUpControl();
            Messenger.Unregister<BusyCursorMessage>(this, HandleBusyCursorMessage);
            
            _viewModel.PresentTagDialog = null;
            _viewModel.PresentEmailVendorItems = null;
            _viewModel.ShowImportFromExcel = null;
            _viewModel.ShowJewelryReferral = null;
            _viewModel.ShowGlobalChangesView = null;
            _viewModel.ShowGroupingControlView = null;
            _viewModel.OnShowPlAskUser = null;
            _viewModel.OnMacroSave = null;
            _viewModel.OnMacroRetrieve = null;
            _viewModel.ShowLinDupView = null;
            _viewModel.ShowVariationSL = null;
            _viewModel.PresentReferenceSearch = null;
            _viewModel.PresentViewFilters = null;
            _viewModel.PresentDistributeClaim = null;
            _viewModel.PresentClaimDashboard = null;
        }

        #endregion Constructor/Destructor

        #region Public Methods

        /// <summary>
        /// AutoSave.cs need to be detected by EstimateUiChanged delegate, so that it could Save instantly when tab switching from other tabs.
        /// hence this property.
        /// </summary>
        [CanBeNull]
        public EstimateUIDoc EstimateUIDoc
        {
            // Before Initialize there is no view model, so a new EstimateUIDoc is returned rather
            // than reading through a null reference.
            get { return _viewModel != null ? _viewModel.EstDataPriceList.ED.UI : new EstimateUIDoc(); }
        }

        /// <summary>
        /// The fields are replaced on every call, but a placeholder is filled only while it is
        /// empty. For example, LoadView(A, T1), then CleanUI(), then LoadView(B, T2) leaves A
        /// displayed with T2 in the toolbar slot while _subTab refers to B; CleanUI(true) before
        /// the second call would let B be shown.
        /// </summary>
        public void LoadView(
            [NotNull] IContentsSubTab view,
            [NotNull] Toolbar toolbar)
        {
            _subTab = view;
            _isInterviewTab = view is InterviewView;
            _toolbar = toolbar;

            if (_subTabPlaceholder.Content == null)
            {
                _subTabPlaceholder.Content = _subTab;
            }

            if (_toolbarPlaceholder.Content == null)
            {
                _toolbarPlaceholder.Content = _toolbar;
            }
        }

        /// <summary>
        /// Always empties the toolbar slot and, when removeView is true, the sub-tab slot too, so
        /// the next LoadView fills them again.
        /// </summary>
        public void CleanUI(bool removeView = false)
        {
            var estData = _viewModel.EstDataPriceList.ED;
            var estUIExchange = estData.UIExchange;
            estData.UIExchange = null;  // disconnect the UI exchange

            _toolbarPlaceholder.Content = null;
            if (removeView)
            {
                _subTabPlaceholder.Content = null;
            }

            // Reattaches the exchange saved above, so the estimate ends with its original
            // UIExchange; only the clearing steps in between run with it detached.
            estData.UIExchange = estUIExchange;
        }

        /// <summary>
        /// A null Cursor lets the control use the cursor it would otherwise inherit, so the wait
        /// cursor goes away when a message with IsBusy false arrives.
        /// </summary>
        private void HandleBusyCursorMessage(BusyCursorMessage msg)
        {
            // This only controls the cursor for this control and its children.
            this.Cursor = msg.IsBusy ? Cursors.Wait : null;
        }

        private void ShowVariationSl(VariationSLPresenter presenter)
        {
            var view = new VariationSLView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowPLAskUser([NotNull] PLAskUserPresenter presenter)
        {
            var view = new PLAskUserView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowMacroSaveView([NotNull] MacroSavePresenter presenter)
        {
            var view = new MacroSaveView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowMacroRetrieveSL([NotNull] MacroSLDialogPresenter presenter)
        {
            var view = new MacroSLDialogView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void ShowLinDupView([NotNull] LinDupPresenter presenter)
        {
            var view = new LinDupView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        /// <summary>
        /// A null view model is ignored, and onComplete is then never invoked. Because
        /// _isInterviewTab is static, background search is enabled only when the last LoadView on
        /// any wrapper received an InterviewView.
        /// </summary>
        private void PresentExcelImport(ExcelImportViewModel excelImportVM, Action<ImportStatus, int, SearchData> onComplete)
        {
            if (excelImportVM != null)
            {
                // Only allow the background search in the interview tab.
                // Disable search everywhere else.
                excelImportVM.ShowBackgroundSearch = _isInterviewTab;

                var manager = new ExcelImportManager(excelImportVM);
                manager.ImportFromExcel(
                    this,
                    onComplete);
            }
        }

        private void PresentDistributeClaim([NotNull] DistributeClaimViewModel vm)
        {
            var view = new DistributeClaimView();
            view.Initialize(vm);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void PresentClaimDashboard([NotNull] DistributeClaimViewModel vm)
        {
            var view = new ClaimDashboardView();
            view.Initialize(vm);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }


        private void PresentReferenceSearch([NotNull] SearchReferenceListControlViewModel searchReferenceListControlViewModel)
        {
            var view = new ReferenceSearchView();
            view.Initialize(searchReferenceListControlViewModel);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void PresentJewelryReferral(JewelryReferralViewModel viewModel)
        {
            var view = new JewelryReferralView();
            view.Initialize(viewModel);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        /// <summary>
        /// Hands both optional callbacks, either of which may be null, to GlobalChangesViewManager,
        /// which launches the view with this control.
        /// </summary>
        private void PresentGlobalChanges(
            [NotNull] GlobalChangesPresenter presenter,
            [CanBeNull] Action onChangesComplete,
            [CanBeNull] Action onWindowClosed)
        {
            var manager = new GlobalChangesViewManager(presenter, onChangesComplete, onWindowClosed);
            manager.Launch(this);
        }

        /// <summary>
        /// The Closed handler removes itself before calling back, so callback runs once for this
        /// dialog and the dialog's event holds no reference to the closure afterwards.
        /// </summary>
        private void PresentGroupingDialog(
            [NotNull] GroupingControlPresenter presenter,
            [NotNull] Action callback)
        {
            var groupingDialogView = new GroupingDialogView();
            groupingDialogView.Initialize(presenter);
            groupingDialogView.SetOwner(this);
            // The holder lets the lambda reach its own delegate: the lambda captures ref1, and
            // ref1.Handler is filled in only after the lambda exists.
            var ref1 = new EventHandlerReference();
            EventHandler eventHandler = (sender, e) =>
            {
                groupingDialogView.Closed -= ref1.Handler;
                callback.Invoke();
            };
            ref1.Handler = eventHandler;
            // Subscribed before ShowDialog so the handler is already attached whenever the dialog
            // closes.
            groupingDialogView.Closed += ref1.Handler;
            groupingDialogView.ShowDialog();
        }

        /// <summary>
        /// Here the presenter goes to ShowDialog instead of an Initialize call, and the owner is
        /// set first.
        /// </summary>
        private void PresentTagDialog(TagPaneDialogPresenter tagPaneDialogPresenter)
        {
            var view = new TagPaneDialog();
            view.SetOwnerControl(this);
            view.ShowDialog(tagPaneDialogPresenter);
        }

        #endregion Public Methods
                       
        /// <summary>
        /// Public, unlike the other handlers, yet it follows the same create, initialize, set owner
        /// and show sequence.
        /// </summary>
        public void PresentEmailVendorItems(EmailVendorItemsDialogPresenter presenter)
        {
            var view = new EmailVendorItemsDialog();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }
    }
}
