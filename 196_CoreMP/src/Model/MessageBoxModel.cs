/*
 * Holds the text, icon and button layout of a message dialog and turns a button click into a
 * Result. The constructor first reads the localized button labels, then stores the texts. It then
 * calls SetButtonsAndIcon, which maps the MessageType to a button set and an icon, and SetButtons,
 * which fills three button slots. In every listed case slot 3 is shown, and slots 1 and 2 are
 * hidden for smaller sets. ButtonClicked maps the clicked label back to a Result and then raises
 * CloseMessageBox. Setters of displayed values report their names through PropertyChanged.
 */
using System.Windows;
using Core.Sys;

using Core.Data.Res;

namespace Core.MP.Model
{
    /// <summary>Logic for MessageBoxModel.</summary>
    public class MessageBoxModel : IModel
    {
        public delegate void CloseMessageBoxDelegate();

        internal delegate void OnPropertyChangedDelegate(string propertyName);

        /// <summary>
        /// Carries the chosen Result together with the model that produced it.
        /// </summary>
        public delegate void MessageBoxDialogClosed(Result result, MessageBoxModel messageBoxModel);

        #region - - -  consts  - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Labels are fixed per instance at construction. ButtonClicked compares clicked text
        /// against them, and when two labels are equal the one tested first in ButtonClicked
        /// decides the Result.
        /// </summary>
        public readonly string BTN_TEXT_OK;
        public readonly string BTN_TEXT_CANCEL;
        public readonly string BTN_TEXT_YES;
        public readonly string BTN_TEXT_NO;
        public readonly string BTN_TEXT_ABORT;
        public readonly string BTN_TEXT_RETRY;
        public readonly string BTN_TEXT_IGNORE;

        #endregion - - -  consts - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        #region - - - -  Private Fields  - - - - - - - - - - - - - - - - - -
        private string _text;
        private string _detail;
        private string _caption;
        private string _showAgainText;
        private bool _isShowAgainChecked;

        /// <summary>
        /// The button set chosen by SetButtonsAndIcon, which SetButtons then spreads over the three
        /// slots.
        /// </summary>
        private MessageDialogButtons _buttons;

        private bool _showButton1;
        private string _button1Content;
        private bool _showButton2;
        private string _button2Content;
        private bool _showButton3;
        private string _button3Content;
        private WindowHorizontalPositionEnum _horizontalPosition;
        private WindowVerticalPositionEnum _verticalPosition;
		#endregion - - - Private Fields - - - - - - - - - - - - - - - - - -

		#region - - -  Events  - - - - - - - - - - - - - - - - - - - - - - - - -

		internal event OnPropertyChangedDelegate PropertyChanged;
        /// <summary>
        /// Raised only by ButtonClicked, after Result has been set, so a handler can read the
        /// choice.
        /// </summary>
        internal event CloseMessageBoxDelegate CloseMessageBox;

        #endregion - - - Events - - - - - - - - - - - - - - - - - - - - - - - - -

        #region - - - -  Public Properties  - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Becomes true on any assignment to HorizontalPosition or VerticalPosition, even of the
        /// same value. Nothing in this class sets it back to false.
        /// </summary>
        internal bool LocationChanged { get; private set; }

        internal bool ShowInTaskBar { get; set; }

        internal WindowHorizontalPositionEnum HorizontalPosition
        {
            get => _horizontalPosition;

            set
            {
                _horizontalPosition = value;
                LocationChanged = true;
            }
        }

        internal WindowVerticalPositionEnum VerticalPosition
        {
            get => _verticalPosition;

            set
            {
                _verticalPosition = value;
                LocationChanged = true;
            }
        }

        public bool IsShowAgainChecked
        {
            get => _isShowAgainChecked;

            set
            {
                _isShowAgainChecked = value;
                OnChange("IsShowAgainChecked");
            }
        }

        /// <summary>
        /// Cancel from construction until ButtonClicked assigns a value.
        /// </summary>
        public Result Result { get; private set; }

        #endregion - - - Public Properties - - - - - - - - - - - - - - - - -

        #region - - - -  Internal Properties  - - - - - - - - - - - - - - - - -

        internal string Text
        {
            get => _text;

            set
            {
                _text = value;
                OnChange("Text");
            }
        }

        internal string Detail
        {
            get => _detail;

            set
            {
                if (value != null)
                {
                    // CRLF is first reduced to LF and then every LF is widened, so mixed endings
                    // never double. For example, "a\r\nb\nc" becomes "a\r\nb\r\nc". A null value
                    // keeps the previous text but still raises the change.
                    _detail = value.Replace("\r\n", "\n").Replace("\n", "\r\n"); // Handles Windows and Linux newline chars
                }
                OnChange("Detail");
            }
        }

