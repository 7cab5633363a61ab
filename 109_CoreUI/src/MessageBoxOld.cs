#region

using System;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;

#endregion

namespace Core.UI
{
    /// <summary>
    /// A helper class for <see cref="System.Windows.Forms.MessageBox">MessageBox</see>.
    /// <para />
    /// <strong>Some information is copied from MSDN</strong>
    /// </summary>
    public class MessageBoxOld
    {
        /// <summary>
        /// A typed null, so the NoParent calls bind to the IWin32Window overloads; a bare null
        /// literal could also match the string-first overloads, such as YesNoCancelQuestion(string,
        /// string).
        /// </summary>
        private const IWin32Window NullWindow = null;

        /// <summary>
        /// The outcome is handed back through static fields because ShowMessageDialog runs through
        /// a parameterless delegate, possibly on another thread.
        /// </summary>
        private static DialogResult _result;
        /// <summary>
        /// This is the top-level window the dialog is shown over. It is set just before the dialog
        /// opens and cleared once ShowMessage has read the results.
        /// </summary>
        private static IWin32Window _owner;

        // Parameters for the dialog
        private static string _text;
        /// <summary>
        /// Detail text may be null; every overload without a detail argument passes null.
        /// </summary>
        private static string _detail;
        private static string _caption;
        private static MessageBoxButtons _buttons;
        private static MessageBoxIcon _icon;
        private static MessageBoxDefaultButton _defaultButton;
        /// <summary>
        /// A null value here comes from every overload that takes no showAgainText.
        /// </summary>
        private static string _showAgainText;
        /// <summary>
        /// This is written by MessageDialogClosed and copied to the caller's out parameter after
        /// the dialog returns.
        /// </summary>
        private static bool _wasChecked;
        /// <summary>
        /// Only true has an effect: ShowMessageDialog sets ShowAgain when this is true and
        /// otherwise leaves the dialog's own initial state.
        /// </summary>
        private static bool _checkedByDefault;

        /// <summary>
        /// The signature matches ShowMessageDialog, so Control.Invoke can run it on the owner's
        /// thread without any arguments.
        /// </summary>
        private delegate void ShowMessageDelegate();

        #region Private methods

        /// <summary>
        /// This is the single path behind every public method. It loads the static fields, shows
        /// the dialog on the owner's thread, then reads back the button and checkbox state. The
        /// static fields must all be set before the dialog is shown, because ShowMessageDialog
        /// reads only the fields.
        /// </summary>
        private static DialogResult ShowMessage(IWin32Window owner, InternalMessageType type, string text,
                                                string detail, string caption, MessageBoxDefaultButton defaultButton, bool defaultChecked, string showAgainText,
                                                out bool wasChecked)
        {
            // A control is found only when the window is a WinForms control; otherwise the
            // caller's window object is used as it is.
            Control ownerControl = MessageBox.ControlFromIWin32Window(owner);
            // The dialog is parented to the owner's top-level form, not to a nested control. For
            // example, a button inside a form gives the form itself.
            IWin32Window hWndControlTopLevel = ownerControl == null ? owner : ownerControl.TopLevelControl;

            // Set buttons and icon based on type
            SetButtonsAndIcon(type);

            // This is assigned before the thread check below, which looks at this top-level window
            // rather than the original owner argument.
            _owner = hWndControlTopLevel;

            _text = text;
            _detail = detail;
            _caption = caption;
            _defaultButton = defaultButton;
            _showAgainText = showAgainText;
            _checkedByDefault = defaultChecked;

            // If the window that owns the message box does not run on
            // the same thread as the message box, we need to show the
            // message box on the thread of the owner window.
            Control controlOwner = MessageBox.ControlFromIWin32Window(_owner);

            // Invoke blocks until ShowMessageDialog finishes on the owner's thread, so _result and
            // _wasChecked are filled in when it returns. An asynchronous dispatch would let the
            // lines below read values before the dialog closes.
            if (controlOwner != null && controlOwner.InvokeRequired)
            {
                // Without a control, for example with a null owner, the dialog runs on the calling
                // thread.
                controlOwner.Invoke(new ShowMessageDelegate(ShowMessageDialog));
            }
            else
            {
                // Show dialog on this thread
                ShowMessageDialog();
            }

            // This is read only after the modal dialog has closed. The value is the one the closed
            // handler stored, or left over from an earlier dialog if that handler did not run.
            wasChecked = _wasChecked;

            // Clear owner
            _owner = null;

            // The result is DialogResult.None unless MessageDialogClosed ran; ShowMessageDialog
            // resets it before each dialog.
            return _result;
        }

