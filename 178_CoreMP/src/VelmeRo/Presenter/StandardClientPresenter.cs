/*
 * Runs the send/receive progress dialog by turning ProtocolMgr's receive, send and status events
 * and the base class's status callbacks into a status caption, a byte-based progress bar and a
 * list of records keyed by stamp. StatusBegin must run before any error is reported or StatusEnd
 * runs, because it creates the error log both of them read. Errors tied to a record are logged and
 * mark that record's row, and StatusEnd then decides by Style whether to close or stay open with a
 * log link. CloseWindow tears the connection down when the window closes while still abortable.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Controls;
using Core.Busi.SmartObjects;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;

namespace Core.MP.VelmeRo.Presenter
{
    public class StandardClientPresenter : ClientPresenter
    {
        /// <summary>
        /// Re-types the base model; the cast yields null if the base model is not a
        /// StandardClientModel.
        /// </summary>
        [NotNull]
        private StandardClientModel _model
        {
            get
            {
                return base._model as StandardClientModel;
            }
        }

        public ClientStyleEnum Style
        {
            get
            {
                return _model.Style;
            }
            set { _model.Style = value; }
        }

        public bool SideWin
        {
            get
            {
                return _model.SideWin;
            }
            set { _model.SideWin = value; }
        }

        [NotNull]
        public string CurStatus
        {
            get { return _model.CurStatus; }
            private set { _model.CurStatus = value; OnChange("CurStatus"); }
        }

        [NotNull]
        public string CurProgress
        {
            get { return _model.CurProgress; }
            private set { _model.CurProgress = value; OnChange("CurProgress"); }
        }

        [NotNull]
        public ObservableCollection<SendRecieveListItem> CurDetails
        {
            get
            {
                return _model.CurDetails;
            }
            // Replacing the collection raises no change notification; CloseWindow sets it to null.
            private set
            {
                _model.CurDetails = value;
            }
        }

        [NotNull]
        public string DetailColumnNameHeader
        {
            get
            {
                return RS.STANDARD_CLIENT_NAME;
            }
        }

        [NotNull]
        public string DetailColumnTypeHeader
        {
            get
            {
                return RS.STANDARD_CLIENT_TYPE;
            }
        }

        [NotNull]
        public string DetailColumnSizeHeader
        {
            get
            {
                return RS.STANDARD_CLIENT_SIZE;
            }
        }

        [NotNull]
        public string DetailColumnStatusHeader
        {
            get
            {
                return RS.STANDARD_CLIENT_STATUS;
            }
        }

        /// <summary>
        /// Starts at 100, but InitProgress replaces it with the transfer size in bytes, so it acts
        /// as the progress denominator rather than a percentage.
        /// </summary>
        private int _maxPercentage = 100;

        public int ProgressPercentage
        {
            get
            {
                return _model.ProgressPercentage;
            }
            set
            {
                _model.ProgressPercentage = value;
                OnChange("ProgressPercentage");
            }
        }

        public bool CloseOnComplete
        {
            get
            {
                return _model.CloseOnComplete;
            }
            set
            {
                _model.CloseOnComplete = value;
                OnChange("CloseOnComplete");
            }
        }
        /// <summary>
        /// StatusEnd clears this when a Normal-style dialog stays open, so the close-on-complete
        /// option cannot be changed after the run.
        /// </summary>
        public bool CanChangeCloseOnComplete
        {
            get
            {
                return _canChangeCloseOnComplete;
            }
            set
            {
                _canChangeCloseOnComplete = value;
                OnChange("CanChangeCloseOnComplete");
            }
        }
        private bool _canChangeCloseOnComplete = true;

        [NotNull]
        public ButtonListModel Buttons
        {
            get
            {
                return _model.Buttons;
            }
        }

        private bool _showMinimizeBox = true;
        public bool ShowMinimizeBox
        {
            get
            {
                return _showMinimizeBox;
            }
            // Tells the view through ShowMinimizeBoxInView rather than through a property-change
            // notification.
            private set
            {
                _showMinimizeBox = value;
                if ( ShowMinimizeBoxInView!=null )
                {
                    ShowMinimizeBoxInView(value);
                }
            }
        }

        private bool _showDetails = true;
        public bool ShowDetails
        {
            get
            {
                return _showDetails;
            }
            set
            {
                _showDetails = value;
                OnChange("ShowDetails");
            }
        }

        public bool ShowErrorLog
        {
            get { return _showErrorLog; }
            set
            {
                _showErrorLog = value;
                OnChange("ShowErrorLog");
            }
        }
        private bool _showErrorLog;

        public bool ShowCloseOnComplete
        {
            get { return _showCloseOnComplete; }
            set
            {
                _showCloseOnComplete = value;
                OnChange("ShowCloseOnComplete");
            }
        }
        private bool _showCloseOnComplete;

        [NotNull]
        public string ErrorLinkText
        {
            get { return _errorLinkText; }
            set
            {
                _errorLinkText = value;
                OnChange("ErrorLinkText");
            }
        }
        [NotNull]
        private string _errorLinkText;

        public string AbortText
        {
            get { return _abortText; }
            set
            {
                // Notifies only on a real change. The text also acts as state: AbortClick and
                // CloseWindow treat the abort text as the cue to cancel the protocol.
                if (value != _abortText)
                {
                    _abortText = value;
                    OnChange(() => AbortText);
                }
            }
        }
        private string _abortText;

        public bool IsAbortVisible
        {
            get { return _isAbortVisible; }
            set
            {
                if (value != _isAbortVisible)
                {
                    _isAbortVisible = value;
                    OnChange(() => IsAbortVisible);
                }
            }
        }
        private bool _isAbortVisible;

        [NotNull]
        public System.Windows.Input.ICommand ErrorLogClick { get; private set; }

        public RelayCommand Abort { get; set; }

        /// <summary>
        /// Created by StatusBegin and null until then.
        /// </summary>
        private StringBuilder _errorLog;
        public Action<ErrorLogFormPresenter> ShowErrorLogView;
        public VoidDelegate FocusView;
        /// <summary>
        /// Set by StatusTransferBegin; picks the sent or received wording of the progress caption.
        /// </summary>
        protected bool _sending;
        
        public Action<bool> ShowMinimizeBoxInView;

        public StandardClientPresenter([NotNull] StandardClientModel model) : base(model)
        {
            ErrorLogClick = new RelayCommand(ErrorLogLinkClicked);
            ProtocolMgr.AfterReceive += StandardClient_AfterReceive;
            ProtocolMgr.AfterSend += StandardClient_AfterSend;
            ProtocolMgr.BeforeSend += StandardClient_BeforeSend;
            ProtocolMgr.StatusUpdate += StandardClient_StatusUpdate;
            AbortText = RS.XACTNET_ABORT;
            Abort = new RelayCommand(AbortClick);
            IsAbortVisible = true;

            // Abort starts visible and is hidden when the connection cannot be cancelled or the
            // style is StatusOnly.
            if ( Style == ClientStyleEnum.NormalAutoClose )
            {
                ShowMinimizeBox = true;
            }
			if (!ConnectionDelegates.CanCancelConnection())
			{
			    IsAbortVisible = false;
			}
            // Normal takes its close-on-complete default from instance settings and shows the
            // option; NormalAutoClose forces closing and hides it; StatusOnly hides details and
            // abort and writes the error-log field directly, so no change is announced.
            switch (Style)
            {
                case ClientStyleEnum.Normal:
                    CloseOnComplete = State.InstanceSettings.CloseXactNetCommunicate;
                    ShowErrorLog = false;
                    ShowCloseOnComplete = true;
                    break;
                case ClientStyleEnum.NormalAutoClose:
                    CloseOnComplete = true;
                    ShowErrorLog = false;
                    ShowCloseOnComplete = false;
                    break;
                case ClientStyleEnum.StatusOnly:
                    ShowDetails = false;
                    IsAbortVisible = false;
                    _showErrorLog = false;
                    break;
                default:
                    break;
            }
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// A VelmeRoException with a non-empty Stamp is tied to one list item, so it is logged and
        /// the dialog stays open; any other exception closes the window after being reported.
        /// </summary>
        public override void ReportException(Exception e)
        {
            var xe = e as VelmeRoException;
            if ( xe != null )
            {
                // A VelmeRoException with an empty Stamp takes the base report only and, unlike
                // the non-VelmeRo branch, is not followed by CloseWindow here.
                if ( xe.Stamp.Length > 0 )
                    ReportError(xe);
                else
                    base.ReportException(e);

            }
            else
            {
                base.ReportException(e);
                CloseWindow();
            }
		}

        [field: NotNull]
        public event System.ComponentModel.CancelEventHandler QueryStopEvent;


        private void AbortClick()
        {
            // Before StatusEnd the button shows the abort text and cancels the protocol;
            // afterwards it shows Done and only closes. Either way _normalClose is set, so
            // CloseWindow skips its disconnect branch.
            if (AbortText == RS.XACTNET_ABORT && ProtocolMgr != null )
            {
				ProtocolMgr.Cancel ();
            }
			_normalClose = true;
            CloseWindow();
        }

        /// <summary>
        /// True when the close comes from AbortClick or StatusEnd; any other close while the abort
        /// text is showing disconnects and cancels in CloseWindow.
        /// </summary>
        private bool _normalClose = false;

        /// <summary>
        /// Called only for the Normal style; shows the log link and hides the close-on-complete
        /// option.
        /// </summary>
        private void SetLnkErrorLogText()
        {
            ErrorLinkText = RS.XACTNET_VIEW_LOG;
            ShowErrorLog = true;
            ShowCloseOnComplete = false;
			
        }
        /// <summary>
        /// Each run starts with an empty log, which ReportError appends to and StatusEnd checks
        /// before auto-closing.
        /// </summary>
        public override void StatusBegin()
        {
            _errorLog = new StringBuilder();
        }

        public override void StatusConnect(ConnectionStatus status)
        {
            switch (status)
            {
                case ConnectionStatus.Connected:
                    CurStatus = RS.XACTNET_CONNECTED;
                    break;
                case ConnectionStatus.Disconnected:
                    CurStatus = RS.XACTNET_DISCONNECTED;
                    break;
                case ConnectionStatus.Handshaking:
                    CurStatus = RS.XACTNET_HANDSHAKING;
                    break;
                case ConnectionStatus.VerifyingLicenses:
                    CurStatus = RS.XACTNET_VERIFYING_LICENSES;

                    break;
                case ConnectionStatus.VerifyingRegistration:
                    CurStatus = RS.XACTNET_VERIFYING_REGISTRATION;

                    break;
                case ConnectionStatus.CheckingInventory:
                    CurStatus = RS.XACTNET_CHECKING_INVENTORY;
                    break;
                case ConnectionStatus.NotConnected:
                    CurStatus = RS.XACTNET_NOT_CONNECTED;
                    break;
                case ConnectionStatus.Connecting:
                    CurStatus = RS.XACTNET_CONNECTING;
                    break;
            }
            // A status missing from the switch keeps the previous caption, which is still re-sent
            // to the connection listeners.
            SetDynamicProgressStatus(CurStatus);
        }
        public override void StatusEnd()
        {
            CleanupProgress();

            switch (Style)
            {
                case ClientStyleEnum.Normal:
                    AbortText = RS.XACTNET_DONE;
                    IsAbortVisible = true;
                    CurStatus = RS.XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE;
                    string error;
                    // The setting is written and saved only when CloseOnComplete differs from the
                    // stored value.
                    if ( State.InstanceSettings.CloseXactNetCommunicate != CloseOnComplete )
                    {
                        State.InstanceSettings.CloseXactNetCommunicate = CloseOnComplete;
                        State.Save(out error);
                    }
                    // && binds tighter than ||, so a silent run always closes, and otherwise the
                    // window closes only when close-on-complete is on and nothing was logged. For
                    // example, CloseOnComplete true with one logged error keeps the window open,
                    // locks the option and focuses the view so the log link can be used.
                    if ( ApplicationData.Silent || CloseOnComplete && _errorLog.Length == 0 )
                    {
                        _normalClose = true;
                        CloseWindow();
                    }
                    else
                    {
                        CanChangeCloseOnComplete = false;
                        if ( FocusView != null )
                            FocusView();
                    }
                    break;
                case ClientStyleEnum.NormalAutoClose:
                    AbortText = RS.XACTNET_DONE;
                    IsAbortVisible = true;
                    CurStatus = RS.XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE;
                    _normalClose = true;
                    CloseWindow();
                    break;
                case ClientStyleEnum.StatusOnly:
                    _normalClose = true;
                    CloseWindow();
                    break;
            }
        }

        /// <summary>
        /// Each transfer restarts the bar: its size becomes the new denominator and progress
        /// returns to 0.
        /// </summary>
        public override void StatusTransferBegin(bool send, int size)
        {
            _sending = send;
            InitProgress(size);
        }

        public override void StatusTransferStep(int bytes)
        {
            // bytes is an increment added to the running total; zero or negative steps are
            // ignored.
            if (bytes > 0)
                StepProgress(ProgressValue + bytes);
        }

        public override void StatusTransferEnd()
        {
        }

        /// <summary>
        /// Clears the caption and the status forwarded to connection listeners; StatusEnd calls
        /// this before its style-specific ending.
        /// </summary>
        protected void CleanupProgress()
        {
            ProgressPercentage = _maxPercentage;
            CurProgress = string.Empty;
            SetDynamicProgressStatus(string.Empty);
        }

        private static void GetXofYSizes(int x, int y, [NotNull] out string xString, [NotNull] out string yString)
        {
            string xUnit;
            xString = GetSizeString(x, out xUnit);
            string yUnit;
            yString = GetSizeString(y, out yUnit);
            // When both sizes share a unit, the unit and the one character before it are cut from
            // x so the unit appears once; for example, if x were "512 KB" with unit "KB", 6 - (2 +
            // 1) leaves "512".
            if (xUnit == yUnit)
                xString = xString.Substring(0, xString.Length - (xUnit.Length + 1));
        }

        /// <summary>
        /// Bytes transferred so far in the current transfer; InitProgress resets it to 0.
        /// </summary>
        private int ProgressValue;

        private void SetProgressValue(int value)
        {
            ProgressValue = value;
            // Doubles avoid integer truncation before scaling: 512 of 2048 bytes gives 100 * 0.25
            // = 25. The caption is then rebuilt and forwarded together with the current status.
            ProgressPercentage = (int)(100 * ((double)value / (double)_maxPercentage));
            string x, y;
            GetXofYSizes(ProgressValue, _maxPercentage, out x, out y);
            CurProgress = _sending ? RS.XACTNET_SENT_0_OF_1(x, y) : RS.XACTNET_RECEIVED_0_OF_1(x, y);
            SetDynamicProgressStatus(CurStatus + ": " + CurProgress);


        }

        protected void InitProgress(int size)
        {
            _maxPercentage = size;
            SetProgressValue(0);
        }

        protected void ReportError([NotNull] VelmeRoException e)
        {

            // Entries are separated by a blank line, one block per error.
            if (_errorLog.Length > 0)
                _errorLog.Append("\r\n\r\n");
            _errorLog.Append(e.Message);
            // The record's row is found by e.Stamp; code 231 marks it with the requested text and
            // every other code with the upload-failed text.
            if (e.ErrorCode == 231)
            {
                UpdateStatus(e.Stamp, RS.XACTNET_REQUESTED);
            }
            else
            {
                UpdateStatus(e.Stamp, RS.XACTNET_UP_FAILED);
            }
            if (Style == ClientStyleEnum.Normal)
            {
                SetLnkErrorLogText();
            }
        }

        protected void StepProgress(int step)
        {
            SetProgressValue(step);
        }

        private void StandardClient_AfterReceive([CanBeNull] object sender, [NotNull] SmartObjectEventArgs e)
        {
            // Received records get a row with the received status unless the event marks them as
            // skipped.
            InvokeIfNeeded(() =>
            {
                if ( !e.Skipping )
                    AddItem(e.Record, RS.XACTNET_RECEIVED);
            });
        }

        private void StandardClient_AfterSend(object sender, SmartObjectEventArgs e)
        {
            InvokeIfNeeded(() =>
            {
                UpdateStatus(e.Record.Stamp, RS.XACTNET_SENT);
            });

            // Runs outside InvokeIfNeeded, on whichever thread raised AfterSend. A handler that
            // sets Cancel empties ProtocolMgr's NeedToSend list, and the local copy keeps the null
            // check and the call on the same delegate.
            var queryStop = QueryStopEvent;
            if (queryStop != null)
            {
                var queryE = new System.ComponentModel.CancelEventArgs();
                queryStop(this, queryE);
                if (queryE.Cancel)
                {
                    ProtocolMgr.SmartObjectLists.NeedToSend.Clear();
                }
            }
        }

        private void StandardClient_BeforeSend(object sender, SmartObjectEventArgs e)
        {
            // The row is added with an empty status first and then marked as sending; AddItem
            // ignores a row it already holds, so a repeated send only updates the status.
            InvokeIfNeeded(() => AddItem(e.Record, string.Empty));
            InvokeIfNeeded(() =>
            {
                UpdateStatus(e.Record.Stamp, RS.XACTNET_SENDING);
            });
        }

        private void AddItem([NotNull] SmartObjectRecord smartObjRec, [CanBeNull] string status)
        {
            // Records of type 131 never get a row.
            if ((int)smartObjRec.Type == 131)
                return;
            SendRecieveListItem item = new SendRecieveListItem();
            item.Tag = smartObjRec.Stamp;
            item.Name = smartObjRec.GetDisplayName();
            // A fresh item is tested with Contains, so duplicate detection rests on
            // SendRecieveListItem's equality; type, size and status are filled only for new rows.
            if ( !CurDetails.Contains(item) )
            { 
                item.Type = SmartObject.GetTypeString(smartObjRec.Type);
                item.Size = SysFormat.BufferSize(smartObjRec.Size);
                item.Status = status;
                item.Visible = true;
                CurDetails.Add(item);
            }
        }

        private void UpdateStatus([CanBeNull] string stamp, [CanBeNull] string status)
        {
            // Only the first row whose Tag equals the stamp is updated; with no match the list is
            // left unchanged.
            foreach ( SendRecieveListItem it in CurDetails )
            {
                if (it.Tag.Equals(stamp))
                {
                    CurDetails[CurDetails.IndexOf(it)].Visible = true;
                    it.Status = status;        
                    break;
                }
            }
        }

        public override void CloseWindow()
        {
            // While the abort text is showing and the close did not come from AbortClick or
            // StatusEnd, both connections are dropped, the protocol is cancelled, the four event
            // handlers are detached and the status is reported as disconnected.
            if (!_normalClose && AbortText == RS.XACTNET_ABORT)
            {
                ProtocolMgr.DataConn.Disconnect();
                ProtocolMgr.CtrlConn.Disconnect();
                ProtocolMgr.Cancel();
                ProtocolMgr.AfterReceive -= StandardClient_AfterReceive;
                ProtocolMgr.AfterSend -= StandardClient_AfterSend;
                ProtocolMgr.BeforeSend -= StandardClient_BeforeSend;
                ProtocolMgr.StatusUpdate -= StandardClient_StatusUpdate;

                StatusConnect(ConnectionStatus.Disconnected);
            }

            // The details list is emptied and released on every close.
            if (CurDetails != null)
            {
                CurDetails.Clear();
                CurDetails = null;
            }
            base.CloseWindow();
        }

        private void StandardClient_StatusUpdate(object sender, SmartObjectEventArgs e)
        {
            InvokeIfNeeded(() =>
            {
                // A status without a record is matched against an empty stamp.
                UpdateStatus(e.Record == null ? "" : e.Record.Stamp, e.Status);
            });           
        }

        private void ErrorLogLinkClicked()
        {
            // The view gets the log text as it stands at the click; errors logged afterwards are
            // not in that copy.
            if (ShowErrorLogView != null)
                ShowErrorLogView(new ErrorLogFormPresenter(new ErrorLogFormModel(_errorLog.ToString())));
        }

        private void SetDynamicProgressStatus([CanBeNull] string status)
        {
            // Without ConnectionResults the status text is not forwarded anywhere.
            if ( ProtocolMgr.ConnectionResults != null ) 
                ProtocolMgr.ConnectionResults.ConnectionDelegates.OnConnectionStatusChanged(status);
            
        }


    }
}
