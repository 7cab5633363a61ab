using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Core.Busi;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.MP;
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;
using Core.Win32;
using Core.Interface.ITables;


namespace Core.UI.VelmeRo
{
    public class BaseClient : CoreForm
    {
        #region Class Constants/Enums/Delegates/Events

        /// <summary>
        /// Static, so it is shared by every instance; only one silent connection can wait on it at
        /// a time, and Reset before Start clears a signal left by an earlier run.
        /// </summary>
        private static readonly ManualResetEvent _finishedEvent = new ManualResetEvent(false);

        #endregion Class Constants/Enums/Delegates/Events

        #region Fields

        private int _inException;
        private RegistrationView registrationView;
        private RegistrationPresenter registrationPresenter;

        protected ProtocolManager _pclMgr { get; private set; }

        private bool _silent;
        
        private string _user;

        private bool _locked;

        #endregion Fields

        #region Methods

#if false // No caller; its defaults name members no version of the protocol style enums holds.
        public virtual void Initialize(ICoreState coreState, ConnectionResults connectionResults)
        {
            // Default parameters for a file-based connection with no requested users and no smart
            // object type.
            ConnectionParams connectionParams = new ConnectionParams(new ProtocolParams(LicenseStyleEnum.File, RegisterStyleEnum.AckFileRegistration, InventoryStyleEnum.MIL, UploadDownloadStyleEnum.FileBased),
                OutboxFlagEnum.Both | OutboxFlagEnum.Messages, RequestForUsersEnum.NotRequired, SmartObjectTypeEnum.NotAnObject, string.Empty);
            Initialize(connectionParams, coreState, connectionResults);
        }
#endif

        protected void Initialize(ConnectionParams connectionParams, ICoreState coreState, ConnectionResults connectionResults)
        {
            base.Initialize(coreState);

            // _user must be set before Initialize, since its value at this point is what the
            // protocol manager receives.
            _pclMgr = new ProtocolManager(connectionParams, coreState, connectionResults, _user);
            _pclMgr.ConnectionStatus += Client_ConnectionStatus;
            _pclMgr.LogMessage += Client_LogMessage;
            _pclMgr.ReportException += Client_ReportException;
            _pclMgr.BeginTransfer += Client_BeginTransfer;
            _pclMgr.EndTransfer += Client_EndTransfer;
            _pclMgr.StepTransfer += Client_StepTransfer;
            _pclMgr.MilUpdateAvailable += Client_MilUpdateAvailable;
            _pclMgr.ProtocolComplete += Client_ProtocolComplete;
            _pclMgr.ObjectsWaiting += Client_ObjectsWaiting;
            _pclMgr.LicenseForm += Client_LicenseAgreement;
            _pclMgr.PreRegistrationForm += Client_PreRegistration;
            _pclMgr.RegistrationForm += Client_RegistrationInfo;
            _pclMgr.CoreMsgYesNoQuestionEqualYes += Client_CoreMessageYesNoQuestionEqualYes;
            _pclMgr.CoreMsgRetryCancelQuestionEqualRetry += Client_CoreMessageRetryCancelQuestionEqualRetry;
            _pclMgr.SkipLargeFile += Client_SkipLargeFile;
            Closing += Client_Closing;
        }

