using System;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Sys;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Data.Res;


namespace Core.UI
{
    /// <summary>
    /// Each call builds its own instance to hold one dialog's settings and, on the callback path,
    /// its closed handler. The instance is never reused, so concurrent dialogs do not share state.
    /// </summary>
    public class MessageBoxNew
    {
         // handler container to sign up, the delegate is actually only used because of the UIElement.Dispatcher
        public delegate void ShowMessageDialogDelegate(MessageBoxModel.MessageBoxDialogClosed messageBoxDialogClosed);
        /// <summary>
        /// Only the callback overload of ShowMessageDialog sets this. On the synchronous path it
        /// stays null, so MessageBoxClosed does nothing there and the caller reads the returned
        /// Result instead.
        /// </summary>
        private MessageBoxModel.MessageBoxDialogClosed _closedEvent;

        // Private members
        private UIElement _owner;
        private string _text;             // Message box text
        private string _detail;           // Message box detail
        private string _caption;          // Message box title bar
        private MessageType _type;        // Message Type
        private DefaultButton _defaultButton; // Default selected button
        private string _showAgainText;    // Checkbox text

        #region Non-Parent version statics
        // Non-parent versions
        private static Result ShowMessage(MessageType type, string text, [CanBeNull]string detail, string caption, DefaultButton defaultButton, [CanBeNull]string showAgainText)
        //==============
        {
            // No owner is set, so the dialog is not tied to a parent window. The call returns the
            // Result synchronously.
            MessageBoxNew mb = new MessageBoxNew();
            mb._type = type;
            mb._text = text;
            mb._detail = detail;
            mb._caption = caption;
            mb._defaultButton = defaultButton;
            mb._showAgainText = showAgainText;
            return mb.ShowMessageDialog();
        }

        #endregion

        #region Statics
        //===============
        // non-closing overloads
        private static Result ShowMessage([CanBeNull]UIElement owner, MessageType type, string text, [CanBeNull]string detail, string caption, DefaultButton defaultButton, [CanBeNull]string showAgainText)
        //==========================
        {
            // A null owner falls back to the parentless path, so callers may pass null freely.
            if (owner == null)
                return ShowMessage(type, text, detail, caption, defaultButton, showAgainText);
            MessageBoxNew mb = new MessageBoxNew();
            mb._type = type;
            mb._text = text;
            mb._owner = owner;
            mb._detail = detail;
            mb._caption = caption;
            mb._defaultButton = defaultButton;
            mb._showAgainText = showAgainText;
            return mb.ShowMessageDialog();
        }

