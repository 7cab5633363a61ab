/*
 * Shows a modal message box with an optional icon, message label, read-only detail box, up to
 * three buttons and an optional checkbox, and sizes itself to fit. Initialize must run before
 * ShowDialog: it empties and shrinks unused controls, fills the rest, stacks the four groups from
 * top to bottom, centers the buttons and picks a location. Each group's size depends on whether
 * its control's text is empty, so emptying a control's text in HideControl is what drops it from
 * the layout. In silent mode ShowDialog shows nothing: it takes a result from the default or first
 * eligible button, logs it and raises ChildFormClosed. Button clicks are logged through the same
 * LogMessage path.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Win32;
using Core.Sys.Drawing;

namespace Core.UI
{
	public class MessageDialog : FormBase2
	{
		// const for closing button
		private const int SC_CLOSE = 0xF060;
		private const int MF_BYCOMMAND = 0x00000000;
		/// <summary>
		/// Passed to EnableMenuItem with SC_CLOSE; because MF_BYCOMMAND is zero, the menu item is
		/// found by its command id, not its position.
		/// </summary>
		private const int MF_GRAYED = 0x00000001;

		/// <summary>
		/// Spacing is read from the designer layout by the constructor. With the designer values,
		/// the outside gaps are 12 and 12, the horizontal inside gap is 50-44=6 and the vertical
		/// inside gap is 50-44=6.
		/// </summary>
		private readonly Int32 _gapOutsideX;
		private readonly Int32 _gapInsideX;
		private readonly Int32 _gapOutsideY;
		private readonly Int32 _gapInsideY;

		private System.Windows.Forms.Button _btn2;
		private System.Windows.Forms.Button _btn1;
		private System.Windows.Forms.Button _btn3;
		private System.Windows.Forms.Label _lblText;
		private System.Windows.Forms.CheckBox _cbShowAgain;
		private System.Windows.Forms.TextBox _textBoxDetail;
		private Icon _systemIcon;
		private User32.MessageBeepType _beepType;
		/// <summary>
		/// Set only by SetDefault, so it stays null for OK-only dialogs. It chooses which button
		/// gets focus and is the first candidate for the silent-mode result.
		/// </summary>
		private Button _defaultButton;
		private System.Windows.Forms.Panel _panelIcon;
		private System.Windows.Forms.Timer _setFocusTimer;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The window that was in the foreground before this form existed; MakeVisible flashes the
		/// root owner only when it is a different window.
		/// </summary>
		private IntPtr _currentlyActive;

		/// <summary>
		/// When set, ShowDialog goes through FormBase's ShowDialog instead of the FormBase2 one.
		/// </summary>
		private bool _fromOld = false; // Message dialog which is called by form's function

		// Note:  Do not instantiate this form by itself - use the Initialize method
		public MessageDialog()
		{
			_currentlyActive = User32.GetForegroundWindow();
			InitializeComponent();

			// This must follow InitializeComponent, because the gaps come from designer positions,
			// and it must come before Initialize moves any control.
			_gapOutsideX = _panelIcon.Left;
			_gapInsideX = _lblText.Left - _panelIcon.Right;
			_gapOutsideY = _panelIcon.Top;
			_gapInsideY = _textBoxDetail.Top - _panelIcon.Bottom;
			ReplaceLanguage();
		}
		internal bool FromOld
		{
			get { return _fromOld; }
			set { _fromOld = value; }
		}
		// Sets the text, icon and buttons
		public void Initialize(MessageBoxParameters parameters)
		{
			// Text of caption
			Text = parameters.Caption;

			// Adjustment of sizes and position
			UnanchorAll();
			// Order matters: SetIcon sets _systemIcon, which Group1Size reads; every Set* call
			// must finish before AdjustSizesAndPositions reads the texts; controls stay unanchored
			// while the form is resized so they are not dragged, and are then anchored so a user
			// resize stretches the detail box.
			SetIcon(parameters.Icon);
			SetLabelText(parameters.Text);
			SetDetailText(parameters.Detail);
			SetButtons(parameters.Buttons, parameters.DefaultButton);
			SetCheckBoxText(parameters.CheckboxText);
			AdjustSizesAndPositions();
			AnchorAll();

			// Show in taskbar
			ShowInTaskbar = parameters.ShowInTaskbar;

			// Runs last because it uses the final Size, and it reads Owner as it stands when
			// Initialize runs.
			SetLocation(parameters.HorizontalPosition, parameters.VerticalPosition);
		}

		// Displays the dialog box
		public new void ShowDialog(IWin32Window owner)
		{
			// When silent is on, pretend the default button was clicked.
			if (ApplicationData.Silent)
			{
				string text;
				// In silent mode no window appears; the result and the chosen button's text come
				// from GetDefaultResult.
				DialogResult dlgResult = GetDefaultResult(out text);
				// Update the log to note what has happenned
				LogMessage(text);
				DialogResult = dlgResult;
				if (ChildFormClosed != null)
				{
					ChildFormClosed(dlgResult, this);
				}
				return;
			}

			// Make owner visible
			if (owner != null)
			{
				// A control owner is traced up to its form; if no form is found, nothing is
				// flashed.
				Form ownerForm = GetForm(owner);
				if (ownerForm != null)
				{
					MakeVisible(ownerForm);
				}
			}

			// Show the form
			if (_fromOld) // Message dialog which is called by form's function
			{
				((FormBase)this).ShowDialog(owner);
			}
			else
			{
				base.ShowDialog(owner);
			}
		}

		/// <summary>
		/// Candidates are sorted by key: the default button gets key -1 so it comes first, and the
		/// other buttons follow by TabIndex. Hidden buttons have empty text and are skipped. The
		/// first button whose result is not Retry wins. Example: AbortRetryIgnore with Button2 as
		/// default gives the list Retry, Abort, Ignore; Retry is skipped, so the result is Abort.
		/// With no eligible button the result is Cancel and the text is null.
		/// </summary>
		private DialogResult GetDefaultResult(out string buttonText)
		{
			SysSortedList<Int32, Button> buttons = new SysSortedList<Int32, Button>();
			if (_defaultButton != null)
				buttons.Add(-1, _defaultButton);
			foreach (Control control in Controls)
			{
				Button button = control as Button;
				if (button != null && button.Text.Length > 0)
					if (button != _defaultButton)
						buttons.Add(button.TabIndex, button);
			}
			buttonText = null;
			DialogResult result = DialogResult.Cancel;
			foreach (Button button in buttons.Values)
			{
				if (button.DialogResult != DialogResult.Retry)
				{
					buttonText = button.Text;
					result = button.DialogResult;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Line breaks become CRLF whether the input uses LF or CRLF: "a\r\nb" becomes "a\r\r\nb"
		/// and then "a\r\nb". Mnemonic ampersands are removed while a doubled one stays literal, so
		/// "&amp;Save &amp;&amp; Exit" is logged as "Save &amp; Exit".
		/// </summary>
		private void LogMessage(string buttonText)
		{
			// Amend button information on end of log message
			string message = _lblText.Text.Length == 0 ? string.Empty : _lblText.Text.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
			message = message.Length == 0 ? string.Empty : string.Format("\r\nMessage:\r\n{0}", SysString.Indent(message, 1));
			string detail = _textBoxDetail.Text.Length == 0 ? string.Empty : _textBoxDetail.Text.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
			detail = detail.Length == 0 ? string.Empty : string.Format("\r\nDetail:\r\n{0}", SysString.Indent(detail, 1));
			buttonText = buttonText == null ? null : buttonText.Replace("&&", "<amp>").Replace("&", string.Empty).Replace("<amp>", "&");
			string buttonMessage = string.IsNullOrEmpty(buttonText) ? string.Empty : string.Format("Selecting '{0}' button on ", buttonText);
			Log.WriteLog(LogLevel.Msg, string.Format("{0}'{1}' dialog.{2}{3}", buttonMessage, Text, message, detail));
		}
		// Displays the dialog box without an owner
		public new void ShowDialog()
		{
			ShowDialog(null);
		}

    /// <summary>
    /// The checkbox state, which can be read after the dialog closes.
    /// </summary>
    public bool ShowAgain
		{
			get
			{
				return _cbShowAgain.Checked;
			}
			set
			{
				_cbShowAgain.Checked = value;
			}
		}

		/// <summary>
		/// Icon and label sit side by side: the width is the sum of both plus the inside gap, and
		/// the height is the larger of the two. A hidden label counts as absent because its text
		/// was emptied.
		/// </summary>
		private Size Group1Size
		{
			get
			{
				if (_systemIcon != null)
				{
					// icon and label
					if (_lblText.Text.Length > 0)
						return new Size(_panelIcon.Width + _gapInsideX + _lblText.Width, Math.Max(_panelIcon.Height, _lblText.Height));

					// just icon
					return _panelIcon.Size;
				}

				// just label
				if (_lblText.Text.Length > 0)
					return _lblText.Size;

				// neither
				return new Size(0, 0);
			}
		}

		private Size Group2Size
		{
			get
			{
				// textbox
				if (_textBoxDetail.Text.Length > 0)
					return _textBoxDetail.Size;

				// no textbox
				return new Size(0, 0);
			}
		}

		/// <summary>
		/// Buttons fill from _btn3 leftward: one button uses _btn3 and two use _btn2 and _btn3, so
		/// checking _btn1 first tells how many are shown. Three 75-wide buttons with a gap of 6
		/// give 75+6+75+6+75=237.
		/// </summary>
		private Size Group3Size
		{
			get
			{
				// 3 buttons
				if (_btn1.Text.Length > 0)
					return new Size(_btn1.Width + _gapInsideX + _btn2.Width + _gapInsideX + _btn3.Width, Math.Max(Math.Max(_btn1.Height, _btn2.Height), _btn3.Height));

				// 2 buttons
				if (_btn2.Text.Length > 0)
					return new Size(_btn2.Width + _gapInsideX + _btn3.Width, Math.Max(_btn2.Height, _btn3.Height));

				// 1 button
				if (_btn3.Text.Length > 0)
					return _btn3.Size;

				// no buttons
				return new Size(0, 0);
			}
		}

		private Size Group4Size
		{
			get
			{
				// checkbox
				if (_cbShowAgain.Text.Length > 0)
					return _cbShowAgain.Size;

				// no checkbox
				return new Size(0, 0);
			}
		}

		/// <summary>
		/// Pinning every control to the top left keeps the Size change in AdjustSizesAndPositions
		/// from moving or stretching them.
		/// </summary>
		private void UnanchorAll()
		{
			_panelIcon.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			_lblText.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			_textBoxDetail.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			_btn1.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			_btn2.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			_btn3.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			_cbShowAgain.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
		}

		/// <summary>
		/// Buttons anchored only to the bottom move half of any width change, so centered buttons
		/// stay centered. The detail box stretches in every direction.
		/// </summary>
		private void AnchorAll()
		{
			_panelIcon.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			_lblText.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			_textBoxDetail.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom);
			_btn1.Anchor = AnchorStyles.Bottom;
			_btn2.Anchor = AnchorStyles.Bottom;
			_btn3.Anchor = AnchorStyles.Bottom;
			_cbShowAgain.Anchor = (AnchorStyles.Left | AnchorStyles.Bottom);
		}

		// Position group 1 on line 1 at the left
		void Position1(int x, int y)
		{
			// icon and label
			if (_systemIcon != null)
			{
				if (_lblText.Text.Length > 0)
				{
					_panelIcon.Location = new Point(x, y);
					_lblText.Location = new Point(_panelIcon.Right + _gapInsideX, y);
				}
				else
				{
					_panelIcon.Location = new Point(x, y);
				}
			}
			// just label
			else
			{
				if (_lblText.Text.Length > 0)
					_lblText.Location = new Point(x, y);
			}
		}

		// Position group 2 on line 2 at the left
		void Position2(int x, int y)
		{
			// textbox
			if (_textBoxDetail != null)
				_textBoxDetail.Location = new Point(x, y);
		}

		// Position group 3 on line 3 centered
		void Position3(int x, int y)
		{
			// 3 buttons
			if (_btn1.Text.Length > 0)
			{
				_btn1.Location = new Point(x, y);
				_btn2.Location = new Point(_btn1.Right + _gapInsideX, y);
				_btn3.Location = new Point(_btn2.Right + _gapInsideX, y);
			}
			// 2 buttons
			else if (_btn2.Text.Length > 0)
			{
				_btn2.Location = new Point(x, y);
				_btn3.Location = new Point(_btn2.Right + _gapInsideX, y);
			}
			// 1 button
			else if (_btn3.Text.Length > 0)
				_btn3.Location = new Point(x, y);
		}

		// Position group 4 on line 4 at the left
		void Position4(int x, int y)
		{
			// checkbox
			if (_cbShowAgain.Text.Length > 0)
				_cbShowAgain.Location = new Point(x, y);
		}

		private void AdjustSizesAndPositions()
		{
			// Sizes are read before anything moves. Each group moves y down only when its height
			// is nonzero, and the last inside gap is removed again. Example, OK-only with a 32px
			// icon and a 120x13 label: y goes 12, then 50, then 79, so the client height is
			// 79-6+12=85 and the client width is 12+max(32+6+120, 75)+12=182. The border
			// difference is added to both.
			Size size1 = Group1Size;
			Size size2 = Group2Size;
			Size size3 = Group3Size;
			Size size4 = Group4Size;

			// see how much width we need
			Int32 x = _gapOutsideX;
			Int32 y = _gapOutsideY;
			Position1(x, y);
			if (size1.Height > 0)
				y += size1.Height + _gapInsideY;
			Position2(x, y);
			if (size2.Height > 0)
				y += size2.Height + _gapInsideY;
			Position3(x, y);
			if (size3.Height > 0)
				y += size3.Height + _gapInsideY;
			Position4(x, y);
			if (size4.Height > 0)
				y += size4.Height + _gapInsideY;

			// set the form size
			Size = new Size(_gapOutsideX + Math.Max(Math.Max(Math.Max(size1.Width, size2.Width), size3.Width), size4.Width) + _gapOutsideX + (Width - ClientSize.Width),
				y - _gapInsideY + _gapOutsideY + (Height - ClientSize.Height));
      // The computed size becomes the smallest size a sizable dialog can be dragged to.
      MinimumSize = new Size(Size.Width, Size.Height);

			// container size
			_textBoxDetail.Width = this.ClientSize.Width - (2 * _gapOutsideX);

			// set the button positions
			CenterButtons();
		}
		/// <summary>
		/// Moves only the button row, keeping the y already set by Position3. For example, a form
		/// Width of 300 and a group width of 237 give x=150-118=32.
		/// </summary>
		private void CenterButtons()
		{
			// center group 3 buttons
			Size size3 = Group3Size;
			if (size3.Width > 0)
			{
				int x = this.Width / 2;
				x -= Group3Size.Width / 2;
				Position3(x, _btn3.Top);
			}
		}

		/// <summary>
		/// Icons are cloned, so this form owns its copy and Dispose frees it without touching
		/// SystemIcons. The panel only reserves space and is hidden, because MessageDialog_Paint
		/// draws the icon at the panel's position. With no icon, _beepType keeps its default value.
		/// </summary>
		private void SetIcon(MessageBoxIcon icon)
		{
			// set icon and determine beep
			switch (icon)
			{
				case MessageBoxIcon.Error: // same as Stop and Hand
					_systemIcon = (Icon)SystemIcons.Error.Clone();
					_beepType = User32.MessageBeepType.IconHand;
					break;
				case MessageBoxIcon.Warning: // Same as Exclamation
					_systemIcon = (Icon)SystemIcons.Exclamation.Clone();
					_beepType = User32.MessageBeepType.IconExclamation;
					break;
				case MessageBoxIcon.Information: // same as Asterisk
					_systemIcon = (Icon)SystemIcons.Information.Clone();
					_beepType = User32.MessageBeepType.IconAsterisk;
					break;
				case MessageBoxIcon.Question:
					_systemIcon = (Icon)SystemIcons.Question.Clone();
					_beepType = User32.MessageBeepType.IconQuestion;
					break;
				default:
					_systemIcon = null;
					break;
			}

			// if there is no icon, hide the panel
			// otherwise, assign the icon
			if (_systemIcon == null)
			{
				HideControl(_panelIcon);
			}
			else
			{
				// set sizes
				_panelIcon.Size = _systemIcon.Size;
				_panelIcon.Hide();
			}
		}

		private void SetLabelText(string text)
		{
			// hide unused panels
			if (string.IsNullOrEmpty(text))
				HideControl(_lblText);
			else
				_lblText.Text = text;
		}
		/// <summary>
		/// Mixed line endings are first collapsed to LF and then expanded, so "a\r\nb\nc" becomes
		/// "a\r\nb\r\nc" and a multiline TextBox shows each break. The dialog is sizable only when
		/// there is detail to stretch.
		/// </summary>
		private void SetDetailText(string text)
		{
			// hide unused panels
			if (string.IsNullOrEmpty(text))
			{
				HideControl(_textBoxDetail);
        FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			else
			{
				_textBoxDetail.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
        FormBorderStyle = FormBorderStyle.Sizable;
			}
		}
		private void SetButton(Button button, string resourceVal, DialogResult result, bool isAccept, bool isCancel)
		{
			button.Text = resourceVal;
			button.DialogResult = result;
			if (isAccept)
				AcceptButton = button;
			if (isCancel)
				SetCancel(button);
		}

		/// <summary>
		/// Empty text is what the Group*Size and Position* checks treat as absent; the zero size
		/// keeps the control from adding space.
		/// </summary>
		private static void HideControl(Control control)
		{
			// hide the unused controls
			control.Text = string.Empty;
			control.Size = new Size(0, 0);
			control.Hide();
		}

		/// <summary>
		/// For OK alone, _btn3 is both accept and cancel, so Enter and Esc both return OK. YesNo
		/// and AbortRetryIgnore have no cancel button, so SetCancel(null) grays the close command
		/// instead. The accept button set by SetButton can be replaced by SetDefault.
		/// </summary>
		private void SetButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
		{
			// get the resource strings
			string OK = RS.CMD_UI_OK;
			string Cancel = RS.CMD_UI_CANCEL;
			string Retry = RS.CMD_UI_RETRY;

			// see which buttons we want to display
			switch (buttons)
			{
				case MessageBoxButtons.OK:
					HideControl(_btn1);
					HideControl(_btn2);
					SetButton(_btn3, OK, DialogResult.OK, true, true);
					break;
				case MessageBoxButtons.OKCancel:
					HideControl(_btn1);
					SetButton(_btn2, OK, DialogResult.OK, true, false);
					SetButton(_btn3, Cancel, DialogResult.Cancel, false, true);
					SetDefault(_btn2, _btn3, defaultButton);
					break;
				case MessageBoxButtons.YesNo:
					HideControl(_btn1);
					SetButton(_btn2, SysString.GetYesNoDisplay(true), DialogResult.Yes, false, false);
					SetButton(_btn3, SysString.GetYesNoDisplay(false), DialogResult.No, false, false);
					SetDefault(_btn2, _btn3, defaultButton);
					SetCancel(null);
					break;
				case MessageBoxButtons.YesNoCancel:
					SetButton(_btn1, SysString.GetYesNoDisplay(true), DialogResult.Yes, false, false);
					SetButton(_btn2, SysString.GetYesNoDisplay(false), DialogResult.No, false, false);
					SetButton(_btn3, Cancel, DialogResult.Cancel, false, true);
					SetDefault(_btn1, _btn2, _btn3, defaultButton);
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					SetButton(_btn1, RS.CMD_UI_ABORT, DialogResult.Abort, false, false);
					SetButton(_btn2, Retry, DialogResult.Retry, false, false);
					SetButton(_btn3, RS.CMD_UI_IGNORE, DialogResult.Ignore, false, false);
					SetDefault(_btn1, _btn2, _btn3, defaultButton);
					SetCancel(null);
					break;
				case MessageBoxButtons.RetryCancel:
					HideControl(_btn1);
					SetButton(_btn2, Retry, DialogResult.Retry, false, false);
					SetButton(_btn3, Cancel, DialogResult.Cancel, false, true);
					SetDefault(_btn2, _btn3, defaultButton);
					break;
			}

			// Subscribe to the button events to log them
			_btn1.Click += new EventHandler(_btn_Click);
			_btn2.Click += new EventHandler(_btn_Click);
			_btn3.Click += new EventHandler(_btn_Click);
		}

		/// <summary>
		/// A modal dialog closes through the button's DialogResult; a modeless one has to be closed
		/// here.
		/// </summary>
		private void _btn_Click(object sender, EventArgs e)
		{
			// If needed, update the log to note which button was clicked
			Button btn = sender as Button;
			LogMessage(btn == null ? null : btn.Text);
			if (!Modal)
				Close();
		}
		private void SetCheckBoxText(string text)
		{
			// if there is no checkbox, hide the control
			if (string.IsNullOrEmpty(text))
				HideControl(_cbShowAgain);
			else
				_cbShowAgain.Text = text;
		}
		/// <summary>
		/// Reading Handle creates the window handle if needed, so the system menu can be changed
		/// during Initialize. Any exception from the call is swallowed.
		/// </summary>
		private void SetCancel(Button cancelButton)
		{
			// if there is a cancel button, assign it
			// otherwise, disable the close button
			if (cancelButton == null)
			{
				try
				{
					User32.EnableMenuItem(User32.GetSystemMenu(Handle, false), SC_CLOSE, MF_GRAYED);
				}
				catch
				{
					// necessary if less than server 2003
				}
			}
			else
				CancelButton = cancelButton;
		}

		/// <summary>
		/// Any value other than Button1 or Button2 leaves AcceptButton and _defaultButton
		/// unchanged.
		/// </summary>
		private void SetDefault(Button button1, Button button2, MessageBoxDefaultButton defaultButton)
		{
			switch (defaultButton)
			{
				case MessageBoxDefaultButton.Button1:
					AcceptButton = button1;
					_defaultButton = button1;
					break;
				case MessageBoxDefaultButton.Button2:
					AcceptButton = button2;
					_defaultButton = button2;
					break;
							}
		}

		private void SetDefault(Button button1, Button button2, Button button3,
			MessageBoxDefaultButton defaultButton)
		{
			switch (defaultButton)
			{
				case MessageBoxDefaultButton.Button1:
					AcceptButton = button1;
					_defaultButton = button1;
					break;
				case MessageBoxDefaultButton.Button2:
					AcceptButton = button2;
					_defaultButton = button2;
					break;
				case MessageBoxDefaultButton.Button3:
					AcceptButton = button3;
					_defaultButton = button3;
					break;
			}
		}

		/// <summary>
		/// The icon is drawn on the form at the hidden panel's position.
		/// </summary>
		private void MessageDialog_Paint(object sender, PaintEventArgs e)
		{
			// Draw the message icon in the client area.

			// draw the icon directly on the screen in case the control is disabled
			if (_systemIcon != null)
				e.Graphics.DrawIcon(_systemIcon, _panelIcon.Left, _panelIcon.Top);
		}

		// From MSDN
		private static int Flash(IntPtr handle)
		{
			// cbSize must hold the struct size for FlashWindowEx. FLASHW_ALL flashes the caption
			// and taskbar button, and FLASHW_TIMERNOFG keeps flashing until the window comes to
			// the foreground.
			User32.FLASHWINFO fInfo = new User32.FLASHWINFO();

			fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(typeof(User32.FLASHWINFO)));
			fInfo.hwnd = handle;
			fInfo.dwFlags = User32.FLASHW_ALL | User32.FLASHW_TIMERNOFG;
			fInfo.uCount = 3;

			return User32.FlashWindowEx(ref fInfo);
		}

		/// <summary>
		/// The recursion climbs owners to the top one and flashes only that window.
		/// </summary>
		private void MakeVisible(Form form)
		{
			// Recursive function:
			//  If there's an owner, call function with owner
			//  Else (no owner), make form visible
			if (form != null)
			{
				if (form.Owner != null)
					MakeVisible(form.Owner);
				else
					if (form.Handle != _currentlyActive)
						Flash(form.Handle);
			}
		}

		/// <summary>
		/// Climbs Control.Parent until it reaches a Form. Owners that are neither a Form nor a
		/// Control give null.
		/// </summary>
		private static Form GetForm(IWin32Window owner)
		{
			if (owner == null)
				return null;

			Form form = owner as Form;
			if (form != null)
				return form;

			Control control = owner as Control;
			return control == null ? null : GetForm(control.Parent);
		}

		/// <summary>
		/// The 10 ms timer delays focusing the default button until after Load returns.
		/// </summary>
		private void MessageDialog_Load(object sender, EventArgs e)
		{
			// beep
			User32.MessageBeep(_beepType);

			// Set focus
			_setFocusTimer.Start();
		}

		/// <summary>
		/// The timer is stopped on its first tick, so focus is set once.
		/// </summary>
		private void _setFocusTimer_Tick(object sender, EventArgs e)
		{
			// required to set focus
			_setFocusTimer.Stop();
			if (_defaultButton != null)
			{
				_defaultButton.Focus();
			}
		}

		/// <summary>
		/// Example, Center on a work area with Left 0 and Width 1920 and a 300-wide form:
		/// 0+960-150=810. The point is used only if it lies strictly inside the primary working
		/// area on both axes; otherwise the designer's CenterScreen start position stays.
		/// </summary>
		void SetLocation(WindowHorizontalPositionEnum horizontalPosition, WindowVerticalPositionEnum verticalPosition)
		{
			// if there is an owner, center in owner, otherwise in the work area
			Rectangle rect = (Owner == null) ? SystemInformation.WorkingArea : Owner.RestoreBounds;

			// determine the left
			int pointLeft = 0;
			switch (horizontalPosition)
			{
				case WindowHorizontalPositionEnum.Left:
					pointLeft = rect.Left;
					break;
				case WindowHorizontalPositionEnum.LeftOfCenter:
					pointLeft = rect.Left + (rect.Width / 4) - (Size.Width / 2);
					break;
				case WindowHorizontalPositionEnum.Center:
					pointLeft = rect.Left + (rect.Width / 2) - (Size.Width / 2);
					break;
				case WindowHorizontalPositionEnum.RightOfCenter:
					pointLeft = rect.Left + ((rect.Width * 3) / 4) - (Size.Width / 2);
					break;
				case WindowHorizontalPositionEnum.Right:
					pointLeft = rect.Right - Size.Width;
					break;
			}

			// determine the top
			int pointTop = 0;
			switch (verticalPosition)
			{
				case WindowVerticalPositionEnum.Top:
					pointTop = rect.Top;
					break;
				case WindowVerticalPositionEnum.AboveCenter:
					pointTop = rect.Top + (rect.Height / 4) - (Size.Height / 2);
					break;
				case WindowVerticalPositionEnum.Center:
					pointTop = rect.Top + (rect.Height / 2) - (Size.Height / 2);
					break;
				case WindowVerticalPositionEnum.BelowCenter:
					pointTop = rect.Top + ((rect.Height * 3) / 4) - (Size.Height / 2);
					break;
				case WindowVerticalPositionEnum.Bottom:
					pointTop = rect.Bottom - Size.Height;
					break;
			}

			// see if valid
			bool validLeft = (pointLeft > SystemInformation.WorkingArea.Left) && (pointLeft < SystemInformation.WorkingArea.Right - Size.Width);
			bool validTop = (pointTop > SystemInformation.WorkingArea.Top) && (pointTop < SystemInformation.WorkingArea.Bottom - Size.Height);

			// if valid, set location
			if (validLeft)
				if (validTop)
				{
					StartPosition = FormStartPosition.Manual;
					Location = new Point(pointLeft, pointTop);
				}
		}

		/// <summary>
		/// Removes the click handlers added in SetButtons and frees the cloned icon.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Unsubscribe from the button events
				if (_btn1 != null)
					_btn1.Click -= new EventHandler(_btn_Click);
				if (_btn2 != null)
					_btn2.Click -= new EventHandler(_btn_Click);
				if (_btn3 != null)
					_btn3.Click -= new EventHandler(_btn_Click);

				if (_systemIcon != null)
				{
					_systemIcon.Dispose();
					_systemIcon = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The designer positions here supply the gaps read in the constructor, and TabIndex 0, 1
		/// and 2 give the button order that GetDefaultResult uses.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._btn2 = new System.Windows.Forms.Button();
			this._btn1 = new System.Windows.Forms.Button();
			this._btn3 = new System.Windows.Forms.Button();
			this._lblText = new System.Windows.Forms.Label();
			this._cbShowAgain = new System.Windows.Forms.CheckBox();
			this._textBoxDetail = new System.Windows.Forms.TextBox();
			this._panelIcon = new System.Windows.Forms.Panel();
			this._setFocusTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// _btn2
			// 
			this._btn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btn2.Location = new System.Drawing.Point(92, 171);
			this._btn2.Name = "_btn2";
			this._btn2.Size = new System.Drawing.Size(75, 23);
			this._btn2.TabIndex = 1;
			this._btn2.Text = "2";
			this._btn2.UseVisualStyleBackColor = true;
			// 
			// _btn1
			// 
			this._btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btn1.Location = new System.Drawing.Point(11, 171);
			this._btn1.Name = "_btn1";
			this._btn1.Size = new System.Drawing.Size(75, 23);
			this._btn1.TabIndex = 0;
			this._btn1.Text = "1";
			this._btn1.UseVisualStyleBackColor = true;
			// 
			// _btn3
			// 
			this._btn3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btn3.Location = new System.Drawing.Point(173, 171);
			this._btn3.Name = "_btn3";
			this._btn3.Size = new System.Drawing.Size(75, 23);
			this._btn3.TabIndex = 2;
			this._btn3.Text = "3";
			this._btn3.UseVisualStyleBackColor = true;
			// 
			// _lblText
			// 
			this._lblText.AutoSize = true;
			this._lblText.Location = new System.Drawing.Point(50, 9);
			this._lblText.MaximumSize = new System.Drawing.Size(590, 0);
			this._lblText.Name = "_lblText";
			this._lblText.Size = new System.Drawing.Size(120, 13);
			this._lblText.TabIndex = 5;
			this._lblText.Text = "MessageTextGoesHere1";
			// 
			// _cbShowAgain
			// 
			this._cbShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._cbShowAgain.AutoSize = true;
			this._cbShowAgain.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbShowAgain.Location = new System.Drawing.Point(12, 200);
			this._cbShowAgain.Name = "_cbShowAgain";
			this._cbShowAgain.Size = new System.Drawing.Size(241, 18);
			this._cbShowAgain.TabIndex = 4;
			this._cbShowAgain.Text = "DoNotShowAgainTextWillEventuallyGoHere1";
			this._cbShowAgain.UseVisualStyleBackColor = true;
			// 
			// _textBoxDetail
			// 
			this._textBoxDetail.Anchor = (((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right))));
			this._textBoxDetail.Location = new System.Drawing.Point(12, 50);
			this._textBoxDetail.Multiline = true;
			this._textBoxDetail.Name = "_textBoxDetail";
			this._textBoxDetail.ReadOnly = true;
			this._textBoxDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._textBoxDetail.Size = new System.Drawing.Size(236, 115);
			this._textBoxDetail.TabIndex = 6;
			this._textBoxDetail.TabStop = false;
			// 
			// _panelIcon
			// 
			this._panelIcon.Location = new System.Drawing.Point(12, 12);
			this._panelIcon.Name = "_panelIcon";
			this._panelIcon.Size = new System.Drawing.Size(32, 32);
			this._panelIcon.TabIndex = 4;
			// 
			// _setFocusTimer
			// 
			this._setFocusTimer.Interval = 10;
			this._setFocusTimer.Tick += new System.EventHandler(this._setFocusTimer_Tick);
			// 
			// MessageDialog
			// 
			this.ClientSize = new System.Drawing.Size(260, 230);
			this.Controls.Add(this._panelIcon);
			this.Controls.Add(this._textBoxDetail);
			this.Controls.Add(this._cbShowAgain);
			this.Controls.Add(this._lblText);
			this.Controls.Add(this._btn3);
			this.Controls.Add(this._btn1);
			this.Controls.Add(this._btn2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MessageDialog_Paint);
			this.Load += new System.EventHandler(this.MessageDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}

	// Class to create an IWin32Window whose handle can be read
	// from another thread than the one owning the control.
	public class InvokeWin32 : IWin32Window
	{
		private readonly Control _control;

		public InvokeWin32(Control control)
		{
			_control = control;
		}
		/// <summary>
		/// Control.Invoke runs the handle read on the control's own thread and waits for it, so
		/// this getter can be called from another thread.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				// To get around cross-thread contention issues, we have to use invoke
				IntPtr handle = (IntPtr)_control.Invoke(
					new IntPtrDelegate(() => _control.Handle));
				return handle;
			}
		}
	}
}
