using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.Win32;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.Proj;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.Proj;
using Ixrerio.UI.Writer;
using Core.MP;

namespace Ixrerio.UI.EW
{
    /// <summary>
    /// Interaction logic for EstimateWriterWPF.xaml
    /// </summary>
    public partial class EstimateWriterWPF : UIWindowBase, IWriter, IEstimateNavigate
    {
        #region Fields
        private EstimateWriterPresenter _writerPresenter;               // presenter managing the view and the model
        private IEstimateManager _estimateManager;
        private bool _okToClose;
        private Dispatcher _currentDispatcher;                          // used to close the window when session disconnected
        private bool _jalterelClosing;
        #endregion

        #region Constructors
        public EstimateWriterWPF()
        {
            _currentDispatcher = Dispatcher.CurrentDispatcher;

            SizeToContent = SizeToContent.Manual;           // to support maximize when user window configuration is reconfigured to a smaller screen resolution (maximize support still does not behave as user expectes on dual display)
            MaxWidth = MaxHeight = Double.PositiveInfinity;
            ShowInTaskbar = true;
            InitializeComponent();
        }
        #endregion

        #region Methods public
        /// <summary>
        /// Initialize the Estimate Writer presenter
        /// </summary>
        /// <param name="estimateWriterPresenter">presenter instance created by the top-level controller</param>
        /// <param name="ewDestination">ewDestination for where to navigate</param>
        public void Initialize([NotNull]EstimateWriterPresenter estimateWriterPresenter, EWDestination ewDestination = default(EWDestination))
        {
            //-- assign instance member variables
            _writerPresenter = estimateWriterPresenter;

            //-- wire up command delegates
            _writerPresenter.Exit += OnExit;
            _writerPresenter.ResetViews += ResetUI;
            _writerPresenter.ShowPrintForm += OnPrint;
            _writerPresenter.ChangeLanguage += OnChangeLanguage;
            _writerPresenter.SaveWindowInfo += SaveWindowInfo;
            _writerPresenter.EstimateCopiedFromProject += OnEstimateCopied;

            // initialize and set the EstimateWriter work area
            _estimateWriter.Initialize(_writerPresenter);
            _estimateWriter.NavigateToDestination(ewDestination);

            // wire up events and commands for subcontrols
            _estimateWriter.RefSearchWindowClosing += OnRefSearchWindowClosing;

            // for Design-time data
            DataContext = _writerPresenter;

            // EstData is cast to ProjectDoc here and throughout this class. It is assumed to
            // always be a ProjectDoc.
            _writerPresenter.DefaultTitle = ((ProjectDoc)_writerPresenter.EstData).Info.ProjType == ProjectType.FemaFlood ? " - Jalterel FEMA Flood" : " - Jalterel Estimate";
            _writerPresenter.WindowTitle = ((ProjectDoc)_writerPresenter.EstData).Info.ProjCode + _writerPresenter.DefaultTitle;

            //create UIExchange
            ((EstUIExchange)EdPL.ED.UIExchange).SetParentWin(this);

            //-- restore saved window size/position settings
            RestoreWindowInfo();
        }

        /// <summary>
        /// Size and position go to the dialogs document straight away. The layout is saved
        /// asynchronously, and failure is reported only as a warning, so a failure never blocks the
        /// caller.
        /// </summary>
        private void SaveWindowInfo()
        {
            this.SaveWindowSizeToDoc(DialogIDEnum.EstimateWriterID, EdPL.ED.Xm8State.DialogsDoc);
            _estimateWriter.SaveLayoutAsync(success =>
            {
                if (!success)
                {
                    MessageBoxNew.Warning(this, RS.COULD_NOT_SAVE_ESTIMATE_RECORD);
                }
            });
        }

        private void RestoreWindowInfo()
        {
            this.RestoreWindowInfoFromDoc(DialogIDEnum.EstimateWriterID, EdPL.ED.Xm8State.DialogsDoc);
        }

