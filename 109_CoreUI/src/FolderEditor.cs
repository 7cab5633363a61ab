/*
 * Adds a Browse button to a ButtonEditor field that opens a FolderBrowserDialog and writes the
 * chosen folder into Text. The button width is measured once with GDI in the constructor, and its
 * state is kept as a PushButtonState that the base reads and writes through ButtonState. Painting
 * goes to ButtonRenderer or ControlPaint depending on theming, with the caption drawn separately
 * by DrawText. ReadOnly and Enabled changes set the button to Normal or Disabled and call
 * InvalidateNC to repaint it.
 */
namespace Core.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using Core.Win32;

    public class FolderEditor : ButtonEditor
    {
        private FolderBrowserDialog _browserDlg;
        private readonly int _buttonWidth;
        private readonly string _buttonText;
        private PushButtonState _state = PushButtonState.Normal;

        /// <summary>
        /// Reading Handle here creates the window handle if it does not exist yet, so the control's
        /// DC can be used for measuring.
        /// </summary>
        public FolderEditor()
            :
            base()
        {
            _buttonText = Data.Res.RS.BROWSE;

            IntPtr hdc = User32.GetWindowDC(Handle);
            IntPtr hfontOld = Gdi32.SelectObject(hdc, Font.ToHfont());
            Structures.SIZE size = new Structures.SIZE();

            Gdi32.GetTextExtentPoint32(hdc, _buttonText, _buttonText.Length, size);
            // A caption 40 px wide gives a 50 px button, leaving 5 px each side to match the 5 px
            // offset used in DrawText.
            _buttonWidth = size.cx + 10;

            // Selecting the old font back returns the font made by ToHfont, which is then deleted.
            Gdi32.DeleteObject(Gdi32.SelectObject(hdc, hfontOld));
            User32.ReleaseDC(Handle, hdc);
            
            InvalidateNC();

            _browserDlg = new FolderBrowserDialog();
        }

        /// <summary>
        /// The field is nulled so a second Dispose call skips the dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_browserDlg != null)
                {
                    _browserDlg.Dispose();
                    _browserDlg = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Properties
        /// <summary>
        /// DefaultValue and Category only steer the designer's property grid; the value itself
        /// lives in the dialog.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("")]
        public string SelectedPath
        {
            get { return _browserDlg.SelectedPath; }
            set { _browserDlg.SelectedPath = value; }
        }

        [DefaultValue("")]
        [Category("Behavior")]
        public string Description
        {
            get { return _browserDlg.Description; }
            set { _browserDlg.Description = value; }
        }

        [Category("Behavior")]
        [DefaultValue(System.Environment.SpecialFolder.Desktop)]
        public Environment.SpecialFolder RootFolder
        {
            get { return _browserDlg.RootFolder; }
            set { _browserDlg.RootFolder = value; }
        }
        
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ShowNewFolderButton
        {
            get { return _browserDlg.ShowNewFolderButton; }
            set { _browserDlg.ShowNewFolderButton = value; }
        }

        /// <summary>
        /// Width comes from the constructor's measurement; height is fixed at 16.
        /// </summary>
        protected override Size ButtonSize
        {
            get { return new Size(_buttonWidth, 16); }
        }

        /// <summary>
        /// Translates between the base's CommonButtonState and the renderer's PushButtonState; any
        /// unlisted state, including PushButtonState.Default, falls into the Normal case.
        /// </summary>
        protected override CommonButtonState ButtonState
        {
            get
            {
                switch (_state)
                {
                    default:
                    case PushButtonState.Normal:
                        return CommonButtonState.Normal;

                    case PushButtonState.Disabled:
                        return CommonButtonState.Disabled;

                    case PushButtonState.Hot:
                        return CommonButtonState.Hot;

                    case PushButtonState.Pressed:
                        return CommonButtonState.Pressed;
                }
            }
            set
            {
                switch (value)
                {
                    default:
                    case CommonButtonState.Normal:
                        _state = PushButtonState.Normal;
                        break;

                    case CommonButtonState.Disabled:
                        _state = PushButtonState.Disabled;
                        break;

                    case CommonButtonState.Hot:
                        _state = PushButtonState.Hot;
                        break;

                    case CommonButtonState.Pressed:
                        _state = PushButtonState.Pressed;
                        break;
                }
            }
        }

        protected override void DrawThemedButton(Graphics g, Rectangle buttonRect)
        {
            ButtonRenderer.DrawButton(g, buttonRect, _state);
        }

        /// <summary>
        /// Without themes only Pressed and Disabled look different; Hot draws as Normal.
        /// </summary>
        protected override void DrawNonThemedButton(Graphics g, Rectangle buttonRect)
        {
            System.Windows.Forms.ButtonState state = System.Windows.Forms.ButtonState.Normal;

            if (_state == PushButtonState.Pressed)
                state = System.Windows.Forms.ButtonState.Pushed;

            if (_state == PushButtonState.Disabled)
                state = System.Windows.Forms.ButtonState.Inactive;

            ControlPaint.DrawButton(g, buttonRect, state);
        }

        /// <summary>
        /// A read-only editor keeps its button inactive even when the base would allow it.
        /// </summary>
        protected override bool ButtonIsActive()
        {
            return (base.ButtonIsActive() && !ReadOnly);
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 20); }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// EditState is read after base handling, so it reflects the new ReadOnly value.
        /// </summary>
        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);

            if (EditState == EditState.Normal)
                _state = PushButtonState.Normal;
            else
                _state = PushButtonState.Disabled;

            InvalidateNC();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (EditState == EditState.Normal)
                _state = PushButtonState.Normal;
            else
                _state = PushButtonState.Disabled;

            InvalidateNC();
        }

        /// <summary>
        /// Space with no modifiers opens the dialog from the keyboard; base.OnKeyDown still runs
        /// afterwards.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == 0)
            {
                ShowFolderBrowser();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnButtonClick(EventArgs e)
        {
            base.OnButtonClick(e);
            ShowFolderBrowser();
        }

        /// <summary>
        /// Draws the caption 5 px in and 1 px down with a transparent background, clipped to the
        /// button rectangle, in ForeColor when editable and gray otherwise, then restores and
        /// deletes the font as the constructor does.
        /// </summary>
        protected override void DrawText(IntPtr hdc, Rectangle buttonRect)
        {
            Structures.RECT rect = Structures.RECT.FromRectangle(buttonRect);
            IntPtr hfontOld = Gdi32.SelectObject(hdc, Font.ToHfont());

            if (EditState == EditState.Normal)
                Gdi32.SetTextColor(hdc, ColorTranslator.ToWin32(ForeColor));
            else
                Gdi32.SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.GrayText));

            Gdi32.SetBkMode(hdc, 1);
            Gdi32.ExtTextOut(hdc, rect.left + 5, rect.top + 1, 4,
                ref rect, _buttonText, (uint)_buttonText.Length, null);

            Gdi32.DeleteObject(Gdi32.SelectObject(hdc, hfontOld));
        }
        #endregion

        /// <summary>
        /// UnmaskedText seeds the dialog only when it names an existing directory; Cancel leaves
        /// Text untouched.
        /// </summary>
        private void ShowFolderBrowser()
        {
            if (Directory.Exists (UnmaskedText))
				_browserDlg.SelectedPath = UnmaskedText;
			if (_browserDlg.ShowDialog(this) == DialogResult.OK)
				Text = _browserDlg.SelectedPath;
		}
    }
}