        public SmartObjectLists SmartObjectLists
        {
            get { return (_pclMgr == null) ? null : _pclMgr.SmartObjectLists; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Gets and sets whether VELMERO is running with the /SILENT command line switch.
        /// Under this condition no user input will be requested.
        /// </summary>
        public bool Silent
        {
            get { return _silent; }
            set { _silent = value; }
        }

        public bool RegistrationSucceeded
        {
            get { return _pclMgr != null && _pclMgr.RegistrationSucceeded; }
        }


        /// <summary>
        /// Gets the list of profile ids that are to be updated because they were checked
        /// in the admin remove dialog.
        /// </summary>
        public List<string> ProfilesToForceToUpdate
        {
            // Throws if read or set before Initialize, since _pclMgr is then null.
            get { return _pclMgr.ProfilesToForceToUpdate; }
            set { _pclMgr.ProfilesToForceToUpdate = value; }
        }

        private string GetLockUser(bool isAdmin)
        {
            // Admin locks carry the user code, so different admins take different locks; all
            // non-admin connections share one lock owner name.
            return isAdmin ? ("ADMIN" + CoreState.UserCode) : "XNET_CONNECT";
        }

        public bool AddConnectionLock(bool isAdmin, out string reason)
        {
            string[] args;
            _locked = CoreState.CoreTables.Shared.SharedLocks.Lock(
                "XNT", GetLockUser(isAdmin), LockTypeEnum.Exclusive, null, out args);
            if (!_locked)
            {
                string user = string.Empty;
                // The lock call may return no owner details, in which case the message names an
                // empty user.
                if (args != null && args.Length > 0)
                {
                    user = args[0];
                }

                reason = RS.XACTNET_ALREADY_CONNECTED(user);
                return false;
            }

            reason = null;
            return true;
        }

        public void RemoveConnectionLock(bool isAdmin)
        {
            // The lock is held until Unlock reports success; a failed unlock leaves _locked true,
            // so the next ShowDialog skips both taking and releasing the lock.
            _locked = !CoreState.CoreTables.Shared.SharedLocks.Unlock("XNT", GetLockUser(isAdmin));
        }

        public bool ShowDialog(IWin32Window owner, bool isAdmin)
        {
            // A lock already taken through AddConnectionLock is left to its caller; only a lock
            // taken here is released in the finally block.
            bool alreadyLocked = _locked;
            try
            {
                string reason;
                if (!alreadyLocked && !AddConnectionLock(isAdmin, out reason))
                {
                    _pclMgr.ConnectionResults.ShutdownInfo.Message = reason;
                    _pclMgr.ConnectionResults.ShutdownInfo.MessageShown = false;
                    if (!Silent)
                    {
                        ShowMessage(owner, _pclMgr.ConnectionResults.ShutdownInfo);
                    }
                    return false;
                }

                if (ApplicationData.Silent)
                {
                    _finishedEvent.Reset();
                    Start();
                    // In silent mode no form is shown, so this thread blocks until Close sets the
                    // event; the protocol must end by calling Close or the call never returns.
                    WaitHandle.WaitAll(new ManualResetEvent[] { _finishedEvent });
                }
                else
                {
                    // Connecting is deferred to the first idle after the modal dialog starts its
                    // message loop, so the form is on screen before the protocol runs.
                    Application.Idle += Client_Load;
                    base.ShowDialog(owner);
                }
            }
            finally
            {
                if (!alreadyLocked && _locked)
                {
                    RemoveConnectionLock(isAdmin);
                }
            }

            // Runs after the lock is released, so shutdown messages and the after-connect callback
            // are handled outside the lock.
            return GetReturnValue(owner);
        }

        private bool GetReturnValue(IWin32Window owner)
        {
            if (CheckForShutdown(owner))
            {
                return false;
            }

            // Called before the exception and cancel checks, so the after-connect callback runs
            // even for a failed or cancelled transfer, but never when a shutdown was requested.
            _pclMgr.ConnectionResults.ConnectionDelegates.OnAfterConnect(_pclMgr.ConnectionResults);

            if (_pclMgr != null)
            {
                if (_pclMgr.Exceptions > 0 || _pclMgr.Cancelled)
                {
                    return false;
                }
            }
            
            return true;
        }

        public bool ShowDialog(bool isAdmin)
        {
            return ShowDialog((IWin32Window)null, isAdmin);
        }

        public bool CheckForShutdown(IWin32Window owner)
        {
            // Marking the message as shown keeps ShowMessage from opening a box in silent mode
            // while the shutdown is still reported as true.
            if (Silent)
            {
                _pclMgr.ConnectionResults.ShutdownInfo.MessageShown = true;
            }

            return CheckForShutdown(owner, _pclMgr.ConnectionResults);
        }

        public static bool CheckForShutdown(IWin32Window owner, ShutdownInfo shutdownInfo)
        {
            if (shutdownInfo.Shutdown)
            {
                ShowMessage(owner, shutdownInfo);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for a null connectionResults as well as for a requested shutdown;
        /// OnNeedToShutdown is raised only in the second case.
        /// </summary>
        public static bool CheckForShutdown(IWin32Window owner, ConnectionResults connectionResults)
        {
            if (connectionResults != null)
            {
                if (!CheckForShutdown(owner, connectionResults.ShutdownInfo))
                {
                    return false;
                }

                connectionResults.ConnectionDelegates.OnNeedToShutdown(connectionResults.ShutdownInfo);
            }
            return true;
        }

        private static void ShowMessage(IWin32Window owner, ShutdownInfo shutdownInfo)
        {
            // Each shutdown message is shown at most once; a null or empty message is never shown
            // and stays unmarked.
            if (shutdownInfo.MessageShown)
            {
                return;
            }

            if (string.IsNullOrEmpty(shutdownInfo.Message))
            {
                return;
            }

            MessageBoxOld.Info(owner, shutdownInfo.Message);
            shutdownInfo.MessageShown = true;
        }

        private void Start()
        {
            StatusBegin();
            _pclMgr.Start();
        }

        public new void Close()
        {
            // Set before closing so a silent ShowDialog waiting on the event is released.
            _finishedEvent.Set();
            base.Close();
        }

        public virtual void Log(LogLevel logLevel, string msg)
        {
            msg = FormatLogMessage(msg);
            XnLog.WriteLog(logLevel, msg);
        }

        public virtual void ReportException(Exception e)
        {
            // Only the first exception of a connection is shown; later ones are still counted by
            // the protocol manager but produce no message box.
            if (_pclMgr.Exceptions == 1)
            {
                // The form may already be closed or not yet created when the exception arrives, so
                // the box is then shown without an owner.
                IWin32Window window = (IsDisposed || !IsHandleCreated) ? null : this;
                SocketException socketException = e as SocketException;
                // Socket errors are shown by their Winsock error code rather than the exception
                // text.
                string message = (socketException != null) ? RS.WINSOCK_ERROR(socketException.ErrorCode) : e.Message;
                MessageBoxOld.Warning(window, message);
            }
        }
        
        public virtual void StatusBegin()
        {
        }

        public virtual void StatusConnect(ConnectionStatus status)
        {
        }

        public virtual void StatusEnd()
        {
        }

        public virtual void StatusTransferBegin(bool send, int size)
        {
        }

        public virtual void StatusTransferStep(int bytes)
        {
        }

        public virtual void StatusTransferEnd()
        {
        }

        private static string FormatDateTime(DateTime dt)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
        }

        private static string FormatLogMessage(string msg)
        {
            // Each log entry has a timestamp for the beginning of the message. Timestamp tells us
            // the local time that the message listed was sent.
            return FormatDateTime(DateTime.Now) + "  " + msg;
        }

        private string ReplaceNonprintables(string text)
        {
            // While an exception is being reported, log text is passed through unchanged, so
            // logging from inside the report does not call back into the protocol manager.
            if (_inException == 0)
            {
                return _pclMgr.ReplaceNonprintables(text);
            }
            else
            {
                return text;
            }
        }

        #endregion Methods

        #region Event Hooks
        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that a claim number match exists.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_ClaimNumberExists</param>
        public void HookClaimNumberEvent(ClaimNumberEventHandler handler)
        {
            _pclMgr.ClaimNumberExists += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that the DC Object has been uploaded.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_DCObjectUploaded</param>
        public void HookDCObjectUploadEvent(DCObjectUploadedEventHandler handler)
        {
            _pclMgr.DCObjectUploaded += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that the admin assignment object has been uploaded.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_AdminAssignmentUploaded</param>
        public void HookAdimObjectUploadEvent(AdminAssignmentUploadedEventHandler handler)
        {
            _pclMgr.AdminAssignmentUploaded += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that the estimate data has been updated and processed.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_EstimateDataUpdated</param>
        public void HookEstimateDataUpdateEvent(SmartObjectEventHandler handler)
        {
            _pclMgr.EstimateDataUpdateUploaded += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that an XML export is available.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_ExportUploadedXML</param>
        public void HookExportUploadedXMLEvent(ExportUploadedXMLEventHandler handler)
        {
            _pclMgr.ExportUploadedXML += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that the estimate has been uploaded.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_EstimateUploaded</param>
        public void HookEstimateUploadEvent(EstimateUploadedEventHandler handler)
        {
            _pclMgr.EstimateUploaded += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that a WEB feedback has arrived.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_FeedbackUploaded</param>
        public void HookFeedbackUploadEvent(FeedbackUploadedEventHandler handler)
        {
            _pclMgr.FeedbackUploaded += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify that a file has arrived.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_FileUploaded</param>
        public void HookFileUploadEvent(FileUploadedEventHandler handler)
        {
            _pclMgr.FileUploaded += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify when a price list has arrived.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_PriceListUpdated</param>
        public void HookPriceListEvent(PriceListEventHandler handler)
        {
            _pclMgr.PriceListExists += handler;
        }

        /// <summary>
        /// Hook that raises up to the Client
        /// to notify when a PDC postal location update has arrived.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_PostalMatchUpdate</param>
        public void HookPostalMatchUpdateEvent(PostalMatchUpdateEventHandler handler)
        {
            _pclMgr.PostalMatchUpdate += handler;
        }
        /// <summary>
        /// Hook that raises up to the Client
        /// to notify when a PDC postal location SmartObject update has arrived.
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_PostalMatchUpdateSmartObject</param>
        public void HookPostalMatchUpdateSmartObjectEvent(PostalMatchUpdateSmartObjectEventHandler handler)
        {
            _pclMgr.PostalMatchUpdateSmartObject += handler;
        }
        /// <summary>
        /// Hook that raises up to the Client
        /// to notify when a Bulk Upload SmartObject has arrived
        /// </summary>
        /// <param name="handler">Method that will be raised such as Client_SmartObjectDeletable</param>
        public void HookSmartObjectDeletableEvent(AssignmentSmartObjectDeletableEventHandler handler)
        {
            _pclMgr.AssignmentSmartObjectDeletable += handler;
        }
        #endregion Event Hooks

        #region Event Handlers

        // BeginTransfer
        private void Client_BeginTransfer(object sender, TransferEventArgs e)
        {
            InvokeIfNeeded(delegate
                {
                    StatusTransferBegin(e.Send, e.Size);
                });
        }

        private void Client_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            XnLog.WriteLog(LogLevel.Debug, string.Empty);
            // Handlers are detached only when the close is not cancelled, so a cancelled close
            // keeps the protocol events connected.
            if (!e.Cancel && _pclMgr != null)
            {
                _pclMgr.Cleanup();
                _pclMgr.ConnectionStatus -= Client_ConnectionStatus;
                _pclMgr.LogMessage -= Client_LogMessage;
                _pclMgr.ReportException -= Client_ReportException;
                _pclMgr.BeginTransfer -= Client_BeginTransfer;
                _pclMgr.EndTransfer -= Client_EndTransfer;
                _pclMgr.StepTransfer -= Client_StepTransfer;
                _pclMgr.MilUpdateAvailable -= Client_MilUpdateAvailable;
                _pclMgr.ProtocolComplete -= Client_ProtocolComplete;
                _pclMgr.ObjectsWaiting -= Client_ObjectsWaiting;
                _pclMgr.LicenseForm -= Client_LicenseAgreement;
                _pclMgr.PreRegistrationForm -= Client_PreRegistration;
                _pclMgr.RegistrationForm -= Client_RegistrationInfo;
                _pclMgr.CoreMsgYesNoQuestionEqualYes -= Client_CoreMessageYesNoQuestionEqualYes;
                _pclMgr.CoreMsgRetryCancelQuestionEqualRetry -= Client_CoreMessageRetryCancelQuestionEqualRetry;
                _pclMgr.SkipLargeFile -= Client_SkipLargeFile;
            }

            // Registration objects are released even when the protocol manager is null or the
            // close is cancelled.
            if (registrationView != null)
            {
                registrationView.CleanUp();
                registrationPresenter.CleanUpMemory();
                registrationView = null;
            }
        }

        // ConnectionStatus
        private void Client_ConnectionStatus(object sender, ConnectionStatusEventArgs e)
        {
            InvokeIfNeeded(delegate
                {
                    StatusConnect(e.Status);
                });
        }

        // EndTransfer
        private void Client_EndTransfer(object sender, TransferEventArgs e)
        {
            InvokeIfNeeded(delegate
                {
                    StatusTransferEnd();
                });
        }

        private bool Client_LicenseAgreement(object sender, LicenseEventArgs e)
        {
            bool dialogResult = false;

            InvokeIfNeeded(delegate
            {
                LicenseAgreementModel model = new LicenseAgreementModel(e.Directory, CoreState);
                LicenseAgreementPresenter presenter = new LicenseAgreementPresenter(model);
                LicenseAgreementView view = new LicenseAgreementView();
                view.Initialize(presenter);
                view.SetOwner(this);

                view.ShowDialog();
                // Closing the license dialog without a choice counts as declining.
                dialogResult = presenter.DialogResult.GetValueOrDefault();
            });

            return dialogResult;
        }
        #endregion Event Handlers

        #region Properties

        #endregion Properties

        #region Methods

        protected delegate void VoidDelegate();

        /// <summary>
        /// An unknown rate gives "???". The result is never below 2 units: 90000 bytes at 1000
        /// bytes per second is 90 s, shown as 2 minutes; 30 s stays 30 seconds, 1 s becomes 2
        /// seconds.
        /// </summary>
        private static string GetTimeEstimate(int byteCount, int bytesPerSecond)
        {
            if (bytesPerSecond == 0)
            {
                return "???";
            }

            double seconds = (double)byteCount / (double)bytesPerSecond;
            // Thresholds are strict, so exactly 3600 s is shown as 60 minutes and exactly 60 s as
            // 60 seconds.
            if (seconds > 3600) // seconds in an hour
            {
                return string.Format("{0} {1}", Math.Max(2, Math.Round(seconds / 3600, 0)), RS.XACTNET_HOURS);
            }
            else if (seconds > 60) // seconds in a minute
            {
                return string.Format("{0} {1}", Math.Max(2, Math.Round(seconds / 60, 0)), RS.XACTNET_MINUTES);
            }
            else
            {
                return string.Format("{0} {1}", Math.Max(2, Math.Round(seconds, 0)), RS.XACTNET_SECONDS);
            }
        }

        /// <summary>
        /// Returns a size string in KB or MB and provides units in 
        /// next out parameter units.
        /// </summary>
        /// <param name="byteCount">size in bytes</param>
        /// <param name="units">out parameter returns units</param>
        protected static string GetSizeString(int byteCount, out string units)
        {
            string displayString;
            // 1048576 is 1024 squared. For example 1572864 bytes gives 1.5 MB, 1536 bytes gives
            // 1.5 KB, and 1000 bytes stays 1,000 bytes.
            if (byteCount >= 1048576) // MB
            {
                double megabytes = (double)byteCount / 1048576;
                double rounded = Math.Round(megabytes, 1);
                displayString = rounded.ToString("#,##0.0");
                units = Core.Data.Res.RS.SIZE_MEGA_BYTES;
            }
            else if (byteCount >= 1024) // KB
            {
                double kilobytes = (double)byteCount / 1024;
                displayString = Math.Round(kilobytes, 1).ToString("#,##0.0");
                units = Core.Data.Res.RS.SIZE_KILO_BYTES;
            }
            else
            {
                displayString = byteCount.ToString("#,##0");
                units = Core.Data.Res.RS.SIZE_BYTES;
            }

            return (displayString + " " + units);
        }

        private bool Client_SkipLargeFile(object sender, SkipLargeFileEventArgs e)
        {
            // In silent mode large files are always skipped without asking.
            if (Silent)
            {
                return true;
            }

            bool? dialogResult = null;
            InvokeIfNeeded(delegate
            {
                string unused;
                SkipLargeFileModel model = new SkipLargeFileModel(GetSizeString(e.ByteCount, out unused), e.FileType);
                SkipLargeFilePresenter presenter = new SkipLargeFilePresenter(model);
                SkipLargeFileView view = new SkipLargeFileView();
                dialogResult = view.ShowDialog(presenter);
            });

            // Closing the dialog without a choice leaves the result null, which counts as not
            // skipping.
            return dialogResult.HasValue && dialogResult.Value;
        }

        private bool Client_MilUpdateAvailable(object sender, MilUpdateAvailableEventArgs e)
        {
            // In silent mode the update is always accepted without asking.
            if (Silent)
            {
                return true;
            }

            DialogResult dr = DialogResult.Yes;
            InvokeIfNeeded(delegate
            {
                bool yesButtonReturn = true;
                string units;
                bool datapathOverride = Paths.DataPathOverride.Length != 0;
                string question = RS.XACTNET_MIL_UPDATE(CoreState.GenericMILText, GetSizeString(e.ByteCount, out units),
                    GetTimeEstimate(e.ByteCount, e.BytesPerSecond), GetTimeEstimate(e.ByteCount, e.DSLBytesPerSecond));
                question += (datapathOverride) ? RS.XACTNET_SCHEDULE_NOW_QUESTION : RS.XACTNET_SCHEDULE_NOW_OR_LATER_QUESTION;

                UpdateAvailablePresenter presenter = new UpdateAvailablePresenter(new UpdateAvailableModel(question, datapathOverride));
                UpdateAvailableView view = new UpdateAvailableView();
                view.Initialize(presenter);
                // When SecondsUntilSkip is zero no dialog is shown and the result falls through to
                // Cancel, which returns false without launching the timer.
                bool? r = (UpdateAvailablePresenter.SecondsUntilSkip != 0) ? view.ShowDialog() : null;
                bool updateChoice = r.GetValueOrDefault();
                // A null result, from no dialog or from closing it without a choice, becomes
                // Cancel; only an explicit No schedules the update for later.
                if (r != null)
                {
                    if (!updateChoice)
                    {
                        dr = DialogResult.No;
                        return;
                    }
                    else if (updateChoice == yesButtonReturn)
                    {
                        dr = DialogResult.Yes;
                        return;
                    }
                }

                dr = DialogResult.Cancel;
            });

            switch (dr)
            {
                case DialogResult.Yes:
                    return true;

                case DialogResult.No:
                    bool timerFound = false;
                    // The timer window title is localized, so every specific culture's title is
                    // tried until one window is found.
                    foreach (CultureItem cultureItem in SysLang.SpecificCultures.Values)
                    {
                        string byeBye = RC.GetCultureStr("XC_TIMERFORM_NOTIFY_ICON_TEXT", cultureItem.SpecificCulture);
                        IntPtr ptr = User32.FindWindow(null, byeBye);
                        if (ptr != IntPtr.Zero)
                        {
                            // Just in case the window is minimized.
                            User32.ShowWindow(ptr, 9);
                            User32.SetForegroundWindow(ptr);
                            // One running timer window is asked to handle the deferred update
                            // instead of starting a second timer process.
                            User32.SendMessage(ptr, 11025, new IntPtr(1), IntPtr.Zero);
                            timerFound = true;
                            break; // found the timer, no need to continue.
                        }
                    }

                    if (!timerFound)
                    {
                        try
                        {
                            // A failure to start the timer is ignored; declining the update still
                            // returns false.
                            System.Diagnostics.Process process = XWApplications.LaunchTimer(CoreState.UserCode, "/mil /later");
                            User32.AllowSetForegroundWindow(process.Id);
                        }
                        catch
                        {
                        }
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Called when form is initialized.  Triggers connect.
        /// </summary>
        private void Client_Load(object sender, EventArgs e)
        {
            // Unhooked first, because Application.Idle fires repeatedly and the connection must
            // start only once per dialog.
            Application.Idle -= Client_Load;
            if (IsDisposed)
            {
                return;
            }

            bool sendDataCol = _pclMgr.ConnectionParams.SendDataCol;
            // An empty CD key forces the key dialog before the connection starts; the connection
            // starts whatever the dialog's result.
            if (CDKeyDialogModel.GetCDKey(sendDataCol, CoreState.CoreTables).Length == 0)
            {
                // If not set, force the CDKey dialog window
                CDKeyDialogPresenter percentCompletePresenter = new CDKeyDialogPresenter(new CDKeyDialogModel(CoreState, sendDataCol));
                CDKeyDialog view = new CDKeyDialog();
                view.Initialize(percentCompletePresenter);
                view.ShowDialog();
            }

            Start();
        }

        // LogMessage
        private void Client_LogMessage(object sender, LogEventArgs e)
        {
            // Pre-formatted messages are logged as they are; others first have hidden data masked
            // and then nonprintable characters replaced.
            string msg = (e.Formatted) ? e.Message : ReplaceNonprintables(_pclMgr.HideLogData(e.Message));
            Log(e.LogLevel, msg);
        }

        // ProtocolComplete
        private void Client_ProtocolComplete(object sender, EventArgs e)
        {
            InvokeIfNeeded(delegate
                {
                    StatusEnd();
                });
        }

        private void Client_ObjectsWaiting(object sender, ObjectsWaitingEventArgs e)
        {
            InvokeIfNeeded(delegate
                {
                    // A null or empty list shows no message box.
                    if (e.Objects == null || e.Objects.Length <= 0)
                    {
                        return;
                    }

                    string notInstalled = RS.NOT_INSTALLED;

                    // Process profile list
                    ProfileVersionData profileVersionData = new ProfileVersionData();
                    string errorMessage;
                    if (!profileVersionData.Load(CoreState, out errorMessage))
                    {
                        profileVersionData = null;
                    }

                    StringBuilder sb = new StringBuilder();
                    sb.Append(RS.OBJECTS_WAITING);
                    foreach (string p in e.Objects)
                    {
                        // Formatted as: LicenseStyle:Major:Minor:BuildNumber
                        string[] objectParts = p.Split(new char[] { ':' });
                        // Entries that do not split into exactly four parts are skipped without
                        // notice.
                        if (objectParts.Length == 4)
                        {
                            string application = objectParts[0]; // "LicenseStyle"
                            string major = objectParts[1];
                            string minor = objectParts[2];
                            string buildNumber = objectParts[3];

                            string mmrr = VersionData.FormatVersionStoredValue(VersionData.XactNetToJalterelMajor(application), major, false);

                            bool isProfile = false;
                            bool isProfileInstalled = false;
                            if (profileVersionData != null)
                            {
                                StoredList storedList;

                                // Use the first stored version that matches.
                                if (profileVersionData.ActualToStoredVersions.TryGetValue(mmrr, out storedList))
                                {
                                    // When several stored versions map to this actual version, the
                                    // first one is used for the install check and display.
                                    mmrr = storedList[0];
                                }
                                
                                // Using a Profile Install?
                                foreach (SharedProfileRecord sharedProfileRecord in profileVersionData.SharedRecs.Values)
                                {
                                    // The loop stops at the first XA profile with a matching code,
                                    // installed or not, so later records with the same code are
                                    // never checked.
                                    if (sharedProfileRecord.Code == minor && sharedProfileRecord.Application == ApplicationEnum.Jalterel)
                                    {
                                        isProfile = true;
                                        if (CoreState.CoreTables.InstalledProfile.Exists(mmrr, sharedProfileRecord.ID))
                                        {
                                            isProfileInstalled = true;
                                            break;
                                        }
                                        break;
                                    }
                                }
                            }

                            // isProfile is only set when profile data loaded, so
                            // profileVersionData is not null in this branch.
                            if (isProfile)
                            {
                                string profileType = RS.OBJECTS_WAITING_PROFILE(Language.GetTranslatedProfileName(
                                    CoreState.CoreTables.ProfileMethods.GetProfileName(minor)));
                                sb.Append(RS.OBJECTS_WAITING_VERSION(profileVersionData.StoredOrActualToDisplay(mmrr, null), 
                                    (isProfileInstalled == false) ? notInstalled : "", profileType, buildNumber));
                            }
                            else
                            {
                                // Non-profile objects are always reported as not installed.
                                string display = (profileVersionData != null) ? profileVersionData.StoredOrActualToDisplay(mmrr, null) : mmrr;
                                sb.Append(RS.OBJECTS_WAITING_VERSION(display, notInstalled, "", buildNumber));
                            }
                            sb.Append("\n");
                        }
                    }

                    // The warning has no owner, so it is not tied to this form.
                    MessageBoxOld.Warning(null, sb.ToString());
                });
        }

        /// <summary>
        /// This is for when the user is on a cellular network, to allow them to pick a different connection type.
        /// </summary>
        private bool Client_PreRegistration(object sender, PreRegisterEventArgs args)
        {
            bool dialogResult = false;
            InvokeIfNeeded(delegate
                {
                    PreRegistrationModel model = new PreRegistrationModel(args.ManualRegistrationType, args.Address, args.SecurityCode, VelmeRoUtils.IsRegistered(CoreState));
                    PreRegistrationPresenter presenter = new PreRegistrationPresenter(model);

                    PreRegistrationView view = new PreRegistrationView();
                    view.Initialize(presenter);
                    view.ShowDialog();
                    dialogResult = presenter.DialogResult.GetValueOrDefault();

                    // On cancel the address and security code are cleared, while the registration
                    // type is left as passed in.
                    if (dialogResult)
                    {
                        args.Address = presenter.Email;
                        args.ManualRegistrationType = presenter.ManualRegistrationType;
                        args.SecurityCode = presenter.SecurityCode;
                    }
                    else
                    {
                        args.Address = string.Empty;
                        args.SecurityCode = string.Empty;
                    }
                });

            return dialogResult;
        }

        /// <summary>
        /// This is for the First registration process.  It is an extra panel providing more info.
        /// </summary>
        private bool Client_RegistrationInfo(object sender, RegisterEventArgs args)
        {
            bool dialogResult = false;
            InvokeIfNeeded(delegate
                {
                    // The registration view and presenter are reused across prompts in one
                    // connection and released when the form closes.
                    if (registrationView == null)
                    {
                        // The inbox path is passed for both path arguments of the model.
                        string outboxPath = Paths.GetInboxPath(CoreState.Instance);
                        RegistrationModel model = new RegistrationModel(outboxPath, outboxPath, args.Address, CoreState.UserCode, CoreState);
                        registrationPresenter = new RegistrationPresenter(model);

                        registrationView = new RegistrationView();
                        registrationView.Initialize(registrationPresenter);
                    }
                    registrationView.ShowDialog();
                    if (registrationPresenter.DialogResult.GetValueOrDefault())
                    {
                        args.Address = registrationPresenter.Address;
                        dialogResult = true;
                    }
                });

            return dialogResult;
        }

        // ReportException
        private void Client_ReportException(object sender, ExceptionEventArgs e)
        {
            // Counter rather than flag, so nested exception reports keep the pass-through active
            // until the outermost one finishes.
            _inException++;
            try
            {
                InvokeIfNeeded(delegate()
                    {
                        ReportException(e.Exception);
                    });
            }
            finally
            {
                _inException--;
            }
        }

        // StepTransfer
        private void Client_StepTransfer(object sender, TransferEventArgs e)
        {
            InvokeIfNeeded(delegate
                {
                    StatusTransferStep(e.Size);
                });
        }

        /// <summary>
        /// Displays a Yes/No prompt and returns what button the user says yes.
        /// </summary>
        /// <param name="question">string</param>
        /// <param name="defaultButtonIsYes">bool; default button is yes or no</param>
        /// <returns>bool</returns>
        private bool Client_CoreMessageYesNoQuestionEqualYes(string question, bool defaultButtonIsYes)
        {
            // Starts as Yes, so the question counts as answered yes if the delegate does not run.
            DialogResult result = DialogResult.Yes;
            InvokeIfNeeded(delegate()
            {
                BringToFront();
                // The form is hidden during the prompt so the message box is not covered by it,
                // and the finally block shows it again even if the prompt throws.
                Hide();
                try
                {
                    result = MessageBoxOld.YesNoQuestion(this,
                        question,
                        defaultButtonIsYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
                }
                finally
                {
                    Show();
                }
            });
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Displays a Retry/Cancel prompt and returns what button the user says retry.
        /// </summary>
        /// <param name="question">string</param>
        /// <returns>bool - if user clicked yes</returns>
        private bool Client_CoreMessageRetryCancelQuestionEqualRetry(string question)
        {
            // Starts as Retry, so the question counts as answered retry if the delegate does not
            // run.
            DialogResult result = DialogResult.Retry;
            InvokeIfNeeded(delegate()
            {
                BringToFront();
                Hide();
                try
                {
                    result = MessageBoxOld.RetryCancel(this, question,
                        ApplicationData.Silent ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
                }
                finally
                {
                    Show();
                }
            });
            return result == DialogResult.Retry;
        }

        #endregion Methods
    }
}