        /// <summary>
        /// Bring in new project data, recreate Estimate Writer
        /// </summary>
        /// <param name="edpl"></param>
        /// <param name="xnetComm"></param>
        private void ResetUI([NotNull]Ixrerio.Busi.EDPL.EDPL edpl, [NotNull]IXnetCommunication xnetComm)
        {
            //-- get the ActiveDisplayNum to restore it after the refresh
            int activeTab = _writerPresenter.CurrentTab;

            //-- Cleanup the existing writer and all instances
            CleanupExistingWriter();

            //-- restore instance members
            _currentDispatcher = Dispatcher;
            _estimateWriter = new EstimateWriterView();
            // The old view was cleaned up and unhooked. The new view must become the window
            // content and be rewired before Initialize runs, because Initialize calls into it.
            Content = _estimateWriter;
            _estimateWriter.RefSearchWindowClosing += OnRefSearchWindowClosing;
            var ui = new EstUIExchange(edpl);
            ui.SetParentWin(this);
            // The new EDPL gets its own UI exchange parented to this window. The one on the
            // previous EDPL stays behind with the old data.
            edpl.ED.UIExchange = ui;

            var writerPresenter = new EstimateWriterPresenter(new Ixrerio.MP.EW.Model.EstimateWriterModel(edpl, xnetComm, false), activeTab);
                        
            //-- initialize the writer and all presenters
            Initialize(writerPresenter, EWDestination.None);
        }

        void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            Activate();
        }

        /// <summary>
        /// Gets the change language.
        /// </summary>
        /// <value>The change language.</value>
        public CultureItem ChangeLanguage { get; private set; }

        public bool EstimateCopied { get; private set; }
        #endregion

        #region Properties public
        /// <summary>
        /// Gets the EDPL.
        /// </summary>
        /// <value>The EDPL.</value>
        public Ixrerio.Busi.EDPL.EDPL EdPL
        {
            get
            {
                return _writerPresenter.EDPL;
            }
        }

        /// <summary>
        /// Determine if the window has any modal child windows (like progress windows)
        /// </summary>
        /// <returns></returns>
        protected bool HasModalChild()
        {
            // A modal child, such as a progress window, disables its owner, so a disabled handle
            // is taken to mean a child is open.
            return User32.IsWindowEnabled(Handle) == false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Shortcuts go to the writer view only if nothing earlier in the chain handled the
            // key. The view can be null while ResetUI replaces it.
            if (!e.Handled && _estimateWriter != null)
            {
                _estimateWriter.HandleKeyDown(e);
            }
        }

        /// <summary>
        /// Closing runs in two passes. The first pass is cancelled and waits on the async print-settings
        /// save, and the callback decides whether to close. A later Close() re-enters here with
        /// _okToClose set, so the prompt is skipped and the window closes.
        /// </summary>
        protected override void OnClosing([NotNull]CancelEventArgs e)
        {
            IsClosing = true;

            //-- Must clear the image popup view here since @Close forces the window to become active again before closing causing the image to move behind other estimates (everything is a top-level)
            SketchImagePopupView.CloseDisplay();

            //-- Move focus to other control
            MoveFocus();

            if (_okToClose)
            {
                // Event handlers are detached only when closing is certain. A cancelled close
                // leaves the writer fully wired.
                CleanupExistingWriter();

                //-- complete closing operation and cleanup after child controls, if any
                base.OnClosing(e);
                IsClosing = false;
                return;
            }

            // The decision is made asynchronously, so this pass is cancelled.
            e.Cancel = true;

            //-- Save here to make sure it happens in Xact4 mode
            _writerPresenter.SavePrintChangesIfNeededAsync((savePrintChangesResult, reason) =>
           {
               if (!string.IsNullOrEmpty(reason))
                    MessageBoxNew.Info(this, RS.PRINT_SETTINGS_SAVE_ERROR);

                // The prompt is suppressed when CloseFromJalterel started the close, because then
                // the host decides whether to save. In that case unsaved changes are dropped
                // without asking.
                bool hasUnsavedChanges = CheckForUnsavedChanges();
                if (hasUnsavedChanges && !_jalterelClosing)
                {
                    // Reset on every prompt so that choosing Cancel, or dismissing the dialog
                    // without an answer, leaves the window open. The Yes branch only sets it
                    // inside the save callback, after the save has finished.
                    _okToClose = false;
                    Result result = MessageBoxNew.YesNoCancelQuestion(this, RS.IDS_MSG_PROJ_DIFF_SAVE);


                    switch (result)
                    {
                        case Result.Yes:
                            _writerPresenter.SaveAsync(() =>
                            {
                                _okToClose = true;
                                Close();
                            });
                            break;

                        case Result.No:
                            ProjInfoDoc projInfo = ((ProjectDoc)_writerPresenter.EstData).Info;
                            // Choosing No discards the edits, so the timed backup for this project
                            // and profile is removed. Otherwise it would still be there to be
                            // offered again.
                            EstBackup.RemoveTimedBackup(projInfo.ProjCode, projInfo.ProfileCode);
                            _okToClose = true;
                            break;
                    }
                }
                else
                {
                    _okToClose = true;
                }

                // This must follow the switch. Yes and Cancel keep _okToClose false here, so the
                // window stays open. The Yes save callback then calls Close() again to finish.
                if (_okToClose)
                {
                    Dispatcher.BeginInvoke(new Action(Close));
                }

                // Cleared inside the callback, not after SavePrintChangesIfNeededAsync returns, so
                // IsClosing stays true until the close decision is made.
                IsClosing = false;
            });
        }

