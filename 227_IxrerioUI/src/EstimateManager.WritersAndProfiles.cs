namespace Ixrerio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using Core.Busi;
    using Core.Busi.SmartObjects;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.MP.Model;
    using Core.MP.XactNet;
    using Core.Rpt.Data;
    using Core.Sys;
    using Core.UI;
    using Telerik.Windows.Controls;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.PL;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.EW.Model;
    using Ixrerio.MP.EW.Presenter;
    using Ixrerio.Rpt.DataParse;
    using Ixrerio.UI.Contact;
    using Ixrerio.UI.EW;
    using Ixrerio.UI.EWD;
    using Ixrerio.UI.Global;
    using Ixrerio.UI.WorkOrder;
    using Ixrerio.UI.Writer;
    using XV.UI;
    using XV.UI.Agricultural;
    using XV.UI.AsBuilt;
    using XV.UI.Commercial;
    using XV.UI.ManufacturedHome;
    using XV.UI.Residential;
    using Core.Busi.XactNet;
    using Core.UI.Extended;
    using Ixrerio.Busi.XssCache;

    public partial class EstimateManager : IEstimateManager, IDisposable
    {
        /// <summary>
        /// Open a valuation in the XVWriter.
        /// </summary>
        private void OpenXVWriter([NotNull] EDPL edpl, bool openModal)
        {
            EstData ed = edpl.ED;
            IXm8Tables xm8Tables1 = ed.Xm8Tables;
            string profile = ed.Info.ProfileCode;
            string projCode = ed.Info.ProjCode;
            bool alreadyOpened;
            // An already-open project is brought to front instead of opening a second writer; the
            // lock object is chosen by whether it was found in the modal or the thread list.
            if (IsProjOpen(profile, projCode, out alreadyOpened))
            {
                object mutex = GetMutex(alreadyOpened);
                lock (mutex)
                {
                    OpenedWriters openedWriters = GetOpenedWriters(alreadyOpened);
                    var alreadyOpenWriter = (XVWriter)openedWriters.FindWriter(profile, projCode);
                    SetFocusToProjectAlreadyLocked(alreadyOpenWriter);
                    ApplicationData.Collect = true;
                }
            }
            else
            {

                XVWriter xvWriter = GetXVWriter(edpl, _xnetConnectResults);
                if (xvWriter == null)
                {
                    _opening = false;
                    xm8Tables1.Estimate.Unlock(profile, projCode);
                    return;
                }

                bool open = edpl.ED.NewProject
                                ? xvWriter.InitNew(edpl, this)
                                : xvWriter.Init(edpl, this);
                xvWriter.SetLanguageMenuVisible(!openModal);

                // On a failed init the project lock taken for opening is released and the writer
                // disposed; nothing was added to the open lists, so no removal is needed.
                if (!open)
                {
                    _opening = false;
                    xm8Tables1.Estimate.Unlock(profile, projCode);
                    xvWriter.Dispose();
                    return;
                }

                // The writer is registered before it is shown so IsProjOpen and FindWriter see it
                // while its window runs.
                object mutex = GetMutex(openModal);
                lock (mutex)
                {
                    if (openModal)
                    {
                        _openedModalWriters.AddWriter(xvWriter);
                    }
                    else
                    {
                        _openedThreadWriters.AddWriter(xvWriter);
                    }
                }
                try
                {
                    // Cleared before ShowDialog or Application.Run, both of which block until the
                    // window closes.
                    _opening = false;
                    if (openModal)
                    {
                        xvWriter.ShowDialog();
                    }
                    else
                    {
                        // Thread writers get their own message loop, so unhandled UI exceptions on
                        // that loop are routed to the log and dialog here.
                        Application.ThreadException += LogThreadException;
                        Application.Run(xvWriter);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
                finally
                {
                    // The finally always releases the project lock and removes the writer, whether
                    // the window closed normally or threw.
                    Application.ThreadException -= LogThreadException;
                    xm8Tables1.Estimate.Unlock(profile, projCode);
                    CloseWriter(edpl, openModal, xvWriter);
                }
            }
        }

        private void CloseWriter(EDPL edpl, bool openModal, IWriter writer)
        {
            if (openModal)
            {
                lock (_openedModalWritersMutex)
                {
                    _openedModalWriters.RemoveWriter(writer);
                }
            }
            else
            {
                lock (_openedThreadWritersMutex)
                {
                    _openedThreadWriters.RemoveWriter(writer);
                }
            }

            //sanity check because all writers should be XVWriter now;
            var xvWriter = writer as XVWriter;
            
            //dont close the EDPL on a Change Language
            if (xvWriter == null || !xvWriter.ChangingLanguage)
            {
                if (!openModal)
                {
                    edpl.Close();
                }
            }

            if (xvWriter != null)
            {
                xvWriter.ChangingLanguage = false;
                if (openModal)
                {
                    xvWriter.Dispose();
                    edpl.Close();
                } 
            }

            // Thread writers end their own thread: the WPF dispatcher is asked to shut down and
            // the WinForms loop on this thread is exited.
            if (!openModal)
            {
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal);
                ApplicationData.Collect = true;
                Application.ExitThread();
            }
        }

        private static void LogThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogException(e.Exception);
        }

        private static void LogException([CanBeNull] Exception e)
        {
            //MP code
            Log.LogException(e);

            //UI code
            try
            {
                using (var dialog = new ThreadExceptionDialog(e))
                {
                    dialog.ShowDialog();
                }
            }
            catch
            {
            }
        }

        [CanBeNull]
        private static XVWriter GetXVWriter([NotNull] EDPL edpl, [NotNull] XnetConnectResults xnetConnectResults)
        {
            XVWriter xvWriter = null;

            ValuationType valType = edpl.ED.Info.ValuationType;
            ProfileMethods methods = edpl.ED.Xm8State.CoreTables.ProfileMethods;
            {
                bool hasRes = methods.HasResidentialValuations;
                bool hasCmc = methods.HasCommercialValuations;
                bool hasAgr = methods.HasAgriculturalValuations;
                // Returns null when the profile supports none of the valuation kinds, or not the
                // one the project needs; callers must handle a null writer.
                bool any = (hasRes || hasCmc || hasAgr)
                              ? true
                              : methods.HasCondoBWIValuations ||
                                methods.HasCondoABValuations ||
                                methods.HasManHomeValuations;

                if (any)
                {
                    if (valType == ValuationType.Commercial)
                    {
                        if (hasCmc)
                        {
                            xvWriter = OpenNewXVWriterCmc(xnetConnectResults);
                        }
                    }
                    else if (valType == ValuationType.Agricultural)
                    {
                        if (hasAgr)
                        {
#if false // 146's XVWriterAgr is abstract: the agricultural writer's body (pages, navigation, toolbar) is in no part.
                            xvWriter = OpenNewXVWriterAgr(xnetConnectResults);
#endif
                        }
                    }
                    else if (valType == ValuationType.CondoBareWallsIn)
                    {
                        if (methods.HasCondoBWIValuations)
                        {
                            xvWriter = OpenNewXVWriterRes(true, xnetConnectResults);
                        }
                    }
                    else if (valType == ValuationType.CondoAsBuilt)
                    {
                        if (methods.HasCondoABValuations)
                        {
                            xvWriter = OpenNewXVWriterCndAB(xnetConnectResults);
                        }
                    }
                    else if (valType == ValuationType.ManufacturedHome)
                    {
                        if (methods.HasManHomeValuations)
                        {
                            xvWriter = OpenNewXVWriterManHome(xnetConnectResults);
                        }
                    }
                    else if (hasRes)
                    {
                        xvWriter = OpenNewXVWriterRes(false, xnetConnectResults);
                    }
                }
            } // scope

            return xvWriter;
        }

        [NotNull]
        private static XVWriterCmc OpenNewXVWriterCmc([NotNull] XnetConnectResults xnetConnectResults)
        {
            var commercialWriter = new XVWriterCmc();
            commercialWriter.Initialize(xnetConnectResults.ConnectionDelegates.NeedToShutdownFunction);
            return commercialWriter;
        }

#if false // 146's XVWriterAgr is abstract: the agricultural writer's body (pages, navigation, toolbar) is in no part.
        [NotNull]
        private static XVWriterAgr OpenNewXVWriterAgr([NotNull] XnetConnectResults xnetConnectResults)
        {
            var agrWriter = new XVWriterAgr();
            agrWriter.Initialize(xnetConnectResults.ConnectionDelegates.NeedToShutdownFunction);
            return agrWriter;
        }
#endif

        [NotNull]
        private static XVWriterAB OpenNewXVWriterCndAB([NotNull] XnetConnectResults xnetConnectResults)
        {
            var cndABWriter = new XVWriterAB();
            cndABWriter.Initialize(xnetConnectResults.ConnectionDelegates.NeedToShutdownFunction);
            return cndABWriter;
        }

        [NotNull]
        private static XVWriterMH OpenNewXVWriterManHome([NotNull] XnetConnectResults xnetConnectResults)
        {
            var manHomeWriter = new XVWriterMH();
            manHomeWriter.Initialize(xnetConnectResults.ConnectionDelegates.NeedToShutdownFunction);
            return manHomeWriter;
        }

        [NotNull]
        private static XVWriterRes OpenNewXVWriterRes(bool isCondoBareWallsIn, [NotNull] XnetConnectResults xnetConnectResults)
        {
            var resWriter = new XVWriterRes();
            resWriter.Initialize(isCondoBareWallsIn, xnetConnectResults.ConnectionDelegates.NeedToShutdownFunction);
            return resWriter;
        }

        private void ShowEstWriter([CanBeNull] object parameters)
        {
            var openEstWriterParams = parameters as OpenEstWriterParams;
            if (openEstWriterParams != null && openEstWriterParams.EdPL != null)
            {
                OpenEstWriter(openEstWriterParams);
            }
        }

        private void OpenEstWriter([NotNull] OpenEstWriterParams openParameters)
        {
            EDPL edpl = openParameters.EdPL;
            IWriter curWriter = null;
            IXm8Tables xm8Tables = null;

            string profile = null;
            string projCode = null;

            EstimateWriterWPF wpfEstWriter = null;
            try
            {
                // The writer is created inside the dispatcher loop so the window belongs to this
                // thread's dispatcher; Run blocks until that dispatcher shuts down.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(StartWpfEstimateWriter));
                System.Windows.Threading.Dispatcher.Run();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            finally
            {
                if (wpfEstWriter != null)
                {
                    System.Windows.Threading.Dispatcher estimateWriterWindowDispatcher = wpfEstWriter.Dispatcher;
                    if (!estimateWriterWindowDispatcher.HasShutdownStarted)
                    {
                        estimateWriterWindowDispatcher.InvokeShutdown();
                    }
                }

                // xm8Tables is set only once StartWpfEstimateWriter has run, so the locks are
                // released only if they could have been reached.
                if (xm8Tables != null)
                {
                    xm8Tables.Estimate.Unlock(profile, projCode);
                    xm8Tables.PriceList.Unlock(edpl.ED.PLCode);
                }

                edpl.Close();
                lock (_openedThreadWritersMutex)
                {
                    _openedThreadWriters.RemoveWriter(curWriter);
                }
                // Ends both the WPF dispatcher and the WinForms loop on this writer thread,
                // matching CloseWriter.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal);
                ApplicationData.Collect = true;
                Application.ExitThread();
            }

            void StartWpfEstimateWriter()
            {
                wpfEstWriter = new EstimateWriterWPF();
                curWriter = wpfEstWriter;
                OnCleanUpEstimateWriter += wpfEstWriter.CleanupExistingWriter;

                xm8Tables = edpl.ED.Xm8Tables;
                profile = edpl.ED.Xm8State.ProfileCode;
                projCode = edpl.ED.Info.ProjCode;

                EstimateWriterModel estModel = new EstimateWriterModel(edpl, _obtainXactNetCommunication(), false);
                var estPresenter = new EstimateWriterPresenter(estModel);
                // Only Commercial knows its initial destination, so Mh or GL rely on this value.
                wpfEstWriter.Initialize(estPresenter, _estDestination);
                wpfEstWriter.Closed += WpfEstimateWindowClosed;

                lock (_openedThreadWritersMutex)
                {
                    _openedThreadWriters.AddWriter(wpfEstWriter);
                }

                wpfEstWriter.Show();
            }
        }

        private void WpfEstimateWindowClosed([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            var window = sender as EstimateWriterWPF;
            if (window != null)
            {
                // cleanup before checking the ChangeLanguage/CopyEstimate
                window.Closed -= WpfEstimateWindowClosed;
                OnCleanUpEstimateWriter -= window.CleanupExistingWriter;
                lock (_openedThreadWritersMutex)
                {
                    _openedThreadWriters.RemoveWriter(window);
                }
                window.CleanupExistingWriter();

                // A language change or an estimate copy reopens a new writer on the same thread
                // and dispatcher, so the dispatcher must not be shut down in those cases.
                if (window.ChangeLanguage != null)
                {
                    EDPL edpl = window.EdPL;
                    string specificCulture = window.ChangeLanguage.SpecificCulture;
                    edpl.ED.SetCulture(specificCulture);

                    // An empty culture falls back to the application's current culture.
                    string curGlobalizationCulture = string.IsNullOrEmpty(specificCulture) ? Cultures.Current : specificCulture;

                    Thread currentThread = Thread.CurrentThread;
                    currentThread.CurrentCulture = new CultureInfo(curGlobalizationCulture);
                    currentThread.CurrentUICulture = currentThread.CurrentCulture;

                    SetCurrencyOnCultureFromEDPL(currentThread, edpl);
                    edpl.ED.UIExchange = new EstUIExchange(edpl);

                    EstimateWriterModel estModel = new EstimateWriterModel(edpl, _obtainXactNetCommunication(), true);
                    var estPresenter = new EstimateWriterPresenter(estModel);
                    EstimateWriterWPF wpfEstWriter = new EstimateWriterWPF();
                    OnCleanUpEstimateWriter += wpfEstWriter.CleanupExistingWriter;
                    wpfEstWriter.Initialize(estPresenter, 0);
                    wpfEstWriter.Closed += WpfEstimateWindowClosed;
                    lock (_openedThreadWritersMutex)
                    {
                        _openedThreadWriters.AddWriter(wpfEstWriter);
                    }

                    wpfEstWriter.Show();
                }
                else if (window.EstimateCopied)
                {
                    EDPL edpl = window.EdPL;

                    EstimateWriterModel estModel = new EstimateWriterModel(edpl, _obtainXactNetCommunication(), true);
                    var estPresenter = new EstimateWriterPresenter(estModel);
                    EstimateWriterWPF wpfEstWriter = new EstimateWriterWPF();
                    OnCleanUpEstimateWriter += wpfEstWriter.CleanupExistingWriter;
                    wpfEstWriter.Initialize(estPresenter, 0);
                    wpfEstWriter.Closed += WpfEstimateWindowClosed;
                    lock (_openedThreadWritersMutex)
                    {
                        _openedThreadWriters.AddWriter(wpfEstWriter);
                    }

                    wpfEstWriter.Show();
                }
                else
                {
                    // Only a plain close shuts the dispatcher, which lets OpenEstWriter's
                    // Dispatcher.Run return and its cleanup run.
                    Dispatcher windowDispatcher = window.Dispatcher;
                    if (!windowDispatcher.HasShutdownStarted)
                    {
                        windowDispatcher.InvokeShutdown();
                    }

                    if (window.WriterPresenter.DoECSDownload)
                    {
                        var edData = window.EdPL.ED;
                        Dictionary<string, ECSProjDetails> downloads = new Dictionary<string, ECSProjDetails>()
                        {
                            {
                                edData.Info.ProjCode, new ECSProjDetails()
                                {
                                    ClaimNumber = edData.Adm.CoverageLossInfo.Claim,
                                    ProjectType = edData.Info.ProjTypeString
                                }
                            }
                        };

                        ControlCenterSingleton.Instance.AdminDownloadHandler.Download(downloads, OnECSDownloadComplete, openAfter: false, fillEstimate: true);
                    }
                }
            }
        }

        private void OnECSDownloadComplete([NotNull] Dictionary<string, string> results)
        {
            foreach (var result in results)
            {
                // Only failed downloads are shown; successes stay silent.
                if (result.Value != RS.ADMDL_DOWNLOAD_SUCCEEDED)
                {
                    ShowWarning($"{result.Key}: {result.Value}");
                }

            }
        }

        private static void StartOpenWithEWDThread(OpenEstimateWriterFunction function, [CanBeNull] OpenEstWriterParams openWriterParameters)
        {
            // This function is use to open Estimate Writer in a thread.
            // Fendanex discovered that xml parsing crashes when called in a new thread.
            // 1) a new exception (1608) is being thrown when the IE controlwithin the app sets the value of window.closed to 'true'
            // ====> thrown from System.Windows.Forms.Control.ShowParentedDialog(IWin32Window owner)+0x147
            // ====> WHS:31093

            Control.CheckForIllegalCrossThreadCalls = false; // This will allow the thread to access the Control 

            EDPL edpl = openWriterParameters == null ? null : openWriterParameters.EdPL;
            Thread estWriterThread = CoreThread.Create(null, function.Invoke);
            // WPF and WinForms windows need a single-threaded apartment, so this must be set
            // before Start.
            estWriterThread.SetApartmentState(ApartmentState.STA);
            if (edpl == null)
            {
                estWriterThread.Start(openWriterParameters);
                return;
            }

            estWriterThread.Name = @"Fendanex Estimate Writer " + edpl.ED.Info.ProjCode;

            EstData ed = edpl.ED;
            IXm8State xm8State = ed.Xm8State;
            string cultureCode = string.IsNullOrEmpty(xm8State.CultureCode) ? Cultures.Current : xm8State.CultureCode;
            estWriterThread.CurrentCulture = new CultureInfo(cultureCode);
            estWriterThread.CurrentUICulture = estWriterThread.CurrentCulture;
            // Must run after CurrentCulture is set, because the symbol is written into that
            // culture's NumberFormat.
            SetCurrencyOnCultureFromEDPL(estWriterThread, edpl);

            // The thread starts only after user settings finish loading, because IsStd is not
            // known until then. Without an EDPL the thread is started at once above.
            edpl.ED.LoadUserSettingsAsync(done => 
            {
                // IsStd is a property only known after the UserSettings has been loaded, even if it already downloaded 
                estWriterThread.Start(openWriterParameters);
                Thread.Sleep(millisecondsTimeout: 1);
            });
        }

        private static void SetCurrencyOnCultureFromEDPL(Thread thread, EDPL edpl)
        {
            int plCurrency;
            PriceList pl = edpl.PL;
            EstData ed = edpl.ED;
            IXm8State xm8State = ed.Xm8State;
            if (pl != null && pl.PLDoc != null)
            {
                // The price list currency wins over the estimate's, and the estimate is updated to
                // match so both agree afterwards.
                plCurrency = pl.PLDoc.PLInfo.Currency;
                if (ed.Info.Currency
                    != plCurrency)
                {
                    ed.Info.Currency
                        = plCurrency;
                }
            }
            else
            {
                plCurrency = ed.Info.Currency;
            }

            CultureInfo cmCulture
                = thread.CurrentCulture;
            // A missing currency, an ID of 0, or a symbol that already matches leaves the culture
            // untouched.
            if (xm8State.CurrencyInfo.Currencies.Get
                (
                    plCurrency,
                    out CurrencyDoc currencyDoc
                )
                && currencyDoc.ID
                != 0
                && cmCulture
                    .NumberFormat
                    .CurrencySymbol
                != currencyDoc.Symbol)
            {
                string currSymbol = currencyDoc.Symbol;

                cmCulture.NumberFormat.CurrencySymbol = currSymbol;
                // CurrentUICulture is set to the same object as CurrentCulture by the callers
                // here, so this assignment repeats the one above in that case.
                thread.CurrentUICulture.NumberFormat.CurrencySymbol =
                    currSymbol;
            }
        }

        private void ChangeProfile(string profileCode)
        {
            if (profileCode != _xm8State.ProfileCode)
            {
                _xm8State.ChangeProfile(profileCode, out string error);
            }
        }

        private void ChangeProfileAsync([NotNull] string profileCode, [NotNull] Action onComplete)
        {
            if (profileCode != _xm8State.ProfileCode)
            {
                // The callback drops the error, so onComplete runs whether or not the change
                // succeeded.
                _xm8State.ChangeProfileAsync(profileCode, (error) => onComplete());
            }
            else
            {
                onComplete.RunAction();
            }
        }

        private string SaveProfile()
        {
            return _xm8State.ProfileCode;
        }

        private void RestoreProfile(string profileCode)
        {
            ChangeProfile(profileCode);
        }

        private static void RestoreCulture([NotNull] string origCulture)
        {
            Cultures.Current = origCulture;
        }

        private void SetFocusToProjectAlreadyLocked(IWriter estWriter)
        {
            var winFormsWriter = estWriter as Writer.Writer;
            if (winFormsWriter != null)
            {
                try
                {
                    XactUserControl.BeginInvokeIfNeeded(true,
                                                        winFormsWriter,
                                                        delegate
                                                        {
                                                            // The writer may have closed between queuing and
                                                            // running this delegate, so its state is checked
                                                            // again on its own thread.
                                                            if (!OkToUseWriter(estWriter))
                                                            {
                                                                return;
                                                            }

                                                            if (winFormsWriter.WindowState ==
                                                                FormWindowState.Minimized)
                                                            {
                                                                winFormsWriter.WindowState
                                                                    = FormWindowState.Normal;
                                                            }

                                                            winFormsWriter.WinApiBringWindowToTop();
                                                        });
                }
                catch (ObjectDisposedException)
                {
                    // Ignore - apparently bits can get kicked off the message queue even after they are disposed
                }
            }

            var wpfWriter = estWriter as EstimateWriterWPF;
            if (wpfWriter != null)
            {
                ControlBase.BeginInvokeIfNeeded((EventHandler)null,
                                                wpfWriter,
                                                delegate
                                                {
                                                    if (!OkToUseWriter(estWriter))
                                                    {
                                                        return;
                                                    }

                                                    if (wpfWriter.CurWindowState == Xm8WindowState.Minimized)
                                                    {
                                                        wpfWriter.CurWindowState = Xm8WindowState.Normal;
                                                    }

                                                    wpfWriter.NavigateToDestination(_estDestination);
                                                    wpfWriter.WinApiBringWindowToTop();
                                                });
            }
        }

        private static bool OkToUseWriter(IWriter writer)
        {
            if (writer == null || !writer.IsHandleCreated || writer.IsClosing || writer.Disposing || writer.IsDisposed)
            {
                return false;
            }
            return true;
        }

        public void UpdateProjectsList(string profile, string projectCode, bool updateProjectsSL)
        {
            _xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profile, projectCode);
            if (updateProjectsSL)
            {
                JalterelMessage.Instance().RefreshProjectSL();
            }
        }

        private void DeleteProjectFromRecentProjectsList(string profile, string projectCode, bool autoRefresh)
        {
            _xm8State.LastUsedProjectsDoc.DeleteProjectFromRecentProjectsList(profile, projectCode);
            if (autoRefresh)
            {
                JalterelMessage.Instance().RefreshProjectSL();
            }
        }

        private bool IsProjModified(string profile, string projCode)
        {
            // When opening a closed project, it is possible that a writer will still be cleaning
            // up/shutting down.  In that case, _openWriters will NOT be empty, but means nothing open for the
            // purposes of this function.  So we only check the writers that are active/not closing.

            lock (_openedModalWritersMutex)
            {
                IWriter writer = _openedModalWriters.FindWriter(profile, projCode);
                if (writer != null)
                {
                    return writer.IsModified;
                }
            }
            lock (_openedThreadWritersMutex)
            {
                IWriter writer = _openedThreadWriters.FindWriter(profile, projCode);
                if (writer != null)
                {
                    return writer.IsModified;
                }
            }
            return false;
        }

        public void CleanUp()
        {
            // Copy first so handlers added or removed during the call do not change what runs; the
            // list is cleared afterwards so each handler runs once.
            CleanUpEstimateManager onCleanUpEstimateWriter = OnCleanUpEstimateWriter;
            if (onCleanUpEstimateWriter != null)
            {
                onCleanUpEstimateWriter();
                OnCleanUpEstimateWriter = null;
            }
        }

        private static ValidationStatusEnum ValidateSysDateTime(ICoreState coreState, DateTime curTime,
                                                                InstanceSettingsDoc doc, out bool saveInstanceSettings,
                                                                out string reason)
        {
            saveInstanceSettings = false;
            // A missing settings document or a Game company type skips the check entirely and
            // never asks for a save.
            if (doc == null || coreState.CompanyType == CompanyTypeEnum.Game)
            {
                reason = null;
                return ValidationStatusEnum.Success;
            }

            if (doc.IsSysDateLocked)
            {
                reason = RS.SYSTEM_DATETIME_CONFLICT + "\n\n" + doc.SysDateLockedReason;
                return ValidationStatusEnum.Failure;
            }

            DateTime curTimeUTC = curTime.ToUniversalTime();
            DateTime lastModTimeUTC = doc.DateTimeSysModifiedUTC;

            TimeSpan diff = curTimeUTC.Subtract(lastModTimeUTC);
            // A negative gap means the clock now reads earlier than the last recorded run; if now
            // falls in the repeated hour just before daylight saving ends, the gap is shifted by
            // the DST delta so the clock falling back is not counted. Example: last run recorded
            // at 01:50 local before the change, now 01:10 after it with a one-hour delta, gives a
            // raw gap of minus 40 minutes that becomes plus 20.
            if (SysMath.IsNegative(diff.TotalSeconds))
            {
                DaylightTime daylightTime = TimeZone.CurrentTimeZone.GetDaylightChanges(curTime.Year);
                if (curTime < daylightTime.End)
                {
                    if (curTime >= daylightTime.End.Subtract(daylightTime.Delta))
                    {
                        diff = diff.Add(daylightTime.Delta);
                    }
                }
            }

            // Tolerance bands for a clock set back: under 3 minutes is accepted silently, under 5
            // hours warns, anything further locks the instance and persists the lock. The
            // last-modified time is not advanced on OK-by-tolerance or warning, so a later forward
            // clock resumes normally.
            if (SysMath.IsNegative(diff.TotalSeconds))
            {
                if (diff.TotalMinutes > -3)
                {
                    reason = null;
                    return ValidationStatusEnum.Success;
                }
                if (diff.TotalHours > -5)
                {
                    reason = RS.SYSTEM_DATETIME_CONFLICT_WARNING(doc.SysModifiedBy);
                    return ValidationStatusEnum.Warning;
                }
                else
                {
                    // Once locked, every later call returns Error at the IsSysDateLocked check
                    // until something outside this method clears the flag.
                    doc.IsSysDateLocked = true;
                    doc.SysDateLockedReason = RS.SYSTEM_DATETIME_CONFLICT_DETAIL(doc.SysModifiedBy, 
                        lastModTimeUTC.ToLocalTime(), ApplicationData.ComputerName, curTime);
                    saveInstanceSettings = true;
                    reason = RS.SYSTEM_DATETIME_CONFLICT + "\n\n" + doc.SysDateLockedReason;
                    return ValidationStatusEnum.Failure;
                }
            }
            
            // Only a forward or zero gap advances the stored time and machine name, so the stored
            // value always holds the latest time seen.
            doc.DateTimeSysModifiedUTC = curTimeUTC;
            doc.SysModifiedBy = ApplicationData.ComputerName;
            saveInstanceSettings = true;
            reason = null;
            return ValidationStatusEnum.Success;
        }

        private static bool ValidateSysDateTime([NotNull] ICoreState coreState, System.Windows.UIElement parent)
        {
            if (coreState.IsAvailable(AvailableEnum.InstanceSettingsDoc))
            {
                InstanceSettingsDoc doc = coreState.InstanceSettings;
                DateTime now = DateTime.Now;
                string reason;
                var saveInstanceSettings = false;
                // Settings are saved before any message is shown so a newly set lock persists even
                // if the dialog is dismissed or fails.
                ValidationStatusEnum result = ValidateSysDateTime(coreState, now, doc, out saveInstanceSettings,
                                                                  out reason);
                if (saveInstanceSettings)
                {
                    coreState.SaveInstanceSettings(out _);
                }

                switch (result)
                {
                    case ValidationStatusEnum.Failure:
                        MessageBoxNew.Warning(parent, reason, null);
                        return false;
                    case ValidationStatusEnum.Warning:
                        // Only when the user ticks the checkbox is the stored time moved to the
                        // time of this check, which stops the same warning reappearing next start.
                        MessageBoxNew.Warning(parent, reason, null, RS.DONT_SHOW_AGAIN,
                            delegate(Result unusedResult, MessageBoxModel model)
                            {
                                if (model.IsShowAgainChecked)
                                {
                                    doc = coreState.InstanceSettings;
                                    doc.DateTimeSysModifiedUTC = now.ToUniversalTime();
                                    doc.SysModifiedBy = ApplicationData.ComputerName;
                                    coreState.SaveInstanceSettings(out _);
                                }
                            });
                        return true;
                    case ValidationStatusEnum.Success:
                        return true;
                    // Unknown statuses are treated as failure so an unhandled result never lets
                    // the caller proceed.
                    default:
                        return false;
                }
            }
            return true;
        }
    }
}
