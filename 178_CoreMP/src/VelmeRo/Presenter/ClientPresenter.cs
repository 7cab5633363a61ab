namespace Core.MP.VelmeRo.Presenter
{
    using Core.Busi;
    using Core.Busi.VelmeRo;
    using Core.Data;
    using Core.Data.Res;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.MP.VelmeRo.Model;
    using Core.Sys;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Threading;

    /// <summary>
    /// Presenter for a protocol connection dialog; its handlers run on whatever thread ProtocolMgr
    /// raises events from and use InvokeIfNeeded for any UI work.
    /// </summary>
    public class ClientPresenter : PresenterDialog<ClientModel > 
    {
        /// <summary>
        /// Callbacks the view assigns so it can display a dialog presenter modally; each handler
        /// reads the presenter's DialogResult after the call, and most of these fields are checked
        /// for null so an unassigned one just skips the dialog.
        /// </summary>
        public Action<LicenseAgreementPresenter> ShowLicenseAgreement;
        public Action<UpdateAvailablePresenter> ShowUpdateAvailable;
        public Action<CDKeyDialogPresenter> ShowCDKey;
        public Action<PreRegistrationPresenter> ShowPreRegistration;
        public Action<RegistrationPresenter> ShowRegistration;
        /// <summary>
        /// Unlike the Action fields, ShowYesNoMessage and ShowRetryMessage are called without a
        /// null check, so both must be assigned before ProtocolMgr can ask a core question.
        /// </summary>
        public Func<string, DefaultButton, Result> ShowYesNoMessage;
        public Func<string, DefaultButton, Result> ShowRetryMessage;
        public Action<SkipLargeFilePresenter> ShowSkipLargeFile;

            /// <summary>
            /// Dispatcher used to send messages to the UI thread
            /// </summary>
            readonly Dispatcher _uiDispatcher;
            /// <summary>
            /// Records whether the lock was already held when PreShowDialog ran, so PostShowDialog
            /// releases only a lock that this run added.
            /// </summary>
            private bool previouslyLocked;
            /// <summary>
            /// Synchronization with other controls based on the dialog lifecycle
            /// </summary>
            [NotNull]
            private ManualResetEvent FinishedEvent { 
                // The event lives on the model; PreShowDialog resets and waits on it in silent
                // mode, and CloseWindow sets it.
                get { return this._model.FinishedEvent; }
            }

            /// <summary>
            /// Reference to the ProtocolMgr contained within the client
            /// thread. May be null.
            /// </summary>
            [CanBeNull]
            public ProtocolManager ProtocolMgr
            {
                // The constructor subscribes to this manager without a null check, so the model
                // must already supply one when the presenter is built.
                get { return this._model.ProtocolMgr; }
            }
            /// <summary>
            /// Indicate if the process called Exceptions during message display.
            /// </summary>
            int DisplayingException;
            /// <summary>
            /// Backing field for registrationPresenter; Client_RegistrationInfo creates the
            /// presenter on the first request that carries arguments and reuses the same instance
            /// for later requests.
            /// </summary>
            RegistrationPresenter cc=null;

            /// <summary>
            /// Reference to registration windows
            /// </summary>
            [NotNull]
            private RegistrationPresenter registrationPresenter
            {
                get { return cc; }
                [NotNull]set { cc = value; }
            }

            /// <summary>
            /// Do not display messages?
            /// </summary>
            public bool SurpressUI
            {
                // When true, Client_MilUpdateAvailable and Client_SkipLargeFile return true
                // without asking, PreShowDialog shows no lock failure message, and
                // CheckForShutdown marks the shutdown message as already shown.
                get { return this._model.SurpressUI ; }
                set { this._model.SurpressUI  = value; }
            }

            /// <summary>
            /// Get the current user
            /// </summary>
            [NotNull]
            public string User
            {
                get { return this._model.User; }
            }


            /// <summary>
            /// Did we get the connection ownership lock?
            /// </summary>
            internal bool Locked
            {
                // Updated by AddConnectionLock and RemoveConnectionLock to reflect the result of
                // the last lock call.
                get { return this._model.Locked ; }
                set { this._model.Locked = value ; }
            }

            /// <summary>
            /// Did the registration process succeed?
            /// </summary>
            public bool RegistrationSucceeded
            {
                get { return this._model.RegistrationSucceeded ; }
            }

            /// <summary>
            /// List of file types whose current versions are not installed.
            /// </summary>
            [NotNull]
            public List<string> ProfilesToForceToUpdate
            {
                get { return this._model.ProfilesToForceToUpdate ; }
                [NotNull]set { this._model.ProfilesToForceToUpdate  = value; }
            }

            [CanBeNull]
            public SmartObjectLists SmartObjectLists
            {
                get { return this._model.SmartObjectLists ; }
            }

            [NotNull]
            internal ICoreState State
            {
                get { return this._model.State ; }
            }
			/// <summary>
            /// Client Presenter for XNT 
            /// </summary>
            public ClientPresenter([NotNull]ClientModel model) : base(model){
                // In silent mode _uiDispatcher stays null, which makes InvokeIfNeeded run every
                // delegate inline on the calling thread; otherwise the dispatcher of the
                // constructing thread is captured, so the presenter should be built on the UI
                // thread.
                if(!ApplicationData.Silent)
                {
                    // capture the ui dispatcher, so we push things back onto the appropriate thread
                    this._uiDispatcher = Dispatcher.CurrentDispatcher;
                }

                // Each subscription here is removed in CleanUpMemory; removal with a new delegate
                // instance works because delegates with the same target and method compare equal.
                ProtocolMgr.ConnectionStatus += new Core.Busi.VelmeRo.ConnectionStatusEventHandler(Client_ConnectionStatus);
                ProtocolMgr.LogMessage += new Core.Busi.VelmeRo.LogEventHandler(Client_LogMessage);
                ProtocolMgr.ReportException += new Core.Busi.VelmeRo.ExceptionEventHandler(Client_ReportException);
                ProtocolMgr.BeginTransfer += new Core.Busi.VelmeRo.TransferEventHandler(Client_BeginTransfer);
                ProtocolMgr.EndTransfer += new Core.Busi.VelmeRo.TransferEventHandler(Client_EndTransfer);
                ProtocolMgr.StepTransfer += new Core.Busi.VelmeRo.TransferEventHandler(Client_StepTransfer);
                ProtocolMgr.ProtocolComplete += new EventHandler(Client_ProtocolComplete);
                ProtocolMgr.ObjectsWaiting += new ObjectsWaitingEventHandler(Client_ObjectsWaiting);
                ProtocolMgr.LicenseForm += Client_LicenseAgreement;
                ProtocolMgr.PreRegistrationForm += Client_PreRegistration;
                ProtocolMgr.RegistrationForm += Client_RegistrationInfo;
                ProtocolMgr.CoreMsgYesNoQuestionEqualYes += Client_CoreMessageYesNoQuestionEqualYes;
                ProtocolMgr.CoreMsgRetryCancelQuestionEqualRetry += Client_CoreMessageRetryCancelQuestionEqualRetry;
            }

            /// <summary>
            /// Nothing to set up here; all wiring happens in the constructor.
            /// </summary>
            public override void Initialized()
            {
            }

            public override void CleanUpMemory()
            {
                // The base cleanup runs first, then the manager's own Cleanup, and only after that
                // the handlers from the constructor are detached.
                base.CleanUpMemory();
                if (this.ProtocolMgr != null)
                {
                    this.ProtocolMgr.Cleanup();
                    this.ProtocolMgr.ConnectionStatus -= new Core.Busi.VelmeRo.ConnectionStatusEventHandler(Client_ConnectionStatus);
                    this.ProtocolMgr.LogMessage -= new Core.Busi.VelmeRo.LogEventHandler(Client_LogMessage);
                    this.ProtocolMgr.ReportException -= new Core.Busi.VelmeRo.ExceptionEventHandler(Client_ReportException);
                    this.ProtocolMgr.BeginTransfer -= new Core.Busi.VelmeRo.TransferEventHandler(Client_BeginTransfer);
                    this.ProtocolMgr.EndTransfer -= new Core.Busi.VelmeRo.TransferEventHandler(Client_EndTransfer);
                    this.ProtocolMgr.StepTransfer -= new Core.Busi.VelmeRo.TransferEventHandler(Client_StepTransfer);
                    this.ProtocolMgr.ProtocolComplete -= new EventHandler(Client_ProtocolComplete);
                    this.ProtocolMgr.ObjectsWaiting -= new ObjectsWaitingEventHandler(Client_ObjectsWaiting);
                    this.ProtocolMgr.LicenseForm -= Client_LicenseAgreement;
                    this.ProtocolMgr.PreRegistrationForm -= Client_PreRegistration;
                    this.ProtocolMgr.RegistrationForm -= Client_RegistrationInfo;
                    this.ProtocolMgr.CoreMsgYesNoQuestionEqualYes -= Client_CoreMessageYesNoQuestionEqualYes;
                    this.ProtocolMgr.CoreMsgRetryCancelQuestionEqualRetry -= Client_CoreMessageRetryCancelQuestionEqualRetry;
                }
            }

            //----------------------------------------------------------------
            #region Lock ownership
            //----------------------------------------------------------------

            /// <summary>
            /// Get the user name for the connection instance to lock with.
            /// Uses a fixed name, or "ADMIN" followed by the user code for
            /// an administrative connection.
            /// </summary>
            /// <returns></returns>
            [NotNull]
            private string GetLockUser(bool isAdmin)
            {
                // Non-admin connections all use one fixed name, so two of them conflict on the
                // lock; admin connections get a per-user name, for example user code "42" gives
                // "ADMIN42".
                if (!isAdmin)
                {
                    return "XNET_CONNECT";
                }
                else
                {
                    return "ADMIN" + this.State.UserCode;
                }
            }

            /// <summary>
            /// Add a connection lock, defining this instance as the owner.
            /// </summary>
            /// <param name="reason">If false, will be the error message</param>
            /// <returns>True if the lock was added</returns>
            public bool AddConnectionLock(bool isAdmin, [CanBeNull]out string reason)
            {
                string[] users;
                // Requests an exclusive lock on the "XNT" resource under the name from
                // GetLockUser; when it fails, users receives the current holders.
                this.Locked = ((ILocks)this.State.CoreTables.Shared.SharedLocks).Lock(
                    "XNT", this.GetLockUser(isAdmin), LockTypeEnum.Exclusive, null, out users);
                if (!this.Locked)
                {
                    string user=String.Empty ;
                    // Only the first holder is named in the message; with a null or empty list the
                    // message gets an empty name.
                    if ((users != null) && (users.Length > 0))
                        user = users[0];
                    reason = RS.XACTNET_ALREADY_CONNECTED(user);
                    return false;
                }
                reason = null;
                return true;
            }

            /// <summary>
            /// Remove a connection lock, referring to the last one added by AddConnectionLock.
            /// </summary>
            public void RemoveConnectionLock(bool isAdmin)
            {
                // Locked becomes the negation of the Unlock result, so it stays true if the unlock
                // call reports failure.
                this.Locked = !((ILocks)this.State.CoreTables.Shared.SharedLocks).Unlock("XNT", this.GetLockUser(isAdmin));
            }

            #endregion

            /// <summary>
            /// Dispatcher.Invoke is synchronous, so the caller is blocked until the delegate has
            /// run on the UI thread; the handlers below rely on this to read results captured
            /// inside the lambda right after the call.
            /// </summary>
            protected void InvokeIfNeeded([NotNull]VoidDelegate function)
            {
                //If already on UI thread or in silent mode, call function directly
                if(null == _uiDispatcher || _uiDispatcher.CheckAccess())
                {
                    function();
                    return;
                }
                _uiDispatcher.Invoke(DispatcherPriority.Normal, function);
            }

            //----------------------------------------------------------------
            #region Display control
            //----------------------------------------------------------------

            /// <summary>
            /// Invoked before the dialog is actually shown, to set the Cancelled flag if the user bails.
            /// </summary>
            /// <returns></returns>
            public bool? PreShowDialog(bool isAdmin)
            {

                // Returns false when the lock can't be taken, true when the caller should open the
                // window, and null after a silent run has finished.
                this.previouslyLocked = Locked;
                string reason;
                // An existing lock skips AddConnectionLock, so a second run inside a locked
                // session neither fails nor takes a second lock.
                if (!this.previouslyLocked && !this.AddConnectionLock(isAdmin, out reason))
                {
                    // The reason goes into ShutdownInfo with MessageShown cleared, so ShowMessage
                    // will display it once, either now or through a later CheckForShutdown.
                    this.ProtocolMgr.ConnectionResults.ShutdownInfo.Message = reason;
                    this.ProtocolMgr.ConnectionResults.ShutdownInfo.MessageShown = false;
                    if (!this.SurpressUI)
                    {
                        this.ShowMessage(this.ProtocolMgr.ConnectionResults.ShutdownInfo);
                    }
                    return false;
                }
                if (ApplicationData.Silent)
                {
                    // Start dialog processing on a background thread
                    this.FinishedEvent.Reset();
                    this.Start();

                    // Wait for the background thread to finish
                    ManualResetEvent[] waitEvents = { this.FinishedEvent };

                    // Waits without a timeout (-1) until CloseWindow sets FinishedEvent;
                    // exitContext is true and there is only the one handle in the array.
                    WaitHandle.WaitAll(waitEvents, -1, true);
                }
                else
                {
                    return true;//Open window
                }
                // Only the silent path reaches here, after the protocol run has ended.
                return null;
            }

            /// <summary>
            /// Invoked after the dialog is closed, to release the connection lock.
            /// </summary>
            public void PostShowDialog(bool isAdmin)
            {
                // Releases the lock only if PreShowDialog took it. A lock held before the dialog
                // opened, or one PreShowDialog failed to take, is left in place.
                if (!this.previouslyLocked && this.Locked)
                {
                    this.RemoveConnectionLock(isAdmin);
                }
            }

            /// <summary>
            /// Get the standard return value -- true if no exceptions
            /// </summary>
            /// <returns></returns>
            public bool GetShowDialogReturnValue()
            {
                // A pending shutdown returns false before the after-connect delegate runs, so
                // OnAfterConnect is only called for runs that were not shut down.
                if (this.CheckForShutdown()) return false;
                this.ProtocolMgr.ConnectionResults.ConnectionDelegates.OnAfterConnect(this.ProtocolMgr.ConnectionResults);
                if (this.ProtocolMgr != null)
                {
                    // Any exception counted by the manager, or a cancel, turns the result to false
                    // even without a shutdown.
                    if (this.ProtocolMgr.Exceptions > 0 || this.ProtocolMgr.Cancelled)
                        return false;
                }
                return true;
            }

            /// <summary>
            /// With the UI suppressed the message is marked as already shown, so ShowMessage skips
            /// it but the shutdown is still detected and reported to the delegates.
            /// </summary>
            public bool CheckForShutdown()
            {
                // If the UI is surpressed, then clear its message
                if (this.SurpressUI)
                {
                    this.ProtocolMgr.ConnectionResults.ShutdownInfo.MessageShown = true;
                }
                // The ConnectionResults overload is picked here, so OnNeedToShutdown is also
                // raised when a shutdown is found.
                return this.CheckForShutdown(this.ProtocolMgr.ConnectionResults);
            }
            /// <summary>
            /// Returns the Shutdown flag and shows the pending message when it is set; it doesn't
            /// tell the connection delegates.
            /// </summary>
            public bool CheckForShutdown([NotNull]ShutdownInfo shutdownInfo)
            {
                if (shutdownInfo.Shutdown)
                {
                    ShowMessage(shutdownInfo);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Adds the OnNeedToShutdown notification on top of the ShutdownInfo check, passing the
            /// same ShutdownInfo.
            /// </summary>
            public bool CheckForShutdown([NotNull]ConnectionResults connectionResults)
            {
                if (this.CheckForShutdown(connectionResults.ShutdownInfo))
                {
                    connectionResults.ConnectionDelegates.OnNeedToShutdown(connectionResults.ShutdownInfo);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Shows each ShutdownInfo message at most once and skips null or empty messages;
            /// MessageShown is set only after SendWarning returns.
            /// </summary>
            private void ShowMessage([NotNull]ShutdownInfo shutdownInfo)
            {
                if (shutdownInfo.MessageShown) return;
                if (String.IsNullOrEmpty(shutdownInfo.Message)) return;
                this.SendWarning(shutdownInfo.Message);
                shutdownInfo.MessageShown = true;
            }
            /// <summary>
            /// Kick off the protocol process on the client thread
            /// </summary>
            private void Start()
            {
                // The StatusBegin hook runs before the manager starts, so subclasses can prepare
                // status output before any connection events arrive.
                this.StatusBegin();
                this.ProtocolMgr.Start();
            }

            /// <summary>
            /// Setting FinishedEvent first releases a silent PreShowDialog wait; the empty log line
            /// is written before the base closes the window.
            /// </summary>
            public override void CloseWindow()
            {
                // Say we're done
                FinishedEvent.Set();
                XnLog.WriteLog(LogLevel.Message, string.Empty);
                base.CloseWindow();
            }
            #endregion

            /// <summary>
            /// Every line gets the time prefix from FormatLogMessage before it is written to XnLog.
            /// </summary>
            public virtual void Log(LogLevel logLevel,[NotNull]string msg)
            {
                msg = FormatLogMessage(msg);
                XnLog.WriteLog(logLevel, msg);
            }
            /// <summary>
            /// Only the first exception (Exceptions equal to 1) is shown to the user; later ones
            /// are not shown by this method.
            /// </summary>
            public virtual void ReportException( [NotNull] Exception e)
            {

				SocketException socketEx;
				if (this.ProtocolMgr.Exceptions == 1)
                {
                    // A SocketException is shown through RS.WINSOCK_ERROR with its error code; any
                    // other exception shows its Message.
                    socketEx = e as SocketException;
                    string msg =
						(null != socketEx) ?
						RS.WINSOCK_ERROR(socketEx.ErrorCode) :
						e.Message;
                    // When reached through Client_ReportException this already runs on the UI
                    // thread, so InvokeIfNeeded calls SendWarning inline.
                    InvokeIfNeeded(() => this.SendWarning(msg));
                    
                }
            }


            #region Virtual state change triggers
            /// <summary>
            /// Called before connection, at the same time as the specific status begins
            /// </summary>
            public virtual void StatusBegin() { }
            /// <summary>
            /// Called for each change in connection state, from 
            /// disconnected to connected to done to disconnected
            /// </summary>
            /// <param name="status"></param>
            public virtual void StatusConnect(ConnectionStatus status) { }
            /// <summary>
            /// Called after connection, at the same time as the specific status ends
            /// </summary>
            public virtual void StatusEnd() { }


            /// <summary>
            /// Called when a data transfer session is about to 
            /// begin.
            /// </summary>
            /// <param name="send">if true, a send operation</param>
            /// <param name="size">the total size of the transfer</param>
            public virtual void StatusTransferBegin(bool send, int size) { }
            /// <summary>
            /// Called when progress is made on an individual
            /// data transfer
            /// </summary>
            /// <param name="bytes">How many bytes were added to the
            /// progress</param>
            public virtual void StatusTransferStep(int bytes) { }
            /// <summary>
            /// Called when a data transfer session has completed.
            /// </summary>
            public virtual void StatusTransferEnd() { }
            #endregion


            #region Static utility methods
            [NotNull]
            internal static string FormatDateTime(DateTime dt)
            {
                // Formats time of day only, with zero padding; for example 9:05:03 and 7 ms gives
                // "09:05:03.007".
                return String.Format(
                    "{0:D2}:{1:D2}:{2:D2}.{3:D3}",
                    dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            }
            [NotNull]
            internal static string FormatLogMessage([NotNull]string msg)
            {
                // Uses local time, separated from the message by two spaces.
                return FormatDateTime(DateTime.Now) + "  " + msg;
            }

            /// <summary>
            /// Indicate that we are doing exception handling, so we need to bypass some
            /// of the standard filtering when writing out messages.
            /// </summary>
            /// <param name="text"></param>
            /// <returns></returns>
            [NotNull]
            internal string ReplaceNonprintables([NotNull]string text)
            {
                // While Client_ReportException has DisplayingException raised, text is returned
                // unchanged instead of going through ProtocolMgr's replacement.
                if (DisplayingException == 0)
                {
                    return this.ProtocolMgr.ReplaceNonprintables(text);
                }
                else
                {
                    return text;
                }
            }
            #endregion

            #region New callback/delegate implementation

            /// <summary>
            /// These Hook methods add caller handlers straight onto ProtocolMgr events, so the
            /// handlers run on whatever thread the manager raises them from and are not passed
            /// through the dispatcher; CleanUpMemory removes only the constructor's handlers.
            /// </summary>
            public void HookClaimNumberEvent([NotNull]ClaimNumberEventHandler handler)
            {
                ProtocolMgr.ClaimNumberExists += handler;
            }


            public void HookDCObjectUploadEvent([NotNull]DCObjectUploadedEventHandler handler)
            {
                ProtocolMgr.DCObjectUploaded += handler;
            }

            public void HookAdimObjectUploadEvent([NotNull]AdminAssignmentUploadedEventHandler handler)
            {
                ProtocolMgr.AdminAssignmentUploaded += handler;
            }

            public void HookEstimateDataUpdateEvent([NotNull]SmartObjectEventHandler handler)
            {
                ProtocolMgr.EstimateDataUpdateUploaded += handler;
            }

            public void HookExportUploadedXMLEvent([NotNull]ExportUploadedXMLEventHandler handler)
            {
                ProtocolMgr.ExportUploadedXML += handler;
            }

            public void HookEstimateUploadEvent([NotNull]EstimateUploadedEventHandler handler)
            {
                ProtocolMgr.EstimateUploaded += handler;
            }

            public void HookFeedbackUploadEvent([NotNull]FeedbackUploadedEventHandler handler)
            {
                ProtocolMgr.FeedbackUploaded += handler;
            }

            public void HookFileUploadEvent([NotNull]FileUploadedEventHandler handler)
            {
                ProtocolMgr.FileUploaded += handler;
            }

            public void HookPriceListEvent([NotNull]PriceListEventHandler handler)
            {
                ProtocolMgr.PriceListExists += handler;
            }

            public void HookPostalMatchUpdateEvent([NotNull]PostalMatchUpdateEventHandler handler)
            {
                ProtocolMgr.PostalMatchUpdate += handler;
            }

            public void HookPostalMatchUpdateSmartObjectEvent([NotNull]PostalMatchUpdateSmartObjectEventHandler handler)
            {
                ProtocolMgr.PostalMatchUpdateSmartObject += handler;
            }

            public void HookSmartObjectDeletableEvent([NotNull]AssignmentSmartObjectDeletableEventHandler handler)
            {
                ProtocolMgr.AssignmentSmartObjectDeletable += handler;
            }
            #endregion

            #region Event implementations/overloads
            private void Client_BeginTransfer(
                [CanBeNull]object sender,
                [NotNull]TransferEventArgs e)
            {
                // Transfer start is passed to the StatusTransferBegin hook on the UI thread with
                // the direction flag and total size.
                VoidDelegate vd = () => this.StatusTransferBegin(e.Send, e.Size);
                InvokeIfNeeded(vd);
             }
            private void Client_ConnectionStatus(
                [CanBeNull]object sender,
                [NotNull]ConnectionStatusEventArgs e)
            {
                // Each connection state change goes to StatusConnect on the UI thread.
                VoidDelegate vd = () => this.StatusConnect(e.Status);
                InvokeIfNeeded(vd);
            }
            private void Client_EndTransfer(
                [CanBeNull]object sender,
                [CanBeNull]TransferEventArgs e)
            {
                // The event arguments are not used, so a null e still ends the transfer status.
                VoidDelegate vd = this.StatusTransferEnd;
                InvokeIfNeeded(vd);
            }
            /// <summary>
            /// Returns false without showing anything when e is null; otherwise the license dialog
            /// is built and shown on the UI thread.
            /// </summary>
            private bool Client_LicenseAgreement(
                [CanBeNull]object sender,
                [CanBeNull]LicenseEventArgs e)
            {
                VoidDelegate vd = null;
                bool accepted = false;
                if (e != null)
                {
                    if (vd == null)
                        vd = () =>
                        {
                            LicenseAgreementModel model = new LicenseAgreementModel(e.Directory, State);
                            LicenseAgreementPresenter licenseAgreementPresenter = new LicenseAgreementPresenter(model);
                            var showLicenseAgreement = ShowLicenseAgreement;
                            if (showLicenseAgreement != null) showLicenseAgreement(licenseAgreementPresenter);
                            // Only an explicit true counts as acceptance; false or null both
                            // decline, and the presenter is cleaned up before the handler returns.
                            accepted = licenseAgreementPresenter.DialogResult == true;
                            licenseAgreementPresenter.CleanUpMemory();
                        };
                    InvokeIfNeeded(vd);
                }
                return accepted;
            }
            [NotNull]
            private static string GetTimeEstimate(int byteCount, int bytesPerSecond)
            {
                // A zero rate gives "???" to avoid dividing by zero.
                if (bytesPerSecond == 0) return "???";
                // Picks hours above 3600 s, minutes above 60 s, else seconds, and never shows less
                // than 2 of a unit; for example 5,000,000 bytes at 1000 B/s is 5000 s, 1.39 hours
                // rounds to 1 and is raised to "2" hours.
                double seconds = (double)byteCount / (double)bytesPerSecond;
                if (seconds > 3600)
                {
                    return String.Format("{0} {1}",
                        Math.Max(2, Math.Round(seconds / 3600, 0)),
                        RS.XACTNET_HOURS);
                }
                else if (seconds > 60)
                {
                    // Math.Round with no mode rounds a midpoint to even, so 150 s gives 2.5
                    // minutes, which rounds to 2.
                    return String.Format("{0} {1}",
                        Math.Max(2, Math.Round(seconds / 60, 0)),
                        RS.XACTNET_MINUTES);
                }
                else
                {
                    return String.Format("{0} {1}",
                        Math.Max(2, Math.Round(seconds, 0)),
                        RS.XACTNET_SECONDS);
                }
            }
            [NotNull]
            protected static string GetSizeString(int byteCount,
                [NotNull]out string units)
            {
                string size;
				double megaBytes, kiloBytes;
                // Uses 1024-based units with one decimal place above a kilobyte; for example
                // 1,572,864 bytes gives "1.5" with the megabyte text, 2048 gives "2.0" kilobytes,
                // and 500 gives "500" bytes.
                if (byteCount >= (1024 * 1024))
                {
                    megaBytes = (double)byteCount / (1024 * 1024);
                    double roundeMegaBytes = Math.Round(megaBytes, 1);
                    // The "#,##0.0" pattern uses the current culture's group and decimal
                    // separators.
                    size = roundeMegaBytes.ToString("#,##0.0");
                    units = RS.SIZE_MEGA_BYTES;
                }
                else if (byteCount >= 1024)
                {
                    kiloBytes = (double)byteCount / (1024);
                    size = (Math.Round(kiloBytes, 1)).ToString("#,##0.0");
                    units = RS.SIZE_KILO_BYTES;
                }
                else
                {
                    size = byteCount.ToString("#,##0");
                    units = RS.SIZE_BYTES;
                }
                // Returns the number and unit together, while units also hands the unit text back
                // on its own.
                return (size + " " + units);
            }

            public bool Client_MilUpdateAvailable(
                [CanBeNull] object sender,
                [NotNull] MilUpdateAvailableEventArgs e,
                [CanBeNull] VoidDelegate clientMilUpdateAvailUser32Piece)
            {
                // With the UI suppressed the update counts as accepted without asking.
                if (SurpressUI)
                {
                    return true;
                }
                bool? updateAccepted=null; ;
                InvokeIfNeeded(
                    () =>
                    {
                        string units;
                        // A nonempty DataPathOverride selects the "schedule now" question instead
                        // of "now or later" and is also passed to the model.
                        bool load = Paths.DataPathOverride.Length != 0;
                        string msg = RS.XACTNET_MIL_UPDATE(State.GenericMILText,
                            GetSizeString(e.ByteCount, out units),
                            GetTimeEstimate(e.ByteCount, e.BytesPerSecond),
                            GetTimeEstimate(e.ByteCount, e.DSLBytesPerSecond));
                        msg += load ?
                            RS.XACTNET_SCHEDULE_NOW_QUESTION :
                            RS.XACTNET_SCHEDULE_NOW_OR_LATER_QUESTION;

                        UpdateAvailablePresenter updateAvailablePresenter =
                                new UpdateAvailablePresenter(new UpdateAvailableModel(msg, load));
                        // The dialog is shown only when UpdateAvailablePresenter.SecondsUntilSkip
                        // is 0; otherwise DialogResult is read from a presenter that was never
                        // shown.
                        if (0 == UpdateAvailablePresenter.SecondsUntilSkip)
                        {
                            var showUpdateAvailable = ShowUpdateAvailable;
                            if (showUpdateAvailable != null) showUpdateAvailable(updateAvailablePresenter);
                        }
                        updateAccepted = updateAvailablePresenter.DialogResult;
                        updateAvailablePresenter.CleanUpMemory();
                    });
                // true accepts; false runs the optional callback and then declines; null declines
                // without running the callback.
                if(updateAccepted.HasValue)
                {
                    if (updateAccepted == true)
                        return true;
                    else
                    {
                        if (clientMilUpdateAvailUser32Piece != null)
                        {
                            clientMilUpdateAvailUser32Piece();
                        }
                        return false;
                    }
                }
                return false;
            }

            public bool Client_SkipLargeFile(
                object sender,
                SkipLargeFileEventArgs e)
            {
                // With the UI suppressed, large files are skipped without asking.
                if (SurpressUI)
                {
                    return true;
                }

                bool? skipFile=null; 
                InvokeIfNeeded(
                    () =>
                    {
                        string units;
                        SkipLargeFileModel slfmodel = new SkipLargeFileModel(GetSizeString(e.ByteCount, out units), e.FileType);
                        SkipLargeFilePresenter SkipLargeFilePresenter = new SkipLargeFilePresenter(slfmodel);

                        var showSkipLargeFile = ShowSkipLargeFile;
                        if (showSkipLargeFile != null) showSkipLargeFile(SkipLargeFilePresenter);

                        skipFile = SkipLargeFilePresenter.DialogResult;
                        SkipLargeFilePresenter.CleanUpMemory();
                    });

                // if they clicked ok, skip the file.
                // if they clicked cancel, download the file
                return (skipFile.HasValue && skipFile.Value);
            }

            public void Client_Load([CanBeNull]object sender, [CanBeNull]EventArgs e)
            {
                // Once MemoryCleaned is set, a late Load neither prompts nor starts the protocol.
                if(!MemoryCleaned)
                {
                    // Ask for the CD Key, if needed
                    bool sendDataCol = this.ProtocolMgr.ConnectionParams.SendDataCol;
                    // The CD key dialog appears only when GetCDKey returns an empty key; the
                    // protocol then starts whether or not a key was entered.
                    if (CDKeyDialogModel.GetCDKey(sendDataCol, this.State.CoreTables).Length == 0)
                    {
                        CDKeyDialogPresenter cdKeyDialogPresenter = new CDKeyDialogPresenter(new CDKeyDialogModel(this.State, sendDataCol));
                        var showCDKey = ShowCDKey;
                        if (showCDKey != null) showCDKey(cdKeyDialogPresenter);
                        cdKeyDialogPresenter.CleanUpMemory();
                    }

                    this.Start();
                }
            }
            private void Client_LogMessage(
                [CanBeNull]object sender,
                [CanBeNull]LogEventArgs e)
            {
                if(null != e)
                {
                    // Preformatted messages are logged unchanged; others first go through
                    // ProtocolMgr.HideLogData and then ReplaceNonprintables before being written.
                    if (e.Formatted)
                    {
                        this.Log(e.LogLevel, e.Message);
                        return;
                    }
                
                    this.Log(e.LogLevel, this.ReplaceNonprintables( this.ProtocolMgr.HideLogData(e.Message)));
                }
            }
            private void Client_ProtocolComplete(
                [CanBeNull]object sender,
                [CanBeNull]EventArgs e)
            {
                // Protocol completion ends the status display through StatusEnd on the UI thread.
                VoidDelegate vd = this.StatusEnd;
                InvokeIfNeeded(vd);
            }
            private void Client_ObjectsWaiting(
                [CanBeNull]Object sender,
                [CanBeNull]ObjectsWaitingEventArgs e)
            {
                VoidDelegate vd = () =>
                                      {
                                          // Null arguments or an empty object list produce no
                                          // warning at all.
                                          if (null == e ||
                                              null == e.Objects ||
                                              0 == e.Objects.Length) return;
                                          string installAdvice = RS.NOT_INSTALLED;
                                          ProfileVersionData profileVersionData = new ProfileVersionData();
                                          string message;
                                          // If the profile version data can't load, its message is
                                          // shown in place of the objects list.
                                          if( !profileVersionData.Load(this.State, out message))
                                          {
                                              this.SendWarning(message);
                                              return;
                                          }
                                          StringBuilder msgBuilder = new StringBuilder();
                                          msgBuilder.Append(RS.OBJECTS_WAITING);
                                          string[] items;
                                          string fileType, ccNum, managingCode, vers;
                                          string actualVers, fileTypeDesc;
                                          StoredList fileVers;
                                          bool missingFromSharedData, missingFromCCProfiles;
                                          string profileName;

                                          foreach (string item in e.Objects)
                                          {
                                              // Each entry must split on ':' into exactly four
                                              // parts, taken as file type, ccNum, managing code
                                              // and version; for example "x:y:z" has three parts
                                              // and is skipped.
                                              items = item.Split(':');
                                              if (items.Length != 4) continue;
                                              fileType = items[0];
                                              ccNum = items[1];
                                              managingCode = items[2];
                                              vers = items[3];
                                              // Builds the version key from the file type and
                                              // ccNum, then swaps in the first stored value when
                                              // ActualToStoredVersions has a mapping for it.
                                              actualVers = VersionData.FormatVersionStoredValue(VersionData.XactNetToJalterelMajor(fileType), ccNum, false);
                                              if( profileVersionData.ActualToStoredVersions.TryGetValue(actualVers, out fileVers))
                                              {
                                                  actualVers = fileVers[0];
                                              }

                                              missingFromSharedData = false;
                                              missingFromCCProfiles = false;
                                              // missingFromSharedData becomes true when a Jalterel
                                              // shared record with the managing code is found, and
                                              // missingFromCCProfiles becomes true when that
                                              // version is installed for that record; only the
                                              // first matching record is checked.
                                              foreach(SharedProfileRecord sharedProfileRecord in profileVersionData.SharedRecs.Values)
                                              {
                                                  if(sharedProfileRecord.Code== managingCode && sharedProfileRecord.Application == ApplicationEnum.Jalterel )
                                                  {
                                                      missingFromSharedData = true ;
                                                      if(this.State.CoreTables.InstalledProfile.Exists(actualVers, sharedProfileRecord.ID ) )
                                                      {
                                                          missingFromCCProfiles = true;
                                                      }
                                                      break;
                                                  }
                                              }
                                              // With no matching shared record the profile
                                              // description stays empty.
                                              if (!missingFromSharedData)
                                              {
                                                  // managing profile is unknown in the shared data.
                                                  // this is probably due to a failed profile conversion
                                                  fileTypeDesc = String.Empty;
                                              }
                                              else
                                              {
                                                  profileName = Language.GetTranslatedProfileName(this.State.CoreTables.ProfileMethods.GetProfileName(managingCode));
                                                  fileTypeDesc = RS.OBJECTS_WAITING_PROFILE(profileName);
                                              }
                                              // The not-installed advice is added only when
                                              // missingFromCCProfiles is false, that is, when no
                                              // installed entry was found for the version.
                                              msgBuilder.Append(RS.OBJECTS_WAITING_VERSION(profileVersionData.StoredOrActualToDisplay(actualVers, null), missingFromCCProfiles?"":installAdvice, fileTypeDesc, vers));
                                              msgBuilder.Append("\n");

                                          }
                                          // All entries go into one warning, one line per entry.
                                          this.SendWarning(msgBuilder.ToString());
                                      };
                InvokeIfNeeded(vd);
            }

            private bool Client_PreRegistration([CanBeNull]object sender, [CanBeNull]PreRegisterEventArgs args)
            {
                // Returns false when args is null; otherwise the result is the dialog's
                // DialogResult, read after the synchronous invoke.
                bool result = false;
                VoidDelegate vd = () =>
                {
                    if (null != args)
                    {
                        PreRegistrationModel preRegModel = new PreRegistrationModel(args.ManualRegistrationType, args.Address, args.SecurityCode, VelmeRoUtils.IsRegistered(State));
                        PreRegistrationPresenter preRegistrationPresenter = new PreRegistrationPresenter(preRegModel);
                        var showPreRegistration = ShowPreRegistration;
                        if (showPreRegistration != null) showPreRegistration(preRegistrationPresenter);
                        
                        result = preRegistrationPresenter.DialogResult == true;
                        //if form is okay, set email to result email
                        if (result)
                        {
                            // On acceptance the dialog's values are written back into args, which
                            // is how the caller receives them.
                            args.Address = preRegistrationPresenter.Email;
                            args.ManualRegistrationType = preRegistrationPresenter.ManualRegistrationType;
                            args.SecurityCode = preRegistrationPresenter.SecurityCode;
                        }
                        else
                        {
                            // On decline Address and SecurityCode are cleared, but
                            // ManualRegistrationType keeps its incoming value.
                            args.Address = String.Empty;
                            args.SecurityCode = String.Empty;
                        }
                    }
                };
                this.InvokeIfNeeded(vd);
                return result;
            }

            private bool Client_RegistrationInfo([CanBeNull]object sender, [CanBeNull]RegisterEventArgs args)
            {
                bool result = false;
                this.InvokeIfNeeded( () => 
                                     {
                                         // The presenter is built once, from the first request
                                         // that has args, and reused afterward, so args.Address
                                         // goes into the model only on that first call.
                                         if (null == this.registrationPresenter)
                                         {
                                             if (null != args)
                                             {
                                                 string dir = Paths.GetInboxPath(this.State.Instance);
                                                 RegistrationModel registrationModel = 
                                                                    new RegistrationModel(dir, dir, args.Address, this.State.UserCode, State );
                                                 registrationPresenter = new RegistrationPresenter(registrationModel);
                                             }
                                         }
                                         var showRegistration = ShowRegistration;
                                         if (showRegistration != null) showRegistration(this.registrationPresenter);
                                         
                                         result = this.registrationPresenter.DialogResult == true;
                                         // The dialog's address is copied back to args only on
                                         // acceptance, and only when args was given.
                                         if (result && null != args)
                                         {
                                             args.Address = this.registrationPresenter.Address;
                                         }
                                     });
                return result;
            }

            private void Client_ReportException(
                [CanBeNull]object sender,
                [CanBeNull]ExceptionEventArgs e)
            {
                VoidDelegate vd = null;
                // The counter stays raised for the whole synchronous invoke, so while
                // ReportException runs on the UI thread, ReplaceNonprintables passes text through
                // unchanged.
                this.DisplayingException += 1;
                try
                {
                    if (null != e)
                    {
                        if (null == vd)
                            vd = () => this.ReportException(e.Exception);
                        InvokeIfNeeded(vd);
                    }
                }
                finally
                {
                    // Decremented in finally so a throw from ReportException doesn't leave the
                    // counter raised.
                    this.DisplayingException -= 1;
                }
            }
            private void Client_StepTransfer(
                [CanBeNull]object sender,
                [CanBeNull]TransferEventArgs e)
            {
                VoidDelegate vd = null;
                if (null != e)
                {
                    if (null == vd)
                        vd = () => this.StatusTransferStep(e.Size);
                    this.InvokeIfNeeded(vd);
                }
            }
            private bool Client_CoreMessageYesNoQuestionEqualYes( 
                [NotNull]string question, // Ths Question being displayed
                bool defaultButtonIsYes) // When true, the default display button is Yes
            {
                Result result = Result.Yes;
                VoidDelegate vd = () =>
                                      {
                                          // defaultButtonIsYes selects Button2 when true and
                                          // Button3 when false.
                                          result = ShowYesNoMessage(question, defaultButtonIsYes?DefaultButton.Button2:DefaultButton.Button3);
                                      };
                InvokeIfNeeded(vd);
                
                // Returns true only when the shown message reports Yes.
                return result == Result.Yes;
            }
            private bool Client_CoreMessageRetryCancelQuestionEqualRetry( 
                [NotNull]string question) 
            {

                Result result = Result.Retry;
                VoidDelegate vd = () =>
                {
                    // Silent mode uses Button3 as the default and interactive mode Button2; the
                    // result is true only for Retry.
                    result = ShowRetryMessage(question, ApplicationData.Silent ? DefaultButton.Button3 : DefaultButton.Button2);
                };
                InvokeIfNeeded(vd);
                
                return result == Result.Retry ;
            }
            #endregion

    }
}