        private void MoveFocus()
        {
            var elem = Keyboard.FocusedElement as UIElement;
            if (elem != null)
            {
                elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            } 
        }

        /// <summary>
        /// Stop any active service presenters
        /// </summary>
        public void CleanupExistingWriter()
        {
            // Cleanup may be requested from another thread. Unhooking must run on the UI thread,
            // so it is queued there and completes asynchronously.
            if (!Dispatcher.CheckAccess())
            {
               Dispatcher.BeginInvoke(new Action(CleanUp_OnlyCallFromCleanupExistingWriter));
            }
            else
            {
               CleanUp_OnlyCallFromCleanupExistingWriter();
            }
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        private void CleanUp_OnlyCallFromCleanupExistingWriter()
        {
            if (_writerPresenter != null)
            {
                _writerPresenter.Exit -= OnExit;
                _writerPresenter.ShowPrintForm -= OnPrint;
                _writerPresenter.ChangeLanguage -= OnChangeLanguage;
                _writerPresenter.SaveWindowInfo -= SaveWindowInfo;
                _writerPresenter.ResetViews -= ResetUI;
                _writerPresenter.EstimateCopiedFromProject -= OnEstimateCopied;
            }

            if (_estimateWriter != null)
            {
                _estimateWriter.RefSearchWindowClosing -= OnRefSearchWindowClosing;
                _estimateWriter.CleanUpControl();
            }

            // Once this is null, CloseFromJalterel does nothing, so it cannot marshal a close
            // onto a window that has already been cleaned up.
            _currentDispatcher = null;
        }

        /// <summary>
        /// Determines whether this instance has changes.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has changes; otherwise, <c>false</c>.
        /// </returns>
        private bool CheckForUnsavedChanges()
        {
            // Returns false when no presenter exists, so a window that was never initialized
            // closes without a prompt.
            return _writerPresenter != null && _writerPresenter.CheckForUnsavedChanges();
        }

        protected override void OnClosed([NotNull]EventArgs e)
        {
            IsDisposed = true;

            //-- force cleanup in EstimateWriterPresenter
            if (_writerPresenter != null)
            {
                _writerPresenter.OnClosed();
                _writerPresenter.Dispose(); // 197: Dispose runs its CleanUp
            }

            base.OnClosed(e);
        }

        protected override void OnContentRendered([NotNull]EventArgs e)
        {
            //-- we set OnTop=true in ShowPublic, so need to clear that now
            Topmost = false;
        }

        public void ClearWindowPositions()
        {
            _writerPresenter.EstData.Xm8State.ClearWindowPositions();
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// The public interface for closing the Estimate Writer from Service controllers
        /// </summary>
        /// <param name="save"></param>
        /// <returns></returns>
        public bool Close(bool save)
        {
            if (save)
            {
                // Closes only after the save completes. Either way the method returns true
                // immediately, before the window has actually closed.
                _writerPresenter.SaveAsync(Close);
            }
            else
            {
                Close();
            }
            return true;
        }

        public Xm8WindowState CurWindowState
        {
            get 
            { 
                switch (WindowState)
                {
                    case WindowState.Maximized:
                        return Xm8WindowState.Maximized;

                    case WindowState.Minimized:
                        return Xm8WindowState.Minimized;

                    default:
                        return Xm8WindowState.Normal;
                }
            }
            set
            { 
                switch (value)
                {
                    case Xm8WindowState.Maximized:
                        WindowState = WindowState.Maximized;
                        break;

                    case Xm8WindowState.Minimized:
                        WindowState = WindowState.Minimized;
                        break;

                    default:
                        WindowState = WindowState.Normal;
                        break;
                }  
            }
        }

        public bool Disposing { get { return false; } }

        public string GetProjCode()
        {
            if (_writerPresenter == null)
            {
                return string.Empty;
            }
            return ((ProjectDoc)_writerPresenter.EstData).Info.ProjCode;
        }


        public EstimateWriterPresenter WriterPresenter
        {
            get { return _writerPresenter; }
        }

        public bool HasActiveTask
        {
            get { return HasModalChild(); }
        }

        /// <summary>
        /// Not implemented; originally was wired to XPad.
        /// </summary>
        public bool HasExclusiveTask { get; set; }

        public bool IsClosing { get; protected set; }

        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// Does this winow exist?
        /// </summary>
        public bool IsHandleCreated
        {
            get { return Handle != IntPtr.Zero; }
        }

        /// <summary>
        /// Estimate modified? -- determines if current image needs to be saved
        /// </summary>
        public bool IsModified
        {
            get
            {
                return _writerPresenter != null && _writerPresenter.EstData != null && _writerPresenter.EstData.Changed;
            }
        }

        /// <summary>
        /// Gets the profile code of the project.
        /// </summary>
        /// <value>The profile code of the project.</value>
        public string ProfileCode
        {
            get
            {
                if (_writerPresenter == null)
                {
                    return string.Empty;
                }
                return ((ProjectDoc)_writerPresenter.EstData).Info.ProfileCode;
            }
        }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string ProjName
        {
            get
            {
                if (_writerPresenter == null)
                {
                    return string.Empty;
                }
                return ((ProjectDoc)_writerPresenter.EstData).Info.ProjCode;
            }
        }

        public void ResetEstimateWriterDelegate()
        {
            _estimateManager = null;
        }

        /// <summary>
        /// Remembered Window State for Window before swiching estimates
        /// </summary>
        public Xm8WindowState SavedWindowState { get; set; }

        /// <summary>
        /// Save the estimate under a new profile and project code
        /// </summary>
        /// <param name="newProfile">The new profile code.</param>
        /// <param name="newProjCode">The new project code.</param>
        public void Clone(string newProfile, string newProjCode)
        {
            if (_writerPresenter == null)
            {
                return;
            }
            ProjInfoDoc info = ((ProjectDoc)_writerPresenter.EstData).Info;
            string saveProfile = info.ProfileCode;
            string saveProj = info.ProjCode;
            ProjectType saveProjType = info.ProjType;
            info.ProjType = ProjectType.Standard;
            info.ProjCode = newProjCode;
            info.ProfileCode = newProfile;
            // Restoring the codes right after Execute assumes the save has read them by then. If
            // the command defers work, that work would see the original codes.
            _writerPresenter.SaveCommand.Execute(null);
            info.ProjCode = saveProj;
            info.ProfileCode = saveProfile;
            if (saveProjType == ProjectType.FemaFlood)
            {
                info.ProjType = saveProjType;
            }
        }

        /// <summary>
        /// Ensures that the window is the top-level window of the app.
        /// </summary>
        public bool WinApiBringWindowToTop()
        {
            // Short-circuits: BringWindowToTop is attempted only when a handle exists and
            // SetForegroundWindow succeeded.
            return IsHandleCreated && User32.SetForegroundWindow(Handle) && User32.BringWindowToTop(Handle);
        }
        #endregion

        public void NavigateToDestination(EWDestination ewDestination)
        {
            _estimateWriter.NavigateToDestination(ewDestination);
        }

        #region handlers
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            _writerPresenter.OnKeyUpDown(sender, e);
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The language choice is stored for the caller to read after close. The estimate is saved
        /// first because the window is closed and reopened in the new culture.
        /// </summary>
        private void OnChangeLanguage(CultureItem option)
        {
            ChangeLanguage = option;
            Close(true);
        }

        private void OnEstimateCopied()
        {
            // The flag lets the owner, after close, tell a copy-triggered close apart from a
            // normal one.
            EstimateCopied = true;
            Close(true);
        }

        private void OnPrint(EstData estData, IReportTemplate reportTemplate)
        {
            bool refreshDisplay;
#if false // 093 leaves the Windows Forms PrintForm out (its panes derive from PrintFormChild, which no part declares); its WPF PrintFormView over 199's PrintFormPresenter opens instead (#else), as 136's DocumentsMenuCreator opens it.
            using (PrintForm printForm = new PrintForm())
            {
                printForm.Initialize(estData, reportTemplate, true, false);       // we are not in the Xact version
#else
            // The presenter reads the profile's report templates itself (PrintFormModel.GetReportItemsForTabs).
            var printForm = new PrintFormView();
            {
                printForm.SetOwner(this);
                var presenter = printForm.InitializeForEstimate(estData);
#endif
                printForm.RefreshXactnet += RefreshXactNet;
                printForm.ShowDialog();
#if false // (the Windows Forms PrintForm, above)
                // Read while the dialog still exists, because the form is disposed when the using
                // block ends.
                refreshDisplay = printForm.LineItemsResequenced;
#else
                refreshDisplay = presenter.EstReportPresenter.LineItemsResequenced;
                presenter.SaveAndRefresh();
#endif
                printForm.RefreshXactnet -= RefreshXactNet;
                _writerPresenter.RefreshAttTemDocsInMergeLists();
                // The two saves are chained so that print changes are saved only after the
                // profile's last-used settings. Each failure is only reported.
                _writerPresenter.SaveProfileLastUsedAsync(reason =>
                {
                    if (!string.IsNullOrEmpty(reason))
                        MessageBoxNew.Info(this, RS.PRINT_SETTINGS_SAVE_ERROR);

                    _writerPresenter.SavePrintChangesIfNeededAsync((savePrintChangesResult, reason2) =>
                    {
                        if (!string.IsNullOrEmpty(reason2))
                            MessageBoxNew.Info(this, RS.PRINT_SETTINGS_SAVE_ERROR);
                    });

                });
            }

            // Resequenced line items make the quick-entry list stale, make the labor minimums
            // stale if that tab is showing, and make other subscribers stale through the refresh
            // message.
            if (refreshDisplay)
            {
                WriterPresenter.EstimateViewPresenter.LinPadContainerItemPresenter.QuickEntryPresenter.RefreshQuickEntry();
                if (_estimateWriter._tabs.IsSelected(typeof(LaborMinimumsView)))
                {
                    WriterPresenter.EstimateViewPresenter.LaborMinimumsPresenter.UpdateLaborMinimums();
                }
                EstimateMessenger.GetMessenger(WriterPresenter.EstData).Send(new XCRefreshMessage(true, null));
            }
        }

        private static void RefreshXactNet(object sender, EventArgs eventArgs)
        {
        }

        private void OnExit([NotNull]EstimateWriterPresenter presenter)
        {
            Close();
        }

        public void CloseFromJalterel(bool save)
        {
            if (_currentDispatcher != null)
            {
                // Set before the marshalled close so that OnClosing skips the unsaved-changes
                // prompt for a host-driven close.
                _jalterelClosing = true;
                if (save)
                {
                    if (_writerPresenter != null)
                        // explicitly passing DispatcherPriority.Send -- which is Highest
                        _currentDispatcher.Invoke(DispatcherPriority.Send, (Action)(() =>
                        {
                            _writerPresenter.SaveAsync(Close);
                        }));
                            
                    
                }
                else
                {
                    _currentDispatcher.Invoke(DispatcherPriority.Normal, (Action)Close);
                }

            }
        }
        #endregion
    }
}
