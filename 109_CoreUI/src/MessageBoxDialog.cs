/*
 * Shows a modal message box whose caption, icon, default button, close behavior and position come
 * from a MessageBoxPresenter, and reports the chosen button's text back to it. OnInitialize
 * creates the focus timer and applies presenter settings through Init before the base runs. The
 * Loaded handler beeps with the sound chosen by SetIcon, starts the timer and positions the window
 * relative to its owner. The timer tick focuses the default button once and unhooks itself;
 * ResetFocus rehooks it. In silent mode ShowDialog reports the default button through the
 * dispatcher instead of showing the window.
 */
namespace Core.UI
{
	using System;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms;
	using System.Windows.Threading;
	using Core.Data;
	using Core.Sys;
	using Core.Win32;
	using Core.Sys.Drawing;
	using Core.MP.Model;
	using Core.MP.Presenter;
	using Telerik.Windows.Controls;

	public class MessageBoxDialogWindow : WindowBase<MessageBoxPresenter, MessageBoxModel>
	{	// IMPORTANT to write WindowBase<,> class to pass compiling, otherwise we get compiler error
    }

	public partial class MessageBoxDialog : MessageBoxDialogWindow
	{
		#region Member
		private User32.MessageBeepType _beepType;
		private RadButton _defaultButton;
		private DispatcherTimer _setFocusTimer; 
		#endregion

		public MessageBoxDialog()
		{
			InitializeComponent();
			// The window sizes itself to its content, which gives the ActualWidth and ActualHeight
			// that SetLocation later uses.
			SizeToContent = SizeToContent.WidthAndHeight;
			// Disabled text controls take no input or focus, leaving focus free for the buttons.
			_textLbl.IsEnabled = false;
			_detailTextBox.IsEnabled = false;

			// NOTE: can't specify this in XAML as StaticResouce Style, as showAgainCB.Style must override this Style
			Style style = new Style();
			// All three buttons share one code-built style setting margin, theme, width and
			// height.
			Setter setter = new Setter(MarginProperty, new Thickness(5));
			style.Setters.Add(setter);
			setter = new Setter(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);
			style.Setters.Add(setter);
			setter = new Setter(WidthProperty, DefaultStyle.BUTTON_WIDTH);
			style.Setters.Add(setter);
			setter = new Setter(HeightProperty, DefaultStyle.BUTTON_HEIGHT);
			style.Setters.Add(setter);

			_btn1.Style = style;
			_btn2.Style = style;
			_btn3.Style = style;
		}

		protected override void OnInitialize(MessageBoxPresenter presenter)
		{
			// Created before Init so that the Loaded handler and ResetFocus have a timer to start;
			// the tick handler is attached just below.
			_setFocusTimer = new DispatcherTimer(DispatcherPriority.Normal);

			// A null caption leaves the window's current title in place.
			if (presenter.Caption != null)
				Title = presenter.Caption;

			_setFocusTimer.Tick += _setFocusTimer_Tick;
			Init();

			base.OnInitialize(presenter);
		}

