/*
 * Runs a wizard form that collects installer choices and then installs and configures each
 * selected version in turn. The wizard pages are license, install type, CD key, versions and
 * advanced settings. Each Next click first pushes a snapshot of the business object and the
 * current page onto two parallel lists, so Back can restore both, and pops them again if the page
 * rejects its input. Once the run starts, SpinThroughVersions builds an ordered list of install
 * and configure steps, and each step is started from an Application.Idle handler. The launched
 * process or the progress control then reports back through a completion callback; that callback
 * records any failure and queues EndOne, which advances _currentStep, skipping steps after
 * failures, and schedules the next step. Closing the form while a step runs is deferred until that
 * step ends, and the Finish page sums up failures and log links.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using xiwrapper.Properties;
using Core.Sys;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using CoreData = Core.Data;

namespace xiwrapper
{
    /// <summary>
    /// Error icons set through DoSetError are tracked so that, on OS major version 5 or lower, a
    /// timer can re-apply them every few seconds.
    /// </summary>
    internal class InstallWrapper : Form
    {
        /// <summary>
        /// Marker strings written into the Wingdings-font section labels (_lbl1 to _lbl3) and each
        /// step's _labelState; the constant names give the role of each marker.
        /// </summary>
        internal const string WINGDING_ARROW = "ð";
        internal const string WINGDING_CHECK = "ü";
        internal const string WINGDING_X = "û";

        /// <summary>
        /// Contains wrapper's busi object. In case if user would want to back-up
        /// </summary>
        private List<InstallWrapperBusi> _busiCopy = new List<InstallWrapperBusi>();
        /// <summary>
        /// Runs parallel to _busiCopy: each StoreLastStep pushes the page shown when Next was
        /// clicked, and Back or ClearLastStep pops both lists together, so their counts stay equal.
        /// </summary>
        private List<WrapperContent> _prevContent = new List<WrapperContent>();

        /// <summary>
        /// One instance serves every install, configure and service-pack wait and the finish page;
        /// each use calls Initialize on it again and re-adds it to _pnl.
        /// </summary>
        private readonly ProgressControl _progressControl = new ProgressControl();

        /// <summary>
        /// Filled by SpinThroughVersions with two entries per selected version, install first and
        /// then configure; it stays empty during the wizard pages, which is what makes CurrentStep
        /// null there.
        /// </summary>
        private readonly List<InstallStep> _installSteps = new List<InstallStep>();

        /// <summary>
        /// Lazily filled by IsXP so the OS version is read only once.
        /// </summary>
        private bool? _isXp = null;

        /// <summary>
        /// Live wizard state that the pages edit; Back replaces it with a new object built from the
        /// last snapshot.
        /// </summary>
        private InstallWrapperBusi _busi;

        /// <summary>
        /// Page now shown in _pnl; _buttonNext_Click dispatches on it, and SwitchContent compares
        /// against it to decide whether to remove the old child control.
        /// </summary>
        private WrapperContent _currentContent;

        /// <summary>
        /// _substepNormal is taken from the designer font of _lblRegistrationInfo, and
        /// _substepCurrent is its bold form, used by SwitchDisplay to highlight the version being
        /// processed.
        /// </summary>
        private readonly Font _substepNormal;
        private readonly Font _substepCurrent;

        /// <summary>
        /// Page controls: Type, CDKey, Versions and Advanced are disposed and rebuilt when their
        /// switch method gets clearUI true, and reused as they are when Back passes false; the
        /// license page is built only once.
        /// </summary>
        private LicenseControl _licenseControl;
        private TypeControl _typeControl;
        private CDKeyControl _cdKeyControl;
        private VersionsControl _versionsControl;
        private AdvancedControl _advancedControl;

        /// <summary>
        /// Set to Pending by FormClosing when the user agrees to close mid-step; EndOne then raises
        /// it to Force and calls Close, and FormClosing lets a Force close through unasked.
        /// </summary>
        private CancelStateEnum _cancelState;

        /// <summary>
        /// Index into _installSteps; a value at or past Count means no step is running and the
        /// Finish page is due.
        /// </summary>
        private int _currentStep;

        #region Exit Codes

        /// <summary>
        /// Negative codes understood by the exit-code message lookup; ExitCodeUpdateStarted is
        /// produced by the exit-code mapping itself from -2, and the others can only arrive as the
        /// configuration process's own exit code.
        /// </summary>
        private const int ExitCodeNoLicenses = -1000;
        private const int ExitCodeNoProfiles = -1001;
        private const int ExitCodeInvalidAddress = -1002;
        private const int ExitCodeUpdateStarted = -1003;
        private const int ExitCodeConnectionRequired = -1004;

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the substep fonts are read from a control it
        /// creates.
        /// </summary>
        internal InstallWrapper()
        {
           
            InitializeComponent();


            _substepNormal = _lblRegistrationInfo.Font;
            _substepCurrent = new Font(_substepNormal, FontStyle.Bold);
        }

        /// <summary>
        /// Must be called once after construction and before the form is shown. The background step
        /// moves buttons and the colour step hooks every button, so both run before any page is
        /// added; InitLanguage clears the substep panels and sets button text before
        /// SwitchToLicense puts the first page in place.
        /// </summary>
        internal void Initialize(InstallWrapperBusi busi)
        {
            SetBackgroundImage();
            SetControlColors(this);
            _busi = busi;

            // Section markers start blank; SwitchToLicense then puts the arrow marker on _lbl1.
            _lbl1.Text = string.Empty;
            _lbl2.Text = string.Empty;
            _lbl3.Text = string.Empty;

            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            SetCopyrightLabel();
            InitLanguage();
            SwitchToLicense();
        }

        /// <summary>
        /// Null whenever _currentStep is past the end, which covers both the wizard phase (no steps
        /// yet) and the finished state; FormClosing treats null as nothing running.
        /// </summary>
        private InstallStep CurrentStep
        {
            get
            {
                return _currentStep >= _installSteps.Count ? null : _installSteps[_currentStep];
            }
        }

        /// <summary>
        /// Looks only at the first install step in list order, which belongs to the first entry of
        /// the reversed SelectedVersions. If that one failed the result is null, even when later
        /// installs worked: for [install B failed, configure B, install A ok] nothing is offered
        /// for launch.
        /// </summary>
        private InstallStep InstallToLaunch
        {
            get
            {
                foreach (var installStep in _installSteps)
                    if (!installStep.Configure)
                        return installStep.Failed ? null : installStep;
                return null;
            }
        }

        /// <summary>
        /// True for OS major version 5 or lower, e.g. 5.1 gives true and 6.1 gives false; the
        /// result is computed once and cached in _isXp.
        /// </summary>
        private bool IsXP
        {
            get
            {
                if (_isXp == null)
                {
                    var osInformation = Environment.OSVersion;
                    _isXp = osInformation.Version.Major <= 5;
                }
                return _isXp.Value;
            }
        }

        /// <summary>
        /// Built from CurrentStep, so it can be read only while a step is running.
        /// </summary>
        private string PatcherUIDatFile
        {
            get
            {
                return Path.Combine(CurrentStep.Version.LocalDataPath, "PatcherUI.dat");
            }
        }

        /// <summary>
        /// Fixed location under the user's temp folder, not tied to any version; it serves as the
        /// last fallback log in EndWaitingForServicePacks.
        /// </summary>
        private static string DelivererLogFile
        {
            get
            {
                var tempPath = Path.GetTempPath();
                var logPath = Path.Combine(tempPath, "Fendanex");
                return Path.Combine(logPath, "Deliverer.log");
            }
        }

        #region Init

        /// <summary>
        /// Fills the title, section labels and buttons from localized resources, and empties the
        /// substep panels that SpinThroughVersions will fill later.
        /// </summary>
        private void InitLanguage()
        {
            Text = string.Format(XiWrapper.Res.RC.GetStr("PROGRAM_INSTALLATION"), Program.ProductDisplayName);
            _lblRegistration.Text = XiWrapper.Res.RC.GetStr("INSTALL_REGISTRATION");
            _lblProgramFiles.Text = XiWrapper.Res.RC.GetStr("INSTALL_FILES");
            _lblConfig.Text = XiWrapper.Res.RC.GetStr("INSTALL_CONFIG");
            _lblRegistrationInfo.Text = string.Empty;
            _panelInstall.Controls.Clear();
            _panelConfigure.Controls.Clear();
            _buttonNext.Text = XiWrapper.Res.RC.GetStr("NEXT");
            _buttonBack.Text = XiWrapper.Res.RC.GetStr("BACK");
            _buttonCancel.Text = XiWrapper.Res.RC.GetStr("CANCEL");
        }

        /// <summary>
        /// The year comes from the clock at run time; the label is then moved so its right edge
        /// lines up with _pnl's right edge, using its preferred width.
        /// </summary>
        private void SetCopyrightLabel()
        {
            _labelCopyright.Text = "© " + DateTime.Now.Year + " Fendanex Solutions, Inc.";
            _labelCopyright.Left = _pnl.Right - _labelCopyright.PreferredWidth;
        }

        /// <summary>
        /// For one product value, this swaps the background, narrows groupBox1 by 300 px and slides
        /// the three buttons left by the gap between Back and _pnl. With designer values Back 394
        /// and _pnl 12, the gap is 382, so Next goes from 475 to 93, Back to 12 and Cancel from 556
        /// to 174; left anchoring keeps them there.
        /// </summary>
        private void SetBackgroundImage()
        {
            if (Program.Product == CoreData.BuildProductEnum.RealManage)
            {
                BackgroundImage = Resources.loading_rm;
                groupBox1.Width = groupBox1.Width - 300;
                int distance = _buttonBack.Left - _pnl.Left;
                _buttonNext.Left = _buttonNext.Left - distance;
                _buttonBack.Left = _buttonBack.Left - distance;
                _buttonCancel.Left = _buttonCancel.Left - distance;
                _buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                _buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                _buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            }
            else
                BackgroundImage = Resources.loading;
        }

        /// <summary>
        /// Foreground colour for transparent non-button controls; both branches return Color.Black.
        /// </summary>
        private static Color GetControlColor()
        {
            return Program.Product == CoreData.BuildProductEnum.RealManage ? Color.Black : Color.Black;
        }

        private static Image GetButtonBackgroundImage()
        {
            return Program.Product == CoreData.BuildProductEnum.RealManage ? Resources.buttonBkg_rm : Resources.buttonBkg;
        }

        /// <summary>
        /// Walks only the direct children of dialog, not nested ones. Buttons get the product's
        /// background image plus an EnabledChanged hook; other controls with a transparent back
        /// colour get the foreground colour. It is internal static so other dialogs can call it
        /// too.
        /// </summary>
        internal static void SetControlColors(Control dialog)
        {
            var color = GetControlColor();
            var buttonBackImage = GetButtonBackgroundImage();
            foreach (Control control in dialog.Controls)
            {
                var button = control as Button;
                if (button != null)
                {
                    // Lets the shared handler drop the image while a button is disabled and
                    // restore it when enabled.
                    button.EnabledChanged += button_EnabledChanged;
                    button.BackgroundImage = buttonBackImage;
                }
                else if (control.BackColor == Color.Transparent)
                    control.ForeColor = color;
            }
        }

        #endregion

        #region Install/Config

        /// <summary>
        /// Forces the SPSilent value under the version's install registry key to "2" when it is
        /// missing, not a number, or 0, and leaves any other number alone. Returns true once the
        /// key is opened; it returns false with a reason when the key path lookup fails, the key
        /// cannot be opened, or the registry access throws.
        /// </summary>
        private static bool SetSPSilent(InstallStep step, out string reason)
        {
            string installKey;
            if (!step.Version.GetRegistryKey(out installKey, out reason))
                return false;
            try
            {
                var key = InstallWrapperBusi.OpenInstallKey(installKey, true);
                if (key != null)
                {
                    var value = key.GetValue("SPSilent") as string;
                    var spSilent = 0;
                    // A null value leaves spSilent at 0, and text like "abc" fails the parse and
                    // becomes 0, so both are overwritten; a value of "1" parses and is kept.
                    if (value != null && !int.TryParse(value, out spSilent))
                        spSilent = 0;
                    if (spSilent == 0)
                        key.SetValue("SPSilent", "2");
                    key.Close();
                    reason = null;
                    return true;
                }
            }
            catch (Exception e)
            {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
            // Reached only when OpenInstallKey returned null.
            reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_FIND_VALUE_IN_REGISTRY"), "SPSilent", installKey);
            return false;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// One static handler shared by every button hooked in SetControlColors, so it works from
        /// the sender rather than a field.
        /// </summary>
        private static void button_EnabledChanged(object sender, EventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;
            button.BackgroundImage = button.Enabled ? GetButtonBackgroundImage() : null;
        }

        /// <summary>
        /// Subscribed to the page controls' EnableNext events so each page can gate the Next
        /// button.
        /// </summary>
        private void EnableNext(bool enable)
        {
            _buttonNext.Enabled = enable;
        }

        /// <summary>
        /// Subscribed to CDKeyControl.TriggerNext so that page can advance as if Next had been
        /// clicked.
        /// </summary>
        private void TriggerNext()
        {
            _buttonNext.PerformClick();
        }

        /// <summary>
        /// Runs the delegate on the form's UI thread and waits for it, because process-exit
        /// callbacks may arrive on another thread.
        /// </summary>
        private void InvokeIfNeeded(VoidDelegate function)
        {
            if (InvokeRequired)
                Invoke(function);
            else
                function();
        }

        #endregion

        #region RegisterControl Helpers

        /// <summary>
        /// Completion callback passed to CDKeyControl.DoNext. The Next and Back buttons hidden by
        /// _buttonNext_Click come back whatever the result, but only success moves on to the
        /// Versions page; on failure the CD key page stays.
        /// </summary>
        private void CDKeyNextDone(bool result)
        {
            _buttonNext.Show();
            _buttonBack.Show();

            // Switch to Versions...
            if (result)
            {
                SwitchMe(WrapperContent.Versions, true, XiWrapper.Res.RC.GetStr("VERSIONS"));
            }
        }

        #endregion

        #region InstallControl Helpers

        /// <summary>
        /// If the business object reports a minor update, the minor version is judged instead of
        /// the given one. Exit code 1 becomes 0 (success) when that version is below the
        /// product-equivalent of 27.0. Exit code -2 becomes ExitCodeUpdateStarted when the version
        /// equals it and the current step expects service packs. Every other code is returned
        /// unchanged, e.g. 1 at or above the threshold stays 1 and counts as a failure.
        /// </summary>
        private int GetModifiedJalterelExitCode(int exitCode, InstallVersion version)
        {
            InstallVersion minorVersion;
            var effectiveVersion = version; 
            if (_busi.IsMinorUpdate(version, out minorVersion))
                effectiveVersion = minorVersion;
            switch (exitCode)
            {
                case 1:
                    if (effectiveVersion.Version.CompareTo(Xm8Version.GetProductEquivalentVersion(27, 0, Program.Product)) < 0)
                        return 0;
                    break;
                case -2:
                    if (effectiveVersion.Version.CompareTo(Xm8Version.GetProductEquivalentVersion(27, 0, Program.Product)) == 0 && CurrentStep.Version.ExpectingServicePacksToRun)
                        return ExitCodeUpdateStarted;
                    break;
            }
            return exitCode;
        }

        /// <summary>
        /// Known negative codes get their own text and anything else gets the generic EXIT_CODE
        /// text with the number, e.g. 5; either way the result is wrapped in CONFIG_ERR.
        /// </summary>
        private static string FormatJalterelExitCodeError(int exitCode)
        {
            var error = GetJalterelExitCodeMessage(exitCode);
            if (string.IsNullOrEmpty(error))
                error = string.Format(XiWrapper.Res.RC.GetStr("EXIT_CODE"), exitCode);
            return string.Format(XiWrapper.Res.RC.GetStr("CONFIG_ERR"), error);
        }

        /// <summary>
        /// Returns null for codes it doesn't know, which is the signal the formatter uses to fall
        /// back to the generic text.
        /// </summary>
        private static string GetJalterelExitCodeMessage(int exitCode)
        {
            switch (exitCode)
            {
                case ExitCodeNoLicenses:
                    return XiWrapper.Res.RC.GetStr("EXIT_CODE_NO_LICENSES");
                case ExitCodeNoProfiles:
                    return XiWrapper.Res.RC.GetStr("EXIT_CODE_NO_PROFILES");
                case ExitCodeInvalidAddress:
                    return XiWrapper.Res.RC.GetStr("EXIT_CODE_INVALID_ADDRESS");
                case ExitCodeUpdateStarted:
                    return XiWrapper.Res.RC.GetStr("EXIT_CODE_UPDATE_STARTED");
                case ExitCodeConnectionRequired:
                    return XiWrapper.Res.RC.GetStr("EXIT_CODE_CONNECTION_REQUIRED");
            }
            return null;
        }

        /// <summary>
        /// Checks only that the file exists; on failure logFile still holds the path and reason
        /// names it.
        /// </summary>
        private static bool GetDelivererLog(out string logFile, out string reason)
        {
            logFile = DelivererLogFile;
            if (!File.Exists(logFile))
            {
                reason = string.Format(XiWrapper.Res.RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH"), logFile);
                return false;
            }
            reason = null;
            return true;
        }

        #endregion

        #region Switching

        /// <summary>
        /// Back is disabled because this is the first page. On first use SwitchMe records License
        /// as the current content and re-enters this method through SwitchContent; that nested call
        /// finds the control already built, so it just adds and docks it.
        /// </summary>
        private void SwitchToLicense()
        {
            _buttonBack.Enabled = false;
            _lbl1.Text = WINGDING_ARROW;
            if (_licenseControl == null)
            {
                _licenseControl = new LicenseControl();
                _licenseControl.EnableNext += EnableNext;
                _licenseControl.Initialize();
                SwitchMe(WrapperContent.License, false, XiWrapper.Res.RC.GetStr("LICENSE"));
            }
            _pnl.Controls.Add(_licenseControl);
            _licenseControl.Dock = DockStyle.Fill;
            _licenseControl.Focus();
        }

        /// <summary>
        /// With clearUI false (Back), the existing control and its event hook are kept, but
        /// Initialize still runs so the page is bound to the _busi just restored.
        /// </summary>
        private void SwitchToType(bool clearUI)
        {
           
            _lbl1.Text = WINGDING_ARROW;
            if (clearUI)
            {
                if (_typeControl != null)
                    _typeControl.Dispose();
                _typeControl = new TypeControl();
                _typeControl.EnableNext += EnableNext;
            }
            _typeControl.Initialize(_busi, DoSetError, DoClearError);
            _pnl.Controls.Add(_typeControl);
            _typeControl.Dock = DockStyle.Fill;
            _typeControl.Focus();
        }

        /// <summary>
        /// Same pattern as the type page, plus a TriggerNext hook; Initialize runs on every visit.
        /// </summary>
        private void SwitchToCDKey(bool clearUI)
        {
            _lbl1.Text = WINGDING_ARROW;
            if (clearUI)
            {
                if (_cdKeyControl != null)
                    _cdKeyControl.Dispose();
                _cdKeyControl = new CDKeyControl();
                _cdKeyControl.EnableNext += EnableNext;
                _cdKeyControl.TriggerNext += TriggerNext;
            }
            _cdKeyControl.Initialize(_busi, DoSetError, DoClearError);
            _pnl.Controls.Add(_cdKeyControl);
            _cdKeyControl.Dock = DockStyle.Fill;
            _cdKeyControl.Focus();
        }

        /// <summary>
        /// Unlike the type and CD key pages, Initialize runs only when a new control is built, so
        /// returning with clearUI false shows the control as it was left.
        /// </summary>
        private void SwitchToVersions(bool clearUI)
        {
          
            _lbl1.Text = WINGDING_ARROW;
            if (clearUI)
            {
                if (_versionsControl != null)
                    _versionsControl.Dispose();
                _versionsControl = new VersionsControl();
                _versionsControl.Initialize(_busi, DoSetError, DoClearError);
            }
            _pnl.Controls.Add(_versionsControl);
            _versionsControl.Dock = DockStyle.Fill;
            _versionsControl.Focus();
        }

        /// <summary>
        /// Same reuse rules as the versions page; it leaves the section markers alone.
        /// </summary>
        private void SwitchToAdvanced(bool clearUI)
        {
            if (clearUI)
            {
                if (_advancedControl != null)
                    _advancedControl.Dispose();
                _advancedControl = new AdvancedControl();
                _advancedControl.Initialize(_busi, DoSetError, DoClearError);
            }
            _pnl.Controls.Add(_advancedControl);
            _advancedControl.Dock = DockStyle.Fill;
            _advancedControl.Focus();
        }

        /// <summary>
        /// Null or empty names are ignored and any delete error is swallowed, so clearing an old
        /// file never stops a step.
        /// </summary>
        private static void TryDeleteFile(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return;
            try
            {
                if (File.Exists(filename))
                    File.Delete(filename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the step and the program-files section, highlights this version, and deletes any
        /// old MSI log before pointing the progress control at that path, so it starts without
        /// output from an earlier run. If no log path can be found, null is passed; then the
        /// install is launched.
        /// </summary>
        private void SwitchToInstall(InstallStep step)
        {
            step.Control._labelState.Text = WINGDING_ARROW;
            _lbl2.Text = WINGDING_ARROW;
            var version = step.Version.Version.GetDisplayText(_busi.VersionLookupList);
            SwitchMe(WrapperContent.Install, true, version);

            string logFile, logError;
            if (!ProcessLauncher.GetMsiLog(step.Version, out logFile, out logError))
                logFile = null;
            TryDeleteFile(logFile);
            _progressControl.Initialize(logFile, true, string.Format(XiWrapper.Res.RC.GetStr("INSTALLING_VERSION"), version), XiWrapper.Res.RC.GetStr("THIS_MAY_TAKE_A_COUPLE_OF_MINUTES"), null);
            _pnl.Controls.Add(_progressControl);
            _progressControl.Dock = DockStyle.Fill;

            StartInstall(step);
        }

        /// <summary>
        /// Mirrors SwitchToInstall for the configure step, but the progress control watches
        /// ConfigureUI.dat in the version's local data folder, which is deleted first.
        /// </summary>
        private void SwitchToConfigure(InstallStep step)
        {
            step.Control._labelState.Text = WINGDING_ARROW;
            _lbl3.Text = WINGDING_ARROW;
            var version = step.Version.Version.GetDisplayText(_busi.VersionLookupList);
            SwitchMe(WrapperContent.Configure, true, version);

            var datFile = Path.Combine(step.Version.LocalDataPath, "ConfigureUI.dat");
            TryDeleteFile(datFile);
            _progressControl.Initialize(datFile, false, string.Format(XiWrapper.Res.RC.GetStr("CONFIGURING_VERSION"), version), XiWrapper.Res.RC.GetStr("THIS_MAY_TAKE_A_COUPLE_OF_MINUTES"), null);
            _pnl.Controls.Add(_progressControl);
            _progressControl.Dock = DockStyle.Fill;

            StartConfiguration(step);
        }

        /// <summary>
        /// Highlights the matching substep first, then changes the page.
        /// </summary>
        private void SwitchMe(WrapperContent content, bool clearUI, string result)
        {
            SwitchDisplay(content, result);
            SwitchContent(content, clearUI);
        }

        /// <summary>
        /// Resets every substep in both panels to the normal font, then, for Install or Configure,
        /// bolds the first control in that panel whose Text equals result; other pages only get the
        /// reset.
        /// </summary>
        private void SwitchDisplay(WrapperContent content, string result)
        {
            //Set fonts to normal.
            foreach (var control in _panelInstall.Controls)
                ((Control)control).Font = _substepNormal;
            foreach (var control in _panelConfigure.Controls)
                ((Control)control).Font = _substepNormal;

            switch (content)
            {
                case WrapperContent.Install:
                    foreach (Control control in _panelInstall.Controls)
                        if (control.Text == result)
                        {
                            control.Font = _substepCurrent;
                            break;
                        }
                    break;
                case WrapperContent.Configure:
                    foreach (Control control in _panelConfigure.Controls)
                        if (control.Text == result)
                        {
                            control.Font = _substepCurrent;
                            break;
                        }
                    break;
            }
        }

        /// <summary>
        /// Removes only the first child of _pnl, and only when the page kind changes. Install and
        /// Configure have no case below: their callers add _progressControl themselves after this
        /// returns. When the same kind repeats, e.g. install A failed so its configure was skipped
        /// and install B follows, the existing child is kept.
        /// </summary>
        private void SwitchContent(WrapperContent newContent, bool clearUI)
        {
            if (_pnl.Controls.Count != 0 && _currentContent != newContent)
                _pnl.Controls.Remove(_pnl.Controls[0]);
            _currentContent = newContent;

            switch (newContent)
            {
                case WrapperContent.License:
                    SwitchToLicense();
                    break;
                case WrapperContent.Type:
                    SwitchToType(clearUI);
                    break;
                case WrapperContent.CDKey:
                    SwitchToCDKey(clearUI);
                    break;
                case WrapperContent.Versions:
                    SwitchToVersions(clearUI);
                    break;
                case WrapperContent.Advanced:
                    SwitchToAdvanced(clearUI);
                    break;
                // Counts failed steps and steps with a log to pick the closing text. For example,
                // one failure with a log gives "SETUP_COMPLETE - ERRORS_DETECTED" plus the hover
                // and click hints. Cancel is renamed to FINISHED, which is what
                // _buttonCancel_Click checks to decide whether to launch the installed version.
                case WrapperContent.Finish:
                    int failures = 0;
                    int logs = 0;
                    foreach (var step in _installSteps)
                    {
                        if (step.Failed)
                            failures++;
                        if (!string.IsNullOrEmpty(step.LogFile))
                            logs++;
                    }

                    string title = XiWrapper.Res.RC.GetStr("FINISHED");
                    string message = XiWrapper.Res.RC.GetStr("SETUP_COMPLETE");
                    string subMessage = string.Empty;
                    string extraMessage = string.Empty;
                    if (failures == 0)
                    {
                        if (InstallToLaunch != null)
                            subMessage = string.Format(XiWrapper.Res.RC.GetStr("CLICK_FINISH_TO_LAUNCH_VERSION"), title, 
                                                                                                            Program.ProductDisplayName, 
                                                                                                            InstallToLaunch.Version.Version.GetDisplayText(_busi.VersionLookupList));
                         
                        if (_busi.InstallType == InstallTypeEnum.Network)
                            extraMessage = XiWrapper.Res.RC.GetStr("NETWORK_INSTALL_FINISHED"); 
                    }
                    else
                    {
                        message += (" - " + XiWrapper.Res.RC.GetStr("ERRORS_DETECTED"));
                        subMessage = XiWrapper.Res.RC.GetStr("HOVER_FOR_SUMMARY");
                        if (logs > 0)
                            subMessage += " " + XiWrapper.Res.RC.GetStr("CLICK_FOR_DETAIL");
                    }

                    _progressControl.Initialize(null, true, message, subMessage, extraMessage); 
                    _pnl.Controls.Add(_progressControl);
                    _progressControl.Dock = DockStyle.Fill;
                    _buttonCancel.Text = title;

                    // Brings the form forward and flashes it, since the run may have ended while
                    // the user was elsewhere.
                    Activate();
                    Flash(Handle);
                    break;
            }
        }

        #endregion

        #region Process Management

        /// <summary>
        /// cbSize must hold the marshalled size of the struct for FlashWindowEx; the flag and count
        /// values are passed as given.
        /// </summary>
        private static void Flash(IntPtr handle)
        {
            var info = new User32.FLASHWINFO
            {
                cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(User32.FLASHWINFO))),
                hwnd = handle,
                dwFlags = 3,
                uCount = 3
            };
            User32.FlashWindowEx(ref info);
        }

        /// <summary>
        /// Before installing, it checks for running processes named "x". Retry checks again, while
        /// Cancel leaves the flag set and the step fails as user-cancelled; if the process lookup
        /// throws, it counts as not running. Every early exit records the failure and queues EndOne
        /// on Application.Idle, so the step still ends through the normal path.
        /// </summary>
        private void StartInstall(InstallStep step)
        {
            #region Check If Process is Running
            bool isrMantaRunning;
            do
            {
                try
                {
                    isrMantaRunning = Process.GetProcessesByName("x").Length != 0;
                }
                catch
                {
                    isrMantaRunning = false;
                }
                if (!isrMantaRunning)
                    break;
            } while (MessageBox.Show(String.Format(XiWrapper.Res.RC.GetStr("JALTEREL_RUNNING_NEED_TO_CLOSE"), Program.ProductDisplayName), String.Format(XiWrapper.Res.RC.GetStr("JALTEREL_RUNNING"), Program.ProductDisplayName),
                                                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) != DialogResult.Cancel);
            if (isrMantaRunning)
            {
                step.SetFailure(XiWrapper.Res.RC.GetStr("USER_CANCELLED"), null);
                Application.Idle += EndOne;
                return;
            }
            #endregion

            string reason;
            var launcher = new ProcessLauncher();
            launcher.Initialize(step.Version, _busi);
            // Minor updates run a standalone process with no exit callback; completion is detected
            // by the progress control watching the patcher data file. Other versions run the MSI
            // with EndInstallProcess as the exit callback.
            if (_busi.IsMinorUpdate(step.Version))
            {
                SetSPSilent(step, out reason); // Not a failure if not set.
                if (!launcher.StartStandAloneProcess(null, out reason))
                {
                    step.SetFailure(reason, null);
                    Application.Idle += EndOne;
                    return;
                }
                StartWaitingForServicePacks();
            }
            else
            {
                if (!launcher.StartMsiProcess(EndInstallProcess, out reason))
                {
                    step.SetFailure(reason, null);
                    Application.Idle += EndOne;
                    return;
                }
            }
        }

        /// <summary>
        /// A null sender means no real process ran: the exit code is then 0, or -1 when the
        /// FakeProcessingFailed test flag is on. Any nonzero code fails the step with the MSI log
        /// attached if one is found, and EndOne is queued in every case.
        /// </summary>
        private void EndInstallProcess(object sender, EventArgs args)
        {
            InvokeIfNeeded(() =>
            {
                var process = sender as Process;
                var exitCode = process == null ? InstallWrapperBusi.FlagOn(TestFlag.FakeProcessingFailed) ? -1 : 0 : process.ExitCode;

                if (exitCode != 0)
                {
                    string logFile, logError;
                    if (!ProcessLauncher.GetMsiLog(CurrentStep.Version, out logFile, out logError))
                        logFile = null;
                    string excuse = string.Format(XiWrapper.Res.RC.GetStr("EXIT_CODE"), exitCode);
                    CurrentStep.SetFailure(string.Format(XiWrapper.Res.RC.GetStr("MSI_ERR"), excuse), logFile);
                }
                Application.Idle += EndOne;
            });
        }

        /// <summary>
        /// Start time of the configuration run, passed to the configuration log lookup when a
        /// failure needs a log.
        /// </summary>
        private DateTime _startedConfiguration;

        /// <summary>
        /// Minor updates skip the configuration process: the completion handler is called directly,
        /// here on the UI thread, and with no process it sees exit code 0, or -1 under the test
        /// flag. Otherwise the first-time ini is edited before launch, and a failure there or at
        /// launch ends the step.
        /// </summary>
        private void StartConfiguration(InstallStep step)
        {
            _startedConfiguration = DateTime.Now;
            if (_busi.IsMinorUpdate(step.Version))
            {
                EndConfigurationProcess(null, null);
                return;
            }
            string reason;
            if (!InstallWrapperBusi.ModifyFirstTimeIni(step.Version, _busi, out reason))
            {
                step.SetFailure(reason, null);
                Application.Idle += EndOne;
                return;
            }

            var launcher = new ProcessLauncher();
            launcher.Initialize(step.Version, _busi);
            if (!launcher.StartXm8ConfigProcess(EndConfigurationProcess, out reason))
            {
                step.SetFailure(reason, null);
                Application.Idle += EndOne;
                return;
            }
        }

        /// <summary>
        /// Same threading and no-process rules as EndInstallProcess. The exit code is mapped by
        /// GetModifiedJalterelExitCode before it is judged.
        /// </summary>
        private void EndConfigurationProcess(object sender, EventArgs args)
        {
            InvokeIfNeeded(() =>
            {
                var process = sender as Process;
                var exitCode = process == null ? InstallWrapperBusi.FlagOn(TestFlag.FakeProcessingFailed) ? -1 : 0 : process.ExitCode;

                // ExitCodeUpdateStarted hands over to the service-pack wait and returns without
                // queuing EndOne; EndWaitingForServicePacks queues it later.
                var modifiedExitCode = GetModifiedJalterelExitCode(exitCode, CurrentStep.Version);
                switch (modifiedExitCode)
                {
                    case ExitCodeUpdateStarted:
                        StartWaitingForServicePacks();
                        return;
                    case 0:
                        break;
                    default:
                        string logFile;
                        string logError;
                        // The log lookup is limited by _startedConfiguration; when none is found
                        // the failure is recorded with no log.
                        if (!ProcessLauncher.GetXm8Log(CurrentStep.Version, _startedConfiguration, out logFile, out logError))
                            logFile = null;
                        CurrentStep.SetFailure(FormatJalterelExitCodeError(modifiedExitCode), logFile);
                        break;
                }
                Application.Idle += EndOne;
            });
        }

        /// <summary>
        /// Start time of the service-pack wait, used when searching for a configuration log after a
        /// failure.
        /// </summary>
        private DateTime _startedWaitingForServicePacks;

        /// <summary>
        /// Requires a current step. It deletes old patcher data and deliverer log files, points the
        /// progress control at PatcherUI.dat, and sets EndWaitingForServicePacks as the callback
        /// run when that data file reports it has finished.
        /// </summary>
        private void StartWaitingForServicePacks()
        {
            _startedWaitingForServicePacks = DateTime.Now;
            TryDeleteFile(PatcherUIDatFile);
            TryDeleteFile(DelivererLogFile);
            _progressControl.Initialize(PatcherUIDatFile, 5d, false, string.Format(XiWrapper.Res.RC.GetStr("CONFIGURING_VERSION"), CurrentStep.Version.Version.GetDisplayText(_busi.VersionLookupList)), XiWrapper.Res.RC.GetStr("THIS_MAY_TAKE_A_COUPLE_OF_MINUTES"), null);
            _progressControl.DataFileFinishedFunction = EndWaitingForServicePacks;
        }

        /// <summary>
        /// On failure the log is chosen in order: the one reported by the progress control, then
        /// PatcherUI.dat if it exists, then a configuration log newer than the wait start, then the
        /// deliverer log, and finally none. EndOne is queued whether or not the step failed.
        /// </summary>
        private void EndWaitingForServicePacks(bool result, string text, string logFile)
        {
            if (!result)
            {
                if (string.IsNullOrEmpty(logFile))
                {
                    logFile = PatcherUIDatFile;
                    if (!File.Exists(logFile))
                    {
                        string reason;
                        if (!ProcessLauncher.GetXm8Log(CurrentStep.Version, _startedWaitingForServicePacks, out logFile, out reason))
                            if (!GetDelivererLog(out logFile, out reason))
                                logFile = null;
                    }
                }
                CurrentStep.SetFailure(string.Format(XiWrapper.Res.RC.GetStr("CONFIG_ERR"), text), logFile);
            }
            Application.Idle += EndOne;
        }

        #endregion

        #region EndOne Helpers

        /// <summary>
        /// Unsubscribes at once so each queuing runs it exactly once. A pending cancel closes the
        /// form instead of advancing.
        /// </summary>
        private void EndOne(object sender, EventArgs args)
        {
            Application.Idle -= EndOne;
            if (_cancelState == CancelStateEnum.Pending)
            {
                // User clicked close while we were processing...
                _cancelState = CancelStateEnum.Force;
                Close();
            }
            else
            {
                // A failed install also skips its paired configure step. A failure of any kind on
                // a non-historical version skips all remaining steps. Example with steps [install
                // B, configure B, install A, configure A]: a historical B failing at install jumps
                // from 0 to 2, while a non-historical B failing jumps to 4, which leads to the
                // Finish page.
                bool failedConfigure = false;
                bool failedInstall = false;
                var step = CurrentStep;
                if (step != null)
                {
                    if (step.Failed)
                    {
                        step.Control._labelState.Text = string.Empty;
                        DoSetError(_inputErr, step.Control._labelText, step.Reason, null, ErrorIconAlignment.MiddleLeft);
                        if (!string.IsNullOrEmpty(step.LogFile))
                        {
                            var resName = step.Configure ? "VERSION_CONFIGURATION_LOG" : "VERSION_INSTALLATION_LOG";
                            var format = XiWrapper.Res.RC.GetStr(resName);
                            _progressControl.AddLog(string.Format(format, step.Version.Version.GetDisplayText(_busi.VersionLookupList)), step.LogFile);
                        }
                        if (!step.Configure)
                            failedInstall = true;
                        if (!step.Version.Historical)
                            failedConfigure = true;
                    }
                    else
                        step.Control._labelState.Text = WINGDING_CHECK;

                    (step.Configure ? _lbl3 : _lbl2).Text = AnyLeft(step.Configure) ? string.Empty : AnyFailed(step.Configure) ?  WINGDING_X : WINGDING_CHECK;
                }

                // The progress bar is advanced once for every step passed, including skipped ones,
                // so it ends at its maximum either way.
                _progressControl.IncrementProgress();
                _currentStep++;
                if (failedInstall)
                {
                    // Skip over configuration, too!
                    _progressControl.IncrementProgress();
                    _currentStep++;
                }
                if (failedConfigure)
                    // Quit right there... Historicals can't modify state!
                    while (_currentStep < _installSteps.Count)
                    {
                        _progressControl.IncrementProgress();
                        _currentStep++;
                    }
                StartNextStep();
            }
        }

        /// <summary>
        /// The range includes the current index, because EndOne calls this before _currentStep is
        /// advanced.
        /// </summary>
        private bool AnyFailed(bool configure)
        {
            for (int i = 0; i <= _currentStep; i++)
                if (_installSteps[i].Configure == configure && _installSteps[i].Failed)
                    return true;
            return false;
        }

        /// <summary>
        /// Looks only at steps after the current one.
        /// </summary>
        private bool AnyLeft(bool configure)
        {
            for (int i = _currentStep + 1; i < _installSteps.Count; i++)
                if (_installSteps[i].Configure == configure)
                    return true;
            return false;
        }

        #endregion

        #region Directories

        /// <summary>
        /// Starts the run: marks the wizard section done and hides Next and Back, so there is no
        /// going back from here. Each version in reverse SelectedVersions order gets an install
        /// step and a configure step, with matching controls at the same x in the two panels, 4 px
        /// apart. With 2 versions there are 4 steps, the progress range is 5, it starts at 1, and
        /// each EndOne adds 1 to reach 5.
        /// </summary>
        private void SpinThroughVersions()
        {
            _lbl1.Text = WINGDING_CHECK;
            _buttonNext.Hide();
            _buttonBack.Hide();

            int x = 0;
            foreach (var kvp in _busi.SelectedVersions.Reverse())
            {
                var versionText = kvp.Value.Version.GetDisplayText(_busi.VersionLookupList);
                var installStep = new InstallStep
                {
                    Version = kvp.Value,
                    Configure = false,
                    Control = NewVersionControl(versionText, x)
                };
                _installSteps.Add(installStep);
                _panelInstall.Controls.Add(installStep.Control);

                var configureStep = new InstallStep
                {
                    Version = kvp.Value,
                    Configure = true,
                    Control = NewVersionControl(versionText, x)
                };
                _installSteps.Add(configureStep);
                _panelConfigure.Controls.Add(configureStep.Control);

                x += configureStep.Control.Width + 4;
            }

            _progressControl.InitializeProgress(_installSteps.Count + 1);
            _progressControl.IncrementProgress();
            _currentStep = 0;
            StartNextStep();
        }

        /// <summary>
        /// Resizes the label and the control by the gap between the label's preferred and current
        /// width; a preferred width of 80 against 60 grows both by 20, and a negative gap shrinks
        /// them.
        /// </summary>
        private static VersionControl NewVersionControl(string text, int left)
        {
            var control = new VersionControl
            {
                Location = new Point(left, 0)
            };
            control._labelText.Text = text;
            var excess = control._labelText.PreferredWidth - control._labelText.Width;
            control._labelText.Width += excess;
            control.Width += excess;
            return control;
        }

        /// <summary>
        /// Defers the next step to the next idle pass, so the calling handler unwinds before the
        /// next page and process start.
        /// </summary>
        private void StartNextStep()
        {
            Application.Idle += Application_Idle_StartNextStep;
        }

        /// <summary>
        /// Unsubscribes so it runs once per StartNextStep, then shows Finish when no steps remain,
        /// or dispatches on the step's Configure flag.
        /// </summary>
        private void Application_Idle_StartNextStep(object sender, EventArgs e)
        {
            Application.Idle -= Application_Idle_StartNextStep;
            if (_currentStep >= _installSteps.Count)
            {
                SwitchMe(WrapperContent.Finish, true, string.Empty);
                return;
            }
            var step = _installSteps[_currentStep];

            if (step.Configure)
                SwitchToConfigure(step);
            else
                SwitchToInstall(step);
        }

        #endregion

        #region ErrorProvider Helpers

        /// <summary>
        /// Same as the full overload, with the icon on the right.
        /// </summary>
        internal void DoSetError(ErrorProvider provider, Control control, string error, Control focusControl)
        {
            DoSetError(provider, control, error, focusControl, ErrorIconAlignment.MiddleRight);
        }

        /// <summary>
        /// Each call adds a tracking entry, even for a control already listed. The refresh timer is
        /// started only on OS major version 5 or lower, and its interval is 5000 ms.
        /// </summary>
        internal void DoSetError(ErrorProvider provider, Control control, string error, Control focusControl, ErrorIconAlignment alignment)
        {
            provider.SetError(control, error);
            provider.SetIconAlignment(control, alignment);
            if (focusControl != null)
                focusControl.Focus();
            // Retreat around flicker...
            _errorControls.Add(new ErrorControl(provider, control));
            if (IsXP)
                _errorTimer.Start();
        }

        /// <summary>
        /// Clears the text and removes the first matching entry. The timer stops when no entries
        /// remain, on any OS.
        /// </summary>
        internal void DoClearError(ErrorProvider provider, Control control)
        {
            provider.SetError(control, string.Empty);
            ErrorControl deleteControl =  null; 
            foreach (ErrorControl errorControl in _errorControls)
            {
                if (errorControl.Control == control)
                {
                    deleteControl = errorControl;
                    break;
                }
            }
            if (deleteControl != null)
                _errorControls.Remove(deleteControl);
            if (_errorControls.Count == 0)
                _errorTimer.Stop();
        }

        private readonly List<ErrorControl> _errorControls = new List<ErrorControl>();

        /// <summary>
        /// Called from the timer tick for every tracked entry.
        /// </summary>
        private void UpdateErrors()
        {
            foreach (var control in _errorControls)
                control.RefreshError();
        }

        /// <summary>
        /// Pairs a provider with the control it marks. Refreshing clears the error text and sets it
        /// again, which makes the provider redraw the icon.
        /// </summary>
        private class ErrorControl : IDisposable
        {
            private bool _disposed;

            internal readonly ErrorProvider Provider;
            internal readonly Control Control;

            internal ErrorControl(ErrorProvider provider, Control control)
            {
                Provider = provider;
                Control = control;
            }

            internal void RefreshError()
            {
                var error = Provider.GetError(Control);
                Provider.SetError(Control, string.Empty);
                Provider.SetError(Control, error);
            }

            ~ErrorControl()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only an explicit Dispose disposes the held ErrorProvider; the finalizer path just
            /// sets the flag.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (_disposed)
                    return;
                if (disposing)
                    if (Provider != null)
                        Provider.Dispose();
                _disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// The button doubles as Finish: its text equals the localized FINISHED only after the
        /// Finish page sets it. A launchable install is then started, and any error is shown. Close
        /// always follows and goes through FormClosing, which lets it through because CurrentStep
        /// is null by then.
        /// </summary>
        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            if (_buttonCancel.Text == XiWrapper.Res.RC.GetStr("FINISHED") && InstallToLaunch != null)
            {
                var launcher = new ProcessLauncher();
                launcher.Initialize(InstallToLaunch.Version, _busi);
                string error;
                if (!launcher.StartXm8Process(out error))
                    MessageBox.Show(error);
            }
            Close();
        }

        /// <summary>
        /// Kind of install shown in the registration info line, chosen by SetInstallTypeText.
        /// </summary>
        private enum InstallStyle
        {
            Fresh,
            Adding,
            Upgrading,
            ServicePacking,
        }

        /// <summary>
        /// Both, Workstation and Network have their own resource keys; every other install type,
        /// Local included, uses the LOCAL keys, and an unmatched style falls back to
        /// PERFORMING_LOCAL_INSTALL.
        /// </summary>
        private static string GetResourceNameForStyle(InstallTypeEnum type, InstallStyle style)
        {
            switch (type)
            {
                case InstallTypeEnum.Both:
                    switch (style)
                    {
                        case InstallStyle.Adding:
                            return "ADDING_TO_LOCAL_AND_WORKSTATION_INSTALL";
                        case InstallStyle.Fresh:
                            return "PERFORMING_LOCAL_AND_WORKSTATION_INSTALL";
                        case InstallStyle.ServicePacking:
                            return "SERVICE_PACKING_LOCAL_AND_WORKSTATION_INSTALL";
                        case InstallStyle.Upgrading:
                            return "UPGRADING_LOCAL_AND_WORKSTATION_INSTALL";
                    }
                    break;
                case InstallTypeEnum.Workstation:
                    switch (style)
                    {
                        case InstallStyle.Adding:
                            return "ADDING_TO_WORKSTATION_INSTALL";
                        case InstallStyle.Fresh:
                            return "PERFORMING_WORKSTATION_INSTALL";
                        case InstallStyle.ServicePacking:
                            return "SERVICE_PACKING_WORKSTATION_INSTALL";
                        case InstallStyle.Upgrading:
                            return "UPGRADING_WORKSTATION_INSTALL";
                    }
                    break;
                case InstallTypeEnum.Network:
                    switch (style)
                    {
                        case InstallStyle.Adding:
                            return "ADDING_TO_NETWORK_INSTALL";
                        case InstallStyle.Fresh:
                            return "PERFORMING_NETWORK_INSTALL";
                        case InstallStyle.ServicePacking:
                            return "SERVICE_PACKING_NETWORK_INSTALL";
                        case InstallStyle.Upgrading:
                            return "UPGRADING_NETWORK_INSTALL";
                    }
                    break;
                default:
                    switch (style)
                    {
                        case InstallStyle.Adding:
                            return "ADDING_TO_LOCAL_INSTALL";
                        case InstallStyle.Fresh:
                            return "PERFORMING_LOCAL_INSTALL";
                        case InstallStyle.ServicePacking:
                            return "SERVICE_PACKING_LOCAL_INSTALL";
                        case InstallStyle.Upgrading:
                            return "UPGRADING_LOCAL_INSTALL";
                    }
                    break;
            }
            return "PERFORMING_LOCAL_INSTALL";
        }

        /// <summary>
        /// Compares the previous install with the largest DVD version. Equal or newer gives Adding;
        /// if the two are equal and historical installs aren't allowed, Local and Network types
        /// also get an error. Older with the same major, e.g. 10.2 against 10.5, gives
        /// ServicePacking, and a different major gives Upgrading. With no previous install the
        /// style stays Fresh and the version text is empty. It returns false after showing the
        /// error and focusing Cancel.
        /// </summary>
        private bool SetInstallTypeText()
        {
            var explicitText = string.Empty;
            var style = InstallStyle.Fresh;
            string showError = null;
            if (_busi.HasPreviousInstall)
            {
                explicitText = _busi.PreviousInstall.Version.GetDisplayText(_busi.VersionLookupList);
                var compare = _busi.PreviousInstall.Version.CompareTo(_busi.LargestDvdVersion);
                if (compare >= 0)
                {
                    if (compare == 0 && !Program.AllowHistorical)
                        switch (_busi.InstallType)
                        {
                            case InstallTypeEnum.Local:
                                showError = string.Format(XiWrapper.Res.RC.GetStr("LOCAL_INSTALL_ALREADY_EXISTS"), explicitText);
                                break;
                            case InstallTypeEnum.Network:
                                showError = string.Format(XiWrapper.Res.RC.GetStr("NETWORK_INSTALL_ALREADY_UPDATED"), explicitText, Program.ProductDisplayName);
                                break;
                        }
                    style = InstallStyle.Adding;
                }
                else if (compare < 0)
                {
                    if (_busi.PreviousInstall.Version.Major == _busi.LargestDvdVersion.Major)
                        style = InstallStyle.ServicePacking;
                    else
                        style = InstallStyle.Upgrading;
                }
            }
            _lblRegistrationInfo.Text = string.Format(XiWrapper.Res.RC.GetStr(GetResourceNameForStyle(_busi.InstallType, style)), explicitText);
            if (showError == null)
                return true;
            DoSetError(_inputErr, _lblRegistrationInfo, showError, _buttonCancel);
            return false;
        }
        
        /// <summary>
        /// Stopped during the refresh and restarted in finally, so an exception while refreshing
        /// still leaves the timer running.
        /// </summary>
        private void _errorTimer_Tick(object sender, EventArgs e)
        {
            _errorTimer.Stop();
            try
            {
                UpdateErrors();
            }
            finally
            {
                _errorTimer.Start();
            }
        }

        /// <summary>
        /// Each page first pushes a snapshot with StoreLastStep and pops it with ClearLastStep if
        /// the page rejects its input. With a previous install, the License page skips the Type
        /// page; an install-type error there disables Back again because the only snapshot was just
        /// popped.
        /// </summary>
        private void _buttonNext_Click(object sender, EventArgs e)
        {
            _buttonBack.Enabled = true;
            switch (_currentContent)
            {
                case WrapperContent.License:
                    StoreLastStep();
                    _busi.SetTypeDefaults(); //This should happen whether there was a prior install or not.
                    if (_busi.HasPreviousInstall)
                    {
                        if (!SetInstallTypeText())
                        {
                            ClearLastStep();
                            _buttonBack.Enabled = false; //If this is the only thing to clear, go back to the start.
                            break;
                        }
                        SwitchMe(WrapperContent.CDKey, true, null);
                    }
                    else
                        SwitchMe(WrapperContent.Type, true, null);
                    break;
                case WrapperContent.Type:
                    StoreLastStep();
                    if (_typeControl.DoNext())
                    {
                        // The snapshot was taken before the choice was applied, so the chosen type
                        // is copied into it; going Back from a later page then restores that
                        // choice.
                        _busiCopy.Last().InstallType = _busi.InstallType;
                        SetInstallTypeText();
                        SwitchMe(WrapperContent.CDKey, true, null);
                    }
                    else
                        ClearLastStep();
                    break;
                case WrapperContent.CDKey:
                    // The CD key check completes through CDKeyNextDone; the buttons stay hidden
                    // until it calls back.
                    StoreLastStep();
                    _buttonNext.Hide();
                    _buttonBack.Hide();
                    _cdKeyControl.DoNext(CDKeyNextDone);
                    break;
                case WrapperContent.Versions:
                    StoreLastStep();
                    if (_versionsControl.DoNext())
                    {
                        // Copies the version selection and the Advanced flag into the snapshot, as
                        // the Type page does. Without the advanced page, defaults are applied, but
                        // a Both install whose database prefix fails the connectability check with
                        // an empty prefix still goes to the advanced page.
                        _busiCopy.Last().SetSelectedVersions(_busi.SelectedVersions);
                        _busiCopy.Last().Advanced = _busi.Advanced;
                        if (_busi.Advanced &&
                            _busi.AllRealNetworkInstalls() && !_busi.HasExisting)
                            SwitchMe(WrapperContent.Advanced, true, null);
                        else
                        {
                            _busi.SetAdvancedDefaults();
                            _busi.ApplyAdvancedToSelectedVersions();
                            string reason;
                            if (_busi.InstallType == InstallTypeEnum.Both && !_busi.ValidateDatabasePrefixConnectability(String.Empty, out reason))
                                SwitchMe(WrapperContent.Advanced, true, null);
                            else
                                SpinThroughVersions();
                        }
                    }
                    else
                        ClearLastStep();
                    break;
                case WrapperContent.Advanced:
                    StoreLastStep();
                    if (_advancedControl.DoNext())
                        SpinThroughVersions();
                    else
                        ClearLastStep();
                    break;
            }

        }

        /// <summary>
        /// Pushes a new InstallWrapperBusi built from _busi, together with the current page, onto
        /// the two Back lists.
        /// </summary>
        private void StoreLastStep()
        {
            var busi = new InstallWrapperBusi(_busi);
            _busiCopy.Add(busi);
            _prevContent.Add(_currentContent);
        }

        /// <summary>
        /// Undoes the StoreLastStep done earlier in the same Next click.
        /// </summary>
        private void ClearLastStep()
        {
            _busiCopy.Remove((_busiCopy.Last()));
            _prevContent.Remove((_prevContent.Last()));
        }


        /// <summary>
        /// Rebuilds _busi from the top snapshot rather than using the snapshot itself, pops it, and
        /// reopens the previous page with clearUI false so the existing page control is reused.
        /// </summary>
        private void _buttonBack_Click(object sender, EventArgs e)
        {
            if (_busiCopy.Count > 0)
            {
                _busi = new InstallWrapperBusi(_busiCopy.Last());
                _busiCopy.Remove(_busiCopy.Last());

                _buttonNext.Enabled = true;

                if (_prevContent.Count > 0)
                {
                    SwitchMe(_prevContent.Last(), false, null);
                    _prevContent.Remove((_prevContent.Last()));
                }
            }
        }

        /// <summary>
        /// A Force close passes without a prompt. While a step runs the close is cancelled and the
        /// user is asked: Yes sets Pending so EndOne closes after the step ends, and No sets Allow,
        /// which leaves the run going.
        /// </summary>
        private void InstallWrapper_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_cancelState == CancelStateEnum.Force)
                return;

            var step = CurrentStep;
            if (step != null)
            {
                e.Cancel = true;
                var result = MessageBox.Show(string.Format(XiWrapper.Res.RC.GetStr("STEP_IS_CURRENTLY_PROCESSING"), step.Version.Version.GetDisplayText(_busi.VersionLookupList)),
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                _cancelState = result == DialogResult.Yes ? CancelStateEnum.Pending : CancelStateEnum.Allow;
            }
        }

        /// <summary>
        /// Also disposes each tracked ErrorControl, which disposes the provider it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_errorControls != null)
                {
                    foreach (var errorControl in _errorControls)
                    {
                        if (errorControl != null)
                        {
                            errorControl.Dispose();
                        }
                    }
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Label _lblRegistration;
        private Label _lblProgramFiles;
        private Label _lblConfig;
        private Panel _pnl;
        private Label _lbl1;
        private Label _lbl2;
        private Label _lbl3;
        private Label _lblRegistrationInfo;
        private ErrorProvider _inputErr;
        private GroupBox groupBox1;
        private Button _buttonNext;
        private Button _buttonCancel;
        private Panel _panelConfigure;
        private Panel _panelInstall;
        private Label _labelCopyright;
        /// <summary>
        /// Refreshes tracked error icons; its Tick handler is wired in InitializeComponent.
        /// </summary>
        private Timer _errorTimer;
        private Button _buttonBack;

        /// <summary>
        /// Designer layout. Enter maps to Next and Escape to Cancel through AcceptButton and
        /// CancelButton. With ControlBox off there are no title-bar buttons, and the error provider
        /// never blinks.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _lblRegistration = new Label();
            _lblProgramFiles = new Label();
            _lblConfig = new Label();
            _pnl = new Panel();
            _lbl1 = new Label();
            _lbl2 = new Label();
            _lbl3 = new Label();
            _lblRegistrationInfo = new Label();
            _inputErr = new ErrorProvider(components);
            groupBox1 = new GroupBox();
            _buttonCancel = new Button();
            _buttonNext = new Button();
            _panelInstall = new Panel();
            _panelConfigure = new Panel();
            _labelCopyright = new Label();
            _errorTimer = new Timer(components);
            _buttonBack = new Button();
            ((System.ComponentModel.ISupportInitialize)(_inputErr)).BeginInit();
            SuspendLayout();
            // 
            // _lblRegistration
            // 
            _lblRegistration.AutoSize = true;
            _lblRegistration.BackColor = Color.Transparent;
            _lblRegistration.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblRegistration.Location = new Point(37, 15);
            _lblRegistration.Margin = new Padding(4, 0, 4, 0);
            _lblRegistration.Name = "_lblRegistration";
            _lblRegistration.Size = new Size(87, 15);
            _lblRegistration.TabIndex = 1;
            _lblRegistration.Text = "Install Setup";
            // 
            // _lblProgramFiles
            // 
            _lblProgramFiles.AutoSize = true;
            _lblProgramFiles.BackColor = Color.Transparent;
            _lblProgramFiles.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblProgramFiles.Location = new Point(37, 39);
            _lblProgramFiles.Margin = new Padding(4, 0, 4, 0);
            _lblProgramFiles.Name = "_lblProgramFiles";
            _lblProgramFiles.Size = new Size(140, 15);
            _lblProgramFiles.TabIndex = 4;
            _lblProgramFiles.Text = "Install Program Files";
            // 
            // _lblConfig
            // 
            _lblConfig.AutoSize = true;
            _lblConfig.BackColor = Color.Transparent;
            _lblConfig.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblConfig.Location = new Point(37, 63);
            _lblConfig.Margin = new Padding(4, 0, 4, 0);
            _lblConfig.Name = "_lblConfig";
            _lblConfig.Size = new Size(144, 15);
            _lblConfig.TabIndex = 7;
            _lblConfig.Text = "Configure Application";
            // 
            // _pnl
            // 
            _pnl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _pnl.BackColor = Color.Transparent;
            _pnl.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _pnl.Location = new Point(12, 105);
            _pnl.Name = "_pnl";
            _pnl.Size = new Size(619, 222);
            _pnl.TabIndex = 10;
            // 
            // _lbl1
            // 
            _lbl1.AutoSize = true;
            _lbl1.BackColor = Color.Transparent;
            _lbl1.Font = new Font("Wingdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            _lbl1.Location = new Point(13, 15);
            _lbl1.Name = "_lbl1";
            _lbl1.Size = new Size(22, 17);
            _lbl1.TabIndex = 0;
            _lbl1.Text = ">";
            // 
            // _lbl2
            // 
            _lbl2.AutoSize = true;
            _lbl2.BackColor = Color.Transparent;
            _lbl2.Font = new Font("Wingdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            _lbl2.Location = new Point(13, 39);
            _lbl2.Name = "_lbl2";
            _lbl2.Size = new Size(22, 17);
            _lbl2.TabIndex = 3;
            _lbl2.Text = ">";
            // 
            // _lbl3
            // 
            _lbl3.AutoSize = true;
            _lbl3.BackColor = Color.Transparent;
            _lbl3.Font = new Font("Wingdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            _lbl3.Location = new Point(13, 63);
            _lbl3.Name = "_lbl3";
            _lbl3.Size = new Size(22, 17);
            _lbl3.TabIndex = 6;
            _lbl3.Text = ">";
            // 
            // _lblRegistrationInfo
            // 
            _lblRegistrationInfo.AutoSize = true;
            _lblRegistrationInfo.BackColor = Color.Transparent;
            _lblRegistrationInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lblRegistrationInfo.Location = new Point(250, 17);
            _lblRegistrationInfo.Name = "_lblRegistrationInfo";
            _lblRegistrationInfo.Size = new Size(116, 13);
            _lblRegistrationInfo.TabIndex = 2;
            _lblRegistrationInfo.Text = "replace registration info";
            // 
            // _inputErr
            // 
            _inputErr.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _inputErr.ContainerControl = this;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.BackColor = Color.Transparent;
            groupBox1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            groupBox1.Location = new Point(12, 84);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(619, 10);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            // 
            // _buttonCancel
            // 
            _buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonCancel.BackColor = Color.Transparent;
            _buttonCancel.BackgroundImage = Resources.buttonBkg;
            _buttonCancel.DialogResult = DialogResult.Cancel;
            _buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _buttonCancel.ForeColor = Color.White;
            _buttonCancel.Location = new Point(556, 344);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new Size(75, 23);
            _buttonCancel.TabIndex = 12;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.UseVisualStyleBackColor = true;
            _buttonCancel.Click += _buttonCancel_Click;
            // 
            // _buttonNext
            // 
            _buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonNext.BackColor = Color.Transparent;
            _buttonNext.BackgroundImage = Resources.buttonBkg;
            _buttonNext.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _buttonNext.ForeColor = Color.White;
            _buttonNext.Location = new Point(475, 344);
            _buttonNext.Name = "_buttonNext";
            _buttonNext.Size = new Size(75, 23);
            _buttonNext.TabIndex = 11;
            _buttonNext.Text = "Next";
            _buttonNext.UseVisualStyleBackColor = true;
            _buttonNext.Click += _buttonNext_Click;
            // 
            // _panelInstall
            // 
            _panelInstall.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _panelInstall.BackColor = Color.Transparent;
            _panelInstall.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _panelInstall.Location = new Point(253, 39);
            _panelInstall.Name = "_panelInstall";
            _panelInstall.Size = new Size(378, 20);
            _panelInstall.TabIndex = 5;
            // 
            // _panelConfigure
            // 
            _panelConfigure.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _panelConfigure.BackColor = Color.Transparent;
            _panelConfigure.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _panelConfigure.Location = new Point(253, 63);
            _panelConfigure.Name = "_panelConfigure";
            _panelConfigure.Size = new Size(378, 20);
            _panelConfigure.TabIndex = 8;
            // 
            // _labelCopyright
            // 
            _labelCopyright.AutoSize = true;
            _labelCopyright.BackColor = Color.Transparent;
            _labelCopyright.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _labelCopyright.ForeColor = SystemColors.ControlDarkDark;
            _labelCopyright.Location = new Point(534, 377);
            _labelCopyright.Name = "_labelCopyright";
            _labelCopyright.Size = new Size(97, 13);
            _labelCopyright.TabIndex = 13;
            _labelCopyright.Text = "Copyright (c) 2009";
            // 
            // _errorTimer
            // 
            _errorTimer.Interval = 5000;
            _errorTimer.Tick += _errorTimer_Tick;
            // 
            // _buttonBack
            // 
            _buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonBack.BackColor = Color.Transparent;
            _buttonBack.BackgroundImage = Resources.buttonBkg;
            _buttonBack.Font = new Font("Microsoft Sans Serif", 8.25F);
            _buttonBack.ForeColor = Color.White;
            _buttonBack.Location = new Point(394, 344);
            _buttonBack.Name = "_buttonBack";
            _buttonBack.Size = new Size(75, 23);
            _buttonBack.TabIndex = 11;
            _buttonBack.Text = "Back";
            _buttonBack.UseVisualStyleBackColor = true;
            _buttonBack.Click += _buttonBack_Click;
            // 
            // InstallWrapper
            // 
            AcceptButton = _buttonNext;
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Resources.loading;
            BackgroundImageLayout = ImageLayout.Stretch;
            CancelButton = _buttonCancel;
            ClientSize = new Size(643, 399);
            ControlBox = false;
            Controls.Add(_buttonBack);
            Controls.Add(_labelCopyright);
            Controls.Add(_panelConfigure);
            Controls.Add(_panelInstall);
            Controls.Add(_lbl1);
            Controls.Add(_buttonNext);
            Controls.Add(_lblRegistration);
            Controls.Add(_lbl3);
            Controls.Add(_buttonCancel);
            Controls.Add(groupBox1);
            Controls.Add(_pnl);
            Controls.Add(_lblProgramFiles);
            Controls.Add(_lbl2);
            Controls.Add(_lblConfig);
            Controls.Add(_lblRegistrationInfo);
            DoubleBuffered = true;
            Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InstallWrapper";
            Opacity = 0.93D;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Jalterel Installation";
            FormClosing += InstallWrapper_FormClosing;
            ((System.ComponentModel.ISupportInitialize)(_inputErr)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        internal delegate void LogHandler(string text);

        /// <summary>
        /// Target type for InvokeIfNeeded; the lambdas in the process callbacks convert to it.
        /// </summary>
        internal delegate void VoidDelegate();
    }
}