        internal string Caption
        {
            get => _caption;

            set
            {
                _caption = value;
                OnChange("Caption");
            }
        }

        internal string ShowAgainText
        {
            get => _showAgainText;

            set
            {
                _showAgainText = value;
                OnChange("ShowAgainText");
            }
        }

        /// <summary>
        /// Only the constructor and SetButtonsAndIcon assign this, so it always matches the
        /// MessageType passed in.
        /// </summary>
        internal MessageIcon Icon
        {
            get;
            private set;
        }

        internal DefaultButton DefaultButton
        {
            get;
            set;
        }

        internal MessageType MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// SetButtons sets this to true for YesNo and AbortRetryIgnore. For the other sets it stays
        /// at its default of false.
        /// </summary>
        internal bool DisableCloseButton
        {
            get;
            set;
        }

        internal bool ShowButton3
        {
            get => _showButton3;

            set
            {
                _showButton3 = value;
                OnChange("ShowButton3");
            }
        }

        internal string Button3Content
        {
            get => _button3Content;

            set
            {
                _button3Content = value;
                OnChange("Button3Content");
            }
        }

        internal bool ShowButton2
        {
            get => _showButton2;

            set
            {
                _showButton2 = value;
                OnChange("ShowButton2");
            }
        }

        internal string Button2Content
        {
            get => _button2Content;

            set
            {
                _button2Content = value;
                OnChange("Button2Content");
            }
        }

        internal bool ShowButton1
        {
            get => _showButton1;

            set
            {
                _showButton1 = value;
                OnChange("ShowButton1");
            }
        }

        internal string Button1Content
        {
            get => _button1Content;

            set
            {
                _button1Content = value;
                OnChange("Button1Content");
            }
        }

        #endregion - - -  Internal Properties - - - - - - - - - - - - - - - - - -

        #region - - -  Construction  - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Initializes a new instance of the MessageBoxModel class.
        /// </summary>
        /// <param name="type">MessageType enum, use to setup buttons and icon</param>
        /// <param name="text">Message Text string</param>
        /// <param name="details">Message Details string</param>
        /// <param name="caption">Ui caption string</param>
        /// <param name="showAgainText">Status bar text string</param>
        /// <param name="messageBoxButtonDefault">What button sould have focus, and what button should be closed using te X button in upper right corner</param>
        public MessageBoxModel(MessageType type, string /*?*/ text, string /*?*/ details = null, string /*?*/ caption = null, string /*?*/ showAgainText = null, DefaultButton messageBoxButtonDefault = DefaultButton.Button1)
		{
			// The labels must be read before SetButtonsAndIcon runs, because SetButtons copies
			// them into the slot contents.
			BTN_TEXT_OK = RS.CMD_UI_OK;
			BTN_TEXT_CANCEL = RS.CMD_UI_CANCEL;

            BTN_TEXT_YES = SysString.GetYesNoDisplay(true);

			BTN_TEXT_NO = SysString.GetYesNoDisplay(false);

			BTN_TEXT_ABORT = RS.MESSAGE_BOX_ABORT;
			BTN_TEXT_RETRY = RS.MESSAGE_BOX_RETRY;
			BTN_TEXT_IGNORE = RS.MESSAGE_BOX_IGNORE;

			// This None is temporary: SetButtonsAndIcon, called last, always assigns another icon.
			Icon = MessageIcon.None;
            Result = Result.Cancel;

            Text = text;
            // Goes through the Detail setter, so the line endings of the details text are
            // normalized here as well.
            Detail = details;
            Caption = caption;
            ShowAgainText = showAgainText;
            DefaultButton = messageBoxButtonDefault;
            SetButtonsAndIcon(type);
        }

        #endregion - - -  Construction - - - - - - - - - - - - - - - - - - - - - -

        void OnChange(string/*!*/ propName)
        {
            PropertyChanged?.Invoke(propName);
        }

        #region - - -  Setup Buttons and Icon - - - - - - - - - - - - - - - - - - -
        private void SetButtonsAndIcon(MessageType type)
        {
            // Defaults for any MessageType value the switch does not list: a single OK button with
            // the Information icon.
            _buttons = MessageDialogButtons.OK;
            Icon = MessageIcon.Information;

            switch (type)
            {
                case MessageType.Info:
                    _buttons = MessageDialogButtons.OK;
                    Icon = MessageIcon.Information;
                    break;

                case MessageType.Warning:
                    _buttons = MessageDialogButtons.OK;
                    Icon = MessageIcon.Warning;
                    break;

                case MessageType.Error:
                    _buttons = MessageDialogButtons.OK;
                    Icon = MessageIcon.Error;
                    break;

                case MessageType.YesNo:
                    _buttons = MessageDialogButtons.YesNo;
                    Icon = MessageIcon.Question;
                    break;

                case MessageType.YesNoCancel:
                    _buttons = MessageDialogButtons.YesNoCancel;
                    Icon = MessageIcon.Question;
                    break;

                case MessageType.OKCancel:
                    _buttons = MessageDialogButtons.OKCancel;
                    Icon = MessageIcon.Question;
                    break;

                case MessageType.RetryCancel:
                    _buttons = MessageDialogButtons.RetryCancel;
                    Icon = MessageIcon.Exclamation;
                    break;

                case MessageType.AbortRetryIgnore:
                    _buttons = MessageDialogButtons.AbortRetryIgnore;
                    Icon = MessageIcon.Exclamation;
                    break;
            }

            SetButtons(_buttons);
        }