        /// <summary>
        /// This maps the message type to the button set and icon. Info, Warning and Error all use
        /// OK only and differ just in icon; the questions use Question, and retry-style prompts use
        /// Warning.
        /// </summary>
        private static void SetButtonsAndIcon(InternalMessageType type)
        {
            // These are defaults for any type value not listed in the switch, so such a value
            // shows as an information box with OK.
            _buttons = MessageBoxButtons.OK;
            _icon = MessageBoxIcon.Information;

            switch (type)
            {
                // The remaining cases overwrite both fields, so each type gets its full pairing
                // regardless of the values left from the previous call.
                case InternalMessageType.Info:
                    _buttons = MessageBoxButtons.OK;
                    _icon = MessageBoxIcon.Information;
                    break;
                case InternalMessageType.Warning:
                    _buttons = MessageBoxButtons.OK;
                    _icon = MessageBoxIcon.Warning;
                    break;
                case InternalMessageType.Error:
                    _buttons = MessageBoxButtons.OK;
                    _icon = MessageBoxIcon.Error;
                    break;
                case InternalMessageType.YesNo:
                    _buttons = MessageBoxButtons.YesNo;
                    _icon = MessageBoxIcon.Question;
                    break;
                case InternalMessageType.YesNoCancel:
                    _buttons = MessageBoxButtons.YesNoCancel;
                    _icon = MessageBoxIcon.Question;
                    break;
                case InternalMessageType.OKCancel:
                    _buttons = MessageBoxButtons.OKCancel;
                    _icon = MessageBoxIcon.Question;
                    break;
                case InternalMessageType.RetryCancel:
                    _buttons = MessageBoxButtons.RetryCancel;
                    _icon = MessageBoxIcon.Warning;
                    break;
                case InternalMessageType.AbortRetryIgnore:
                    _buttons = MessageBoxButtons.AbortRetryIgnore;
                    _icon = MessageBoxIcon.Warning;
                    break;
            }
        }

        // The real message dialog showing function
        private static void ShowMessageDialog()
        {
            // Return value of dialog
            _result = DialogResult.None;

            // Create our dialog
            using (MessageDialog dlg = new MessageDialog())
            {
                // Every parameter is taken from the static fields filled in by ShowMessage, never
                // from arguments.
                MessageBoxParameters MBParameters = new MessageBoxParameters
                {
                    Text = _text,
                    Detail = _detail,
                    Caption = _caption,
                    Buttons = _buttons,
                    Icon = _icon,
                    DefaultButton = _defaultButton,
                    CheckboxText = _showAgainText

                };

                // While uninstalling, the dialog appears in the taskbar and is placed centered
                // horizontally and below center vertically. Otherwise the position comes from the
                // dialog's own defaults.
                if (ApplicationData.Uninstalling)
                {
                    MBParameters.ShowInTaskbar = true;
                    MBParameters.HorizontalPosition = WindowHorizontalPositionEnum.Center;
                    MBParameters.VerticalPosition = WindowVerticalPositionEnum.BelowCenter;
                }

                // Initialize runs before ShowAgain is set, so a pre-checked state is applied after
                // the parameters are loaded.
                dlg.Initialize(MBParameters);
                if (_checkedByDefault)
                {
                    dlg.ShowAgain = true;
                }
                // The result is captured in the close handler while the dialog still exists; the
                // using block disposes it right after ShowDialog returns.
                dlg.ChildFormClosed += new ChildFormClosed(MessageDialogClosed);
                dlg.FromOld = true;
                // Show, setting _owner as owner
                dlg.ShowDialog(_owner);
            }
        }

