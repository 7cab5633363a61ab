/*
 * Code-behind for the data transfer configuration window, which turns its view model's events into
 * dialogs and busy feedback. OnInitialize subscribes the handlers, and OnClosed removes each one
 * before asking the view model to clean up its delegates. Handlers open the select view, the
 * contact smartlist, the instance chooser and the results window modally with this window as
 * owner, and they answer delete confirmations. Closing the results window ends the flow by closing
 * the select dialog, if one was opened, and then this window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using static Core.Data.ApplicationData;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.UI.Contact;

namespace Ixrerio.UI.DataTransfer
{
    /// <summary>
    /// Interaction logic for DataTransferConfigView.xaml
    /// </summary>
    public partial class DataTransferConfigView
    {
        #region Fields

        /// <summary>
        /// Kept so that OnResultsViewClosed can close the select dialog too; it stays null if the
        /// select view was never shown.
        /// </summary>
        private DataTransferSelectView _dataTransferSelectView;

        /// <summary>
        /// Created on the first engine setup and reused afterwards, but Owner and Initialize are
        /// applied again on every call.
        /// </summary>
        private XfrEngineUILogic _xfrEngineUILogic;
        #endregion

        #region Contructor/Destructor
        
        public DataTransferConfigView()
        {
            InitializeComponent();
            // The command handlers forward to the view model and do nothing while _viewModel is
            // null.
            DestinationCheckedCommand = new RelayCommand<DestinationController>(OnDestinationChecked);
            ActionCheckedCommand = new RelayCommand<ActionController>(OnActionChecked);
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Height-only sizing is applied after the first render, and the auto-send check runs
            // only once the window has been shown.
            this.SizeToContent = SizeToContent.Height;
            _viewModel.AfterInitializationCheckAutoSend();
        }

        #endregion
        #region Override methods

        public override void OnInitialize(DataTransferConfigViewModel viewModel)
        {
            base.OnInitialize(viewModel);
            // Every subscription here has a matching removal in OnClosed, so a new event needs to
            // be added in both places.
            _viewModel.ShowSelectView += ShowDataTransferConfigView;
            _viewModel.ShowResults += ShowResultsWindow;
            _viewModel.ShowContactSmartlist += ShowContactSL;
            _viewModel.SetBusyState += SetBusyState;
            _viewModel.ShowChooseInstancePres += OnShowChooseInstancePres;
            _viewModel.SetupEngineViewLogic += OnSetupEngineViewLogic;
            _viewModel.ConfirmDelete += OnConfirmDelete;
        }

        private void OnShowChooseInstancePres(ChooseInstancePresenter presenter)
        {
            var view = new ChooseInstanceView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        #endregion

        private void ShowDataTransferConfigView(DataTransferSelectViewModel viewModel)
        {
            _dataTransferSelectView = new DataTransferSelectView();
            _dataTransferSelectView.Initialize(viewModel);
            _dataTransferSelectView.SetOwner(this);
            _dataTransferSelectView.ShowDialog();
        }

        private void ShowContactSL(ContactManagerPagedSlViewModel viewModel)
        {
            var sw = new SharedWindow
            {
                Title = RC.GetStr("CONTACT_SL_SEL_XNET_ADDR"),
                Height = 510,
                Width = 650
            };

            var cmSl = new ContactManagerPagedSl
            {
                DataContext = viewModel
            };

            // The view model closes this window through CloseWindow, and OnContactClosed undoes
            // both hookups.
            viewModel.CloseWindow += sw.Close;
            sw.Closed += OnContactClosed;
            sw.Content = cmSl;
            sw.ShowDialog();
        }

        /// <summary>
        /// Detaches itself first, then recovers the smartlist view model from the window's Content
        /// and DataContext, and hands it back to the config view model before unhooking
        /// CloseWindow. It returns early if the content is not the expected control.
        /// </summary>
        protected void OnContactClosed(object sender, EventArgs e)
        {
            var sharedWin = sender as SharedWindow;
            if (sharedWin == null)
                return;
            sharedWin.Closed -= OnContactClosed;
            var cmSl = sharedWin.Content as ContactManagerPagedSl;
            var viewModel = cmSl?.DataContext as ContactManagerPagedSlViewModel;
            if (viewModel == null)
                return;
            _viewModel.OnCloseContactWindow(viewModel);
            viewModel.CloseWindow -= sharedWin.Close;
        }

        private void ShowResultsWindow([NotNull] DataTransferResultsViewModel resultsViewModel)
        {
            var resultsWindow = new DataTransferResultsView();
            resultsWindow.Initialize(resultsViewModel);
            resultsWindow.Closed += OnResultsViewClosed;
            resultsWindow.SetOwner(this);
            resultsWindow.ShowDialog();
        }

        private void SetBusyState(bool busy, string message)
        {
            _busyIndicator.IsBusy = busy;
            _busyIndicator.BusyContent = message;
            // Pumping pending messages lets the indicator repaint even while the caller keeps the
            // UI thread busy.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Closing the results window finishes the whole transfer dialog chain.
        /// </summary>
        private void OnResultsViewClosed(object sender, EventArgs e)
        {
            var view = sender as DataTransferResultsView;
            if (view != null)
                view.Closed -= OnResultsViewClosed;
            _dataTransferSelectView?.Close();
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            _viewModel.ShowSelectView -= ShowDataTransferConfigView;
            _viewModel.ShowResults -= ShowResultsWindow;
            _viewModel.ShowContactSmartlist -= ShowContactSL;
            _viewModel.SetBusyState -= SetBusyState;
            _viewModel.ShowChooseInstancePres -= OnShowChooseInstancePres;
            _viewModel.SetupEngineViewLogic -= OnSetupEngineViewLogic;
            _viewModel.ConfirmDelete -= OnConfirmDelete;
            _closeButton.Click -= this.OnCancelClicked;
            // Runs only after this window has removed its own handlers from the view model.
            _viewModel.CleanupDelegates();
        }

        private void OnActionChecked(ActionController actionController)
        {
            if (_viewModel != null)
                _viewModel.OnActionChecked(actionController);
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// DeleteConfirmed remembers a "same answer for all" choice: Yes or No completes
        /// immediately without a prompt, and any other value asks the user.
        /// </summary>
        private void OnConfirmDelete(Ixrerio.Busi.DataTransfer.XfrData xfrData, Action<bool> onComplete)
        {
            switch (xfrData.DeleteConfirmed)
            {
                case BoolEnum.Yes:
                    onComplete(true);
                    return;

                case BoolEnum.No:
                    onComplete(false);
                    return;

                default:
                    XfrItem xfrItem = xfrData.CurrentItem;
                    bool isType = XfrData.IsSysType(xfrItem.DataType);
                    // A system type is named by its plural display name; otherwise the name and
                    // item code are joined, e.g. DisplayName "Report" and Code "R1" give "Report
                    // R1".
                    string deleteMessage = isType ? xfrData.DisplayNamePlural : $"{xfrData.DisplayName} {xfrItem.Code}";
                    MessageBoxNew.YesNoQuestionWithShowAgain(this, RS.DELETE_ARE_YOU_SURE(deleteMessage), RS.SAME_ANSWER_FOR_ALL_REMANING_ITEMS, delegate (Result result, MessageBoxModel messageBoxModel)
                    {
                        bool showAgainChecked = messageBoxModel.IsShowAgainChecked;
                        // onComplete is invoked only for a Yes or No result.
                        switch (result)
                        {
                            case Result.Yes:
                                // The answer is stored only when the box is checked, so later
                                // items skip the prompt.
                                if (showAgainChecked)
                                    xfrData.DeleteConfirmed = BoolEnum.Yes;
                                onComplete(true);
                                break;

                            case Result.No:
                                if (showAgainChecked)
                                    xfrData.DeleteConfirmed = BoolEnum.No;
                                onComplete(false);
                                break;
                        }
                    });
                    break;
            }
        }

        private void OnSetupEngineViewLogic(XfrEngineViewModel viewModel)
        {
            if (_xfrEngineUILogic == null)
                _xfrEngineUILogic = new XfrEngineUILogic();
            _xfrEngineUILogic.Owner = this;
            _xfrEngineUILogic.Initialize(viewModel);
        }

        #region Commands

    
        private void OnDestinationChecked(DestinationController destinationController)
        {
            if (_viewModel != null)
                _viewModel.OnDestinationChecked(destinationController);
        }

        #endregion

        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        public ICommand ActionCheckedCommand { get; private set; }

        public ICommand DestinationCheckedCommand { get; private set; }
    }
}
