/*
 * Hosts the project-entry box and connects it to an OpenProjectsCntrlPresenter, which talks back
 * through events and one delegate property. Initialize stores the presenter, subscribes the view's
 * handlers in InitEvents, sets the DataContext and then calls presenter.Initialized; CleanUpView
 * undoes those subscriptions. In the other direction, the view sends key presses and text changes
 * to the presenter. Presenter requests open the choice window, the dialog for MultAdmDLPresenter
 * and the yes/no prompt. A download request runs an auto-download and accept through XfrEngine and
 * reports success to the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Busi.XactNet;
using Core.Data.XactNet;
using Core.MP.ViewModel;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.Global;
using XfrEngine = Ixrerio.UI.DataTransfer.XfrEngine;


namespace Ixrerio.App.Helper
{

    #region OpenProjectsCntrlView

    /// <summary>
    /// Interaction logic for OpenProjectsCntrlView.xaml
    /// </summary>
    public partial class OpenProjectsCntrlView : ControlBase, IViewControl<OpenProjectsCntrlPresenter, OpenProjectsCntrlModel>
    {
        /// <summary>
        /// Null until Initialize runs; CleanUpView checks for null before unsubscribing.
        /// </summary>
        private OpenProjectsCntrlPresenter _presenter;
        #region Construct

        public OpenProjectsCntrlView()
        {
            InitializeComponent();
            // PreviewKeyDown runs before the text box handles the key, so ProjectKeyDown can take
            // Up and Down for itself.
            _projectTextBox.PreviewKeyDown += ProjectKeyDown;

            // Static assignment: each constructed view sets the handler again, replacing whatever
            // value was there.
            TrackerHelper.ShowXfrResultsHandler = TrackerUIHelper.ShowXfrResults;

            Loaded += (o, e) => SetFocusOnTextBox();
        }

        #endregion  //Construct

        #region Initialize
            /// <summary>
            ///     Initialize the View with the given presenter.
            /// </summary>
            /// <param name="presenter"></param>
            public void Initialize(OpenProjectsCntrlPresenter presenter)
            {
                _presenter = presenter;
                // The handler belongs to the presenter, so CleanUpView has to remove it or this
                // view keeps the presenter subscribed.
                this.LostKeyboardFocus += _presenter.NewProjectWindowPoppedUp;
                // Events are wired before the DataContext is set and before Initialized, so
                // anything the presenter raises during Initialized already reaches this view.
                InitEvents();
                DataContext = _presenter;
                presenter.Initialized();
            }
        #endregion  // Initialize

        #region CleanUpView

        /// <summary>
        /// Removes the close handler after the window has closed, so the view model no longer holds
        /// the handler that captures the window.
        /// </summary>
        private void CleanupRACVM(RequestAssignmentChoicesViewModel racvm, EventHandler eh)
        {
            racvm.RequestClose -= eh;
        }

        private void OpenChoiceWindow(IEnumerable<RequestAssignmentChoiceDoc> choicesDoc, Action<IEnumerable<RequestAssignmentChoiceDoc>> callback)
        {
            Action action = () =>
            {
                RequestAssignmentChoicesView window = new RequestAssignmentChoicesView();
                // The trimmed masked text is passed so the choice view model works from the text
                // currently entered.
                RequestAssignmentChoicesViewModel racvm = new RequestAssignmentChoicesViewModel(choicesDoc, _presenter.MaskedText.Trim(), callback);
                
                window.Initialize(racvm);

                //when the request is closed for any reason, close the window.
                EventHandler eh = null;
                // eh is declared as null first so the lambda can pass itself to CleanupRACVM and
                // unsubscribe.
                eh = (s, e) => 
                {
                    window.Close();
                    CleanupRACVM(racvm, eh);
                };
                racvm.RequestClose += eh;
                
                window.SetOwnerControl(this);
                // Show is modeless, so this method returns while the choice window is still open;
                // results arrive only through callback.
                window.Show();
            };
            
            // The presenter may call from a background thread; the window is built directly on the
            // UI thread, otherwise it is queued on the Dispatcher.
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(action);
            }
        }

        public void SetFocusToProfileComboBox()
        {
            Action action = () => { _profileCombo.Focus(); };
            // Queued with BeginInvoke, so focus moves after the current dispatcher work finishes.
            Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Undoes every subscription made in InitEvents and Initialize, so the presenter holds no
        /// reference to this view.
        /// </summary>
        public void CleanUpView()
        {
            if (this._presenter != null)
            {
                this._presenter.SetFocusOnProjectTextBox -= OnPresenterOnSetFocusOnProjectTextBox;
                this._presenter.GetMaxEnterableChars -= OnPresenterOnGetMaxEnterableChars;
                this._presenter.Warning -= SendWarning;
                this._presenter.ShowMultAdmDLView -= ShowMultAdmDLView;
                this._presenter.YesNoQuestion -= OnYesNoQuestion;
                // OpenChoiceWindow is a delegate property rather than an event, so it is cleared
                // by setting it to null.
                this._presenter.OpenChoiceWindow = null;
                this._presenter.DownloadAndAccept -= OnDownloadAndAccept;

                this.LostKeyboardFocus -= _presenter.NewProjectWindowPoppedUp;

            }
        }

        private void OnYesNoQuestion(string message, Action<bool> onquestionanswered)
        {
            AskYesNoQuestion(message, onquestionanswered);
        }

        #endregion // CleanUpView

        #region Events
        private void InitEvents()
        {
            _presenter.SetFocusOnProjectTextBox += OnPresenterOnSetFocusOnProjectTextBox;
            _presenter.GetMaxEnterableChars += OnPresenterOnGetMaxEnterableChars;
            _presenter.Warning += SendWarning;
            _presenter.ShowMultAdmDLView += ShowMultAdmDLView;
            _presenter.YesNoQuestion += OnYesNoQuestion;
            _presenter.OpenChoiceWindow = OpenChoiceWindow;
            _presenter.DownloadAndAccept += OnDownloadAndAccept;

        }

        private int OnPresenterOnGetMaxEnterableChars()
        {
            // Lets the presenter ask for the text box's character limit through an event that
            // returns the value.
            return _projectTextBox.MaxEnterableCharacters;
        }

        private void OnPresenterOnSetFocusOnProjectTextBox()
        {
            _projectTextBox.Focus();
        }

        private void ShowMultAdmDLView(MultAdmDLPresenter obj)
        {
            MultAdmDLView mdlView = new MultAdmDLView();
            mdlView.Initialize(obj);
            mdlView.SetOwnerControl(this);
            // ShowDialog is modal, so the presenter's raise of ShowMultAdmDLView returns only
            // after the dialog closes.
            mdlView.ShowDialog();

        }

        private void OnDownloadAndAccept(IXm8State state, XnetCommunicationViewModel xnetCommunicationViewModel, IEnumerable<string> stamps, IEnumerable<string> idNumbers, Action<bool> itemsRetrievedAction)
        {
            if (xnetCommunicationViewModel == null)
            {
                // With no communication view model, the method returns without calling
                // itemsRetrievedAction.
                return;
            }
            var xfrDelegates = xnetCommunicationViewModel.XfrDelegates;
            SmartObjectLists smartObjList = XfrEngine.AutoDownload(stamps.ToList(), state, null, xfrDelegates);
            if (smartObjList != null && smartObjList.Received != null && smartObjList.Received.Count > 0)
            {
                // A progress display is opened only when both XfrDelegates and its
                // DynamicProgressDelegates exist; otherwise progress stays null.
                IDynamicProgress progress = xfrDelegates == null || xfrDelegates.DynamicProgressDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
                bool success;
                try
                {
                    success = XfrEngine.AcceptSmartObjectsByClaimNumber(smartObjList.Received, idNumbers.ToList(), state, progress,
                            null, xfrDelegates);
                }
                finally
                {
                    // The progress is closed and the project list refreshed even if accepting
                    // throws; in that case the callback below is not reached.
                    if (xfrDelegates != null && xfrDelegates.DynamicProgressDelegates != null)
                    {
                        xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(progress);
                    }
                    xnetCommunicationViewModel.RefreshProjects();
                }

                SysAction.RunAction(itemsRetrievedAction, success);
            }
            else
            {
                // Nothing was received (a null list, null Received or zero items), so the callback
                // gets false without an accept attempt.
                SysAction.RunAction(itemsRetrievedAction, false);
            }
        }

        #endregion // Events

        #region UI - events

        #region ProjectKeyDown
        private void ProjectKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                // true means Down and false means Up; setting Handled stops the key from reaching
                // the text box.
                this._presenter.ProjectUpDownKeyPressed(e.Key == Key.Down);
                e.Handled = true;
            }
        }
        #endregion //ProjectKeyDown

        #region OnTextChanged
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (this._projectTextBox != null)
            {
                // Keeps MaskedText minus as many trailing characters as SelectionLength, e.g.
                // "ABC123" with 2 selected gives "ABC1".
                var removedChars = _projectTextBox.MaskedText.Substring(0, _projectTextBox.MaskedText.Length - _projectTextBox.SelectionLength);
                this._presenter.HandleProjectTextBoxChanged(removedChars);
                Action action = SetFocusOnTextBox;
                // Focus is requested again after the current update finishes, so the box keeps
                // focus while typing.
                Dispatcher.BeginInvoke(action);
                this._presenter.MaskedText = _projectTextBox.MaskedText;
            }
        }
        #endregion //OnTextChanged

        public void SetFocusOnTextBox()
        {
            _projectTextBox.Focus();
        }

        #endregion // UI - events


    }
    #endregion // OpenProjectsCntrlView
}