        /// <summary>
        /// The parentless callback path makes no dispatcher hop and shows the dialog on the calling
        /// thread.
        /// </summary>
        private static void ShowMessage([CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent, MessageType type, string text, [CanBeNull]string detail, string caption, DefaultButton defaultButton, [CanBeNull]string showAgainText)
        //==========================
        {
            MessageBoxNew mb = new MessageBoxNew();
            mb._type = type;
            mb._text = text;
            mb._detail = detail;
            mb._caption = caption;
            mb._defaultButton = defaultButton;
            mb._showAgainText = showAgainText;
            mb.ShowMessageDialog(closedEvent);
        }


        /// <summary>
        /// A null or empty text returns at once. No dialog is shown, no silent default is applied,
        /// and closedEvent is never called, so a caller waiting on the callback gets nothing.
        /// </summary>
        private static void ShowMessage([CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent, [CanBeNull]UIElement owner, MessageType type, string text, [CanBeNull]string detail, string caption, DefaultButton defaultButton, [CanBeNull]string showAgainText)
        //==========================
        {
            if (String.IsNullOrEmpty(text))
                return;

            // Without an owner there is no dispatcher to hop to, and the dialog is built on the
            // calling thread.
            if (owner == null)
            {
                ShowMessage(closedEvent, type, text, detail, caption, defaultButton, showAgainText);
                return;
            }
            MessageBoxNew mb = new MessageBoxNew();
            mb._type = type;
            mb._text = text;
            mb._owner = owner;
            mb._detail = detail;
            mb._caption = caption;
            mb._defaultButton = defaultButton;
            mb._showAgainText = showAgainText;

            // WPF elements may only be touched on their owning thread. From any other thread the
            // dialog is marshalled to the owner's dispatcher. Invoke is synchronous, so the
            // calling thread waits until the dialog has closed.
            if (owner.Dispatcher.CheckAccess())
                mb.ShowMessageDialog(closedEvent);
            else
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, new ShowMessageDialogDelegate(mb.ShowMessageDialog), closedEvent);
        }


        /// <summary>
        /// In silent mode no window is created. The content of the button picked by
        /// presenter.DefaultButton is handed to ButtonClicked as though the user had pressed it, so
        /// the model's Result matches what an interactive user would get by pressing Enter.
        /// </summary>
        private void DoDefaultMessageBoxAction([NotNull]MessageBoxPresenter presenter)
        {
            // If DefaultButton is none of Button1..Button3, this empty string is passed to
            // ButtonClicked unchanged.
            string buttonText = String.Empty;
            switch (presenter.DefaultButton)
            {
                case DefaultButton.Button1:
                    buttonText = presenter.Button1Content;
                    break;

                case DefaultButton.Button2:
                    buttonText = presenter.Button2Content;
                    break;

                case DefaultButton.Button3:
                    buttonText = presenter.Button3Content;
                    break;
            }
            presenter.ButtonClicked(buttonText);
        }
        #endregion

        private Result ShowMessageDialog()
        //======================
        {
            // Create model
            MessageBoxModel mbx = new MessageBoxModel(_type, _text, _detail, _caption, _showAgainText, _defaultButton);
            // Create presenter
            MessageBoxPresenter mbp = new MessageBoxPresenter(mbx);
            // Setting the closing event handler
            mbp.WindowClosedEvent += this.MessageBoxClosed;
            // Silent mode answers through the default button and returns the Result the presenter
            // wrote into the model, without showing any window.
            if (ApplicationData.Silent)
            {
                DoDefaultMessageBoxAction(mbp);
                return mbx.Result;
            }

            // Create window
            MessageBoxDialog mbd = new MessageBoxDialog();
            if (_owner != null)
                mbd.SetOwnerControl(_owner);

            mbd.Initialize(mbp);
            // These presenter settings are applied after Initialize and before ShowDialog, so they
            // take effect for this showing. The dialog then appears centred and in the task bar,
            // because there may be no owning main window to anchor it.
            if( ApplicationData.Uninstalling == true)
            {
                mbp.ShowInTaskBar = true;
                mbp.HorizontalPosition = Core.MP.Model.WindowHorizontalPositionEnum.Center;
                mbp.VerticalPosition = Core.MP.Model.WindowVerticalPositionEnum.Middle;
            }
            // ShowDialog blocks until the window closes, so mbx.Result already holds the user's
            // choice on the next line.
            mbd.ShowDialog();
            return mbx.Result;
        }

        private void ShowMessageDialog([CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        //======================
        {
            // Stored before the silent branch, so the handler is already in place if the presenter
            // raises WindowClosedEvent while the default button is being answered.
            _closedEvent = closedEvent;
            // Create model
            MessageBoxModel mbx = new MessageBoxModel(_type, _text, _detail, _caption, _showAgainText, _defaultButton);
            // Create presenter
            MessageBoxPresenter mbp = new MessageBoxPresenter(mbx);
            // Setting the closing event handler
            mbp.WindowClosedEvent += this.MessageBoxClosed;
            if (ApplicationData.Silent)
            {
                DoDefaultMessageBoxAction(mbp);
                return ;
            }

            // Create window
            MessageBoxDialog mbd = new MessageBoxDialog();
            if (_owner != null)
            {
                // If setting the owner throws InvalidOperationException, the exception is
                // swallowed and the dialog is still shown, only without an owner.
                try
                {
                    mbd.SetOwnerControl(_owner);
                }
                catch (System.InvalidOperationException ) // happens when windows are not modal
                {
                }
            }
            mbd.Initialize(mbp);
            if (ApplicationData.Uninstalling == true)
            {
                mbp.ShowInTaskBar = true;
                mbp.HorizontalPosition = Core.MP.Model.WindowHorizontalPositionEnum.Center;
                mbp.VerticalPosition = Core.MP.Model.WindowVerticalPositionEnum.Middle;
            }
            mbd.ShowDialog();
        }

        /// <summary>
        /// Handler for the presenter's WindowClosedEvent. It forwards the model's Result together
        /// with the model itself, so the callback can also read other state, such as the checkbox.
        /// </summary>
        private void MessageBoxClosed([NotNull]MessageBoxModel model)
        {
            if (_closedEvent != null)
            {
                _closedEvent(model.Result, model);
            }
        }


        #region Message Box functions

        //========================
        // Info message box functions
        //========================
        #region Info

        /// <summary>
        /// Shows a message asked for in Core.Sys.Windows' terms (what its presenters' ShowMessage hands a view): the
        /// info's owner, title (the application's name when empty), default button, show-again text and closed
        /// handler go to this dialog. The button sets and results have the same order in both families; a Custom
        /// type shows as Info, as this dialog has no custom buttons. The automation id names no part of it.
        /// </summary>
        public static void Show(Core.Sys.Windows.MessageType type, string text, [CanBeNull]Core.Sys.Windows.MessageBoxInfo info = null, Core.Sys.Windows.MessageBoxAutoId autoId = default(Core.Sys.Windows.MessageBoxAutoId))
        {
            info = info ?? new Core.Sys.Windows.MessageBoxInfo();
            MessageType mbType = type == Core.Sys.Windows.MessageType.Custom ? MessageType.Info : (MessageType)(int)type;
            // Core.Sys.Windows numbers its buttons from 1 (None is 0); this dialog from 0.
            DefaultButton defButton = info.DefButton.HasValue && info.DefButton.Value != Core.Sys.Windows.DefaultButton.None
                ? (DefaultButton)((int)info.DefButton.Value - 1) : DefaultButton.Button1;
            var closed = info.ClosedEvent;
            MessageBoxModel.MessageBoxDialogClosed closedEvent = null;
            if (closed != null)
                closedEvent = (result, model) => closed((Core.Sys.Windows.Result)(int)result, model);
            string caption = string.IsNullOrEmpty(info.Title) ? ApplicationData.GetApplicationForDisplay() : info.Title;
            ShowMessage(closedEvent, info.Owner, mbType, text, null, caption, defButton, info.ShowAgainText);
        }

        /// <summary>
        /// Shows an informational message box if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void Info([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Info(owner, text, null, closedEvent);
        }

        /// <summary>
        /// Shows an informational message box with a "do not show again" checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void InfoWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Info(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows an informational message box with a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void Info([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Info(owner, text, detail, null, closedEvent);
        }

        /// <summary>
        /// Shows an informational message box with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void Info([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            InfoWithCaption(owner, text, detail, ApplicationData.GetApplicationForDisplay(), showAgainText, closedEvent);
        }


