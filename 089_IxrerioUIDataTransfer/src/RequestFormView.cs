/*
 * A data-request window that hands its presenter UI callbacks. OnInitialize assigns Download and
 * OpenChoiceWindow and subscribes to ShowRequestDataForm. Download runs XfrEngine.AutoDownload for
 * the given stamps. If anything was received, it either accepts those objects by the given id
 * numbers or tells the user the request was sent. On close, the project list and current smart
 * object box are refreshed, and the presenter's Download delegate and form event handler are
 * detached.
 */
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.MP.VelmeRo.ViewModels;
using System.Windows.Controls;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.MP.VelmeRo.Presenter;
using Core.Sys;
using System.Windows;
using Core.MP.ViewModel;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using System.Collections.Generic;
using Core.Data.XactNet;
using System;
using Ixrerio.Interface.ITables;
using System.Linq;
using Core.UI;
using Core.Busi.XactNet;
using Core.Busi.VelmeRo;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.UI.DataTransfer
{
    public class RequestFormWindow : WindowBase<RequestFormPresenter, Ixrerio.MP.VelmeRo.Model.RequestFormModel> { }

    public partial class RequestFormView : RequestFormWindow
    {
        public RequestFormView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the data-entry dialog modally with the presenter carried by the event, so this
        /// call blocks until that dialog is closed.
        /// </summary>
        private static void ShowRequestDataForm(RequestDataFormPresenter presenter)
        {
            RequestDataFormView rdfv = new RequestDataFormView();
            rdfv.Initialize(presenter);

            rdfv.ShowDialog();
        }

        private void Download([NotNull] IXm8State state, [NotNull] XnetCommunicationViewModel xnetCommunicationViewModel,
                              [NotNull] IEnumerable<string> stamps, [NotNull] IEnumerable<string> idNumbers, bool autoAccept)
        {
            // A null communication view model ends the call before any transfer starts.
            if (xnetCommunicationViewModel == null) return;

            var _delegates = xnetCommunicationViewModel.XfrDelegates;

            SmartObjectLists soRet = XfrEngine.AutoDownload(stamps.ToList(), state, this, _delegates);
            // Progress, acceptance and the message happen only when at least one object was
            // received. A null result, a null Received list or an empty one ends the method
            // silently.
            if(soRet != null && soRet.Received != null && soRet.Received.Count > 0)
            {
                // show dynamic progress
                IDynamicProgress ddp = _delegates == null || _delegates.DynamicProgressDelegates == null ? null : _delegates.DynamicProgressDelegates.OnOpenDynamicProgress();
                try
                {
                    if (autoAccept) //just accept the pending files without any fuss
                    {
                        XfrEngine.AcceptSmartObjectsByClaimNumber(soRet.Received, idNumbers.ToList(), state, ddp, this, _delegates);
                    }
                    else //show the request sent message
                    {
                        MessageBoxNew.Info(this, Ixrerio.Data.Res.RS.REQUEST_SENT);
                    }
                }
                finally
                {
                    // This runs in finally so the progress display is closed even if acceptance
                    // throws. It repeats the null checks used when opening.
                    if (_delegates != null && _delegates.DynamicProgressDelegates != null)
                        _delegates.DynamicProgressDelegates.OnCloseDynamicProgress(ddp);
                }
            }
        }

        protected override void OnInitialize([NotNull] RequestFormPresenter presenter)
        {
            // When no presenter is held, nothing is wired, so Download, OpenChoiceWindow and the
            // form event all stay unassigned.
            if (_presenter == null) return;

            _presenter.Download           = Download;
            _presenter.OpenChoiceWindow   = OpenChoiceWindow;

            if (!_presenter.ProfileComboBoxAvailable)
            {
                // Both elements are collapsed together with one chained assignment.
                _profileComboBox.Visibility = _profile.Visibility = Visibility.Collapsed;
            }

            if (_dataList != null)
            {
                _dataList.SelectionChanged += (o, e) =>
                {
                    // Each selection change forwards the list's current SelectedItems collection,
                    // not only the added or removed items.
                    _presenter.DataListSelectionChanged(_dataList.SelectedItems);
                };
            }

            _presenter.ShowRequestDataForm += ShowRequestDataForm;
        }

        private void CleanupRACVM(RequestAssignmentChoicesViewModel racvm, EventHandler eh)
        {
            racvm.RequestClose -= eh;
        }

        private void OpenChoiceWindow(IEnumerable<RequestAssignmentChoiceDoc> choicesDoc, Action<IEnumerable<RequestAssignmentChoiceDoc>> callback)
        {
            // The window is built inside an action so it always runs on the UI thread. It runs at
            // once when already on the dispatcher thread; otherwise BeginInvoke queues it and
            // returns before the window appears.
            Action act = new Action(() =>
            {
                RequestAssignmentChoicesView window = new RequestAssignmentChoicesView();
                RequestAssignmentChoicesViewModel racvm = new RequestAssignmentChoicesViewModel(choicesDoc, _presenter.RequestData, callback);

                window.Initialize(racvm);

                // eh is declared before it is assigned so the lambda can refer to itself. After
                // closing the window it unsubscribes from RequestClose, and the view model keeps
                // no handler for that window.
                EventHandler eh = null;
                eh = (s, e) =>
                {
                    window.Close();
                    CleanupRACVM(racvm, eh);
                };

                racvm.RequestClose += eh;

                // The window is owned by this view but shown modeless, so OpenChoiceWindow returns
                // without waiting. The choices reach the caller only through the callback given to
                // the view model.
                window.SetOwnerControl(this);
                window.Show();
            });

            if (Dispatcher.CheckAccess())
                act();
            else
                Dispatcher.BeginInvoke(act);
        }

        protected override void OnClosedCleanUp()
        {
            Ixrerio.Busi.JalterelMessage.Instance().RefreshProjectSL();
            Ixrerio.Busi.JalterelMessage.Instance().RefreshCurrentSmartObjectBox();

            if (_presenter != null)
            {
                // Clearing the delegate and removing the handler leave the presenter holding fewer
                // references to this closed window.
                _presenter.Download = null;
                _presenter.ShowRequestDataForm -= ShowRequestDataForm;
            }

            base.OnClosedCleanUp();
        }
    }
}