		public new bool? ShowDialog()
		{
			if (ApplicationData.Silent)
			{
				// NOTE: this special Delegate must be used: without it, error "Unhandled Exception: System.InvalidOperationException: The calling thread cannot access this object 
				// because a different thread owns it." is generated
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() => 
					{
						// Queued on the UI thread with the default button's text, as if it had
						// been clicked. The dialog returns null without being shown. This relies
						// on SetDefault having picked a button.
						_presenter.ButtonClicked(_defaultButton.Content as string);
					}));
				return null;
			}
			return ((bool?)base.ShowDialog());
		}
		
		private void Init()
		{
			SetIcon(_presenter.Icon);
			SetDefault();

			DisableCloseButton = _presenter.DisableCloseButton;
			// Escape closes the window only when the close button is enabled.
			CloseOnEscape = !DisableCloseButton;
			ShowInTaskbar = _presenter.ShowInTaskBar;
		}

		private void SetLocation(WindowHorizontalPositionEnum horizontalPosition, WindowVerticalPositionEnum verticalPosition)
		{
			// Unless the presenter reports a location change, the window keeps its normal startup
			// placement.
			if (!_presenter.LocationChanged)
				return;

			Rect ownerBounds = GetOwnerBounds();

			// Approximated left and right Windows positions based on Owner Window.
			double left = 0;
			switch (horizontalPosition)
			{
				case (WindowHorizontalPositionEnum.Left):
					left = ownerBounds.Left;
					break;
				case (WindowHorizontalPositionEnum.LeftCenter):
					// Each case centers the window at a fraction of the owner's width. For
					// example, with owner Left 100, Width 800 and window width 200, LeftCenter
					// gives 100+200-100=200 and Center gives 100+400-100=400. Right aligns the
					// right edges.
					left = ownerBounds.Left + (ownerBounds.Width / 4) - (ActualWidth / 2);
					break;
				case (WindowHorizontalPositionEnum.Center):
					left = ownerBounds.Left + (ownerBounds.Width / 2) - (ActualWidth / 2);
					break;
				case (WindowHorizontalPositionEnum.RightCenter):
					left = ownerBounds.Left + ((ownerBounds.Width * 3) / 4) - (ActualWidth / 2);
					break;
				case (WindowHorizontalPositionEnum.Right):
					left = ownerBounds.Right - (ActualWidth) ;
					break;
			}

			// Approximated top and bottom Windows positions based on Owner Window.
			double top = 0;
			switch (verticalPosition)
			{
				case (WindowVerticalPositionEnum.Top):
					top = ownerBounds.Top;
					break;
				case (WindowVerticalPositionEnum.TopCenter):
					// Same fractions vertically, e.g. owner Top 50, Height 600 and window height
					// 100 give TopCenter 50+150-50=150.
					top = ownerBounds.Top + (ownerBounds.Height / 4) - (ActualHeight / 2);
					break;
				case (WindowVerticalPositionEnum.Center):
					top = ownerBounds.Top + (ownerBounds.Height / 2) - (ActualHeight/ 2);
					break;
				case (WindowVerticalPositionEnum.BottomCenter):
					top = ownerBounds.Top + ((ownerBounds.Height * 3) / 4) - (ActualHeight / 2);
					break;
				case (WindowVerticalPositionEnum.Bottom):
					top = ownerBounds.Bottom - (ActualHeight);
					break;
			}

			// The position is applied only when both coordinates fall strictly inside the primary
			// screen's working area with room for the whole window; otherwise the default startup
			// placement stays.
			bool horizontalPositionInsideScreen = left > SystemInformation.WorkingArea.Left && left < SystemInformation.WorkingArea.Right - (ActualWidth);
			bool verticalPositionInsideScreen = top > SystemInformation.WorkingArea.Top && top < SystemInformation.WorkingArea.Bottom - (ActualHeight);

			if (horizontalPositionInsideScreen)
			{ 
				if (verticalPositionInsideScreen)
				{
					WindowStartupLocation = WindowStartupLocation.Manual;
					Left = left;
					Top = top;
				} 
			}
		}

		#region Private Methods

		private void LogMessage(string buttonText)
		{
			// Normalizes lone \n to \r\n. The second Replace undoes the doubling of existing
			// pairs, e.g. "a\r\nb\nc" becomes "a\r\r\nb\r\nc" and then "a\r\nb\r\nc".
			string messageText = this._textLbl.Text.Length == 0 ? string.Empty : this._textLbl.Text.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
			messageText = messageText.Length == 0 ? string.Empty : string.Format("\r\nMessage:\r\n{0}", SysString.Indent(messageText, 1));
			string detailText = this._detailTextBox.Text.Length == 0 ? string.Empty : this._detailTextBox.Text.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
			detailText = detailText.Length == 0 ? string.Empty : string.Format("\r\nDetail:\r\n{0}", SysString.Indent(detailText, 1));
			// NOTE: chars '&' stands for 'first-char-after-ampersand-is-to-form-accelerator', and it's usually underlined
			buttonText = buttonText == null ? null : buttonText.Replace("&&", "<amp>").Replace("&", string.Empty).Replace("<amp>", "&");
			// A null or empty button text, as on the non-button close path, omits the "Selecting"
			// prefix.
			string pressedButtonText = string.IsNullOrEmpty(buttonText) ? string.Empty : string.Format("Selecting '{0}' button on ", buttonText);
			Log.WriteLog(LogLevel.Debug, string.Format("{0}'{1}' dialog.{2}{3}", pressedButtonText, this.Title, messageText, detailText));
		}

		/// <summary>
		/// Sets <see cref="Icon"/>
		/// </summary>
		private void SetIcon(MessageIcon icon)
		{
            // Only the matching icon is made visible, and the beep sound used by the Loaded
            // handler is picked here. Warning and Exclamation share a sound. Any other value shows
            // no icon and leaves the beep type at its default.
            switch (icon)
			{
                case MessageIcon.Error:
                    this._errorIcon.Visibility = Visibility.Visible;
                    this._beepType = User32.MessageBeepType.ICONHAND;
                    break;
                case MessageIcon.Warning:
                    this._warningIcon.Visibility = Visibility.Visible;
                    this._beepType = User32.MessageBeepType.ICONEXCLAMATION;
                    break;
                case MessageIcon.Exclamation:
                    this._exclamationIcon.Visibility = Visibility.Visible;
                    this._beepType = User32.MessageBeepType.ICONEXCLAMATION;
                    break;
                case MessageIcon.Information:
                    this._informationIcon.Visibility = Visibility.Visible;
                    this._beepType = User32.MessageBeepType.ICONINFORMATION;
                    break;
				case MessageIcon.Question:
                    this._questionIcon.Visibility = Visibility.Visible;
                    this._beepType = User32.MessageBeepType.ICONQUESTION;
                    break;
                default:
		            break;
			}
		}

		/// <summary>
		/// Sets default button
		/// </summary>
		private void SetDefault()
		{
			// Any other value leaves _defaultButton null, so the focus tick does nothing.
			switch (_presenter.DefaultButton)
			{
				case (DefaultButton.Btn1):
					_defaultButton = this._btn1;
					break;
				case (DefaultButton.Btn2):
					_defaultButton = this._btn2;
					break;
				case (DefaultButton.Btn3):
					_defaultButton = this._btn3;
					break;
			}
		}

		#endregion

		#region Events
		private void _btn_Click(object sender, System.EventArgs e)
		{
			// A sender that is not a RadButton closes the window directly and is logged without a
			// button name.
			RadButton buttonThatWasClicked = sender as RadButton;

			if (buttonThatWasClicked != null)
			{
				// The button's content text is what the presenter receives, so the text itself
				// identifies the choice.
				string content = buttonThatWasClicked.Content.ToString();
				LogMessage(content);
				_presenter.ButtonClicked(content);
			}
			else
			{
				LogMessage(null);
				this.Close();
			}
		}

		private void MessageBox_Loaded(object sender, RoutedEventArgs e)
		{
			// The beep and window focus come first; the timer then moves focus to the default
			// button on a later tick.
			User32.MessageBeep(_beepType);
			this.Focus();
			_setFocusTimer.Start();	// NOTE: this is needed to set focus on right button

			// Positioning happens here, once the window is loaded, because SetLocation subtracts
			// ActualWidth and ActualHeight.
			SetLocation((WindowHorizontalPositionEnum)_presenter.HorizontalPosition, (WindowVerticalPositionEnum)_presenter.VerticalPosition);
		}

		void _setFocusTimer_Tick(object sender, EventArgs e)
		{
			// Stopping and unsubscribing makes the focus move happen once per start.
			_setFocusTimer.Stop();
			_setFocusTimer.Tick -= _setFocusTimer_Tick;

			if (_defaultButton != null)
				_defaultButton.Focus();
		}

		public void ResetFocus()
		{
			// Re-attaches the handler that the last tick removed, so the default button gets focus
			// again on the next tick.
			_setFocusTimer.Tick += _setFocusTimer_Tick;
			_setFocusTimer.Start();
		}

		#endregion
	}
}
