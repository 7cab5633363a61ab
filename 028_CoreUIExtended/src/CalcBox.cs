/*
 * Wraps a numeric editor and a plain upper-case text box in one user control, and only one of them
 * is visible at a time, chosen by Format. A button beside them opens a modal popup calculator that
 * is seeded with the current value or expression, and its accepted result is written back through
 * CalculatorClosed. Properties such as Text, the selection, DecimalVal, DoubleVal and IntVal
 * forward to whichever editor the format selects. The numeric editor owns MinValue, MaxValue and
 * the decimal places. SetReadOnlyStyle combines ReadOnly, Enabled and the ReadOnlyStyle flags to
 * set the button, border, tab stop and editor widths. Key presses in either editor are forwarded
 * to the control's own KeyDown, so Space can open the calculator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using static Core.Data.CalculatorData;
using Core.Data.Res;
using Core.MP;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using DevExpress.Utils.Editors;

namespace Core.UI.Extended
{
    /// <summary>
    ///     CalcBox is UserControl that can show either a calculator-like intelliedit box as well as a simple non-calculator
    ///     textbox
    /// </summary>
    public class CalcBox : UserControl
    {
        /// <summary>
        /// Pixel gap kept between the editor's right edge and the backdrop label's width when
        /// editor widths are computed.
        /// </summary>
        private const int SPC = 3;
        /// <summary>
        /// Thread-static, so each UI thread lazily loads and keeps its own copy of the button image
        /// through CalcImage, and every CalcBox created on that thread shares it.
        /// </summary>
        [ThreadStatic]
        private static Image? _calcImage;
        /// <summary>
        /// Border drawn around the control. ShowBorder toggles it, and the HideBorder read-only
        /// flag hides it.
        /// </summary>
        private NoFlickerGroupBox? _calcGrp;
        /// <summary>
        /// Numeric editor shown for every format except Text. It holds DecVal, MinValue, MaxValue
        /// and the decimal settings.
        /// </summary>
        private NumberBox? _calcEdit;
        private ThemableButton? _calcBtn;
        /// <summary>
        /// Window-coloured backdrop behind both editors. Its width is the base from which the
        /// editor widths are computed.
        /// </summary>
        private Label? _calcLbl;
        /// <summary>
        /// Upper-casing text editor, visible only when Format is Text.
        /// </summary>
        private TextBox? _textEdit;
        /// <summary>
        /// Evaluator passed to the calculator model on each popup. When it is null, numeric formats
        /// get a default one.
        /// </summary>
        private EvalHandler? _handler;
        private VarButtons? _varButtons;
        private Formulas? _formulas;
        private List<string>? _functions;
        private bool _noParensOnFunctions;
        private ListData? _listData;
        /// <summary>
        /// Read-only flags applied by SetReadOnlyStyle only while ReadOnly is true.
        /// </summary>
        private CalcBoxReadOnlyStyle _roStyle;
        private bool _resetToMinMax;
        private IContainer? components;
        private ToolTip? _toolTip = new ToolTip();
        private CalcBoxFormat _format = CalcBoxFormat.Currency;
        private bool _showButton = true;
        private bool _showBorder = true;
        /// <summary>
        /// Tab stop the caller asked for, kept apart from base.TabStop so that it can be restored
        /// after the NoTabStop read-only flag has forced it off.
        /// </summary>
        private bool _tabStop = true;
        /// <summary>
        /// Label with the same bounds as the button. Bringing it to the front covers the button
        /// without changing the editor widths.
        /// </summary>
        private Label _buttonHider = null;

        /// <summary>
        ///     Occurs within CalcButton's click event before the calculator pops up.
        /// </summary>
        public event CancelEventHandler? CheckClick = null;

        /// <summary>
        ///     Occurs on completion of the CalcButton's click event.
        /// </summary>
        public event EventHandler? PopupChange = null;

        /// <summary>
        /// Reads the embedded PNG resource from this assembly and decodes it. Only CalcImage calls
        /// it, once per thread.
        /// </summary>
        private static Image InitCalcImage()
        {
            Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream("Core.UI.Extended.calc_Embedded.PNG");
            return Image.FromStream(st);
        }

        /// <summary>
        /// InitializeComponent must run first, because it creates _calcBtn, which the next two
        /// lines configure.
        /// </summary>
        public CalcBox() : base()
        {
            InitializeComponent();
            _calcBtn.Image = CalcImage;
            _toolTip.SetToolTip(_calcBtn, RS.CALC_BOX_TT);
        }

        /// <summary>
        /// Detaches every handler wired in InitializeComponent before the child controls are
        /// disposed and their fields cleared, so a late event cannot reach a disposed child. Leave
        /// and the Text getter check for null afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Leave -= CalcBox_Leave;
                Enter -= CalcBox_Enter;
                EnabledChanged -= CalcBox_EnabledChanged;
                ContextMenuChanged -= CalcBox_ContextMenuChanged;
                KeyDown -= CalcBox_KeyDown;

                if (_calcGrp != null)
                {
                    _calcGrp.Dispose();
                    _calcGrp = null;
                }

                if (_calcBtn != null)
                {
                    _calcBtn.Click -= _calcBtn_Click;
                    _calcBtn.Enter -= _calcBtn_Enter;
                    _calcBtn.Dispose();
                    _calcBtn = null;
                }

                if (_toolTip != null)
                {
                    _toolTip.Dispose();
                    _toolTip = null;
                }

                _handler = null;

                if (_calcEdit != null)
                {
                    _calcEdit.KeyDown -= _textEdit_KeyDown;
                    _calcEdit.TextChanged -= _calcEdit_TextChanged;
                    _calcEdit.Dispose();
                    _calcEdit = null;
                }

                if (_textEdit != null)
                {
                    _textEdit.TextChanged -= _calcEdit_TextChanged;
                    _textEdit.KeyDown -= _textEdit_KeyDown;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _calcEdit = new NumberBox();
            _calcGrp = new NoFlickerGroupBox();
            _calcBtn = new ThemableButton();
            _calcLbl = new Label();
            _textEdit = new TextBox();
            _buttonHider = new Label();
            _calcEdit.BeginInit();
            SuspendLayout();
            _calcEdit.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right))));
            _calcEdit.BorderStyle = BorderStyle.None;
            _calcEdit.DecVal = new decimal(new[]
            {
                0,
                0,
                0,
                0
            }
)                ;
            _calcEdit.Format = OldNBFormat.Currency;
            _calcEdit.Location = new System.Drawing.Point(2, 6);
            _calcEdit.MaxLength = 32;
            _calcEdit.MaxValue = new decimal(new[]
            {
                -727379969,
                232,
                0,
                131072
            }
)                ;
            _calcEdit.MinValue = new decimal(new[]
            {
                0,
                0,
                0,
                0
            }
)                ;
            _calcEdit.Name = "_calcEdit";
            _calcEdit.NumDecPlaces = 2;
            _calcEdit.NumDigits = 10;
            _calcEdit.RightToLeft = RightToLeft.No;
            _calcEdit.Size = new System.Drawing.Size(109, 13);
            _calcEdit.TabIndex = 6;
            _calcEdit.TextAlign = HorizontalAlignment.Right;
            _calcEdit.KeyDown += _textEdit_KeyDown;
            _calcEdit.TextChanged += _calcEdit_TextChanged;
            // 
            // _calcGrp
            // 
            _calcGrp.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right))));
            _calcGrp.FlatStyle = FlatStyle.System;
            _calcGrp.Location = new System.Drawing.Point(0, -5);
            _calcGrp.Name = "_calcGrp";
            _calcGrp.Size = new System.Drawing.Size(136, 29);
            _calcGrp.TabIndex = 0;
            _calcGrp.TabStop = false;
            // 
            // _calcBtn
            // 
            _calcBtn.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right))));
            _calcBtn.FlatStyle = FlatStyle.System;
            _calcBtn.GrayDisabled = true;
            _calcBtn.Location = new System.Drawing.Point(114, 2);
            _calcBtn.Name = "_calcBtn";
            _calcBtn.Size = new System.Drawing.Size(20, 20);
            _calcBtn.TabIndex = 5;
            _calcBtn.TabStop = false;
            _calcBtn.Click += _calcBtn_Click;
            _calcBtn.Enter += _calcBtn_Enter;
            // 
            // _calcLbl
            // 
            _calcLbl.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right))));
            _calcLbl.BackColor = SystemColors.Window;
            _calcLbl.FlatStyle = FlatStyle.System;
            _calcLbl.Location = new System.Drawing.Point(2, 3);
            _calcLbl.Name = "_calcLbl";
            _calcLbl.Size = new System.Drawing.Size(132, 19);
            _calcLbl.TabIndex = 4;
            // 
            // _textEdit
            // 
            _textEdit.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right))));
            _textEdit.BorderStyle = BorderStyle.None;
            _textEdit.CharacterCasing = CharacterCasing.Upper;
            _textEdit.Location = new System.Drawing.Point(2, 6);
            _textEdit.MaxLength = 256;
            _textEdit.Name = "_textEdit";
            _textEdit.Size = new System.Drawing.Size(109, 13);
            _textEdit.TabIndex = 7;
            _textEdit.TextAlign = HorizontalAlignment.Right;
            _textEdit.Visible = false;
            _textEdit.TextChanged += _calcEdit_TextChanged;
            _textEdit.KeyDown += _textEdit_KeyDown;
            // 
            // _buttonHider
            // 
            _buttonHider.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right))));
            _buttonHider.FlatStyle = FlatStyle.System;
            _buttonHider.Location = new System.Drawing.Point(114, 2);
            _buttonHider.Name = "_buttonHider";
            _buttonHider.Size = new System.Drawing.Size(20, 20);
            _buttonHider.TabIndex = 8;
            // 
            // CalcBox
            // 
            Controls.Add(_calcEdit);
            Controls.Add(_textEdit);
            Controls.Add(_calcBtn);
            Controls.Add(_calcLbl);
            Controls.Add(_calcGrp);
            Controls.Add(_buttonHider);
            Name = "CalcBox";
            Size = new System.Drawing.Size(136, 24);
            Leave += CalcBox_Leave;
            Enter += CalcBox_Enter;
            EnabledChanged += CalcBox_EnabledChanged;
            ContextMenuChanged += CalcBox_ContextMenuChanged;
            KeyDown += CalcBox_KeyDown;
            _calcEdit.EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        ///     Occurs whenever the CalcBox's Value changes, either by user keyboard input or a click of the CalcButton.
        /// </summary>
        public event EventHandler? ValueChanged = null;

        /// <summary>
        /// Copies the delegate to a local before testing it, so a handler removed between the test
        /// and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            var h = ValueChanged;
            if (h != null)
            {
                h(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised only from CalculatorClosed, after an accepted popup result has been written into
        /// the control.
        /// </summary>
        protected virtual void OnPopupChange()
        {
            var h = PopupChange;
            if (h != null)
            {
                h(this, new EventArgs());
            }
        }

        /// <summary>
        /// Hides the base TabStop so that the requested value is remembered in _tabStop.
        /// </summary>
        [Description("Indicates whether the user can use the TAB key to give focus to the control"), Browsable(true), DefaultValue(true)
       , Category("Appearance")]
        public new bool TabStop
        {
            get
            {
                return base.TabStop;
            }

            set
            {
                this._tabStop = value;
                base.TabStop = value;
            }
        }

        /// <summary>
        ///     The format of the CalcBox.
        /// </summary>
        [DefaultValue(CalcBoxFormat.Currency), Browsable(true), Description("The format of the CalcBox")]
        public CalcBoxFormat Format
        {
            get
            {
                return _format;
            }

            // Stores the format, then SetFormat swaps which editor is visible and maps numeric
            // formats onto the numeric editor's own format.
            set
            {
                _format = value;
                SetFormat();
            }
        }

        /// <summary>
        ///     Should the calculator button be displayed in LineEdit mode?
        /// </summary>
        [Browsable(true), Category("Appearance"), Description("Should Calculator Button be displayed?"), DefaultValue(true)]
        public bool ShowCalcButton
        {
            get
            {
                return _showButton;
            }

            // With the designer sizes, a shown button gives editors 132 - 20 - 3 = 109 pixels
            // wide. A hidden button gives 132 - 3 = 129, so the value extends into the button's
            // space. The checked block throws on overflow instead of wrapping.
            set
            {
                _showButton = value;
                if (_showButton)
                {
                    _calcBtn.Visible = true;
                    var w = checked(_calcLbl.Width - _calcBtn.Width - SPC);
                    _calcEdit.Width = w;
                    _textEdit.Width = w;
                }
                else
                {
                    _calcBtn.Visible = false;
                    var w = checked(_calcLbl.Width - SPC);
                    _calcEdit.Width = w;
                    _textEdit.Width = w;
                }
            }
        }

        /// <summary>
        ///     The horizontal text alignment
        /// </summary>
        [Browsable(true), Category("Appearance"), Description("Horizontal text alignment"), DefaultValue(HorizontalAlignment.Left
       )]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return _textEdit.TextAlign;
            }

            // Applies the alignment to both editors so it survives a later format switch. The
            // getter reads the text editor.
            set
            {
                _calcEdit.TextAlign = value;
                _textEdit.TextAlign = value;
            }
        }

        /// <summary>
        ///     Should a border be shown?
        /// </summary>
        [DefaultValue(true), Description("Should a border be shown?"), Browsable(true), Category("Appearance")]
        public bool ShowBorder
        {
            get
            {
                return _showBorder;
            }

            // Only toggles the border group. While the control is read-only, the HideBorder flag
            // can hide it again in SetReadOnlyStyle.
            set
            {
                _showBorder = value;
                _calcGrp.Visible = value;
            }
        }

        /// <summary>
        ///     True if any value that is out of the range MinValue to MaxValue assigned
        ///     programmatically should be reset to the MinValue or MaxValue in question.
        /// </summary>
        [Description("Should programatic value assignments be reset if they aren't between MinValue and MaxValue?"), Browsable(true
       ), DefaultValue(false)]
        public bool ResetToMinMax
        {
            get
            {
                return _resetToMinMax;
            }

            // Read by ResetDecVal, which clamps a value to MinValue or MaxValue only while this is
            // true. The DecimalVal setter clamps on its own whatever this is set to.
            set
            {
                _resetToMinMax = value;
            }
        }

        /// <summary>
        ///     Can't be set from the Visual Studio IDE, so we need to set this programmatically to make the calculator
        ///     actually work.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public EvalHandler? EvaluationHandler
        {
            get
            {
                return _handler;
            }

            // Copied into the calculator model on each button click. When it is null, numeric
            // formats receive a new default EvalHandler and Text format receives none.
            set
            {
                _handler = value;
            }
        }

        /// <summary>
        ///     Can't be set from the Visual Studio IDE, so we need to set this programmatically to make the calculator
        ///     actually work.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Formulas? Formulas
        {
            get
            {
                return _formulas;
            }

            // Copied into the calculator model only when it is non-null, at the time of each
            // click, so a change takes effect at the next popup.
            set
            {
                _formulas = value;
            }
        }

        /// <summary>
        ///     Can't be set from the Visual Studio IDE, so we need to set this programmatically to make the calculator
        ///     actually work.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public VarButtons? VarButtons
        {
            get
            {
                return _varButtons;
            }

            // Copied into the calculator model at each click when it is non-null.
            set
            {
                _varButtons = value;
            }
        }

        /// <summary>
        ///     Can't be set from the Visual Studio IDE, so we need to set this programmatically to make the calculator
        ///     actually work.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public List<string>? Functions
        {
            get
            {
                return _functions;
            }

            // When it is non-null at click time, it is copied to the model together with
            // NoParensOnFunctions.
            set
            {
                _functions = value;
            }
        }

        [DefaultValue(false), Browsable(true)]
        public bool NoParensOnFunctions
        {
            get
            {
                return _noParensOnFunctions;
            }

            // Has effect only when Functions is non-null, because it is passed to the model only
            // in that case.
            set
            {
                _noParensOnFunctions = value;
            }
        }

        /// <summary>
        ///     Can't be set from the Visual Studio IDE, so we need to set this programmatically to allow the calculator list
        ///     buttons
        ///     (MAX, MIN, AVG) to be used.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ListData ListData
        {
            get
            {
                return _listData;
            }

            // Set on the popup model wrapper rather than on the inner calculator model, and only
            // when it is non-null.
            set
            {
                _listData = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether text in the text box is read-only.
        /// </summary>
        [DefaultValue(false), Category("Behavior"), Description("Controls whether the text in the control can be changed or not"), Browsable
       (true)]
        public bool ReadOnly
        {
            get
            {
                return _textEdit.ReadOnly;
            }

            // Both editors are kept in step so that a later format switch keeps the read-only
            // state. Then the read-only styling is re-applied.
            set
            {
                _calcEdit.ReadOnly = value;
                _textEdit.ReadOnly = value;
                SetReadOnlyStyle();
            }
        }

        /// <summary>
        ///     Attributes to use when the control is read-only
        /// </summary>
        [Category("Appearance"), Description("The style attributes to use when the control is read-only"), Browsable(true), DefaultValue(CalcBoxReadOnlyStyle
        .None), Editor(typeof(AttributesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public CalcBoxReadOnlyStyle ReadOnlyStyle
        {
            get
            {
                return _roStyle;
            }

            // The styling is re-applied at once only while the control is read-only. Otherwise it
            // waits for ReadOnly to become true.
            set
            {
                _roStyle = value;
                if (ReadOnly)
                {
                    SetReadOnlyStyle();
                }
            }
        }

        /// <summary>
        ///     The Value of the CalcBox as a decimal.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public decimal DecimalVal
        {
            // Text format parses the text editor. A failed parse leaves the out value at zero, so
            // "ABC" reads as 0.
            get
            {
                decimal de;
                if (_format != CalcBoxFormat.Text)
                {
                    de = _calcEdit.DecVal;
                }
                else
                {
                    string s = _textEdit.Text;
                    decimal.TryParse(s, out de);
                }

                return de;
            }

            // Clamps into MinValue..MaxValue before ResetDecVal, whatever ResetToMinMax is set to.
            // It then copies the numeric editor's formatted text into the text editor so both
            // agree.
            set
            {
                decimal d = value;
                if (d < MinValue)
                {
                    d = MinValue;
                }

                if (d > MaxValue)
                {
                    d = MaxValue;
                }

                ResetDecVal(d);
                _textEdit.Text = _calcEdit.Text;
            }
        }

        /// <summary>
        ///     The Value of the CalcBox as a double.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double DoubleVal
        {
            // Text format parses with double.TryParse, which yields 0 on failure. Otherwise it
            // converts the editor's decimal.
            get
            {
                double db;
                if (_format != CalcBoxFormat.Text)
                {
                    db = Convert.ToDouble(_calcEdit.DecVal);
                }
                else
                {
                    string s = _textEdit.Text;
                    double.TryParse(s, out db);
                }

                return db;
            }

            // Does no clamping of its own. ResetDecVal clamps only when ResetToMinMax is set.
            set
            {
                try
                {
                    // Convert.ToDecimal throws OverflowException for NaN, infinities and
                    // magnitudes beyond the decimal range. The catch then writes a zero with scale
                    // 1.
                    decimal d = Convert.ToDecimal(value);
                    ResetDecVal(d);
                }
                catch (Exception)
                {
                    _calcEdit.DecVal = new decimal(0, 0, 0, false, 1);
                }

                _textEdit.Text = _calcEdit.Text;
            }
        }

        /// <summary>
        ///     The Value of the CalcBox as an integer.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntVal
        {
            // Saturates at the int range before converting. Convert.ToInt32 rounds halves to even,
            // so 2.5 gives 2, 3.5 gives 4, and a decimal larger than int.MaxValue returns
            // int.MaxValue.
            get
            {
                if (_format != CalcBoxFormat.Text)
                {
                    decimal dd = _calcEdit.DecVal;
                    if (dd > int.MaxValue)
                    {
                        return int.MaxValue;
                    }

                    if (dd < int.MinValue)
                    {
                        return int.MinValue;
                    }

                    return Convert.ToInt32(dd);
                }

                double db = DoubleVal;
                if (db > int.MaxValue)
                {
                    db = int.MaxValue;
                }
                else if (db < int.MinValue)
                {
                    db = int.MinValue;
                }

                return Convert.ToInt32(db);
            }

            // Writes the text editor first, then routes the value through ResetDecVal, where it
            // may be clamped when ResetToMinMax is set.
            set
            {
                _textEdit.Text = value.ToString();
                decimal d = Convert.ToDecimal(value);
                ResetDecVal(d);
            }
        }

        /// <summary>
        ///     Number of decimal places to use when displaying the CalcBox
        /// </summary>
        [DefaultValue(12), Browsable(true), Category("Appearance"), Description("Number of Decimal places to show"
       )]
        public int NumDecPlaces
        {
            // Affects only the numeric editor. Text format shows text as typed.
            get
            {
                return _calcEdit.NumDecPlaces;
            }

            set
            {
                _calcEdit.NumDecPlaces = value;
            }
        }

        /// <summary>
        ///     Number of digits for the CalcBox
        /// </summary>
        [DefaultValue(2), Category("Appearance"), Browsable(true), Description("Number of Digits to allow"
       )]
        public int NumDigits
        {
            get
            {
                return _calcEdit.NumDigits;
            }

            set
            {
                _calcEdit.NumDigits = value;
            }
        }

        /// <summary>
        /// Selects in both editors, because only one of them is visible.
        /// </summary>
        public void SelectAll()
        {
            _calcEdit.SelectAll();
            _textEdit.SelectAll();
        }

        /// <summary>
        /// Forwards to the editor that the current format makes visible.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionStart
        {
            get
            {
                if (_format == CalcBoxFormat.Text)
                {
                    return _textEdit.SelectionStart;
                }

                return _calcEdit.SelectionStart;
            }

            set
            {
                if (_format == CalcBoxFormat.Text)
                {
                    _textEdit.SelectionStart = value;
                }
                else
                {
                    _calcEdit.SelectionStart = value;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionLength
        {
            get
            {
                if (_format == CalcBoxFormat.Text)
                {
                    return _textEdit.SelectionLength;
                }

                return _calcEdit.SelectionLength;
            }

            set
            {
                if (_format == CalcBoxFormat.Text)
                {
                    _textEdit.SelectionLength = value;
                }
                else
                {
                    _calcEdit.SelectionLength = value;
                }
            }
        }

        /// <summary>
        /// Acts only in numeric formats. Cut, Copy and Paste are no-ops in Text format.
        /// </summary>
        public void Cut()
        {
            if (_format != CalcBoxFormat.Text)
            {
                _calcEdit.Cut();
            }
        }

        public void Copy()
        {
            if (_format != CalcBoxFormat.Text)
            {
                _calcEdit.Copy();
            }
        }

        public void Paste()
        {
            if (_format != CalcBoxFormat.Text)
            {
                _calcEdit.Paste();
            }
        }

        /// <summary>
        /// Falls back to the text editor when the numeric editor has been disposed and cleared.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                if (_format == CalcBoxFormat.Text || _calcEdit is null)
                {
                    return _textEdit.Text;
                }

                return _calcEdit.Text;
            }

            set
            {
                if (_format == CalcBoxFormat.Text || _calcEdit is null)
                {
                    _textEdit.Text = value;
                }
                else
                {
                    _calcEdit.Text = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the maximum number of characters the user can type or paste into the control.
        /// </summary>
        [Category("Behavior"), Description("Gets or sets the maximum number of characters the user can type or paste into the control"),
        DefaultValue(256)]
        public int MaxLength
        {
            // Limits only the text editor. In Text format it also becomes the popup's maximum
            // expression length.
            get
            {
                return _textEdit.MaxLength;
            }

            set
            {
                _textEdit.MaxLength = value;
            }
        }

        /// <summary>
        /// Stored on the numeric editor. The DecimalVal setter and ResetDecVal clamp against it.
        /// </summary>
        [Browsable(true), Description("The maximum value allowed")]
        public decimal MaxValue
        {
            get
            {
                return _calcEdit.MaxValue;
            }

            set
            {
                _calcEdit.MaxValue = value;
            }
        }

        [Browsable(true), DefaultValue(0), Description("The minimum value allowed")]
        public decimal MinValue
        {
            get
            {
                return _calcEdit.MinValue;
            }

            set
            {
                _calcEdit.MinValue = value;
            }
        }

        /// <summary>
        /// Applied to both editors and the backdrop label so that the three blend into one surface.
        /// The getter reads the text editor.
        /// </summary>
        [DefaultValue(typeof(Color), "Window"), Description("The background color of the CalcBox"), Browsable(true)]
        public Color CalcColor
        {
            get
            {
                return _textEdit.BackColor;
            }

            set
            {
                _textEdit.BackColor = value;
                _calcLbl.BackColor = value;
                _calcEdit.BackColor = value;
            }
        }

        /// <summary>
        ///     The Calculator image to display on CalcButton
        /// </summary>
        private static Image CalcImage
        {
            // Loads the image on the first call on each thread and reuses it afterwards.
            get
            {
                if (_calcImage is null)
                {
                    _calcImage = InitCalcImage();
                }

                return _calcImage;
            }
        }

        /// <summary>
        ///     To avoid having to call the Refresh method on _calcEdit, set it to zero and then reset it to the val in question.
        /// </summary>
        private void ResetDecVal(decimal val)
        {
            // Clamps only when ResetToMinMax is true. For example, with MaxValue 100, a value of
            // 150 becomes 100.
            if (_resetToMinMax)
            {
                if (val > MaxValue)
                {
                    val = MaxValue;
                }
                else if (val < MinValue)
                {
                    val = MinValue;
                }
            }

            _calcEdit.DecVal = val;
            // If the value read back differs from the one written, zero with scale 1 is written
            // first and the value again, so the editor takes a fresh assignment.
            if (_calcEdit.DecVal != val)
            {
                _calcEdit.DecVal = new decimal(0, 0, 0, false, 1);
                _calcEdit.DecVal = val;
            }
        }

        /// <summary>
        /// Text format shows the text editor and returns early. Each numeric format sets the
        /// numeric editor's format, then falls through to show it and hide the text editor.
        /// </summary>
        private void SetFormat()
        {
            switch (_format)
            {
                case CalcBoxFormat.Text:
                {
                    _calcEdit.Visible = false;
                    _textEdit.Visible = true;
                    _textEdit.Enabled = true;
                    return;
                }

                case CalcBoxFormat.Currency:
                {
                    _calcEdit.Format = OldNBFormat.Currency;
                    break;
                }

                case CalcBoxFormat.Rate:
                {
                    _calcEdit.Format = OldNBFormat.Rate;
                    break;
                }

                case CalcBoxFormat.Number:
                {
                    _calcEdit.Format = OldNBFormat.Number;
                    break;
                }
            }

            _calcEdit.Visible = true;
            _textEdit.Visible = false;
        }

        private void SetReadOnlyStyle()
        {
            // Runs from ReadOnly, ReadOnlyStyle and EnabledChanged. The button is clickable only
            // when the control is enabled and not read-only.
            bool temp_readOnly = ReadOnly;
            _calcBtn.Enabled = Enabled && !temp_readOnly;

            if (temp_readOnly)
            {
                _calcLbl.BackColor = SystemColors.Control;
                // Hide the button only if not ShiftValue
                if ((_showButton && (_roStyle & CalcBoxReadOnlyStyle.HideButton) != 0) && (_roStyle & CalcBoxReadOnlyStyle.ShiftValue) == 0)
                {
                    // HideButton alone covers the button with the hider label. Combined with
                    // ShiftValue, the button is hidden instead and the editor is widened.
                    _buttonHider.BringToFront();
                }
                else
                {
                    _buttonHider.SendToBack();
                }

                if (_showButton && (_roStyle & CalcBoxReadOnlyStyle.ShiftValue) != 0)
                {
                    // ShiftValue hides the button and widens both editors to the backdrop width
                    // minus SPC, 129 with the designer sizes.
                    _calcBtn.Visible = false;
                    var w = checked(_calcLbl.Width - SPC);
                    _calcEdit.Width = w;
                    _textEdit.Width = w;
                }

                if (_tabStop && (_roStyle & CalcBoxReadOnlyStyle.NoTabStop) != 0)
                {
                    // Clears only the base tab stop. _tabStop keeps the requested value for the
                    // editable branch.
                    base.TabStop = false;
                }

                if (_showBorder && (_roStyle & CalcBoxReadOnlyStyle.HideBorder) != 0)
                {
                    _calcGrp.Visible = false;
                }
            }
            else
            {
                // Undoes every read-only change: uncovers the button, restores its width layout
                // when it should show, restores the requested tab stop and shows the border when
                // wanted.
                _buttonHider.SendToBack();
                if (Enabled)
                {
                    // Enabled and editable, so the backdrop matches the editor colour. When the
                    // control is disabled, it uses the control colour instead.
                    _calcLbl.BackColor = _calcEdit.BackColor;
                }
                else
                {
                    _calcLbl.BackColor = SystemColors.Control;
                }

                if (_showButton)
                {
                    _calcBtn.Visible = true;
                    var w = checked(_calcLbl.Width - _calcBtn.Width - SPC);
                    _calcEdit.Width = w;
                    _textEdit.Width = w;
                }

                base.TabStop = _tabStop;

                if (_showBorder)
                {
                    _calcGrp.Visible = true;
                }
            }

            // Forces a repaint so that the changes to z-order, visibility and colour appear at
            // once.
            Refresh();
        }

        /// <summary>
        /// Shared by both editors. It re-raises their key presses as this control's KeyDown, which
        /// CalcBox_KeyDown handles.
        /// </summary>
        private void _textEdit_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        /// <summary>
        /// Runs when the popup closes. Nothing changes unless the dialog was accepted.
        /// </summary>
        private void CalculatorClosed(PopupCalculatorModel model)
        {
            if (model.DialogAccepted)
            {
                if (Format == CalcBoxFormat.Text)
                {
                    // Text format takes the raw expression string rather than an evaluated result.
                    _textEdit.Text = model.Expression;
                    OnPopupChange();
                }
                else
                {
                    object? result = model.Result;
                    // Only a boxed double result is applied, through DoubleVal. Any other result
                    // leaves the value unchanged and raises no PopupChange.
                    if (result is double res)
                    {
                        DoubleVal = res;
                        OnPopupChange();
                    }
                }
            }
        }

        /// <summary>
        /// CheckClick subscribers can set Cancel to stop the popup. Otherwise a fresh model and
        /// presenter are built for this click only, and the control's current settings are copied
        /// in.
        /// </summary>
        private void _calcBtn_Click(object sender, EventArgs e)
        {
            var ev = new CancelEventArgs(false);
            var h = CheckClick;
            if (h != null)
            {
                h(this, ev);
            }

            if (!ev.Cancel)
            {
                CalculatorModel cm = new CalculatorModel();
                PopupCalculatorModel calc_model = new PopupCalculatorModel(cm);

                PopupCalculatorPresenter calc_presenter;
                calc_presenter = new PopupCalculatorPresenter(calc_model);

                if (_formulas != null)
                {
                    cm.Formulas = _formulas;
                }

                if (_handler != null)
                {
                    cm.Handler = _handler;
                }
                else if (Format != CalcBoxFormat.Text)
                {
                    // Numeric formats always get an evaluator, even when none was configured. Text
                    // format goes without one.
                    cm.Handler = new EvalHandler(EvaluatorFlags.NoFlags);
                }

                if (_varButtons != null)
                {
                    cm.VarButtons = _varButtons;
                }

                if (_functions != null)
                {
                    cm.StandardFunction = _functions;
                    cm.NoParensOnFunctions = _noParensOnFunctions;
                }

                // Seeds the calculator with the typed text in Text format, or with the decimal
                // value as a string otherwise.
                cm.Expression = Format == CalcBoxFormat.Text ? _textEdit.Text : _calcEdit.DecVal.ToString();

                if (_listData != null)
                {
                    calc_model.ListData = _listData;
                }

                if (Format == CalcBoxFormat.Text)
                {
                    // Keeps an accepted expression within the text editor's MaxLength, because
                    // CalculatorClosed writes it back verbatim.
                    calc_presenter.CalcPresenter.MaxExpressionLength = _textEdit.MaxLength;
                }

                // Subscribed before the modal dialog opens, so the close notification reaches
                // CalculatorClosed.
                calc_presenter.WindowClosedEvent += CalculatorClosed;

                var calculator = new PopupCalculatorView();
                calculator.Initialize(calc_presenter);
                calculator.SetOwner(this);
                calculator.ShowDialog();
            }
        }

        /// <summary>
        /// Passes focus on to whichever editor is visible. While the control has focus, the button
        /// tooltip switches to the variant matching the Space shortcut.
        /// </summary>
        private void CalcBox_Enter(object? sender, EventArgs e)
        {
            if (_format == CalcBoxFormat.Text)
            {
                _textEdit.Focus();
            }
            else
            {
                _calcEdit.Focus();
            }

            _toolTip.Hide(_calcBtn);
            _toolTip.SetToolTip(_calcBtn, RS.CALC_BOX_TT_SPACE);
        }

        /// <summary>
        /// The null checks cover a Leave that arrives after Dispose has cleared these fields.
        /// </summary>
        private void CalcBox_Leave(object? sender, EventArgs e)
        {
            if (_toolTip != null && _calcBtn != null)
            {
                _toolTip.SetToolTip(_calcBtn, RS.CALC_BOX_TT);
            }
        }

        /// <summary>
        /// Both editors share this handler, so typing in either raises TextChanged and then
        /// ValueChanged on the control.
        /// </summary>
        private void _calcEdit_TextChanged(object? sender, EventArgs e)
        {
            OnTextChanged(e);
            OnValueChanged();
        }

        /// <summary>
        /// Re-enables the text editor only in Text format, then lets SetReadOnlyStyle settle the
        /// button, colours and layout.
        /// </summary>
        private void CalcBox_EnabledChanged(object? sender, EventArgs e)
        {
            if (Enabled)
            {
                if (!ReadOnly)
                {
                    _calcLbl.BackColor = _calcEdit.BackColor;
                }

                _textEdit.Enabled = _format == CalcBoxFormat.Text;
            }
            else
            {
                _calcLbl.BackColor = SystemColors.Control;
            }

            SetReadOnlyStyle();
        }

        /// <summary>
        /// Pushes the control's context menu down to the children so that right-clicking any part
        /// shows the same menu.
        /// </summary>
        private void CalcBox_ContextMenuChanged(object? sender, EventArgs e)
        {
            _calcEdit.ContextMenu = ContextMenu;
            _textEdit.ContextMenu = ContextMenu;
            _calcLbl.ContextMenu = ContextMenu;
            _calcGrp.ContextMenu = ContextMenu;
        }

        /// <summary>
        /// Receives key presses forwarded from both editors. A bare Space opens the calculator, but
        /// only while the button is visible and enabled.
        /// </summary>
        private void CalcBox_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == 0 && _calcBtn.Visible && _calcBtn.Enabled)
            {
                _calcBtn.PerformClick();
            }

            // Ctrl+V and Ctrl+X are refused while read-only, and Ctrl+C is always allowed. These
            // calls do something only in numeric formats.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.V && !ReadOnly)
                {
                    Paste();
                }
                else if (e.KeyCode == Keys.C)
                {
                    Copy();
                }
                else if (e.KeyCode == Keys.X && !ReadOnly)
                {
                    Cut();
                }
            }
        }

        /// <summary>
        /// The button is not a tab stop, but it can still gain focus when clicked. Focus is handed
        /// straight back to the visible editor.
        /// </summary>
        private void _calcBtn_Enter(object? sender, EventArgs e)
        {
            ActiveControl = _format == CalcBoxFormat.Text ? _textEdit : _calcEdit;
        }
    }
}