        private void SetButtons(MessageDialogButtons buttons)
        {
            // All three slots start visible, so each case only hides the slots it does not use. A
            // button set not listed below leaves all three visible with no content assigned.
            ShowButton1 = true;
            ShowButton2 = true;
            ShowButton3 = true;

            switch (buttons)
            {
                // A single button goes into slot 3, which is the only slot kept visible for this
                // set.
                case MessageDialogButtons.OK:
                    ShowButton1 = false;
                    ShowButton2 = false;
                    Button3Content = BTN_TEXT_OK;
                    break;
                case MessageDialogButtons.OKCancel:
                    ShowButton1 = false;
                    Button2Content = BTN_TEXT_OK;
                    Button3Content = BTN_TEXT_CANCEL;
                    break;
                case MessageDialogButtons.YesNo:
                    ShowButton1 = false;
                    Button2Content = BTN_TEXT_YES;
                    Button3Content = BTN_TEXT_NO;
                    // Only the YesNo and AbortRetryIgnore sets turn off the window's close button.
                    DisableCloseButton = true;
                    break;
                case MessageDialogButtons.YesNoCancel:
                    // Three-button sets use every slot, so none is hidden.
                    Button1Content = BTN_TEXT_YES;
                    Button2Content = BTN_TEXT_NO;
                    Button3Content = BTN_TEXT_CANCEL;
                    break;
                case MessageDialogButtons.AbortRetryIgnore:
                    Button1Content = BTN_TEXT_ABORT;
                    Button2Content = BTN_TEXT_RETRY;
                    Button3Content = BTN_TEXT_IGNORE;
                    DisableCloseButton = true;
                    break;
                case MessageDialogButtons.RetryCancel:
                    ShowButton1 = false;
                    Button2Content = BTN_TEXT_RETRY;
                    Button3Content = BTN_TEXT_CANCEL;
                    break;
            }
        }
        #endregion - - - - Setup Buttons and Icon - - - - - - - - - - - - - - - - - -

        #region - - -  ClickMethods  - - - - - - - - - - - - - - - - - - - - - - -
        /// <summary>
        /// The standard labels are tested before the slot contents. A slot showing a standard label
        /// therefore yields the standard Result: for example, Button3Content "OK" gives Result.OK,
        /// not Button3Clicked. With the contents SetButtons assigns, the ButtonNClicked results are
        /// reached only if a slot's content was later changed to other text.
        /// </summary>
        internal void ButtonClicked(string buttonText)
        {
            if (buttonText == BTN_TEXT_OK)
            {
                Result = Result.OK;
            }
            else if (buttonText == BTN_TEXT_CANCEL)
            {
                Result = Result.Cancel;
            }
            else if (buttonText == BTN_TEXT_YES)
            {
                Result = Result.Yes;

            }
            else if (buttonText == BTN_TEXT_NO)
            {
                Result = Result.No;
            }
            else if (buttonText == BTN_TEXT_ABORT)
            {
                Result = Result.Abort;
            }
            else if (buttonText == BTN_TEXT_RETRY)
            {
                Result = Result.Retry;
            }
            else if (buttonText == BTN_TEXT_IGNORE)
            {
                Result = Result.Ignore;
            }
            else if (buttonText == Button1Content)
            {
                // Reached only when the text matches none of the seven standard labels but equals
                // slot 1's content.
                Result = Result.Button1Clicked;
            }
            else if (buttonText == Button2Content)
            {
                Result = Result.Button2Clicked;
            }
            else if (buttonText == Button3Content)
            {
                Result = Result.Button3Clicked;
            }
            else
            {
                // Text that matches no label or slot content counts as Cancel, so Result always
                // has a defined value before closing.
                Result = Result.Cancel;
            }

            // Raised in every branch, so any click closes the dialog once Result is set.
            CloseMessageBox?.Invoke();
        }
        #endregion - - - - Click Methods - - - - - - - - - - - - - - - - - - - - -
    }
}
