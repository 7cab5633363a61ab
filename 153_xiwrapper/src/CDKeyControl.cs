/*
 * Runs a wizard page where the user enters a product key and may choose to recover an existing
 * address by e-mail and security code. Each edit goes from a TextChanged or CheckedChanged handler
 * into CDKeyChanged, EmailChanged or SecurityCodeChanged, and these all end in SomethingChanged,
 * which decides whether the request link shows and raises EnableNext. Initialize has to run before
 * the control loads, because the Load path, the idle handler and every change handler read _busi.
 * DoNext and DoConnect validate, copy the fields into _busi, and run a business call on a pool
 * thread through delegate BeginInvoke. A shared params object carries the result back to a
 * callback that is marshalled onto the UI thread.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using XiWrapper.Res;

namespace xiwrapper
{
    internal partial class CDKeyControl : UserControl
    {
        #region Constructors

        internal CDKeyControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised from SomethingChanged with true only when the key is valid and the chosen address
        /// option is complete.
        /// </summary>
        internal event EnableNextHandler EnableNext;
        internal event TriggerNextHandler TriggerNext;

        #endregion

        #region Implementation

        private InstallWrapperBusi _busi;
        private SetErrorHandler _setErrorFunction;
        private ClearErrorHandler _clearErrorFunction;

        /// <summary>
        /// Set in PreviewKeyDown for the key being pressed and passed by ref to FormatCDKey, so the
        /// formatter knows which key produced the text change.
        /// </summary>
        private bool _isBackspace;
        private bool _isDelete;

        /// <summary>
        /// Key and e-mail last sent in a security code request; SomethingChanged hides the request
        /// link while both fields still equal them, and edits reset these to null.
        /// </summary>
        private string _requestedCDKey;
        private string _requestedEmailAddress;

        /// <summary>
        /// Toggled by Ctrl+F12 in the key box; only while it is true does ValidateIPandPort parse
        /// the hidden box into _busi.IP and _busi.Port.
        /// </summary>
        private bool _ipShowing;

        /// <summary>
        /// Captured on the UI thread in Initialize and applied on worker threads through
        /// RC.SetCulture, so strings looked up there use the same culture.
        /// </summary>
        private CultureInfo _culture;

        /// <summary>
        /// Reentrancy guard: ModifyCDKeyText assigns _tbKeyCode.Text, which raises TextChanged and
        /// calls CDKeyChanged again, and the flag makes that inner call return at once.
        /// </summary>
        private bool _cdKeyChanging;

        /// <summary>
        /// Key with dashes removed, e.g. "ABCDE-FGHIJ" gives "ABCDEFGHIJ"; the box's 24-character
        /// limit leaves room for dashes around the 20 characters CDKeyValid requires.
        /// </summary>
        private string CDKey
        {
            get { return _tbKeyCode.Text.Replace("-", ""); }
        }

        private string EmailAddress
        {
            get { return _tbRegisterExisting.Text; }
        }

        private string SecurityCode
        {
            get { return _tbSecurityCode.Text; }
        }

        /// <summary>
        /// Stores the business object and the host's error callbacks, captures the culture,
        /// localizes the labels and then sets the starting control state.
        /// </summary>
        internal void Initialize(InstallWrapperBusi busi, SetErrorHandler setErrorFunction, ClearErrorHandler clearErrorFunction)
        {
            InstallWrapper.SetControlColors(this);

            _busi = busi;
            _setErrorFunction = setErrorFunction;
            _clearErrorFunction = clearErrorFunction;

            _culture = Thread.CurrentThread.CurrentCulture;

            InitLanguage();
            InitControls();
        }

        private void InitLanguage()
        {
            _lblCDKey.Text = RC.GetStr("CD_KEY") + ":";
            _rbRegisterLater.Text = RC.GetStr("REGISTER_LATER");
            _rbRegisterExisting.Text = RC.GetStr("REGISTER_EXISTING");
            _lblRegisterExisting.Text = RC.GetStr("EMAIL") + ":";
            _lblSecurity.Text = RC.GetStr("SECURITY_CODE") + ":";
            _linkLabelRequest.Text = RC.GetStr("REQUEST_SECURITY_CODES");
            _labelXactNetAddress.Text = RC.GetStr("XACTNET_ADDRESS") + ":";
        }

        private void InitControls()
        {
            // An existing install that is not of type Both shows its key read-only and hides the
            // address choices; every other case leaves the page editable.
            if (_busi.HasExisting && _busi.InstallType != InstallTypeEnum.Both)
            {
                _lblCDKey.Enabled = false;

                _tbKeyCode.Text = _busi.CDKey;
                _tbKeyCode.Enabled = false;
                ModifyCDKeyText();

                // With no stored address the address label is hidden; otherwise the address is
                // shown as a disabled label placed where the first radio button sits.
                if (String.IsNullOrEmpty(_busi.Address))
                {
                    _labelXactNetAddress.Hide();
                }
                else
                {
                    // Can't use RadioButton; clicking on it puts this visible selection gray text back into
                    // RadioButton layout (highlighting ActiveText instead of GrayText).
                    Label label = new Label();
                    label.Location = _rbRegisterLater.Location;
                    label.AutoSize = true;
                    label.Text = _busi.Address;
                    label.Enabled = false;
                    Controls.Add(label);
                }

                _rbRegisterLater.Hide();
                _rbRegisterExisting.Hide();

                _lblRegisterExisting.Hide();
                _tbRegisterExisting.Hide();

                _lblSecurity.Hide();
                _tbSecurityCode.Hide();
            }
            else
            {
                FirstTimeIni firstTimeIni;
                string installationPath;
                // When a FirstTime.ini is found and holds a key, assigning it to the box raises
                // TextChanged, which runs CDKeyChanged; the other branches call it directly so the
                // enabled states and EnableNext are computed for an empty box.
                if (_busi.GetFirstTimeIniFromPath(out firstTimeIni, out installationPath))
                {
                    // Default the CD Key from the FirstTime.ini when it holds one.
                    if (!string.IsNullOrEmpty(firstTimeIni.CDKey))
                    {
                        _tbKeyCode.Text = firstTimeIni.CDKey.Trim();
                    }
                    else
                    {
                        // trigger CDKeyChanged() in the case of text is not changed
                        CDKeyChanged();
                    }
                }
                else
                {
                    // trigger CDKeyChanged()
                    CDKeyChanged();
                }
            }
        }

        /// <summary>
        /// Counts characters after dashes are stripped: "ABCDE-FGHIJ-KLMNO-PQRST" gives 20 and is
        /// valid, while 19 or 21 characters are not.
        /// </summary>
        private bool CDKeyValid()
        {
            return CDKey.Length == 20;
        }

        private bool SecurityCodeValid()
        {
            return _tbSecurityCode.Text.Length > 0;
        }

        /// <summary>
        /// The BeginInvoke callbacks run on a pool thread; Invoke runs the function synchronously
        /// on the UI thread, and a direct call is used when already there.
        /// </summary>
        private void InvokeIfNeeded(InstallWrapper.VoidDelegate function)
        {
            if (InvokeRequired)
            {
                Invoke(function);
            }
            else
            {
                function();
            }
        }

        /// <summary>
        /// Disabling the whole control blocks edits while a request is in flight; Update repaints
        /// the status and marquee at once, before the UI thread goes back to its message loop.
        /// </summary>
        private void BeginConnect()
        {
            Enabled = false;
            _linkLabelRequest.Hide();
            _progressBar.Show();
            _progressBar.Style = ProgressBarStyle.Marquee;
            _progressBar.MarqueeAnimationSpeed = 50;
            _labelStatus.Text = RC.GetStr("CONNECTING_TO_XACTNET");
            _labelStatus.Show();
            Update();
        }

        /// <summary>
        /// Shared by both callbacks to re-enable the page, set the status text and hide the
        /// marquee.
        /// </summary>
        private void EndConnect(string status)
        {
            Enabled = true;
            _labelStatus.Text = status;
            _progressBar.Hide();
            Update();
        }

        private bool ValidateCDKey()
        {
            // The stripped key is pushed into _busi before validation, so a later business call
            // uses what the user typed; the label text is passed along with it.
            _busi.CDKey = CDKey;

            string reason;
            if (!_busi.ValidateCDKey(_lblCDKey.Text, out reason))
            {
                OnSetError(_inputErr, _lblCDKey, reason, _tbKeyCode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// forConnect is true from DoConnect, which checks only the e-mail, since a code is what
        /// that request asks for; DoNext passes false and also requires the security code.
        /// </summary>
        private bool ValidateRegisterExisting(bool forConnect)
        {
            _busi.RegisterExisting = _rbRegisterExisting.Checked;
            _busi.EmailAddress = EmailAddress;

            string reason;
            if (!_busi.ValidateEmailAddress(_lblRegisterExisting.Text, out reason))
            {
                OnSetError(_inputErr, _lblRegisterExisting, reason, _tbRegisterExisting);
                return false;
            }

            if (!forConnect)
            {
                _busi.SecurityCode = SecurityCode;
                if (!_busi.ValidateSecurityCode(_lblSecurity.Text, out reason))
                {
                    OnSetError(_inputErr, _lblSecurity, reason, _tbSecurityCode);
                    return false;
                }
            }

            return true;
        }

        private bool ValidateIPandPort()
        {
            if (!_ipShowing)
            {
                return true;
            }

            string[] s = _textBoxIPs.Text.Split(new char[] { ',' });
            if (s.Length != 2)
            {
                OnSetError(_inputErr, _lblCDKey, "IP and Port should be in format <ip>,<port>", _textBoxIPs);
                return false;
            }

            int port;
            if (!int.TryParse(s[1], out port))
            {
                OnSetError(_inputErr, _lblCDKey, "Port should be a number", _textBoxIPs);
                return false;
            }

            _busi.IP = s[0];
            _busi.Port = port;
            return true;
        }

        /// <summary>
        /// Checks run in order (key, then e-mail and code only when the existing option is chosen,
        /// then IP) and stop at the first failure, so at most one error is set per call.
        /// </summary>
        private bool ValidateFields(bool forConnect)
        {
            if (!ValidateCDKey()) return false;
            if (_rbRegisterExisting.Checked)
            {
                if (!ValidateRegisterExisting(forConnect)) return false;
            }
            if (!ValidateIPandPort()) return false;

            return true;
        }

        private void SomethingChanged()
        {
            bool cdKeyValid = CDKeyValid();
            bool emailAddressEmpty = EmailAddress.Length == 0;
            bool securityCodeInvalid = !SecurityCodeValid();
            // True right after a request for this exact key and e-mail, which keeps the link from
            // being offered again until one of them is edited.
            bool cdKeyEmailUnchanged = CDKey == _requestedCDKey && EmailAddress == _requestedEmailAddress;

            bool showRequest = cdKeyValid && _rbRegisterExisting.Checked &&
                               !emailAddressEmpty && securityCodeInvalid && !cdKeyEmailUnchanged;

            // The link also stays hidden on the read-only page, where the key belongs to an
            // existing install that is not of type Both.
            if (showRequest && (!_busi.HasExisting || _busi.InstallType == InstallTypeEnum.Both))
            {
                _linkLabelRequest.Show();
            }
            else
            {
                _linkLabelRequest.Hide();
            }

            // Any edit clears the status line, including the success message left by
            // GetRegisterCallback.
            _labelStatus.Text = String.Empty;

            // Example: a valid key with the existing option, an e-mail and an empty code gives
            // false; once a code is typed it gives true.
            EnableNext(cdKeyValid &&
                       (_rbRegisterLater.Checked || (!emailAddressEmpty && !securityCodeInvalid)));
        }

        private void ModifyCDKeyText()
        {
            int currentSelectionStart = _tbKeyCode.SelectionStart;
            string original = _tbKeyCode.Text;

            // FormatCDKey takes the raw text and caret position and returns the formatted text,
            // moving the caret by ref; the caret is put back after the assignment because setting
            // Text resets it.
            string formatted = InstallWrapperBusi.FormatCDKey(
                original, ref currentSelectionStart, ref _isBackspace, ref _isDelete);

            _tbKeyCode.Text = formatted;
            _tbKeyCode.SelectionStart = currentSelectionStart;
        }

        private void CDKeyChanged()
        {
            if (_cdKeyChanging)
            {
                return;
            }
            _cdKeyChanging = true;
            try
            {
                ModifyCDKeyText();

                // Any key change invalidates the last request, so the request link can be offered
                // again.
                _requestedCDKey = null;
                OnClearError(_inputErr, _lblCDKey);

                // A key change always falls back to the first option, which clears the e-mail and
                // code through AddressRadioChanged; the explicit call below covers the case where
                // the radio was already checked and no CheckedChanged fires.
                _rbRegisterLater.Checked = true;

                // The address choices are only usable once the key is complete and the page is
                // editable.
                bool enabled = CDKeyValid() && (!_busi.HasExisting || _busi.InstallType == InstallTypeEnum.Both);
                _labelXactNetAddress.Enabled = enabled;
                _rbRegisterLater.Enabled = enabled;
                _rbRegisterExisting.Enabled = enabled;

                AddressRadioChanged();
            }
            finally
            {
                _cdKeyChanging = false;
            }
        }

        private void AddressRadioChanged()
        {
            // The fields are cleared and their change methods are called directly, because
            // TextChanged does not fire when a box is already empty.
            if (_rbRegisterLater.Checked)
            {
                _tbRegisterExisting.Text = String.Empty;
                EmailChanged();

                _tbSecurityCode.Text = String.Empty;
                SecurityCodeChanged();
            }

            bool enabled = _rbRegisterExisting.Checked;
            _lblRegisterExisting.Enabled = enabled;
            _tbRegisterExisting.Enabled = enabled;
            _lblSecurity.Enabled = enabled;
            _tbSecurityCode.Enabled = enabled;

            SomethingChanged();
        }

        /// <summary>
        /// Clearing the security code here means Next stays disabled until a code is entered again
        /// for the new address.
        /// </summary>
        private void EmailChanged()
        {
            _requestedEmailAddress = null;
            OnClearError(_inputErr, _lblRegisterExisting);

            _tbSecurityCode.Text = String.Empty;
            SomethingChanged();
        }

        private void SecurityCodeChanged()
        {
            OnClearError(_inputErr, _lblSecurity);

            SomethingChanged();
        }

        /// <summary>
        /// Forwards to the host's callbacks; when none was given, setting or clearing an error does
        /// nothing.
        /// </summary>
        private void OnSetError(ErrorProvider provider, Control control, string error, Control focusControl)
        {
            if (_setErrorFunction != null)
            {
                _setErrorFunction(provider, control, error, focusControl);
            }
        }

        private void OnClearError(ErrorProvider provider, Control control)
        {
            if (_clearErrorFunction != null)
            {
                _clearErrorFunction(provider, control);
            }
        }

        /// <summary>
        /// Returns false at once, after reporting false to the callback, when validation fails;
        /// otherwise returns true and the final result reaches registerNextDoneFunction later on
        /// the UI thread.
        /// </summary>
        internal bool DoNext(RegisterNextDoneHandler registerNextDoneFunction)
        {
            if (!ValidateFields(false))
            {
                if (registerNextDoneFunction != null)
                {
                    registerNextDoneFunction(false);
                }

                return false;
            }

            BeginConnect();

            // Written by the worker and read by the callback, which runs only after the worker
            // delegate has finished; the callback sets it back to null.
            _getCDKeyVersionsParams = new GetCDKeyVersionsParams();
            _getCDKeyVersionsParams.RegisterNextDone = registerNextDoneFunction;

            // BeginInvoke on the delegate runs it on a pool thread and calls
            // GetCDKeyVersionsCallback on completion; the culture is set first so reasons come
            // back localized.
            new ThreadStart(delegate
            {
                RC.SetCulture(_culture);
                ThreadedGetCDKeyVersions();
            }).BeginInvoke(GetCDKeyVersionsCallback, this);

            return true;
        }

        private class GetCDKeyVersionsParams
        {
            internal bool Result;
            internal string Reason;
            internal RegisterNextDoneHandler RegisterNextDone;
        }

        private GetCDKeyVersionsParams _getCDKeyVersionsParams;

        /// <summary>
        /// The finally block puts the cursor back even if GetCDKeyVersions throws.
        /// </summary>
        private void ThreadedGetCDKeyVersions()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string reason;
                _getCDKeyVersionsParams.Result = _busi.GetCDKeyVersions(out reason);
                _getCDKeyVersionsParams.Reason = reason;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// On the UI thread it re-enables the page, attaches any failure reason to the key box,
        /// then reports the result to the caller that started DoNext.
        /// </summary>
        private void GetCDKeyVersionsCallback(IAsyncResult asyncResult)
        {
            InvokeIfNeeded(delegate
            {
                EndConnect(String.Empty);

                if (!_getCDKeyVersionsParams.Result)
                {
                    OnSetError(_inputErr, _lblCDKey, _getCDKeyVersionsParams.Reason, _tbKeyCode);
                }

                if (_getCDKeyVersionsParams.RegisterNextDone != null)
                {
                    _getCDKeyVersionsParams.RegisterNextDone(_getCDKeyVersionsParams.Result);
                }
                _getCDKeyVersionsParams = null;
            });
        }

        private class GetRegisterParams
        {
            internal bool Result;
            internal string Reason;
        }

        private GetRegisterParams _getRegisterParams;

        /// <summary>
        /// Started from the request link; it records the key and e-mail before connecting so the
        /// link stays hidden for this pair until either is edited.
        /// </summary>
        private void DoConnect()
        {
            if (!ValidateFields(true))
            {
                return;
            }

            _requestedCDKey = CDKey;
            _requestedEmailAddress = EmailAddress;

            BeginConnect();

            _getRegisterParams = new GetRegisterParams();

            new ThreadStart(delegate
            {
                RC.SetCulture(_culture);
                ThreadedGetRegister();
            }).BeginInvoke(GetRegisterCallback, this);
        }

        private void ThreadedGetRegister()
        {
            string reason;
            _getRegisterParams.Result = _busi.GetRegister(out reason);
            _getRegisterParams.Reason = reason;
        }

        /// <summary>
        /// On failure the reason goes to the e-mail field; on success a status message shows and
        /// focus moves to the security code box for the code that was requested.
        /// </summary>
        private void GetRegisterCallback(IAsyncResult asyncResult)
        {
            InvokeIfNeeded(delegate
            {
                if (!_getRegisterParams.Result)
                {
                    EndConnect(String.Empty);
                    OnSetError(_inputErr, _lblRegisterExisting, _getRegisterParams.Reason, _tbRegisterExisting);
                }
                else
                {
                    EndConnect(RC.GetStr("EMAIL_REQUEST_SUCCEEDED"));

                    _tbSecurityCode.Focus();
                }
            });
        }

        #endregion

        #region Event Handlers

        private void Registration_Load(object sender, EventArgs e)
        {
            _labelStatus.Text = String.Empty;
            _progressBar.Hide();

            // A test flag prefills the key box, which goes through TextChanged into the normal
            // formatting and validation path.
            if (InstallWrapperBusi.FlagOn(TestFlag.CDKey))
            {
                _tbKeyCode.Text = "00000000000000000000";
            }

            // Skip this page if this is a repair without XactNet information.
            // The InstallWrapper object is hosting this user control, so let it handle the trigger.
            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// Unsubscribes first so the check runs only once, at the first idle after the page has
        /// loaded.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            Application.Idle -= Application_Idle;
            if (_busi.HasExisting && TriggerNext != null)
            {
                TriggerNext();
            }
        }

        /// <summary>
        /// When Backspace is pressed just after a dash, e.g. caret 6 in "ABCDE-F", the character at
        /// index 5 is '-', so the selection is moved back and widened to include it.
        /// </summary>
        private void _tbKeyCode_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            _isBackspace = (e.KeyCode == Keys.Back);
            _isDelete = (e.KeyCode == Keys.Delete);

            if (!_isBackspace)
            {
                return;
            }

            int currentSelectionStart = _tbKeyCode.SelectionStart;
            if (currentSelectionStart <= 0)
            {
                return;
            }
            --currentSelectionStart;
            if (_tbKeyCode.Text.Length <= currentSelectionStart)
            {
                return;
            }

            if (_tbKeyCode.Text[currentSelectionStart] == '-')
            {
                _tbKeyCode.SelectionStart = currentSelectionStart;
                ++_tbKeyCode.SelectionLength;
            }
        }

        private void _tbKeyCode_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+F12 toggles the hidden IP box, filling it as "ip,port" from _busi when it is
            // shown.
            if (e.Control && e.KeyCode == Keys.F12)
            {
                if (_ipShowing)
                {
                    _textBoxIPs.Hide();
                }
                else
                {
                    _textBoxIPs.Text = String.Format("{0},{1}", _busi.IP, _busi.Port);
                    _textBoxIPs.Show();
                }
                _ipShowing = !_ipShowing;
                e.Handled = true;
            }

            e.Handled = false;
        }

        private void _tbKeyCode_TextChanged(object sender, EventArgs e)
        {
            CDKeyChanged();
        }

        /// <summary>
        /// CheckedChanged fires on both buttons when the selection moves, so each handler acts only
        /// for the button that became checked.
        /// </summary>
        private void _rbRegisterLater_CheckedChanged(object sender, EventArgs e)
        {
            if (_rbRegisterLater.Checked)
            {
                AddressRadioChanged();
            }
        }

        private void _rbRegisterExisting_CheckedChanged(object sender, EventArgs e)
        {
            if (_rbRegisterExisting.Checked)
            {
                // Choosing the existing option also moves focus to the e-mail box, since that
                // field is needed next.
                AddressRadioChanged();
                _tbRegisterExisting.Focus();
            }
        }

        private void _tbRegisterExisting_TextChanged(object sender, EventArgs e)
        {
            EmailChanged();
        }

        private void _tbSecurityCode_TextChanged(object sender, EventArgs e)
        {
            SecurityCodeChanged();
        }

        private void _linkLabelRequest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DoConnect();
        }

        #endregion
    }
}