        /// <summary>
        /// Shows an informational message box with a custom caption if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="caption">Message Box title</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void InfoWithCaption([CanBeNull]UIElement owner, string text, string caption, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            InfoWithCaption(owner, text, null, caption, closedEvent);
        }


        /// <summary>
        /// Shows an informational message box with a custom caption and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="caption">Message Box title</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void InfoWithCaption([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, string caption, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            InfoWithCaption(owner, text, detail, caption, null, closedEvent);
        }

        /// <summary>
        /// Shows an informational message box with a 'do not show again' checkbox, custom caption and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message.</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="caption">Message Box title</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void InfoWithCaption([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, string caption, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // Info boxes default to Button3.
            ShowMessage(closedEvent, owner, MessageType.Info, text, detail, caption, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows an info message box with a parent window and waits for it.
        /// </summary>
        public static Result Info(UIElement owner, string text)
        {
            return ShowMessage(owner, MessageType.Info, text, null, ApplicationData.GetApplicationForDisplay(), DefaultButton.Button3, null);
        }

        /// <summary>
        /// Shows an informational message box without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        public static Result InfoNoParent(string text)
        {
            return InfoNoParent(text, null);
        }

        /// <summary>
        /// Shows an informational message box with a 'do not show again' checkbox and without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result InfoWithShowAgainNoParent(string text, string showAgainText)
        {
            return InfoNoParent(text, null, showAgainText);
        }

        /// <summary>
        /// Shows an informational message box with a details text and without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result InfoNoParent(string text, string detail)
        {
            return InfoNoParent(text, detail, null);
        }

        /// <summary>
        /// Shows an informational message box with a 'do not show again' checkbox and a details text and without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result InfoNoParent(string text, string detail, string showAgainText)
        {
            return InfoWithCaptionNoParent(text, detail, ApplicationData.GetApplicationForDisplay(), showAgainText);
        }

        /// <summary>
        /// Shows an informational message box with a custom caption if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message.</param>
        /// <param name="caption">Message Box title</param>
        public static Result InfoWithCaptionNoParent(string text, string caption)
        {
            return InfoWithCaptionNoParent(text, null, caption);
        }

        /// <summary>
        /// Shows an informational message box with a custom caption and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message.</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="caption">Message Box title</param>
        public static Result InfoWithCaptionNoParent(string text, string detail, string caption)
        {
            return InfoWithCaptionNoParent(text, detail, caption, null);
        }

        /// <summary>
        /// Shows an informational message box with a 'do not show again' checkbox, custom caption and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message.</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="caption">Message Box title</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result InfoWithCaptionNoParent(string text, string detail, string caption, string showAgainText)
        {
            return ShowMessage(MessageType.Info, text, detail, caption, DefaultButton.Button3, showAgainText);
        }

        #endregion

        //========================
        // Warning message box functions
        //========================
        #region Warning

        /// <summary>
        /// Shows a warning message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void Warning([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Warning(owner, text, null, closedEvent);
        }

        /// <summary>
        /// Shows a warning message box with a parent window with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void WarningWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Warning(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a warning message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void Warning([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            Warning(owner, text, detail, null, closedEvent);
        }

        /// <summary>
        /// Shows a warning message box with a parent window with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void Warning([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // Warnings get a caption built from RS.FENDANEX_WARNING around the display name of the
            // application.
            ShowMessage(closedEvent, owner, MessageType.Warning, text, detail, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a warning message box with a parent window and waits for it.
        /// </summary>
        public static Result Warning(UIElement owner, string text)
        {
            return ShowMessage(owner, MessageType.Warning, text, null, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), DefaultButton.Button3, null);
        }

        /// <summary>
        /// Shows a warning message box without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        public static Result WarningNoParent(string text)
        {
            return WarningNoParent(text, null);
        }

        /// <summary>
        /// Shows a warning message box without a parent with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result WarningWithShowAgainNoParent(string text, string showAgainText)
        {
            return WarningNoParent(text, null, showAgainText);
        }

        /// <summary>
        /// Shows a warning message box without a parent and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result WarningNoParent(string text, string detail)
        {
            return WarningNoParent(text, detail, null);
        }

        /// <summary>
        /// Shows a warning message box without a parent, with a 'do not show again' checkbox and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result WarningNoParent(string text, string detail, string showAgainText)
        {
            return ShowMessage(MessageType.Warning, text, detail, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), DefaultButton.Button3, showAgainText);
        }

        #endregion

        //========================
        // SeriousError message box functions
        //========================
        #region SeriousError

        /// <summary>
        /// Shows an serious error message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void SeriousError([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            SeriousError(owner, text, null, closedEvent);
        }

        /// <summary>
        /// Shows an serious error message box with a parent window with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void SeriousErrorWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            SeriousError(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows an serious error message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void SeriousError([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            SeriousError(owner, text, detail, null, closedEvent);
        }

        /// <summary>
        /// Shows an serious error message box with a parent window with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void SeriousError([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // The log entry joins text and detail with CRLF, and only when both are present. For
            // example, text "A" with detail "B" logs "A\r\nB", while detail only logs "B". Both
            // null logs an empty entry.
            string LogText = String.Empty;
            if( text != null)
                LogText += text;
            if (detail != null)
                LogText += (LogText.Length > 0 ? "\r\n" : "") + detail;
            // Logging happens before the dialog and regardless of silent mode, so serious errors
            // are recorded even when no box is shown.
            Log.WriteLog(LogLevel.Error, LogText);
            // Errors reuse the warning caption resource, not the plain application name.
            ShowMessage(closedEvent, owner, MessageType.Error, text, detail, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a serious error message box with a parent window and waits for it; logged like the other
        /// SeriousError forms.
        /// </summary>
        public static Result SeriousError(UIElement owner, string text)
        {
            Log.WriteLog(LogLevel.Error, text ?? String.Empty);
            return ShowMessage(owner, MessageType.Error, text, null, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), DefaultButton.Button3, null);
        }

        /// <summary>
        /// Shows an serious error message box without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        public static Result SeriousErrorNoParent(string text)
        {
            return SeriousErrorNoParent(text, null);
        }

        /// <summary>
        /// Shows an serious error message box without a parent window with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result SeriousErrorWithShowAgainNoParent(string text, string showAgainText)
        {
            return SeriousErrorNoParent(text, null, showAgainText);
        }

        /// <summary>
        /// Shows an serious error message box without parent and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result SeriousErrorNoParent(string text, string detail)
        {
            return SeriousErrorNoParent(text, detail, null);
        }

        /// <summary>
        /// Shows an serious error message box without a parent with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result SeriousErrorNoParent(string text, string detail, string showAgainText)
        {
            // Builds the same CRLF-joined log text as the parented SeriousError. Here too it is
            // written before the dialog, in silent mode as well.
            string LogText = String.Empty;
            if (text != null)
                LogText += text;
            if (detail != null)
                LogText += (LogText.Length > 0 ? "\r\n" : "") + detail;
            Log.WriteLog(LogLevel.Error, LogText);

            return ShowMessage(MessageType.Error, text, detail, RS.FENDANEX_WARNING(ApplicationData.GetApplicationForDisplay()), DefaultButton.Button3, showAgainText);
        }

        #endregion

        //========================
        // YesNoQuestion message box functions
        //========================
        #region YesNoQuestion

        /// <summary>
        /// Shows a YesNo message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, closedEvent);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestionWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, showAgainText, closedEvent);
        }


        /// <summary>
        /// Shows a YesNo message box with a parent window and with an explicit default button.  If ApplicationData.Silent == false 
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">message box default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, defButton, closedEvent);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window, an explicit default button and with a 'do not show again' checkbox.  If ApplicationData.Silent == false 
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">message box default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoQuestion(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // When no default button is given, all question overloads fall back to Button3.
            YesNoQuestion(owner, text, detail, DefaultButton.Button3, closedEvent);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoQuestion(owner, text, detail, DefaultButton.Button3, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoQuestion(owner, text, detail, defButton, null, closedEvent);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, MessageType.YesNo, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        public static Result YesNoQuestion(UIElement owner, string text)
        {
            // This overload passes an empty detail string rather than null, which resolves to the
            // (owner, text, detail) overload.
            return YesNoQuestion(owner, text, String.Empty);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window and a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestionWithShowAgain(UIElement owner, string text, string showAgainText)
        {
            return YesNoQuestion(owner, text, null, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window and with an explicit default button
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result YesNoQuestion(UIElement owner, string text, DefaultButton defButton)
        {
            return YesNoQuestion(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window, a button default and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestion(UIElement owner, string text, DefaultButton defButton, string showAgainText)
        {
            return YesNoQuestion(owner, text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result YesNoQuestion(UIElement owner, string text, string detail)
        {
            return YesNoQuestion(owner, text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestion(UIElement owner, string text, string detail, string showAgainText)
        {
            return YesNoQuestion(owner, text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result YesNoQuestion(UIElement owner, string text, string detail, DefaultButton defButton)
        {
            return YesNoQuestion(owner, text, detail, defButton, string.Empty);
        }


        /// <summary>
        /// Shows a YesNo message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestion(UIElement owner, string text, string detail, DefaultButton defButton, string showAgainText)
        {
            // Synchronous YesNo: the Result is returned after the dialog closes or after silent
            // mode has answered.
            return ShowMessage(owner, MessageType.YesNo, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        public static Result YesNoQuestionNoParent(string text)
        {
            return YesNoQuestionNoParent(text, String.Empty);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent window with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestionWithShowAgainNoParent(string text, string showAgainText)
        {
            return YesNoQuestionNoParent(text, null, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent and with an explicit default button
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result YesNoQuestionNoParent(string text, DefaultButton defButton)
        {
            return YesNoQuestionNoParent(text, null, defButton);
        }

        /// <summary>
        /// Parentless YesNo question with an explicit default button and a "do not show again"
        /// checkbox.
        /// </summary>
        public static Result YesNoQuestionNoParent(string text, DefaultButton defButton, string showAgainText)
        {
            return YesNoQuestionNoParent(text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result YesNoQuestionNoParent(string text, string detail)
        {
            return YesNoQuestionNoParent(text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestionNoParent(string text, string detail, string showAgainText)
        {
            return YesNoQuestionNoParent(text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result YesNoQuestionNoParent(string text, string detail, DefaultButton defButton)
        {
            return YesNoQuestionNoParent(text, detail, defButton, String.Empty);
        }

        /// <summary>
        /// Shows a YesNo message box without a parent, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoQuestionNoParent(string text, string detail, DefaultButton defButton, string showAgainText)
        {
            return ShowMessage(MessageType.YesNo, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        #endregion

        //========================
        // YesNoCancelQuestion message box functions
        //========================
        #region YesNoCancelQuestion

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, closedEvent);
        }


        /// <summary>
        /// Shows a YesNoCancel message box with a parent window with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestionWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window and an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, defButton, closedEvent);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window, an explicit default button and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, detail, DefaultButton.Button3, closedEvent);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, detail, DefaultButton.Button3, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            YesNoCancelQuestion(owner, text, detail, defButton, null, closedEvent);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void YesNoCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, MessageType.YesNoCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }


        /// <summary>
        /// Shows a YesNoCancel message box with a parent window
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text)
        {
            return YesNoCancelQuestion(owner, text, String.Empty);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoCancelQuestionWithShowAgain(UIElement owner, string text, string showAgainText)
        {
            return YesNoCancelQuestion(owner, text, null, showAgainText);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window and an explicit default button
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text, DefaultButton defButton)
        {
            return YesNoCancelQuestion(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window, an explicit default button and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text, DefaultButton defButton, string showAgainText)
        {
            return YesNoCancelQuestion(owner, text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text, string detail)
        {
            return YesNoCancelQuestion(owner, text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text, string detail, string showAgainText)
        {
            return YesNoCancelQuestion(owner, text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text, string detail, DefaultButton defButton)
        {
            return YesNoCancelQuestion(owner, text, detail, defButton, string.Empty);
        }

        /// <summary>
        /// Shows a YesNoCancel message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result YesNoCancelQuestion(UIElement owner, string text, string detail, DefaultButton defButton, string showAgainText)
        {
            return ShowMessage(owner, MessageType.YesNoCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }
        #endregion

        //========================
        // OKCancelQuestion message box functions
        //========================
        #region OKCancelQuestion

        /// <summary>
        /// Shows a OkCancel message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // This overload takes closedEvent first. That ordering keeps it distinct from the
            // (owner, text, detail, closedEvent) shape.
            OKCancelQuestion(closedEvent, owner, text, null);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestionWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            OKCancelQuestion(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window and with an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            OKCancelQuestion(owner, text, null, defButton, closedEvent);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window, an explicit default button and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            OKCancelQuestion(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent, [CanBeNull]UIElement owner, string text, [CanBeNull]string detail)
        {
            OKCancelQuestion(owner, text, detail, DefaultButton.Button3, closedEvent);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window with a 'do not show again' checkbox and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            OKCancelQuestion(owner, text, detail, DefaultButton.Button3, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            OKCancelQuestion(owner, text, detail, defButton, null, closedEvent);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void OKCancelQuestion([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, MessageType.OKCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }


        /// <summary>
        /// Shows a OkCancel message box with a parent window
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        public static Result OKCancelQuestion(UIElement owner, string text)
        {
            return OKCancelQuestion(owner, text, string.Empty);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result OKCancelQuestionWithShowAgain(UIElement owner, string text, string showAgainText)
        {
            return OKCancelQuestion(owner, text, null, showAgainText);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window and with an explicit default button
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result OKCancelQuestion(UIElement owner, string text, DefaultButton defButton)
        {
            return OKCancelQuestion(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window, an explicit default button and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result OKCancelQuestion(UIElement owner, string text, DefaultButton defButton, string showAgainText)
        {
            return OKCancelQuestion(owner, text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result OKCancelQuestion(UIElement owner, string text, string detail)
        {
            return OKCancelQuestion(owner, text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result OKCancelQuestion(UIElement owner, string text, string detail, string showAgainText)
        {
            return OKCancelQuestion(owner, text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result OKCancelQuestion(UIElement owner, string text, string detail, DefaultButton defButton)
        {
            return OKCancelQuestion(owner, text, detail, defButton, string.Empty);
        }

        /// <summary>
        /// Shows a OkCancel message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result OKCancelQuestion(UIElement owner, string text, string detail, DefaultButton defButton, string showAgainText)
        {
            return ShowMessage(owner, MessageType.OKCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        #endregion

        //========================
        // RetryCancel message box functions
        //========================
        #region RetryCancel

        /// <summary>
        /// Shows a RetryCancel message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, null, closedEvent);
        }


        /// <summary>
        /// Shows a RetryCancel message box with a parent window and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, null, showAgainText, closedEvent);
        }


        /// <summary>
        /// Shows a RetryCancel message box with a parent window are an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, null, defButton, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, an explicit default button and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, detail, DefaultButton.Button3, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, detail, DefaultButton.Button3, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, a details text and an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancel(owner, text, detail, defButton, null, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancel([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, MessageType.RetryCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }


        /// <summary>
        /// Shows a RetryCancel message box with a parent window
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        public static Result RetryCancel(UIElement owner, string text)
        {
            return RetryCancel(owner, text, String.Empty);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancelWithShowAgain(UIElement owner, string text, string showAgainText)
        {
            return RetryCancel(owner, text, null, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window and an explicit default button
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result RetryCancel(UIElement owner, string text, DefaultButton defButton)
        {
            return RetryCancel(owner, text, null, defButton);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, an explicit default button and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancel(UIElement owner, string text, DefaultButton defButton, string showAgainText)
        {
            return RetryCancel(owner, text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result RetryCancel(UIElement owner, string text, string detail)
        {
            return RetryCancel(owner, text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancel(UIElement owner, string text, string detail, string showAgainText)
        {
            return RetryCancel(owner, text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window and a details text
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result RetryCancel(UIElement owner, string text, string detail, DefaultButton defButton)
        {
            return RetryCancel(owner, text, detail, defButton, string.Empty);
        }

        /// <summary>
        /// Shows a RetryCancel message box with a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancel(UIElement owner, string text, string detail, DefaultButton defButton, string showAgainText)
        {
            return ShowMessage(owner, MessageType.RetryCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, null, closedEvent);
        }


        /// <summary>
        /// Shows a RetryCancel message box with not a parent and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithShowAgainWithNoParent(string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, null, showAgainText, closedEvent);
        }


        /// <summary>
        /// Shows a RetryCancel message box with not a parent and with an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, null, defButton, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent, an explicit default button and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, detail, DefaultButton.Button3, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, detail, DefaultButton.Button3, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            RetryCancelWithNoParent(text, detail, defButton, null, closedEvent);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void RetryCancelWithNoParent(string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // The parentless callback variant ends in the ShowMessage overload that makes no
            // dispatcher hop.
            ShowMessage(closedEvent, MessageType.RetryCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }


        /// <summary>
        /// Shows a RetryCancel message box with not a parent
        /// </summary>
        /// <param name="text"> MB-message</param>
        public static Result RetryCancelNoParent(string text)
        {
            return RetryCancelNoParent(text, null);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancelWithShowAgainNoParent(string text, string showAgainText)
        {
            return RetryCancelNoParent(text, null, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent and with an explicit default button
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result RetryCancelNoParent(string text, DefaultButton defButton)
        {
            return RetryCancelNoParent(text, null, defButton);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent, an explicit default button and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancelNoParent(string text, DefaultButton defButton, string showAgainText)
        {
            return RetryCancelNoParent(text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result RetryCancelNoParent(string text, string detail)
        {
            return RetryCancelNoParent(text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancelNoParent(string text, string detail, string showAgainText)
        {
            return RetryCancelNoParent(text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result RetryCancelNoParent(string text, string detail, DefaultButton defButton)
        {
            return RetryCancelNoParent(text, detail, defButton, null);
        }

        /// <summary>
        /// Shows a RetryCancel message box with not a parent, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result RetryCancelNoParent(string text, string detail, DefaultButton defButton, string showAgainText)
        {
            return ShowMessage(MessageType.RetryCancel, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }
        #endregion

        //========================
        // AbortRetryIgnore message box functions
        //========================
        #region AbortRetryIgnore

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, closedEvent);
        }


        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnoreWithShowAgain([CanBeNull]UIElement owner, string text, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window are an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, defButton, closedEvent);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window, an explicit default button and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, null, defButton, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window and a details text if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, detail, DefaultButton.Button3, closedEvent);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, detail, DefaultButton.Button3, showAgainText, closedEvent);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window, a details text and an explicit default button if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            AbortRetryIgnore(owner, text, detail, defButton, null, closedEvent);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box with a parent window, a details text and with a 'do not show again' checkbox if ApplicationData.Silent == false
        /// </summary>
        /// <param name="owner"> the window that owns the MB.  Can be null</param>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        /// <param name="closedEvent">called when the MB is closed.  Can be null</param>
        public static void AbortRetryIgnore([CanBeNull]UIElement owner, string text, [CanBeNull]string detail, DefaultButton defButton, [CanBeNull]string showAgainText, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            ShowMessage(closedEvent, owner, MessageType.AbortRetryIgnore, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }


        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window
        /// </summary>
        /// <param name="text"> MB-message</param>
        public static Result AbortRetryIgnoreNoParent(string text)
        {
            return AbortRetryIgnoreNoParent(text, null);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result AbortRetryIgnoreWithShowAgainNoParent(string text, string showAgainText)
        {
            return AbortRetryIgnoreNoParent(text, null, showAgainText);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window and an explicit default button
        /// </summary>
        /// <param name="owner"> not used</param>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="closedEvent"> not used</param>
        public static Result AbortRetryIgnoreNoParent([CanBeNull]UIElement owner, string text, DefaultButton defButton, [CanBeNull]MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // owner and closedEvent are ignored. The box is shown without a parent and its Result
            // is returned synchronously.
            return AbortRetryIgnoreNoParent(text, null, defButton);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window, an explicit default button and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result AbortRetryIgnoreNoParent(string text, DefaultButton defButton, string showAgainText)
        {
            return AbortRetryIgnoreNoParent(text, null, defButton, showAgainText);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        public static Result AbortRetryIgnoreNoParent(string text, string detail)
        {
            return AbortRetryIgnoreNoParent(text, detail, DefaultButton.Button3);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result AbortRetryIgnoreNoParent(string text, string detail, string showAgainText)
        {
            return AbortRetryIgnoreNoParent(text, detail, DefaultButton.Button3, showAgainText);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window and a details text
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        public static Result AbortRetryIgnoreNoParent(string text, string detail, DefaultButton defButton)
        {
            return AbortRetryIgnoreNoParent(text, detail, defButton, null);
        }

        /// <summary>
        /// Shows a AbortRetryIgnore message box without a parent window, a details text and with a 'do not show again' checkbox
        /// </summary>
        /// <param name="text"> MB-message</param>
        /// <param name="detail">MB-detail message</param>
        /// <param name="defButton">MB-default button</param>
        /// <param name="showAgainText">the MB-checkbox text</param>
        public static Result AbortRetryIgnoreNoParent(string text, string detail, DefaultButton defButton, string showAgainText)
        {
            return ShowMessage(MessageType.AbortRetryIgnore, text, detail, ApplicationData.GetApplicationForDisplay(), defButton, showAgainText);
        }
        #endregion
        #endregion
    }
}
