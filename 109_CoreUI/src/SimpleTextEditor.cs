/*
 * Implements an editor form for plain text in a TextOnlyRTB, where bold, italic, underline, font
 * and colour apply to the whole box's Font rather than to a selection. Public properties let a
 * caller read and write the text, font name, size, style and colour, both as typed values and as
 * packed Int32 values that the static helpers convert. Toolbar buttons and menu items share the
 * same actions: style toggles go through ChangeFontStyle, and cut, copy and paste go through the
 * text box, with UpdatePasteButtons refreshing paste state after clipboard changes. Closing goes
 * through DoOkButtonCode, which refuses empty text, and DoExitMenuCode, which asks about saving
 * when the _textChanged flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core.UI
{
    /// <summary>
    /// Summary description for SimpleTextEditor.
    /// </summary>
    public class SimpleTextEditor : FormBase
    {
        #region Constants
        private const Int32 BYTE_MASK = 0xFF;
        /// <summary>
        /// Channel masks for a packed colour with red in the low byte, green in the second byte and
        /// blue in the third, as 0x00BBGGRR.
        /// </summary>
        private const Int32 RED_MASK = 0xFF;
        private const Int32 GREEN_MASK = 0xFF00;
        private const Int32 BLUE_MASK = 0xFF0000;

        /// <summary>
        /// Style bits match the FontStyle flag values Bold=1, Italic=2, Underline=4 and
        /// Strikeout=8, so a packed style and a cast FontStyle share one layout.
        /// </summary>
        private const Int32 BOLD_MASK = 1;
        private const Int32 ITALIC_MASK = 2;
        private const Int32 UNDERLINE_MASK = 4;
        private const Int32 STRIKETHRU_MASK = 8;

        private const Byte RED_LSHIFT = 0, GREEN_LSHIFT = 8, BLUE_LSHIFT = 16;
        /// <summary>
        /// RED_RSHIFT is 16, the distance between the low byte and the third byte, and
        /// RGBInt32ToArgb uses it in both directions to swap red and blue.
        /// </summary>
        private const Byte RED_RSHIFT = 16, GREEN_RSHIFT = 0;
        #endregion

        #region Properties
        /// <summary>
        /// Property name EditorText
        /// </summary>
        public String EditorText
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// Property EditorTextFontName
        /// </summary>
        public String EditorTextFontName
        {
            get { return _textBox.Font.Name; }
            // Only the family changes: the current point size and style are carried into the new
            // Font.
            set { _textBox.Font = new Font(value, _textBox.Font.SizeInPoints, _textBox.Font.Style); }
        }

        /// <summary>
        /// Property EditorTextFontPtSize
        /// </summary>
        public Int32 EditorTextFontPtSize
        {
            // Convert.ToInt32 rounds to the nearest integer with ties going to even, so 9.4 gives
            // 9 and 10.5 gives 10.
            get { return Convert.ToInt32(_textBox.Font.SizeInPoints); }
            // This Font constructor measures size in points, so the value is taken as a point
            // size.
            set { _textBox.Font = new Font(_textBox.Font.FontFamily, value, _textBox.Font.Style); }
        }

        /// <summary>
        /// Property EditorTextFontStyle
        /// </summary>
        public FontStyle EditorTextFontStyle
        {
            get { return _textBox.Font.Style; }
            set { _textBox.Font = new Font(_textBox.Font.FontFamily, _textBox.Font.SizeInPoints, value); }
        }

        /// <summary>
        /// Property EditorTextFontStyleInt32
        /// </summary>
        public Int32 EditorTextFontStyleInt32
        {
            // Casting FontStyle yields its flag bits, for example Bold|Underline gives 5.
            get { return Convert.ToInt32((Int32)_textBox.Font.Style); }
            set { _textBox.Font = new Font(_textBox.Font.FontFamily, _textBox.Font.SizeInPoints, Int32ToFontStyle(value)); }
        }

        /// <summary>
        /// Property EditorTextColor
        /// </summary>
        public Color EditorTextColor
        {
            get { return _textBox.ForeColor; }
            set { _textBox.ForeColor = value; }
        }

        /// <summary>
        /// Property EditorTextColorInt32
        /// </summary>
        public Int32 EditorTextColorInt32
        {
            // Packs ForeColor as 0x00BBGGRR and drops alpha; Color.FromArgb(0x12, 0x34, 0x56)
            // gives 0x563412.
            get { return ArgbToRGBInt32(_textBox.ForeColor); }
            set { _textBox.ForeColor = RGBInt32ToArgb(value); }
        }

        /// <summary>
        /// Property EditorTextLength
        /// </summary>
        public Int32 EditorTextLength
        {
            get { return _textBox.Text.Length; }
        }

        #endregion

        #region Constructors
        public SimpleTextEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.ReplaceLanguage();
            // NOTE: It seems that when we create a non-modal screen the first time we create it
            // the system localization doesn't work.  (Language cache).
            // If the same screen isn't checked out from the local
            // cache, any subsequent non modal opens will work.  For what ever reason, calling this twice 
            // seems to fix the problem.
            this.ReplaceLanguage();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing )
            {
                // components holds the image list, main menu and text box that InitializeComponent
                // created with it.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleTextEditor));
            this._toolBar = new System.Windows.Forms.ToolBar();
            this._btnBold = new System.Windows.Forms.ToolBarButton();
            this._btnItalic = new System.Windows.Forms.ToolBarButton();
            this._btnUnderline = new System.Windows.Forms.ToolBarButton();
            this._separator1 = new System.Windows.Forms.ToolBarButton();
            this._btnFont = new System.Windows.Forms.ToolBarButton();
            this._separator2 = new System.Windows.Forms.ToolBarButton();
            this._btnCut = new System.Windows.Forms.ToolBarButton();
            this._btnCopy = new System.Windows.Forms.ToolBarButton();
            this._btnPaste = new System.Windows.Forms.ToolBarButton();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this._fontDialog = new System.Windows.Forms.FontDialog();
            this._textBox = new Core.UI.TextOnlyRTB(this.components);
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._msFile = new System.Windows.Forms.ToolStripMenuItem();
            this._msExit = new System.Windows.Forms.ToolStripMenuItem();
            this._msEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._msUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._msCut = new System.Windows.Forms.ToolStripMenuItem();
            this._msCopy = new System.Windows.Forms.ToolStripMenuItem();
            this._msPaste = new System.Windows.Forms.ToolStripMenuItem();
            this._msSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this._msFormat = new System.Windows.Forms.ToolStripMenuItem();
            this._msBold = new System.Windows.Forms.ToolStripMenuItem();
            this._msItalic = new System.Windows.Forms.ToolStripMenuItem();
            this._msUnderline = new System.Windows.Forms.ToolStripMenuItem();
            this._menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolBar
            // 
            this._toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnBold,
            this._btnItalic,
            this._btnUnderline,
            this._separator1,
            this._btnFont,
            this._separator2,
            this._btnCut,
            this._btnCopy,
            this._btnPaste});
            this._toolBar.DropDownArrows = true;
            this._toolBar.ImageList = this._imageList;
            this._toolBar.Location = new System.Drawing.Point(0, 24);
            this._toolBar.Name = "_toolBar";
            this._toolBar.ShowToolTips = true;
            this._toolBar.Size = new System.Drawing.Size(464, 28);
            this._toolBar.TabIndex = 0;
            this._toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolBar_ButtonClick);
            // 
            // _btnBold
            // 
            this._btnBold.ImageIndex = 0;
            this._btnBold.Name = "_btnBold";
            this._btnBold.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btnBold.ToolTipText = "Bold";
            // 
            // _btnItalic
            // 
            this._btnItalic.ImageIndex = 1;
            this._btnItalic.Name = "_btnItalic";
            this._btnItalic.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btnItalic.ToolTipText = "Italic";
            // 
            // _btnUnderline
            // 
            this._btnUnderline.ImageIndex = 2;
            this._btnUnderline.Name = "_btnUnderline";
            this._btnUnderline.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btnUnderline.ToolTipText = "Underline";
            // 
            // _separator1
            // 
            this._separator1.Name = "_separator1";
            this._separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _btnFont
            // 
            this._btnFont.ImageIndex = 3;
            this._btnFont.Name = "_btnFont";
            this._btnFont.ToolTipText = "Font";
            // 
            // _separator2
            // 
            this._separator2.Name = "_separator2";
            this._separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _btnCut
            // 
            this._btnCut.Enabled = false;
            this._btnCut.ImageIndex = 4;
            this._btnCut.Name = "_btnCut";
            this._btnCut.ToolTipText = "Cut";
            // 
            // _btnCopy
            // 
            this._btnCopy.Enabled = false;
            this._btnCopy.ImageIndex = 5;
            this._btnCopy.Name = "_btnCopy";
            this._btnCopy.ToolTipText = "Copy";
            // 
            // _btnPaste
            // 
            this._btnPaste.ImageIndex = 6;
            this._btnPaste.Name = "_btnPaste";
            this._btnPaste.ToolTipText = "Paste";
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this._imageList.Images.SetKeyName(0, "");
            this._imageList.Images.SetKeyName(1, "");
            this._imageList.Images.SetKeyName(2, "");
            this._imageList.Images.SetKeyName(3, "");
            this._imageList.Images.SetKeyName(4, "");
            this._imageList.Images.SetKeyName(5, "");
            this._imageList.Images.SetKeyName(6, "");
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(382, 302);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(301, 302);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "&OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _fontDialog
            // 
            this._fontDialog.AllowScriptChange = false;
            this._fontDialog.Color = System.Drawing.SystemColors.ControlText;
            this._fontDialog.FontMustExist = true;
            this._fontDialog.ScriptsOnly = true;
            this._fontDialog.ShowColor = true;
            // 
            // _textBox
            // 
            this._textBox.AcceptsTab = true;
            this._textBox.DetectUrls = false;
            this._textBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._textBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._textBox.Location = new System.Drawing.Point(0, 52);
            this._textBox.MaxLength = 500;
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(464, 238);
            this._textBox.TabIndex = 1;
            this._textBox.Text = "";
            this._textBox.WordWrap = false;
            this._textBox.SelectionChanged += new System.EventHandler(this._textBox_SelectionChanged);
            this._textBox.TextChanged += new System.EventHandler(this._textBox_TextChanged);
            this._textBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this._textBox_KeyUp);
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._msFile,
            this._msEdit,
            this._msFormat});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(464, 24);
            this._menuStrip.TabIndex = 4;
            this._menuStrip.Text = "menuStrip1";
            // 
            // _msFile
            // 
            this._msFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._msExit});
            this._msFile.Name = "_msFile";
            this._msFile.Size = new System.Drawing.Size(37, 20);
            this._msFile.Text = "File";
            // 
            // _msExit
            // 
            this._msExit.Name = "_msExit";
            this._msExit.Size = new System.Drawing.Size(92, 22);
            this._msExit.Text = "Exit";
            this._msExit.Click += new System.EventHandler(this._msExit_Click);
            // 
            // _msEdit
            // 
            this._msEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._msUndo,
            this.toolStripMenuItem1,
            this._msCut,
            this._msCopy,
            this._msPaste,
            this._msSelectAll});
            this._msEdit.Name = "_msEdit";
            this._msEdit.Size = new System.Drawing.Size(39, 20);
            this._msEdit.Text = "Edit";
            this._msEdit.DropDownOpened += new System.EventHandler(this._msEdit_DropDownOpened);
            // 
            // _msUndo
            // 
            this._msUndo.Name = "_msUndo";
            this._msUndo.Size = new System.Drawing.Size(122, 22);
            this._msUndo.Text = "Undo";
            this._msUndo.Click += new System.EventHandler(this._msUndo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(119, 6);
            // 
            // _msCut
            // 
            this._msCut.Name = "_msCut";
            this._msCut.Size = new System.Drawing.Size(122, 22);
            this._msCut.Text = "Cut";
            this._msCut.Click += new System.EventHandler(this._msCut_Click);
            // 
            // _msCopy
            // 
            this._msCopy.Name = "_msCopy";
            this._msCopy.Size = new System.Drawing.Size(122, 22);
            this._msCopy.Text = "Copy";
            this._msCopy.Click += new System.EventHandler(this._msCopy_Click);
            // 
            // _msPaste
            // 
            this._msPaste.Name = "_msPaste";
            this._msPaste.Size = new System.Drawing.Size(122, 22);
            this._msPaste.Text = "Paste";
            this._msPaste.Click += new System.EventHandler(this._msPaste_Click);
            // 
            // _msSelectAll
            // 
            this._msSelectAll.Name = "_msSelectAll";
            this._msSelectAll.Size = new System.Drawing.Size(122, 22);
            this._msSelectAll.Text = "Select All";
            this._msSelectAll.Click += new System.EventHandler(this._msSelectAll_Click);
            // 
            // _msFormat
            // 
            this._msFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._msBold,
            this._msItalic,
            this._msUnderline});
            this._msFormat.Name = "_msFormat";
            this._msFormat.Size = new System.Drawing.Size(57, 20);
            this._msFormat.Text = "Format";
            this._msFormat.DropDownOpened += new System.EventHandler(this._msFormat_DropDownOpened);
            // 
            // _msBold
            // 
            this._msBold.Name = "_msBold";
            this._msBold.Size = new System.Drawing.Size(125, 22);
            this._msBold.Text = "Bold";
            this._msBold.Click += new System.EventHandler(this._msBold_Click);
            // 
            // _msItalic
            // 
            this._msItalic.Name = "_msItalic";
            this._msItalic.Size = new System.Drawing.Size(125, 22);
            this._msItalic.Text = "Italic";
            this._msItalic.Click += new System.EventHandler(this._msItalic_Click);
            // 
            // _msUnderline
            // 
            this._msUnderline.Name = "_msUnderline";
            this._msUnderline.Size = new System.Drawing.Size(125, 22);
            this._msUnderline.Text = "Underline";
            this._msUnderline.Click += new System.EventHandler(this._msUnderline_Click);
            // 
            // SimpleTextEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(464, 333);
            this.Controls.Add(this._textBox);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._toolBar);
            this.Controls.Add(this._menuStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this._menuStrip;
            this.MaximizeBox = false;
            this.Menu = this._mainMenu;
            this.MinimizeBox = false;
            this.Name = "SimpleTextEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Text Editor";
            this.Activated += new System.EventHandler(this.SimpleTextEditor_Activated);
            this.Load += new System.EventHandler(this.SimpleTextEditor_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SimpleTextEditor_KeyDown);
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sets the paste toolbar button and menu item together from the clipboard's current
        /// contents; called on activation, key up and after each cut or copy.
        /// </summary>
        private void UpdatePasteButtons()
        {
            try
            {
                // Clipboard access can fail while another process holds the clipboard, which the
                // catch below turns into a disabled paste.
                IDataObject tempObj = Clipboard.GetDataObject();
                if (tempObj == null)
                {
                    _btnPaste.Enabled = _msPaste.Enabled = false;
                }
                else
                {
                    // Any non-null clipboard data object leads to both paste controls being
                    // enabled.
                    String[] formats = tempObj.GetFormats();

                    _btnPaste.Enabled = _msPaste.Enabled = (formats.Length >= 0);
                }
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // Clipboard.GetDataObject raises ExternalException when the clipboard cannot be
                // opened; paste is disabled rather than letting it escape the event handler.
                _btnPaste.Enabled = _msPaste.Enabled = false;
            }
        }

        /// <summary>
        /// Pushes each toggle button to match the box's whole Font; used on load and after a failed
        /// style change, to undo the toggle the click already applied.
        /// </summary>
        private void UpdateFormatButtons()
        {
            Font tmpFont = _textBox.Font;

            _btnBold.Pushed = tmpFont.Bold;
            _btnItalic.Pushed = tmpFont.Italic;
            _btnUnderline.Pushed = tmpFont.Underline;
        }

        /// <summary>
        /// Flips one style bit on the whole box font with XOR, so Bold|Italic toggled with Bold
        /// leaves Italic; a style outside the three cases rebuilds the font unchanged.
        /// </summary>
        private void ChangeFontStyle(FontStyle fs)
        {
            FontStyle tmpStyle;

            String strMsg;
            tmpStyle = _textBox.Font.Style;

            switch (fs)
            {
                case FontStyle.Bold:
                    tmpStyle ^= FontStyle.Bold;
                    break;
                case FontStyle.Italic:
                    tmpStyle ^= FontStyle.Italic;
                    break;
                case FontStyle.Underline:
                    tmpStyle ^= FontStyle.Underline;
                    break;
            }

            // The old font is kept so it can be disposed only after the replacement has been
            // assigned.
            Font oldFont = _textBox.Font;

            try
            {
                // Font.Size is in the font's own unit, which the designer sets to points, matching
                // this constructor's point size.
                _textBox.Font = new Font(_textBox.Font.FontFamily, _textBox.Font.Size, tmpStyle);
                oldFont.Dispose();
            }
            catch(ArgumentException e)
            {
                // The Font constructor throws ArgumentException when the family lacks the
                // requested style; the box then keeps its old font and the buttons are resynced
                // once the warning closes.
                strMsg = (String)e.Message;
                MessageBox.Warning(null, strMsg,
                                    (MessageBoxClosed)delegate (System.Windows.Forms.DialogResult result, MessageDialog msgDialog) {
                                   UpdateFormatButtons();
                               });
            }
        }
        /// <summary>
        /// Tests each bit with (x | mask) == x; 5 becomes Bold|Underline, zero stays Regular, and
        /// bits above 8 are ignored.
        /// </summary>
        private static FontStyle Int32ToFontStyle(Int32 fontStyleInt32)
        {
            FontStyle result = FontStyle.Regular;

            if (fontStyleInt32 != 0)
            {
                if ((fontStyleInt32 | BOLD_MASK) == fontStyleInt32) result |= FontStyle.Bold;
                if ((fontStyleInt32 | ITALIC_MASK) == fontStyleInt32) result |= FontStyle.Italic;
                if ((fontStyleInt32 | UNDERLINE_MASK) == fontStyleInt32) result |= FontStyle.Underline;
                if ((fontStyleInt32 | STRIKETHRU_MASK) == fontStyleInt32) result |= FontStyle.Strikeout;
            }

            return (result);
        }
        private static Int32 ArgbToRGBInt32(Color color)
        {
            // RED_MASK serves as a plain byte mask for every channel; G moves up 8 bits and B up
            // 16.
            return (color.R & RED_MASK) | ((color.G & RED_MASK) << GREEN_LSHIFT) | ((color.B & RED_MASK) << BLUE_LSHIFT);
        }
        private static Color RGBInt32ToArgb(Int32 color)
        {
            // Color.FromArgb(Int32) reads 0xAARRGGBB, so red and blue bytes are swapped while
            // green stays: 0x563412 becomes 0x00123456, giving R=0x12, G=0x34, B=0x56, with the
            // top byte and so alpha left zero.
            return (Color.FromArgb((color << RED_RSHIFT & BLUE_MASK) | (color & GREEN_MASK) | (color >> RED_RSHIFT & RED_MASK)));
        }
        #region Event Handler Methods
        /// <summary>
        /// Shared by the Exit menu item and Alt+F4.
        /// </summary>
        private void DoExitMenuCode()
        {
            if (_textChanged)
            {
                MessageBox.YesNoCancelQuestion(this, Core.Data.Res.RS.SAVE_CHANGES,
                       (MessageBoxClosed)delegate (System.Windows.Forms.DialogResult result, MessageDialog msgDialog) {
                       // Yes sets OK and runs the OK path, which may reset the result to None when
                       // the text is empty; No sets Cancel; any other answer sets None so the form
                       // stays open.
                       switch (result)
                       {
                           case System.Windows.Forms.DialogResult.Yes:
                               this.DialogResult = DialogResult.OK;
                               DoOkButtonCode();
                               break;
                           case DialogResult.No:
                               this.DialogResult = DialogResult.Cancel;
                               break;
                           default:
                               this.DialogResult = DialogResult.None;
                               break;
                       }
                   });
            }
            else
            {
                // With no edits there is nothing to save, so the form ends with Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
        }
        private void DoOkButtonCode()
        {
            // Empty text is refused: the warning's callback sets DialogResult to None so the form
            // stays open once it is dismissed.
            if (_textBox.Text.Length == 0)
            {
                MessageBox.Warning(this, Core.Data.Res.RS.NO_TEXT_HAS_BEEN_ENTERED,
                    (MessageBoxClosed)delegate(System.Windows.Forms.DialogResult result, MessageDialog msgDialog)
                    {
                        this.DialogResult = DialogResult.None;
                    });
            }
            else
            {
                // The OK result comes from the OK button's DialogResult or from the Yes branch of
                // DoExitMenuCode, not from this call.
                this.Close();
            }
        }
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            DoOkButtonCode();
        }

        private void _textBox_SelectionChanged(object sender, EventArgs e)
        {
            // Cut and copy need a selection; paste state is handled separately from the clipboard.
            Boolean boEnabled = (_textBox.SelectionLength > 0);

            _btnCut.Enabled = boEnabled;
            _btnCopy.Enabled = boEnabled;
        }

        /// <summary>
        /// Dispatches by comparing the clicked button with each field; toggle buttons have already
        /// flipped their Pushed state before this runs.
        /// </summary>
        private void _toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == _btnBold)
            {
                this.ChangeFontStyle(FontStyle.Bold);
            }
            else if (e.Button == _btnItalic)
            {
                this.ChangeFontStyle(FontStyle.Italic);
            }
            else if (e.Button == _btnUnderline)
            {
                this.ChangeFontStyle(FontStyle.Underline);
            }
            else if (e.Button == _btnFont)
            {
                // The dialog opens on the current font and colour so Cancel leaves them as they
                // were.
                _fontDialog.Font = _textBox.Font;
                _fontDialog.Color = _textBox.ForeColor;

                if (_fontDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The toggles are synced to the chosen font before it is applied, since the
                    // dialog can change several styles at once.
                    _btnBold.Pushed = _fontDialog.Font.Bold;
                    _btnItalic.Pushed = _fontDialog.Font.Italic;
                    _btnUnderline.Pushed = _fontDialog.Font.Underline;
 
                    _textBox.Font = _fontDialog.Font;
                    _textBox.ForeColor = _fontDialog.Color;
                }

                _textBox.Focus();

                if (_fontDialog != null)
                {
                    _fontDialog.Dispose();
                }
            }
            else if (e.Button == _btnCut)
            {
                // A cut puts data on the clipboard, so paste state is refreshed right after.
                _textBox.Cut();
                UpdatePasteButtons();
            }
            else if (e.Button == _btnCopy)
            {
                _textBox.Copy();
                UpdatePasteButtons();
            }
            else if (e.Button == _btnPaste)
            {
                // Pasting in text format keeps the box to plain text even when the clipboard holds
                // richer data.
                _textBox.Paste(DataFormats.GetFormat(DataFormats.Text));
            }
        }

        private void SimpleTextEditor_Load(object sender, EventArgs e)
        {
            UpdateFormatButtons();
        }

        private void SimpleTextEditor_Activated(object sender, EventArgs e)
        {
            // The clipboard may have changed while another window was active.
            UpdatePasteButtons();
            _textBox.Focus();
        }

        private void _textBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Keyboard shortcuts such as Ctrl+X or Ctrl+C can change the clipboard without any
            // toolbar or menu click.
            UpdatePasteButtons();
        }

        private void SimpleTextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // ALT-F4 captured by FormBase, then passed to base class to Close the Form.
            // Below we take the action on ALT-F4.
            if (e.Alt && e.KeyCode == Keys.F4)
            {
                DoExitMenuCode();
            }
        }

        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            // Nothing shown resets this flag; only DoExitMenuCode reads it to decide whether to
            // ask about saving.
            if (!_textChanged) _textChanged = true;
        }

        private void _msEdit_DropDownOpened(object sender, EventArgs e)
        {
            // Menu enable states are computed when the menu opens, not kept up to date in between.
            Boolean boEnabled = (_textBox.SelectionLength > 0);

            _msUndo.Enabled = _textBox.CanUndo;

            _msCut.Enabled = boEnabled;
            _msCopy.Enabled = boEnabled;
        }

        private void _msFormat_DropDownOpened(object sender, EventArgs e)
        {
            // Check marks mirror the box's whole Font each time the menu opens.
            _msBold.Checked = _textBox.Font.Bold;
            _msItalic.Checked = _textBox.Font.Italic;
            _msUnderline.Checked = _textBox.Font.Underline;
        }

        private void _msExit_Click(object sender, EventArgs e)
        {
            DoExitMenuCode();
        }

        private void _msUndo_Click(object sender, EventArgs e)
        {
            _textBox.Undo();
        }

        private void _msCut_Click(object sender, EventArgs e)
        {
            _textBox.Cut();
            UpdatePasteButtons();
        }

        private void _msCopy_Click(object sender, EventArgs e)
        {
            _textBox.Copy();
            UpdatePasteButtons();
        }

        private void _msPaste_Click(object sender, EventArgs e)
        {
            _textBox.Paste(DataFormats.GetFormat(DataFormats.Text));
        }

        private void _msSelectAll_Click(object sender, EventArgs e)
        {
            _textBox.SelectAll();
        }

        private void _msBold_Click(object sender, EventArgs e)
        {
            // Menu clicks do not toggle toolbar buttons on their own, so both are flipped here
            // before the style change; a failed change resyncs the toolbar through
            // UpdateFormatButtons.
            _msBold.Checked = !_msBold.Checked;

            _btnBold.Pushed = !_btnBold.Pushed;
            this.ChangeFontStyle(FontStyle.Bold);
        }

        private void _msItalic_Click(object sender, EventArgs e)
        {
            _msItalic.Checked = !_msItalic.Checked;

            _btnItalic.Pushed = !_btnItalic.Pushed;
            this.ChangeFontStyle(FontStyle.Italic);
        }

        private void _msUnderline_Click(object sender, EventArgs e)
        {
            _msUnderline.Checked = !_msUnderline.Checked;

            _btnUnderline.Pushed = !_btnUnderline.Pushed;
            this.ChangeFontStyle(FontStyle.Underline);
       }
        #endregion

        #endregion

        #endregion

        #region Fields
        /// <summary>
        /// Container whose components are disposed together in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.ToolBar _toolBar;
        private System.Windows.Forms.ImageList _imageList;
        private System.Windows.Forms.MainMenu _mainMenu;

        private System.Windows.Forms.ToolBarButton _btnBold;
        private System.Windows.Forms.ToolBarButton _btnItalic;
        private System.Windows.Forms.ToolBarButton _btnUnderline;
        private System.Windows.Forms.ToolBarButton _separator1;
        private System.Windows.Forms.ToolBarButton _btnFont;
        private System.Windows.Forms.ToolBarButton _separator2;
        private System.Windows.Forms.ToolBarButton _btnCut;
        private System.Windows.Forms.ToolBarButton _btnCopy;
        private System.Windows.Forms.ToolBarButton _btnPaste;

        private Core.UI.TextOnlyRTB _textBox;
        private System.Windows.Forms.FontDialog _fontDialog;
        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem _msFile;
        private System.Windows.Forms.ToolStripMenuItem _msExit;
        private System.Windows.Forms.ToolStripMenuItem _msEdit;
        private System.Windows.Forms.ToolStripMenuItem _msUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem _msCut;
        private System.Windows.Forms.ToolStripMenuItem _msCopy;
        private System.Windows.Forms.ToolStripMenuItem _msPaste;
        private System.Windows.Forms.ToolStripMenuItem _msSelectAll;
        private System.Windows.Forms.ToolStripMenuItem _msFormat;
        private System.Windows.Forms.ToolStripMenuItem _msBold;
        private System.Windows.Forms.ToolStripMenuItem _msItalic;
        private System.Windows.Forms.ToolStripMenuItem _msUnderline;
        /// <summary>
        /// Set on the first text change and read when exiting to decide whether to prompt.
        /// </summary>
        private Boolean _textChanged = false;
        #endregion
    }
}
