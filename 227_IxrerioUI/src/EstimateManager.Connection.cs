/*
 * Decides, when an estimate is opened, whether the XactNet connect interval has run long enough to
 * require a connection, and tracks the estimate writer windows that are open. ValidateConnection
 * reads the stored last connection and interval and asks NeedConnectionValidation for a warning
 * level. From that it either starts a background connect through StartConnectionThread, shows the
 * required connection dialog, or lets things go on. A background connect puts AfterConnectFunction
 * into the connection delegates and keeps the original delegate in the static
 * _validateConnectionParams; when the connect ends, the original is put back and validation runs
 * again without threading. OpenEstimateWriter uses the shared OpenedWriters list under
 * _openedThreadWritersMutex so that each profile and project code gets one writer window.
 */
namespace Ixrerio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using Core.Busi.XactNet;
    using Core.Busi.VelmeRo;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;
    using Core.Interface.IDatabase;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.EW.Model;
    using Ixrerio.MP.EW.Presenter;
    using Ixrerio.MP.Proj.Presenter.DataTransfer;
    using Ixrerio.UI.DataTransfer;
    using Ixrerio.UI.EW;
    using Ixrerio.UI.EWD;
    using Ixrerio.UI.Writer;
    using Core.Busi;
    using Core.MP.Model;
    using Core.MP.XactNet.Model;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;

    public partial class EstimateManager : IEstimateManager, IDisposable
    {
        /// <summary>
        /// Returns false only when the workflow options config can't be read or the required
        /// connection dialog is accepted; in both cases any shutdownInfo is marked with a reason
        /// and no restart. Every other path returns true, including a started background connect.
        /// </summary>
        private static bool ValidateConnection([NotNull] IXm8State xm8State, XnetConnectResults xnetConnectResults, bool allowThreading, UIElement parent)
        {
            // Mobile work order companies and installs without XactNet never need the check.
            if (xm8State.CompanyType == CompanyTypeEnum.MobileWorkOrder || !xm8State.IsAvailable(AvailableEnum.XactNet))
                return true;
            // shutdownInfo stays null when there are no connect results, and then the shutdown
            // marking below is skipped.
            ShutdownInfo shutdownInfo = xnetConnectResults == null ? null : xnetConnectResults.SOResults.ConnectionResults.ShutdownInfo;

            ConfigDoc xactNetWorkflowOptionsDoc;
            // Without the workflow options doc there is no last connection or interval to test, so
            // this is treated as a user cancel.
            if (!xm8State.CoreTables.Config.Get(out xactNetWorkflowOptionsDoc))
            {
                if (shutdownInfo != null)
                {
                    shutdownInfo.SetShutdown(ShutdownReason.UserCanceled);
                    shutdownInfo.Restart = false;
                    shutdownInfo.MessageShown = false;
                }
                return false;
            }

            bool doingConnection;
            var now = new XWDateTime(true, SaveFormat.ZuluXml);
            // CanConnect, IsRegistered and ShowConnectionWarning are passed in as delegates, which
            // keeps the level logic in NeedConnectionValidation apart from the ini, ping and UI
            // calls.
            bool needConnectionValidation = NeedConnectionValidation(allowThreading, now,
                xactNetWorkflowOptionsDoc.LastConnection, xactNetWorkflowOptionsDoc.ConnectInterval, xm8State, CanConnect,
                XactNetUtils.IsRegistered, ShowConnectionWarning, out doingConnection);
            // When a thread is wanted and DoConnect starts, the rest of the check moves to
            // AfterConnectFunction. If the start fails, needConnectionValidation still decides.
            if (doingConnection && StartConnectionThread(xm8State, xnetConnectResults, parent))
                return true;

            if (!needConnectionValidation)
                return true;
            // The dialog model starts in AutoConnectWorkflow style; the style it holds after the
            // dialog closes picks the shutdown reason below.
            var model = new RequiredConnectionDialogModel(xm8State,  RequiredConnectionStyleEnum.AutoConnectWorkflow, xnetConnectResults);
            var requiredConnectionDialog = new RequiredConnectionDialogPresenter(model);
            var requiredConnectionView = new RequiredConnectionDialogView();
            requiredConnectionView.SetOwnerControl(parent);
            requiredConnectionView.Initialize(requiredConnectionDialog);
            ShutdownReason reason;
            // Only an accepted dialog stops here; closing or cancelling it returns true.
            if (requiredConnectionView.ShowDialog() == true)
            {
                reason = ShutdownReason.UserCanceled;
                // Any style not listed keeps UserCanceled. For example, a dialog ending in
                // RetryError gives ClientConnecting.
                switch (model.Style)
                {
                    case RequiredConnectionStyleEnum.ContinueConnecting:
                    case RequiredConnectionStyleEnum.OkConnected:
                    case RequiredConnectionStyleEnum.RetryNoConnection:
                    case RequiredConnectionStyleEnum.RetryError:
                        reason = ShutdownReason.ClientConnecting;
                        break;
                    case RequiredConnectionStyleEnum.ConnectNow:
                        reason = ShutdownReason.UserCanceled;
                        break;
                    case RequiredConnectionStyleEnum.AutoConnectWorkflow:
                        reason = ShutdownReason.XactNetDataOptionsDisplayed;
                        break;
                }
                if (shutdownInfo != null)
                {
                    shutdownInfo.SetShutdown(reason);
                    shutdownInfo.Restart = false;
                    shutdownInfo.MessageShown = true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the owner, state and connect results in the static _validateConnectionParams,
        /// which also saves the current AfterConnectFunction so it can be put back later. Returns
        /// true only when connect results exist and XactNetConnect.DoConnect reports success.
        /// </summary>
        private static bool StartConnectionThread([NotNull] IXm8State xm8State, XnetConnectResults xnetConnectResults, UIElement parent)
        {
            _validateConnectionParams = new ValidateConnectionParams(parent, xm8State, xnetConnectResults);
            if (xnetConnectResults != null)
            {
                // The connect registers, skips inventory, both uploads and downloads, covers every
                // outbox flag, and uses the command center client style.
                const LicenseStyleEnum licenseStyle = LicenseStyleEnum.AutoUpdateWorkflow;
                var connectParams = new ConnectParams(
                    new ConnectionParams(
                        new ProtocolParams(licenseStyle, RegisterStyleEnum.Register, InventoryStyleEnum.Skip,
                                           UploadDownloadStyleEnum.Both),
                        OutboxFlagEnum.All, RequestForUsersEnum.ConnectIfNoOutbox, Core.Interface.ITables.SmartObjectTypeEnum.None, ""),
                    Core.MP.VelmeRo.Model.ClientStyleEnum.CommandCenter, true, true);
                // This must follow the creation of _validateConnectionParams above; otherwise the
                // delegate saved there would already be this method.
                xnetConnectResults.ConnectionDelegates.AfterConnectFunction = AfterConnectFunction;
                // parent must be a UIWindowBase here, since any other UIElement makes this cast
                // throw InvalidCastException.
                if (XactNetConnect.DoConnect((UIWindowBase)parent, xm8State, connectParams, xnetConnectResults))
                    return true;
            }
            return false;
        }
       
        /// <summary>
        /// Runs when the background connect ends. It first restores the original after-connect
        /// delegate. Then, unless the connection is shutting down, it repeats ValidateConnection
        /// with threading off, so no second connect thread starts and the dialog can appear if it
        /// is still needed.
        /// </summary>
        private static void AfterConnectFunction(ConnectionResults connectionResults)
        {
            if (_validateConnectionParams != null)
            {
                _validateConnectionParams.RestoreOriginalValues();
                if (connectionResults != null && connectionResults.ShuttingDown)
                    return;

                ValidateConnection(_validateConnectionParams.Xm8State, _validateConnectionParams.XnetConnectResults, false, _validateConnectionParams.Owner);
            }
            // Reached when no params were stored or the connection isn't shutting down. It
            // forwards to the restored delegate and skips it while it is still this method, so the
            // call does not recurse.
            if (connectionResults != null && connectionResults.ConnectionDelegates.AfterConnectFunction != AfterConnectFunction)
                connectionResults.ConnectionDelegates.AfterConnectFunction(connectionResults);
        }

        /// <summary>
        /// Maps the days since the last connection, as a fraction of connectInterval, to a warning
        /// level: below 0 gives 0, below a third gives 1, below two thirds gives 2, below 1 gives
        /// 3, and anything else gives 4. Returns whether the required connection dialog is wanted.
        /// Sets startThread when a connect is possible, threading is allowed and the install is
        /// registered.
        /// </summary>
        private static bool NeedConnectionValidation(bool allowThreading, XWDateTime now, XWDateTime lastConnection,
            int connectInterval, IXm8State xm8State, CanConnectHandler canConnectFunction, IsRegisteredHandler isRegisteredFunction,
            ShowConnectionWarningHandler showWarningFunction, out bool startThread)
        {
            startThread = false;

            // A zero or negative interval turns the check off entirely and never starts a thread.
            if (connectInterval <= 0)
                return false;

            double elapsedDays = now.Subtract(lastConnection).TotalDays;
            // With an interval of 30 and 25 elapsed days, the fraction is about 0.83, which gives
            // level 3.
            double connectIntervalPercent = (connectInterval == 0) ? 1.0 : elapsedDays/connectInterval;
            int warningLevel;
            if (SysMathExt.LT(connectIntervalPercent, 0.0))
                warningLevel = 0;
            else if (SysMathExt.LT(connectIntervalPercent, 1.0/3.0))
                warningLevel = 1;
            else if (SysMathExt.LT(connectIntervalPercent, 2.0/3.0))
                warningLevel = 2;
            else if (SysMathExt.LT(connectIntervalPercent, 1.0))
                warningLevel = 3;
            else
                warningLevel = 4;

            // Level 1, for example 5 of 30 days, is early enough that nothing happens, not even a
            // connect thread.
            if (warningLevel == 1)
                return false;

            bool canConnect = canConnectFunction != null && canConnectFunction(xm8State);

            if (canConnect == false)
            {
                // When no connect is possible, level 3 means a warning with the due date (last
                // connection plus the interval) and no dialog. Levels 0, 2 and 4 fall through.
                if (warningLevel == 3)
                {
                    if (showWarningFunction != null)
                        showWarningFunction(xm8State, now, lastConnection.AddDays(connectInterval));
                    return false;
                }
            }
            else
            {
                bool isRegistered = isRegisteredFunction != null && isRegisteredFunction(xm8State);

                // startThread can be set at every level except 1, including level 2.
                if (allowThreading && isRegistered)
                    startThread = true;
            }

            // Level 2 never asks for the dialog. Levels 0 and 4 always do, and level 3 does only
            // when a connect is possible. For example, 40 of 30 days gives level 4 and true even
            // when no host answers.
            return warningLevel != 2;
        }

        internal delegate bool CanConnectHandler(IXm8State xm8State);

        internal delegate bool IsRegisteredHandler(IXm8State xm8State);

        internal delegate void ShowConnectionWarningHandler(IXm8State xm8State, XWDateTime now, XWDateTime connectBy);

        /// <summary>
        /// Shows the connect-soon message unless it is suppressed. When no instance settings record
        /// exists, a new InstanceSettingsDoc is used for the comparison.
        /// </summary>
        private static void ShowConnectionWarning(IXm8State xm8State, XWDateTime now, XWDateTime connectBy)
        {
            XactDoc instanceSettingsXactDoc;
            var instanceSettings = new InstanceSettingsDoc();
            if (xm8State.CoreTables.InstanceData.Get(InstanceDataType.InstanceSettings, out instanceSettingsXactDoc))
                instanceSettings.CloneReferenceFrom(instanceSettingsXactDoc);

            // An earlier "don't remind" choice stored the due date, so the warning stays quiet
            // until now passes it.
            if (now <= instanceSettings.SupressConnectionWarningUntil)
                return;

            double daysUntilConnect = connectBy.Subtract(now).TotalDays;
            // The int cast truncates the days: 4.7 days until the due date shows as 4.
            string message = RS.YOU_NEED_TO_CONNECT_SOON(ApplicationData.GetApplicationForDisplay(), (int)daysUntilConnect);
            string checkBoxCaption = RS.DONT_REMIND_ME_AGAIN;
            bool dontRemindAgain;
            MessageBoxOld.InfoNoParent(message, checkBoxCaption, out dontRemindAgain);
            if (dontRemindAgain)
            {
                // Suppression lasts only until this due date; once now passes it, the warning can
                // appear again.
                instanceSettings.SupressConnectionWarningUntil = connectBy;
                xm8State.CoreTables.InstanceData.Update(InstanceDataType.InstanceSettings, instanceSettings);
            }
        }

        /// <summary>
        /// Treats XactNet as reachable when the first host listed under IP Address in the XactNet
        /// section of xcentral.ini answers a ping. A missing record, a null value or a list with no
        /// entries gives false.
        /// </summary>
        private static bool CanConnect(IXm8State xm8State)
        {
            IniFileRecord[] records = xm8State.CoreTables.IniFile.GetRecords("xcentral.ini", "XactNet", "IP Address");
            if (records.Length == 0)
                return false;

            string addresses = records[0].Value;
            if (addresses == null)
                return false;

            // Only the first record and its first host are used; for example "a,,b" splits to a
            // and b, and only a is pinged. Entries are not trimmed.
            string[] hosts = addresses.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (hosts.Length == 0)
                return false;

            try
            {
                var ping = new Ping();
                // The ping uses the default timeout. Any exception from Ping also counts as
                // unreachable.
                PingReply reply = ping.Send(hosts[0]);
                return reply != null && reply.Status == IPStatus.Success;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Holds the open estimate writers, which are looked up by profile code and project name.
        /// The list is created on the first AddWriter, so before that List is null and Count is 0.
        /// </summary>
        private class OpenedWriters
        {
            private List<IWriter> _writers;

            public bool IsOpen(string profile, string estName)
            {
                if (_writers == null)
                    return false;

                foreach (var estimateWriter in _writers)
                {
                    // A writer whose properties throw is skipped instead of ending the search.
                    try
                    {
                        
                            // Writers that are already closing don't count, so a window being
                            // closed doesn't block reopening its estimate.
                            if (!estimateWriter.IsClosing && estName.Equals(estimateWriter.ProjName) && profile.Equals(estimateWriter.ProfileCode))
                                return true;
                         
                    }
                    catch{}
                }
                return false;
            }

            public IWriter FindWriter(string profile, string estName)
            {
                if (_writers == null)
                    return null;

                foreach (var estimateWriter in _writers)
                {
                    try
                    {
                        if (estimateWriter.IsClosing == false)
                        {
                            // Profile uses == and the name uses Equals; both are ordinal,
                            // case-sensitive string comparisons.
                            if (profile == estimateWriter.ProfileCode && estName.Equals(estimateWriter.ProjName))
                                return estimateWriter;
                        }
                    }
                    catch
                    {
                    }
                }
                return null;
            }

            public IWriter FindWriter(int writerIdx)
            {
                if (_writers == null)
                    return null;
                // Returns null for an index at or past Count.
                if (writerIdx < _writers.Count)
                    return _writers[writerIdx];
                return null;
            }

            public void AddWriter(IWriter writer)
            {
                if (_writers == null)
                    _writers = new List<IWriter>();
                _writers.Add(writer);
            }

            public void RemoveWriter(IWriter writer)
            {
                if (_writers != null)
                    _writers.Remove(writer);
            }

            /// <summary>
            /// Returns the live list itself, which is null before any writer has been added.
            /// </summary>
            [CanBeNull]
            public List<IWriter> List { get { return _writers; } }

            public int Count { get { return _writers == null ? 0 : _writers.Count; } }
        }

        public delegate IXnetCommunication ObtainXnetCommunication();

        /// <summary>
        /// Carries the estimate data and flags into OpenEstimateWriter through its object
        /// parameter; IsNewEstimate makes the presenter ignore the saved tab.
        /// </summary>
        internal class OpenEstWriterParams
        {
            internal bool IsNewEstimate { get; set; }

            internal EDPL EdPL { get; set; }

            internal bool OpenModal { get; set; }
        }

        private delegate void OpenEstimateWriterFunction(object parameters);

        private delegate void CleanUpEstimateManager();

        /// <summary>
        /// Holds what AfterConnectFunction needs to rerun ValidateConnection, plus the
        /// after-connect delegate that was set before StartConnectionThread replaced it.
        /// </summary>
        private class ValidateConnectionParams
        {
            internal readonly UIElement Owner;
            internal readonly IXm8State Xm8State;
            internal readonly XnetConnectResults XnetConnectResults;
            private readonly AfterConnectHandler _originalAfterConnectFunction;

            internal ValidateConnectionParams(UIElement owner, IXm8State xm8State, XnetConnectResults xnetConnectResults)
            {
                Owner = owner;
                Xm8State = xm8State;
                XnetConnectResults = xnetConnectResults;
                if (xnetConnectResults != null)
                    _originalAfterConnectFunction = xnetConnectResults.ConnectionDelegates.AfterConnectFunction;
            }

            internal void RestoreOriginalValues()
            {
                // Nothing is restored when no connect results were given; in that case the
                // constructor saved no delegate either.
                if (XnetConnectResults != null)
                    XnetConnectResults.ConnectionDelegates.AfterConnectFunction =
                        _validateConnectionParams._originalAfterConnectFunction;
            }
        }

        /// <summary>
        /// Uses this manager's own estimate table.
        /// </summary>
        private bool Lock(string profile, string name, LockTypeEnum lockNeeded, out string reason)
        {
            return Lock(_xm8State.Xm8Tables.Estimate, profile, name, lockNeeded, out reason);
        }

        /// <summary>
        /// Asks the estimate table for the lock. On failure, reason names the project and the users
        /// from useNames joined with ", ", with trailing commas and spaces trimmed. On success,
        /// reason is empty.
        /// </summary>
        private static bool Lock(IEstimate estTable, string profile, string name, LockTypeEnum lockNeeded, out string reason)
        {
            reason = string.Empty;

            string[] useNames;
            bool success = estTable.Lock(profile, name, lockNeeded, null, out useNames);
            if (success == false)
            {
                var sb = new StringBuilder();
                sb.AppendFormat(RS.GLOBAL_PROJ_ALREADY_IN_USE(name, string.Join(", ", useNames)), new object[] { });
                reason = sb.ToString().TrimEnd(new[] { ',', ' ' });
            }
            return success;
        }

        private void Unlock(string profile, string name)
        {
            Unlock(_xm8State.Xm8Tables.Estimate, profile, name);
        }

        private static void Unlock(IEstimate estTable, string profile, string name)
        {
            estTable.Unlock(profile, name);
        }

        public void UpdateIdleTimeInCC()
        {
        }

        /// <summary>
        /// Opens a writer window for the estimate in an OpenEstWriterParams, whose object parameter
        /// matches OpenEstimateWriterFunction. The check and the registration both happen under
        /// _openedThreadWritersMutex, so two calls for the same profile and project code can't both
        /// create a window.
        /// </summary>
        private void OpenEstimateWriter(object openParameters)
        {
            string profile;
            string projCode;
            IWriter curWriter;
            IXm8Tables xm8Tables;
            EDPL edpl;
            Ixrerio.UI.EW.EstimateWriterWPF wpfEstWriter;

            {
                var oParameters = (OpenEstWriterParams)openParameters;

                edpl = oParameters.EdPL;
                Ixrerio.Busi.EstimateData.EstData estData = edpl.ED;

                xm8Tables = estData.Xm8Tables;
                profile = estData.Info.ProfileCode;
                projCode = estData.Info.ProjCode;
            

            lock (_openedThreadWritersMutex)
            {
                // If a live writer already holds this estimate, it gets focus, and the current
                // thread's dispatcher is told to shut down, which ends its message loop instead of
                // opening a second window.
                if (_openedThreadWriters.IsOpen(profile, projCode))
                {
                    curWriter = _openedThreadWriters.FindWriter(profile, projCode);
                    SetFocusToProjectAlreadyLocked(curWriter);
                    ApplicationData.Collect = true;

                    Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
                    return;
                }

                // Each new writer gets its own XactNet communication object from the
                // _obtainXactNetCommunication delegate.
                EstimateWriterModel wamodel = new EstimateWriterModel(edpl, _obtainXactNetCommunication(), false);
                EstimateWriterPresenter wapresenter = new EstimateWriterPresenter(wamodel, -1)
                                                      {ForceIgnoreSavedTab = oParameters.IsNewEstimate};
                wpfEstWriter = new Ixrerio.UI.EW.EstimateWriterWPF();
                // Hooks the window's cleanup to OnCleanUpEstimateWriter, so raising that event
                // reaches every writer opened here.
                OnCleanUpEstimateWriter += wpfEstWriter.CleanupExistingWriter;
                wpfEstWriter.Initialize(wapresenter, _estDestination);
                // The writer is added inside the lock and before Show, so a concurrent IsOpen
                // already sees it.
                _openedThreadWriters.AddWriter(wpfEstWriter);
            }
            curWriter = null;
            _opening = false;
            curWriter = wpfEstWriter;
            wpfEstWriter.Topmost = true;
            // The closed handler is attached before Show, so a close after showing reaches
            // WpfEstimateWindowClosed.
            wpfEstWriter.Closed += WpfEstimateWindowClosed;
            wpfEstWriter.Show();
            }
        }
    }
}