        /// <summary>
        /// This handler is called when the dialog closes. It copies the pressed button and the
        /// checkbox state into the static fields that ShowMessage reads.
        /// </summary>
        private static void MessageDialogClosed(DialogResult result, FormBase2 fb)
        {
            // The cast relies on this handler being attached only to MessageDialog instances, as
            // in ShowMessageDialog.
            MessageDialog dlg = (MessageDialog)fb;
            _result = result;
            _wasChecked = dlg.ShowAgain;
        }

        #endregion

        // Internal informational message type
        #region Info

        /// <summary>
        /// Shows an informational message box with OK button.
        /// </summary>
        /// <param name="text">Text to display</param>
        public static void InfoNoParent(string text)
        {
            // The owner is NullWindow, so no owner form is used and the dialog runs on the calling
            // thread.
            Info(NullWindow, text);
        }

        /// <summary>
        /// Shows an informational message box with OK button and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void InfoNoParent(string text, string showAgainText,
                                        out bool wasChecked)
        {
            Info(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows an informational message box with OK button and additional detail text.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        public static void InfoNoParent(string text, string detail)
        {
            Info(NullWindow, text, detail);
        }

        /// <summary>
        /// Shows an informational message box with OK button, additional detail text, and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void InfoNoParent(string text, string detail,
                                        string showAgainText, out bool wasChecked)
        {
            Info(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows an informational message box with OK button.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        public static void Info(IWin32Window owner, string text)
        {
            // Null binds to the detail parameter, since only one three-argument Info overload
            // exists.
            Info(owner, text, null);
        }

        /// <summary>
        /// Shows an informational message box with OK button and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void Info(IWin32Window owner, string text, string showAgainText,
                                out bool wasChecked)
        {
            Info(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows an informational message box with OK button and additional detail text.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        public static void Info(IWin32Window owner, string text, string detail)
        {
            // This is a discard target; the checkbox state is not passed to the caller here.
            bool wasChecked;

            Info(owner, text, detail, null, out wasChecked);
        }

        /// <summary>
        /// Shows an informational message box with OK button, additional detail text, and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void Info(IWin32Window owner, string text, string detail,
                                string showAgainText, out bool wasChecked)
        {
            // The caption is the application display name. Info boxes always use Button1 and never
            // start with the checkbox pre-checked.
            ShowMessage(owner, InternalMessageType.Info, text, detail, ApplicationData.GetApplicationForDisplay(),
                        MessageBoxDefaultButton.Button1, false, showAgainText, out wasChecked);
        }

        #endregion

        // Internal warning message type
        #region Warning

        /// <summary>
        /// Shows a warning message box with OK button.
        /// </summary>
        /// <param name="text">Text to display</param>
        public static void WarningNoParent(string text)
        {
            Warning(NullWindow, text);
        }

        /// <summary>
        /// Shows a warning message box with OK button and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void WarningNoParent(string text, string showAgainText,
                                           out bool wasChecked)
        {
            Warning(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a warning message box with OK button and additional detail text.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        public static void WarningNoParent(string text, string detail)
        {
            Warning(NullWindow, text, detail);
        }

        /// <summary>
        /// Shows a warning message box with OK button, additional detail text, and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void WarningNoParent(string text, string detail,
                                           string showAgainText, out bool wasChecked)
        {
            Warning(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a warning message box with OK button.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        public static void Warning(IWin32Window owner, string text)
        {
            // Null goes to the detail parameter of the three-argument Warning overload.
            Warning(owner, text, null);
        }

        /// <summary>
        /// Shows a warning message box with OK button and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void Warning(IWin32Window owner, string text,
                                   string showAgainText, out bool wasChecked)
        {
            Warning(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a warning message box with OK button and additional detail text.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        public static void Warning(IWin32Window owner, string text, string detail)
        {
            bool wasChecked;

            Warning(owner, text, detail, null, out wasChecked);
        }

        /// <summary>
        /// Shows a warning message box with OK button, additional detail text, and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void Warning(IWin32Window owner, string text, string detail,
                                   string showAgainText, out bool wasChecked)
        {
            // The warning caption is built by RS.FENDANEX_WARNING from the application display
            // name, the same caption SeriousError uses.
            ShowMessage(owner, InternalMessageType.Warning, text, detail,
                        RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()),
                        MessageBoxDefaultButton.Button1, false, showAgainText,
                        out wasChecked);
        }

        #endregion

        #region SeriousError

        /// <summary>
        /// Shows a serious error message box with OK button.
        /// </summary>
        /// <param name="text">Text to display</param>
        public static void SeriousErrorNoParent(string text)
        {
            // This is a serious error with no owner; it is also written to the log after the
            // dialog closes.
            SeriousError(NullWindow, text);
        }

        /// <summary>
        /// Shows a serious error message box with OK button and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void SeriousErrorNoParent(string text, string showAgainText,
                                                out bool wasChecked)
        {
            SeriousError(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a serious error message box with OK button and additional detail text.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        public static void SeriousErrorNoParent(string text, string detail)
        {
            SeriousError(NullWindow, text, detail);
        }

        /// <summary>
        /// Shows a serious error message box with OK button, additional detail text, and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void SeriousErrorNoParent(string text, string detail,
                                                string showAgainText, out bool wasChecked)
        {
            SeriousError(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a serious error message box with OK button.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        public static void SeriousError(IWin32Window owner, string text)
        {
            // With a null detail, only the text is logged.
            SeriousError(owner, text, null);
        }

        /// <summary>
        /// Shows a serious error message box with OK button and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void SeriousError(IWin32Window owner, string text,
                                        string showAgainText, out bool wasChecked)
        {
            SeriousError(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a serious error message box with OK button and additional detail text.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        public static void SeriousError(IWin32Window owner, string text, string detail)
        {
            bool wasChecked;

            SeriousError(owner, text, detail, null, out wasChecked);

        }

        /// <summary>
        /// Shows a serious error message box with OK button, additional detail text, and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        public static void SeriousError(IWin32Window owner, string text, string detail,
                                        string showAgainText, out bool wasChecked)
        {
            // The dialog is shown first and the log entry is written only after the user closes
            // it, so the log write waits on the user. The checkbox is never pre-checked.
            ShowMessage(owner, InternalMessageType.Error, text, detail,
                        RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()),
                        MessageBoxDefaultButton.Button1, false, showAgainText,
                        out wasChecked);
            // The log text is the message and the detail joined by a CRLF, skipping null parts.
            // For example, "Save failed" with detail "Disk full" gives "Save failed\r\nDisk full".
            // A null text with detail "Disk full" gives just "Disk full", and when both are null
            // an empty string is logged.
            string textToLog = string.Empty;

            if (text != null)
            {
                textToLog += text;
            }
            if (detail != null)
            {
                // The separator is added only when text came first, so a detail-only message does
                // not start with a line break.
                textToLog = textToLog + ((textToLog.Length > 0) ? "\r\n" : "") + detail;
            }

            // An entry is written for every serious error, even when both text and detail are
            // null.
            Log.WriteLog(LogLevel.Error, textToLog);
        }

        #endregion

        #region Questions

        #region Yes No

        /// <summary>
        /// Shows a message box that has Yes and No buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text)
        {
            // NullWindow keeps this on the IWin32Window overload instead of the (string, string)
            // one.
            return YesNoQuestion(NullWindow, text);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, string showAgainText,
                                                         out bool wasChecked)
        {
            return YesNoQuestion(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, MessageBoxDefaultButton defButton)
        {
            return YesNoQuestion(NullWindow, text, defButton);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, MessageBoxDefaultButton defButton,
                                                         string showAgainText, out bool wasChecked)
        {
            return YesNoQuestion(NullWindow, text, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box that has Yes and No buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, string detail)
        {
            return YesNoQuestion(NullWindow, text, detail);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, string detail,
                                                         string showAgainText, out bool wasChecked)
        {
            // This overload alone rejects a null detail; the other overloads pass null detail
            // through to the dialog.
            if (detail == null)
            {
                throw new ArgumentNullException("detail");
            }

            return YesNoQuestion(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, string detail,
                                                         MessageBoxDefaultButton defButton)
        {
            return YesNoQuestion(NullWindow, text, detail, defButton);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestionNoParent(string text, string detail,
                                                 MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            // The checkbox always starts unchecked here; only the owner overloads that take
            // checkedByDefault can pre-check it.
            return YesNoQuestion(NullWindow, text, detail, defButton, false, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box that has Yes and No buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text)
        {
            // Null can only bind to the string detail overload, because MessageBoxDefaultButton is
            // an enum and cannot take null.
            return YesNoQuestion(owner, text, null);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text,
                                                 string showAgainText, out bool wasChecked)
        {
            return YesNoQuestion(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text,
                                                 MessageBoxDefaultButton defButton)
        {
            return YesNoQuestion(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text,
                                                 MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return YesNoQuestion(owner, text, null, defButton, false, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="checkedByDefault">Default checked state of the checkbox: true means checked.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text,
                                                 MessageBoxDefaultButton defButton, bool checkedByDefault, string showAgainText, out bool wasChecked)
        {
            // Null is passed as detail here, and the caller's checkedByDefault is the only way for
            // it to reach ShowMessage.
            return YesNoQuestion(owner, text, null, defButton, checkedByDefault, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box that has Yes and No buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text, string detail)
        {
            // Button1 is the Yes button.
            return YesNoQuestion(owner, text, detail, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text, string detail,
                                                 string showAgainText, out bool wasChecked)
        {
            return YesNoQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, false, showAgainText,
                out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text, string detail,
                                                 MessageBoxDefaultButton defButton)
        {
            bool wasChecked;

            // Null showAgainText and false checkedByDefault are passed; the checkbox result is
            // discarded.
            return YesNoQuestion(owner, text, detail, defButton, false, null, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes and No buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="checkedByDefault">Default checked state of the checkbox: true means checked.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoQuestion(IWin32Window owner, string text, string detail,
                                                 MessageBoxDefaultButton defButton, bool checkedByDefault, string showAgainText, out bool wasChecked)
        {
            // This is the only YesNo entry point into ShowMessage. It is the one question type
            // whose checkbox can start checked.
            return ShowMessage(owner, InternalMessageType.YesNo, text, detail, ApplicationData.GetApplicationForDisplay(),
                               defButton, checkedByDefault, showAgainText,
                               out wasChecked);
        }
        #endregion

        #region Yes No Cancel

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text)
        {
            // Unlike the other groups, the ownerless YesNoCancel overloads have no NoParent
            // suffix, so NullWindow is what separates them from the (IWin32Window, string)
            // overloads.
            return YesNoCancelQuestion(NullWindow, text);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, string showAgainText,
                                                       out bool wasChecked)
        {
            return YesNoCancelQuestion(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, MessageBoxDefaultButton defButton)
        {
            return YesNoCancelQuestion(NullWindow, text, defButton);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, MessageBoxDefaultButton defButton,
                                                       string showAgainText, out bool wasChecked)
        {
            return YesNoCancelQuestion(NullWindow, text, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, string detail)
        {
            // NullWindow makes this bind to (IWin32Window, string, string) and not back to this
            // (string, string) overload.
            return YesNoCancelQuestion(NullWindow, text, detail);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, string detail,
                                                       string showAgainText, out bool wasChecked)
        {
            return YesNoCancelQuestion(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, string detail,
                                                       MessageBoxDefaultButton defButton)
        {
            return YesNoCancelQuestion(NullWindow, text, detail, defButton);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(string text, string detail,
                                                       MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return YesNoCancelQuestion(NullWindow, text, detail, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text)
        {
            // Null binds to the detail overload, not to the MessageBoxDefaultButton one.
            return YesNoCancelQuestion(owner, text, null);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text,
                                                       string showAgainText, out bool wasChecked)
        {
            return YesNoCancelQuestion(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text,
                                                       MessageBoxDefaultButton defButton)
        {
            return YesNoCancelQuestion(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text,
                                                       MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return YesNoCancelQuestion(owner, text, null, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text, string detail)
        {
            // Button1 is Yes, so Cancel is never the default unless the caller asks for it.
            return YesNoCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Displays a message box with Yes, No, and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text, string detail,
                                                       string showAgainText, out bool wasChecked)
        {
            return YesNoCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text, string detail,
                                                       MessageBoxDefaultButton defButton)
        {
            bool wasChecked;

            // The checkbox result is discarded and no checkbox text is given.
            return YesNoCancelQuestion(owner, text, detail, defButton, null, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Yes, No, and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult YesNoCancelQuestion(IWin32Window owner, string text, string detail,
                                                       MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            // YesNoCancel always passes false for checkedByDefault, so its checkbox starts
            // unchecked.
            return ShowMessage(owner, InternalMessageType.YesNoCancel, text, detail,
                               ApplicationData.GetApplicationForDisplay(), defButton, false, showAgainText,
                               out wasChecked);
        }

        #endregion
        #region OKCancel

        /// <summary>
        /// Displays a message box with OK and Cancel buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text)
        {
            return OKCancelQuestion(NullWindow, text);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text,
                                                            string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text, MessageBoxDefaultButton defButton)
        {
            return OKCancelQuestion(NullWindow, text, defButton);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text,
                                                            MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(NullWindow, text, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text, string detail)
        {
            return OKCancelQuestion(NullWindow, text, detail);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text, string detail,
                                                            string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text, string detail,
                                                            MessageBoxDefaultButton defButton)
        {
            return OKCancelQuestion(NullWindow, text, detail, defButton);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestionNoParent(string text, string detail,
                                                            MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(NullWindow, text, detail, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text)
        {
            // Null binds to the detail overload; the enum overload cannot take null.
            return OKCancelQuestion(owner, text, null);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text,
                                                    string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text,
                                                    MessageBoxDefaultButton defButton)
        {
            return OKCancelQuestion(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text,
                                                    MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(owner, text, null, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text, string detail)
        {
            // Button1 is OK.
            return OKCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Displays a message box with OK and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text, string detail,
                                                    string showAgainText, out bool wasChecked)
        {
            return OKCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text, string detail,
                                                    MessageBoxDefaultButton defButton)
        {
            bool wasChecked;

            return OKCancelQuestion(owner, text, detail, defButton, null, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with OK and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult OKCancelQuestion(IWin32Window owner, string text, string detail,
                                                    MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            // OKCancel never pre-checks the checkbox.
            return ShowMessage(owner, InternalMessageType.OKCancel, text, detail,
                               ApplicationData.GetApplicationForDisplay(), defButton, false, showAgainText,
                               out wasChecked);
        }

        #endregion
        #region Retry Cancel

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text)
        {
            return RetryCancel(NullWindow, text);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text,
                                                       string showAgainText, out bool wasChecked)
        {
            return RetryCancel(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text, MessageBoxDefaultButton defButton)
        {
            return RetryCancel(NullWindow, text, defButton);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text,
                                                       MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return RetryCancel(NullWindow, text, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text, string detail)
        {
            return RetryCancel(NullWindow, text, detail);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text, string detail,
                                                       string showAgainText, out bool wasChecked)
        {
            return RetryCancel(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text, string detail,
                                                       MessageBoxDefaultButton defButton)
        {
            return RetryCancel(NullWindow, text, detail, defButton);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancelNoParent(string text, string detail,
                                                       MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return RetryCancel(NullWindow, text, detail, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text)
        {
            // Null binds to the detail overload.
            return RetryCancel(owner, text, null);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text,
                                               string showAgainText, out bool wasChecked)
        {
            return RetryCancel(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text,
                                               MessageBoxDefaultButton defButton)
        {
            return RetryCancel(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text,
                                               MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return RetryCancel(owner, text, null, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text, string detail)
        {
            // Button1 is Retry.
            return RetryCancel(owner, text, detail, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Displays a message box with Retry and Cancel buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text, string detail,
                                               string showAgainText, out bool wasChecked)
        {
            return RetryCancel(owner, text, detail, MessageBoxDefaultButton.Button1,
                showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text, string detail,
                                               MessageBoxDefaultButton defButton)
        {
            bool wasChecked;

            return RetryCancel(owner, text, detail, defButton, null, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Retry and Cancel buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult RetryCancel(IWin32Window owner, string text, string detail,
                                               MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            // The Warning icon is chosen in SetButtonsAndIcon; the caption is the plain
            // application display name, not the warning caption.
            return ShowMessage(owner, InternalMessageType.RetryCancel, text, detail,
                               ApplicationData.GetApplicationForDisplay(), defButton, false, showAgainText,
                               out wasChecked);
        }

        #endregion
        #region Abort Retry Ignore

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text)
        {
            return AbortRetryIgnore(NullWindow, text);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text,
                                                            string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(NullWindow, text, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text, MessageBoxDefaultButton defButton)
        {
            return AbortRetryIgnore(NullWindow, text, defButton);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text,
                                                            MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(NullWindow, text, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text, string detail)
        {
            return AbortRetryIgnore(NullWindow, text, detail);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons and CheckBox.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text, string detail,
                                                            string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(NullWindow, text, detail, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text, string detail,
                                                            MessageBoxDefaultButton defButton)
        {
            return AbortRetryIgnore(NullWindow, text, detail, defButton);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnoreNoParent(string text, string detail,
                                                            MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(NullWindow, text, detail, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text)
        {
            // Null binds to the detail overload.
            return AbortRetryIgnore(owner, text, null);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text,
                                                    string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(owner, text, null, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text,
                                                    MessageBoxDefaultButton defButton)
        {
            return AbortRetryIgnore(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text,
                                                    MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(owner, text, null, defButton, showAgainText, out wasChecked);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text, string detail)
        {
            // Button1 is Abort.
            return AbortRetryIgnore(owner, text, detail, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Displays a message box with Abort, Retry, and Ignore buttons and CheckBox.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text, string detail,
                                                    string showAgainText, out bool wasChecked)
        {
            return AbortRetryIgnore(owner, text, detail, MessageBoxDefaultButton.Button1,
                showAgainText, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text, string detail,
                                                    MessageBoxDefaultButton defButton)
        {
            bool wasChecked;

            return AbortRetryIgnore(owner, text, detail, defButton, null, out wasChecked);
        }

        /// <summary>
        /// Shows a message box with Abort, Retry, and Ignore buttons, and with a specific button being the default.
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="text">Text to display</param>
        /// <param name="detail">Additional detail to display</param>
        /// <param name="defButton">Specifies the first, second, or third button as the default button. See <see cref="System.Windows.Forms.MessageBoxDefaultButton">MessageBoxDefaultButton</see>.</param>
        /// <param name="showAgainText">Text that displays in the CheckBox</param>
        /// <param name="wasChecked">Result from CheckBox: checked -> true, unchecked -> false</param>
        /// <returns><see cref="System.Windows.Forms.DialogResult">DialogResult</see> enumeration value that specifies which message box button was clicked by the user.</returns>
        public static DialogResult AbortRetryIgnore(IWin32Window owner, string text, string detail,
                                                    MessageBoxDefaultButton defButton, string showAgainText, out bool wasChecked)
        {
            // The checkbox always starts unchecked, and the Warning icon comes from
            // SetButtonsAndIcon.
            return ShowMessage(owner, InternalMessageType.AbortRetryIgnore, text, detail,
                               ApplicationData.GetApplicationForDisplay(), defButton, false, showAgainText,
                               out wasChecked);
        }

        #endregion
        #endregion
    }
}
