using System;
using System.Windows.Forms;
using Core.Win32;
using Core.Data.Res;
using Core.Data;


namespace Core.UI
{
    /// <summary>
    /// MessageBox - represents message boxes. It is the application's equivalent of Windows.Forms.MessageBox.
    /// </summary>
    public class MessageBox
    {
        /// <summary>
        /// Shows an info message with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void Info(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            Info(owner, text, null, closedEvent);
        }
        public static void InfoWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            Info(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows an info message with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void Info(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            Info(owner, text, detail, null, closedEvent);
        }

        /// <summary>
        /// Shows an info message with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void Info(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            // Info boxes have a single OK button, so the default is always Button1.
            ShowMessage(closedEvent, owner, InternalMessageType.Info, text, detail, ApplicationData.GetApplicationForDisplay(),
                        MessageBoxDefaultButton.Button1, showAgainText);
        }

        /// <summary>
        /// Shows a warning messagebox with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void Warning(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            Warning(owner, text, null, closedEvent);
        }
        public static void WarningWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            Warning(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a warning messagebox with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void Warning(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            Warning(owner, text, detail, null, closedEvent);
        }

        /// <summary>
        /// Shows a warning messagebox with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void Warning(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            // Warnings and serious errors share this caption. It wraps the application name,
            // whereas the other message types show the plain application name.
            ShowMessage(closedEvent, owner, InternalMessageType.Warning, text, detail, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), 
                        MessageBoxDefaultButton.Button1, showAgainText);
        }

        /// <summary>
        /// Shows a serious-error messagebox with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void SeriousError(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            SeriousError(owner, text, null, closedEvent);
        }
        public static void SeriousErrorWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            SeriousError(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a serious-error messagebox with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void SeriousError(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            SeriousError(owner, text, detail, null, closedEvent);
        }

        /// <summary>
        /// Shows a serious-error messagebox with OK button only.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void SeriousError(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            //Write to Log
            string logText = string.Empty;

            // Text and detail may each be null. Only the ones present go into the log entry.
            if (text != null)
            {
                logText += text;
            }
            if (detail != null)
            {
                // A line break is added only when text came before the detail. Example: text "Save
                // failed" and detail "Disk full" give "Save failed\r\nDisk full". Detail alone
                // gives "Disk full" with no leading break.
                logText += (((logText.Length > 0) ? ("\r\n") : ("")) + detail);
            }

            // The error is logged before the dialog is shown, so the entry is written even if the
            // user never closes the dialog. If both strings are null, an empty entry is logged.
            Log.WriteLog(LogLevel.Error, logText);

            //Show MessageBox
            ShowMessage(closedEvent, owner, InternalMessageType.Error, text, detail, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()),
                        MessageBoxDefaultButton.Button1, showAgainText);
            
        }

        /// <summary>
        /// Shows a question messagebox with YES and NO buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void YesNoQuestion(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, closedEvent);
        }
        public static void YesNoQuestionWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with YES and NO buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void YesNoQuestion(IWin32Window owner, string text, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, defButton, closedEvent);
        }
        public static void YesNoQuestion(IWin32Window owner, string text, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with YES and NO buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void YesNoQuestion(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, closedEvent);
        }
        public static void YesNoQuestion(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with YES and NO buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void YesNoQuestion(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            YesNoQuestion(owner, text, detail, defButton, null, closedEvent);
        }
        public static void YesNoQuestion(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            // Every question overload ends here. The caller's defButton is passed on unchanged,
            // and overloads without one default to Button1.
            ShowMessage(closedEvent, owner, InternalMessageType.YesNo, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a question messagebox with YES, NO, and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void YesNoCancelQuestion(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, closedEvent);
        }
        public static void YesNoCancelQuestionWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with YES, NO, and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void YesNoCancelQuestion(IWin32Window owner, string text, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, defButton, closedEvent);
        }
        public static void YesNoCancelQuestion(IWin32Window owner, string text, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with YES, NO, and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void YesNoCancelQuestion(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, closedEvent);
        }
        public static void YesNoCancelQuestion(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with YES, NO, and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void YesNoCancelQuestion(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, detail, defButton, null, closedEvent);
        }
        public static void YesNoCancelQuestion(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, InternalMessageType.YesNoCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a question messagebox with OK and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void OKCancelQuestion(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            // This overload takes closedEvent first to tell it apart from the (owner, text,
            // defButton, closedEvent) overload. It still forwards with a null detail.
            OKCancelQuestion(closedEvent, owner, text, null);
        }
        public static void OKCancelQuestionWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            OKCancelQuestion(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with OK and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void OKCancelQuestion(IWin32Window owner, string text, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            OKCancelQuestion(owner, text, null, defButton, closedEvent);
        }
        public static void OKCancelQuestion(IWin32Window owner, string text, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            OKCancelQuestion(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with OK and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void OKCancelQuestion(MessageBoxClosed closedEvent, IWin32Window owner, string text, string detail)
        {
            OKCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, closedEvent);
        }
        public static void OKCancelQuestion(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            OKCancelQuestion(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with OK and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void OKCancelQuestion(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            OKCancelQuestion(owner, text, detail, defButton, null, closedEvent);
        }
        public static void OKCancelQuestion(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, InternalMessageType.OKCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a question messagebox with RETRY and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void RetryCancel(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, null, closedEvent);
        }
        public static void RetryCancelWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with RETRY and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void RetryCancel(IWin32Window owner, string text, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, null, defButton, closedEvent);
        }
        public static void RetryCancel(IWin32Window owner, string text, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with RETRY and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void RetryCancel(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, detail, MessageBoxDefaultButton.Button1, closedEvent);
        }
        public static void RetryCancel(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with RETRY and CANCEL buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void RetryCancel(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            RetryCancel(owner, text, detail, defButton, null, closedEvent);
        }
        public static void RetryCancel(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, InternalMessageType.RetryCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a question messagebox with ABORT, RETRY and IGNORE buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        public static void AbortRetryIgnore(IWin32Window owner, string text, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, closedEvent);
        }
        public static void AbortRetryIgnoreWithShowAgain(IWin32Window owner, string text, string showAgainText, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with ABORT, RETRY and IGNORE buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void AbortRetryIgnore(IWin32Window owner, string text, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, defButton, closedEvent);
        }
        public static void AbortRetryIgnore(IWin32Window owner, string text, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with ABORT, RETRY and IGNORE buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        public static void AbortRetryIgnore(IWin32Window owner, string text, string detail, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, detail, MessageBoxDefaultButton.Button1, closedEvent);
        }
        public static void AbortRetryIgnore(IWin32Window owner, string text, string detail, string showAgainText, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, detail, MessageBoxDefaultButton.Button1, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a question messagebox with ABORT, RETRY and IGNORE buttons.
        /// </summary>
        /// <param name="owner">Owner of the message box.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        /// <param name="defButton">The default button (fist, second, or third).</param>
        public static void AbortRetryIgnore(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, MessageBoxClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, detail, defButton, null, closedEvent);
        }
        public static void AbortRetryIgnore(IWin32Window owner, string text, string detail, MessageBoxDefaultButton defButton, string showAgainText, MessageBoxClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, InternalMessageType.AbortRetryIgnore, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// The No (Standard Windows) Window handle
        /// </summary>
        public const IWin32Window NullWindow = null;
        /// <summary>
        /// These fields hold the settings for a single dialog. ShowMessage sets them, and
        /// ShowMessageDialog reads them, possibly on another thread.
        /// </summary>
        private MessageBoxClosed _closedEvent;
        private IWin32Window _owner;
        private string _text;
        private string _detail;
        private string _caption;
        private MessageBoxButtons _buttons;
        private MessageBoxIcon _icon;
        private MessageBoxDefaultButton _defaultButton;
        private string _showAgainText;

        /// <summary>
        /// Retrieves the control from an IWined32Window handle. 
        /// </summary>
        /// <param name="owner">The owner window.</param>
        /// <returns>Control or null.</returns>
        internal static Control ControlFromIWin32Window(IWin32Window owner)
        {
            // Resolves any window wrapper to the WinForms Control that owns its handle. Returns
            // null for a null owner, and also when the handle does not belong to a Control in this
            // process, because Control.FromHandle finds nothing for such a handle.
            IntPtr ownerHandle;

            if (owner == null)
            {
                return null;
            }

            if (owner is Control)
            {
                Control c = (Control)owner;
                if (c.InvokeRequired)
                {
                    // Reading Handle from a worker thread can force handle creation on the wrong
                    // thread, so the read is marshalled to the control's UI thread. Invoke blocks
                    // the calling thread until the UI thread answers.
                    ownerHandle = (IntPtr)c.Invoke(new IntPtrDelegate(delegate()
                                                                          {
                                                                              return c.Handle;
                                                                          }
                                   )
                        );
                }
                else
                {
                    ownerHandle = c.Handle;
                }
            }
            else
            {
                // A non-Control owner, such as a NativeWindow wrapper, exposes its handle directly
                // and is not tied to a thread.
                ownerHandle = owner.Handle;
            }

            return Control.FromHandle(ownerHandle);
        }

        /// <summary>
        /// This is the signature used to call ShowMessageDialog through Control.Invoke.
        /// </summary>
        private delegate void ShowMessageDelegate(MessageBoxClosed closedEvent);
        /// <summary>
        /// Shows a window.
        /// </summary>
        /// <param name="closedEvent">Specifies the event to trigger when the Message Box has closed</param>
        /// <param name="owner">Owner of the window (the parent window).</param>
        /// <param name="type">The message type. Specifies buttons and icons.</param>
        /// <param name="text">Text of the message box.</param>
        /// <param name="detail">Detail Text of the message box.</param>
        /// <param name="caption">Caption of the messagebox.</param>
        /// <param name="defaultButton">The default button (first, second, or third).</param>
        private static void ShowMessage(MessageBoxClosed closedEvent, IWin32Window owner, InternalMessageType type, string text, string detail, string caption, MessageBoxDefaultButton defaultButton, string showAgainText)
        {
            // The dialog is always parented to the top-level form, not to the child control passed
            // in. This keeps it modal over the whole window. When the owner is not a Control of
            // this process, the owner is used as given.
            Control ownerControl = ControlFromIWin32Window(owner);
            IWin32Window topLevelOwner = ownerControl == null ? owner : ownerControl.TopLevelControl;
            // A new instance is made for every call. Its fields hold the state for a single
            // dialog, so dialogs shown at the same time never share callbacks or owners.
            MessageBox messageBox = new MessageBox();
            messageBox.SetButtonsAndIcon(type);
            messageBox._owner = topLevelOwner;
            messageBox._text = text;
            messageBox._detail = detail;
            messageBox._caption = caption;
            messageBox._defaultButton = defaultButton;
            messageBox._showAgainText = showAgainText;

            // This resolves the top-level owner again so the dialog can be shown on that owner's
            // UI thread. If the owner is null or not a Control, the dialog is shown on the calling
            // thread.
            Control control = ControlFromIWin32Window(messageBox._owner);
            if (control != null && control.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the dialog has been
                // shown and closed on the UI thread. Only closedEvent is passed, because every
                // other setting is already stored on the instance.
                control.Invoke(new ShowMessageDelegate(messageBox.ShowMessageDialog), closedEvent);
            }
            else
            {
                messageBox.ShowMessageDialog(closedEvent);
            }
        }

        

        /// <summary>
        /// Sets the buttons and icon of the MessageBox according to the specified MessageType.
        /// </summary>
        /// <param name="type">The message type.</param>
        private void SetButtonsAndIcon(InternalMessageType type)
        {
            // These defaults cover any message type the switch does not handle, which then shows
            // as an information box with OK only.
            _buttons = MessageBoxButtons.OK;
            _icon = MessageBoxIcon.Information;

            switch (type)
            {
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

                // Retry and Abort prompts use the warning icon rather than the question icon,
                // because they follow a failed operation.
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

        /// <summary>
        /// Shows the MessageBox
        /// </summary>
        private void ShowMessageDialog(MessageBoxClosed closedEvent)
        {
            // The callback is stored before the dialog opens, because MessageDialogClosed reads it
            // after ShowDialog returns control.
            _closedEvent = closedEvent;
            MessageDialog messageDialog = new MessageDialog();

            MessageBoxParameters parameters = new MessageBoxParameters()
                                                  {
                                                      Text = _text, 
                                                      Detail = _detail, 
                                                      Caption = _caption, 
                                                      Buttons = _buttons, 
                                                      Icon = _icon, 
                                                      DefaultButton = _defaultButton,
                                                      CheckboxText = _showAgainText
                                                  };
            // While uninstalling there may be no visible main window. The dialog is therefore put
            // in the taskbar and placed just below the screen centre so the user can still find
            // it.
            if (ApplicationData.Uninstalling)
            {
                parameters.ShowInTaskbar = true;
                parameters.HorizontalPosition = WindowHorizontalPositionEnum.Center;
                parameters.VerticalPosition = WindowVerticalPositionEnum.BelowCenter;
            }

           
            messageDialog.Initialize(parameters);
            // The handler is attached before ShowDialog, which blocks until the dialog closes.
            // Attaching it afterwards would miss the close.
            messageDialog.ChildFormClosed += MessageDialogClosed;
            messageDialog.ShowDialog(_owner);
        }

        /// <summary>
        /// This event is fired when the MessageDialog is closed.
        /// Triggers the passed-in closed event of this MessageBox.
        /// </summary>
        /// <param name="result">DialogResult Result</param>
        /// <param name="fb">The dialog that was closed.</param>
        void MessageDialogClosed(DialogResult result, FormBase2 fb)
        {
            // The cast assumes ChildFormClosed only ever reports the MessageDialog created in
            // ShowMessageDialog.
            MessageDialog messageDialog = (MessageDialog) fb;

            //Trigger the Passed in ClosedEvents
            if (_closedEvent != null)
                _closedEvent(result, messageDialog);
            // The owner reference is cleared once the dialog is closed, so this instance no longer
            // keeps the owner form reachable.
            _owner = null; //Prevent memory leak

        }
    }

    /// <summary>
    /// Settings handed from MessageBox to MessageDialog.Initialize. The position fields default to
    /// the screen centre. ShowInTaskbar is false unless it is set explicitly, as is done during
    /// uninstall.
    /// </summary>
    public class MessageBoxParameters
    {
        public string Text;
        public string Detail;
        public string Caption;
        /// <summary>
        /// The checkbox text for the "don't show again" option. When it is null, no showAgainText
        /// was supplied.
        /// </summary>
        public string CheckboxText;
        /// <summary>
        /// A field initializer gives the default centring, so callers only set a position when they
        /// want something else.
        /// </summary>
        public WindowHorizontalPositionEnum HorizontalPosition = WindowHorizontalPositionEnum.Center;
        public WindowVerticalPositionEnum VerticalPosition = WindowVerticalPositionEnum.Center;
        public MessageBoxIcon Icon;
        public MessageBoxButtons Buttons;
        public MessageBoxDefaultButton DefaultButton;
        public bool ShowInTaskbar;
    }
}
