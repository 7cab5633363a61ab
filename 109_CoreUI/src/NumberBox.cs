/*
 * A single-line WinForms text box that holds a decimal value and rewrites its whole text after
 * every edit, formatting it as a number, currency or percent through a private copy of the current
 * culture's NumberFormatInfo. ProcessKeyMessage intercepts keys and sends them to DoNumChar,
 * DoMinus, DoDecimal, DoBack, DoDelete or DoPaste. These edit the text and reduce it to bare
 * digits with UnFormat and GetNumStr. They then check it against MinValue and MaxValue, redraw it
 * with FormatText and place the caret by counting digits. The sign is kept in the _neg flag rather
 * than read from the text. Between BeginInit and EndInit, DecVal only records a default value,
 * which EndInit applies.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using Core.Sys;

namespace Core.UI
{	
	/// <summary>
	/// Summary description for a Number TextBox.
	/// </summary> 
	public class NumberBox : TextBox, ISupportInitialize
	{
		#region Private consts
		/// <summary>
		/// Virtual-key codes compared with the WParam of WM_KEYDOWN in ProcessKeyMessage.
		/// </summary>
		private const int BACKSPACE = 8;
		private const int DELETE = 46;
		private const int V = 86;
		/// <summary>
		/// Upper bound for NumDigits; the constructor's default of MaxLen - 1 allows 27 integer
		/// digits.
		/// </summary>
		public const int MaxLen = 28;
		#endregion

		#region EventHandler
		/// <summary>
		/// Raised by OnValueChanged, which OnTextChanged calls only while _updating is false.
		/// </summary>
		private EventHandler _valueChanged;
		/// <summary>
		/// Occurs when the DecVal property is changed
		/// </summary>
		/// <remarks>
		/// Changes by the user via the keyboard, the mouse, or the Text property
		/// will trigger this event.
		/// </remarks>		
		[Category("PropertyChanged")]
		[Description("Occurs when the DecVal property is changed")] 
		public event EventHandler ValueChanged {
			add { _valueChanged += value; }
			remove { _valueChanged -= value; }
		}

		/// <summary>
		/// Raised through the OnValidationError overloads whenever an edit or Validate finds the
		/// text invalid or out of range.
		/// </summary>
		private InvalidValueEventHandler _validationError;
		[Category("Validation")]
		[Description("Occurs when the text is invalid")] 
		public event InvalidValueEventHandler InvalidValueError { 
			add { _validationError += value; } 
			remove { _validationError -= value; } 
		}
		#endregion

		/// <summary>
		/// Message passed with every out-of-range InvalidValueError.
		/// </summary>
		public static string VALUE_OUT_OF_RANGE 
		{ get { return Core.Data.Res.RS.CUI_VALUE_OUT_OF_RANGE; } }


		#region Constructor/Destructor
		/// <summary>
		/// _initializing starts true, so designer assignments to DecVal are stored in _defVal until
		/// EndInit runs InitializeNumberTB.
		/// </summary>
		public NumberBox() : base() 
		{
			_minVal = Decimal.MinValue;
			_maxVal = Decimal.MaxValue;
			_initializing = true;
			_allowNegative = true;

			ContextMenuStrip = new ContextMenuStrip();
			_currCulture = CultureInfo.CurrentCulture;
			// Cloned because NumDecPlaces writes digit counts into it; the clone is writable and
			// is not shared with the culture.
			_numFmt = (NumberFormatInfo)_currCulture.NumberFormat.Clone();
			_numDig = MaxLen - 1;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Multiline = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The strip created in the constructor is disposed and detached only on explicit
			// disposal.
			if( disposing ) {
				if (ContextMenuStrip != null)
				{
					ContextMenuStrip.Dispose();
					ContextMenuStrip = null;
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer accessible properties
		/// <summary>
		/// Bounds default to the decimal extremes, so every value passes InValidRange until they
		/// are narrowed.
		/// </summary>
		private decimal _minVal;
		private decimal _maxVal;
		/// <summary>
		/// When true, InitializeNumberTB writes a zero default into the box so it starts with a
		/// formatted 0 instead of empty text.
		/// </summary>
		private bool _showStartingZero;
		/// <summary>
		/// Setting a bound does not recheck the current text; the next edit or Validate does.
		/// </summary>
		[Category("Behavior")]
		public decimal MaxValue {
			get { return _maxVal; }
			set { _maxVal = value; }
		}

		[DefaultValue(false), Category("Behavior")]
		public bool ShowStartingZero {
			get { return _showStartingZero; }
			set { _showStartingZero = value; }
		}
		#endregion

		#region Design mode initialization
		/// <summary>
		/// Setting Format snapshots NumFmt before the change, then FormatChanged reparses the
		/// existing text and redraws it in the new style.
		/// </summary>
		[Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		[Category("Appearance")]
		public OldNBFormat Format {
			get { return _format; }
			set {
				NumberFormatInfo priorFmt = (NumberFormatInfo)NumFmt.Clone();
				_format = value;
				FormatChanged(priorFmt);
			}
		}

		///<summary>
		///Returns the current culture's decimal separator symbol
		///</summary>
		public string DecSep {
			// Picks the separator for the current Format; ProcessKeyMessage compares only its
			// first character with typed keys.
			get {
				switch (_format) {
					case OldNBFormat.Currency:
						return NumFmt.CurrencyDecimalSeparator;
					case OldNBFormat.Rate:
						return NumFmt.PercentDecimalSeparator;
					default:
						return NumFmt.NumberDecimalSeparator;
				}
			}
		}

		///<summary>
		///Returns the current culture's digit group separator symbol
		///</summary>
		public string GroupSep {
			get {
				switch (_format) {
					case OldNBFormat.Currency:
						return NumFmt.CurrencyGroupSeparator;
					case OldNBFormat.Rate:
						return NumFmt.PercentGroupSeparator;
					default:
						return NumFmt.NumberGroupSeparator;
				}
			}
		}
		
		///<summary>
		///Returns the current culture's digit group sizes
		///</summary>
		public int[] GroupLengths {
			get {
				switch (_format) {
					case OldNBFormat.Currency:
						return NumFmt.CurrencyGroupSizes;
					case OldNBFormat.Rate:
						return NumFmt.PercentGroupSizes;
					default:
						return NumFmt.NumberGroupSizes;
				}
			}
		}

		///<summary>
		///Returns the current culture's negative sign symbol
		///</summary>
		public string NegSym { get { return NumFmt.NegativeSign; } }
		
		/// <summary>
		/// Pattern index from NumberFormatInfo for the current Format.
		/// </summary>
		public int NegFmt {
			get {
				switch (_format) {
					case OldNBFormat.Currency:
						return NumFmt.CurrencyNegativePattern;
					case OldNBFormat.Rate:
						return NumFmt.PercentNegativePattern;
					default:
						return NumFmt.NumberNegativePattern;
				}
			}
		}
	
		public int PosFmt {
			get {
				switch (_format) {
					case OldNBFormat.Currency:
						return NumFmt.CurrencyPositivePattern;
					case OldNBFormat.Rate:
						return NumFmt.PercentPositivePattern;
					default:
						return NumFmt.CurrencyPositivePattern;
				}
			}
		}
		#endregion

		#region Public runtime properties and methods
		/// <summary>
		/// Empty for plain numbers, so UnFormat strips a symbol only for Currency and Rate.
		/// </summary>
		public string Symbol {
			get {
				switch (_format) {
					case OldNBFormat.Currency:
						return NumFmt.CurrencySymbol;
					case OldNBFormat.Rate:
						return NumFmt.PercentSymbol;
					default:
						return string.Empty;
				}
			}
		}

		public NumberFormatInfo NumFmt { get { return _numFmt; } }

		///<summary>
		///Returns true if the value is negative
		///</summary>
		[Browsable(false)]
		public bool IsNeg { get { return _neg; } }

		/// <summary>
		/// Only stops DoMinus from changing the sign later; a value that is already negative stays
		/// negative.
		/// </summary>
		public void SetAllowNegative (bool allowNegative) {
			_allowNegative = allowNegative;
		}

		public CultureInfo Culture { get { return _currCulture; } }
		#endregion

		#region ISupportInitialize Interface
		public void BeginInit() { _initializing = true; }

		/// <summary>
		/// Applies the default that DecVal stored during initialization.
		/// </summary>
		public void EndInit() {
			_initializing = false;
			InitializeNumberTB();
		}
		#endregion

		#region read/write member vars
		/// <summary>
		/// Maximum count of integer digits; CanChange measures against it.
		/// </summary>
		private int _numDig;
		/// <summary>
		/// Value assigned to DecVal while _initializing was true.
		/// </summary>
		private decimal _defVal;
		///<summary>
		///Stores the DecVal property on OnEnter so it can be compared after
		///the control loses focus to see if the value was changed.
		///</summary>
		private decimal _decVal;
		///<summary>
		///indicates the value is negative but may be displayed as 0
		///</summary>
		private bool _neg;
		/// <summary>
		/// Set when minus is pressed on a zero value, which has no sign to show; ChangeVal then
		/// calls DoMinus after the next edit. For example, "0", then '-', then '5' gives -5.
		/// </summary>
		private bool _negZero;
		/// <summary>
		/// One-shot flags that make the next ProcessKeyEventArgs call raise OnKeyPress or OnKeyDown
		/// itself and report the message as handled.
		/// </summary>
		private bool _skipKPress;
		private bool _skipKDown;
		private bool _initializing;
		private readonly CultureInfo _currCulture;
		private readonly NumberFormatInfo _numFmt;
		private OldNBFormat _format;
		/// <summary>
		/// While true, OnTextChanged returns early, so internal rewrites of base.Text raise neither
		/// TextChanged nor ValueChanged.
		/// </summary>
		private bool _updating;
		private bool _allowNegative;
		#endregion

		#region Form Init
		/// <summary>
		/// _updating is held true here, so FormatText restores true and the initial text raises no
		/// events. If the default lies outside the bounds, the value is moved to MinValue. For
		/// example, MinValue 10 with the default 0 shows 10.
		/// </summary>
		private void InitializeNumberTB()
		{
			_updating = true;
			if (_defVal != 0 || _showStartingZero)
				DecVal = _defVal;
            if (!InValidRange(DecVal))
                DecVal = MinValue;
			_updating = false;
		}
		#endregion

		/// <summary>
		/// Empty text becomes a formatted 0. Otherwise, if the value differs from the one recorded
		/// in OnEnter, assigning DecVal to itself rewrites the text in normalized form. Conversion
		/// exceptions are swallowed. Validate(true) then reports a range error, but this method
		/// never sets e.Cancel.
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			if(Text.Length == 0)
				DecVal = 0;
			else
			{
				try
				{
					if(_decVal != DecVal)
						DecVal = DecVal;
				}
				catch
				{ }
			}
			base.OnValidating(e);
			Validate(true);
		}

		#region Event handlers
		/// <summary>
		/// Base TextChanged and ValueChanged fire together, and only for text written while
		/// _updating is false.
		/// </summary>
		protected override void OnTextChanged(System.EventArgs e)
		{
			if(_updating)
				return;
            base.OnTextChanged(e);
            OnValueChanged(e);
		}

		/// <summary>
		/// A click at either end of the text selects everything, so the next keystroke replaces the
		/// whole value; a click inside keeps the caret.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if(SelectionStart == 0 || SelectionStart == TextLength)
			{
				SelectionStart = 0;
				SelectionLength = TextLength;
			}
		}

		// record the value so it can be monitored to see if it changed
		protected override void OnEnter(System.EventArgs e)
		{
			_decVal = DecVal;
			base.OnEnter(e);
		}

		/// <summary>
		/// All overloads build one InvalidValueArgs and raise InvalidValueError if anyone
		/// subscribes.
		/// </summary>
		private void OnValidationError(string invalidText, int startPos)
		{
			OnValidationError(invalidText, startPos, "");
		}

		private void OnValidationError(string invalidText, int startPos, string msg)
		{
			InvalidValueArgs args = new InvalidValueArgs(invalidText, startPos, msg);
			OnValidationError(args);
		}

		private void OnValidationError(InvalidValueArgs args)
		{
			if(_validationError != null)
			{
				_validationError(this, args);
			}
		}
	
		/// <summary>
		/// The text is reduced by GetNumStr first; a string that cannot be converted counts as out
		/// of range.
		/// </summary>
		public void Validate(bool raiseErr)
		{
			string valStr = GetNumStr(Text);
			if(!InValidRange(valStr))
			{
				if(raiseErr)
					OnValidationError(Text, 0, VALUE_OUT_OF_RANGE);
			}
		}
		#endregion

		#region Keyboard Commands
		
		/// <summary>
		/// In ReadOnly mode, keys go straight to base.ProcessKeyEventArgs. Otherwise every WM_CHAR
		/// is consumed here. DoDecimal and DoNumChar always return true, so handledMsg stays false
		/// only when DoMinus refuses a minus sign, for example when negatives are disallowed.
		/// Letters and control characters such as backspace are swallowed silently, and Backspace
		/// is handled at WM_KEYDOWN instead.
		/// </summary>
		protected override bool ProcessKeyMessage(ref Message m)
		{
			if(ReadOnly)
			{
				return base.ProcessKeyEventArgs(ref m);
			}
			long wParam = m.WParam.ToInt64();
			char c = (char) wParam; 
			bool handledMsg = false;
			if(m.Msg == 258)	// WM_CHAR: intercept keypress since default processing
			{					// bypasses OnKeyPress for non-character keys
				_skipKPress = true;
				// Any selection is deleted before the caret jumps past the separator, so typing
				// the separator over selected text clears that text.
				if (c == DecSep[0])
				{
					if(SelectionLength > 0)							// Delete the selected
						DoDelete();									// text before calling DoDecimal
					handledMsg = DoDecimal();
				}
				else if(c == '-')
					handledMsg = DoMinus();
				else if (char.IsDigit(c))
					handledMsg = DoNumChar(c);
				else  // invalid keypress - mark as handled to disable further processing
					handledMsg = true;
				// Reached only for a refused minus. The reported text shows the key inserted at
				// the caret.
				if(CausesValidation && !handledMsg)
				{
					try
					{
						string txtVal = Text.Substring(0, SelectionStart) +
							c + Text.Substring(SelectionStart);
						OnValidationError(txtVal, SelectionStart, Core.Data.Res.RS.CUI_INVALID_KEY(wParam));
					}
					catch
					{ }
				}
				if (handledMsg)
					m.Result = new IntPtr(3);
			}
			else if((m.Msg == 256) &&					// WM_KEYDOWN
				(ModifierKeys != Keys.Shift))			// Control-key processing
			{
				// Keys pressed with Shift alone never reach this switch and fall through to the
				// base. Ctrl+V is taken only when Control is the sole modifier.
				switch (wParam)
				{
					case BACKSPACE : 						// Backspace
						handledMsg = DoBack();		
						if(handledMsg)
							_skipKDown = true;
						break;
					case DELETE : 							// Delete
						handledMsg = DoDelete();
						if(handledMsg)
							_skipKDown = true;
						break;
					case V :								// Control-V
						if(ModifierKeys == Keys.Control)
							handledMsg = DoPaste();
						if(handledMsg)
						_skipKDown = true;
						break;
				}
			}
			if(!handledMsg)
				handledMsg = base.ProcessKeyMessage(ref m);
			return handledMsg; 
		}

		protected override bool ProcessKeyEventArgs(
			ref Message m)
		{ // For WM_CHAR and WM_KEYDOWN we need to resend message to create
		  // OnKeyPress and OnKeyDown events (not default behavior)
            if(_skipKPress)
			{
				char key = (char) (int) m.WParam;
				_skipKPress = false;
				this.OnKeyPress(new KeyPressEventArgs(key));
				m.Result = new System.IntPtr(3);
				return true;
			}
			if(_skipKDown)
			{
				int modifier = (int)m.WParam | (int)ModifierKeys;
				_skipKDown = false;
				this.OnKeyDown(new KeyEventArgs((Keys) modifier));
				m.Result = new System.IntPtr(3);
				return true;
			}
			return base.ProcessKeyEventArgs(ref m);
		}

		/// <summary>
		/// Routes Ctrl+V to this class's Paste, so clipboard text goes through ChangeVal rather
		/// than straight into the box.
		/// </summary>
		private bool DoPaste()
		{
			if(ReadOnly)
				return false;
			Paste();
			return true;
		}

		///<summary>
		///Clears and Sets the selection area of the text box.
		///</summary>	
		public void ClearNSetSel(int selPos)
		{
			// Also used as the final caret placement after every edit method.
			SelectionStart = selPos;
			SelectionLength = 0;
		}

		/// <summary>
		/// 'new' hides TextBox.Paste, so only calls made through a NumberBox reference reach it. A
		/// clipboard ExternalException ends it silently. Pasted text replaces the selection through
		/// ChangeVal, which keeps only digits and the separator. For example, "1,234.5" (with "."
		/// as separator) inserts 1234.5.
		/// </summary>
		public new void Paste() {
			if (!ReadOnly) {
				IDataObject dt = null;
				try {
					dt = Clipboard.GetDataObject();
				} catch (ExternalException) {
					return;
				}
				if (dt != null && dt.GetDataPresent(DataFormats.Text)) {
					string val = dt.GetData(DataFormats.Text) as string;
					if (val != null) {
						ChangeVal(val);
					}
				}
			}
		}
		
		/// <summary>
		/// Also hides the base method. The selection is copied first, then removed through
		/// DoDelete, so the remaining text is reformatted and range-checked.
		/// </summary>
		public new void Cut() {
			if(!ReadOnly) {
				Copy();
				DoDelete();
			}
		} 
		#endregion

		#region decimal and double properties
		/// <summary>
		/// The getter reads the text back through GetNumStr, which applies the _neg sign. An
		/// out-of-range assignment is ignored without raising an error; with MaxValue 100, DecVal =
		/// 150 leaves the text unchanged. A successful set selects the whole text.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public decimal DecVal 
		{ 
			get 
			{
				string txt = Text;
				if(txt.Length == 0)
					return 0;
				return Convert.ToDecimal(GetNumStr(Text));
			} 
			set
			{
				if(!_initializing)
				{
					if(InValidRange(value))
					{
						_neg = value < 0;
						FormatText(value.ToString());
						SelectionStart = 0;
						SelectionLength = TextLength;
					}
				}
				else			// initializing
					_defVal = value;
			}
		}

		/// <summary>
		/// The setter's cast to decimal throws OverflowException for doubles beyond the decimal
		/// range, such as 1e30. The getter returns 0 when the text does not parse.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public double DoubleVal
		{ 
			get
			{
				return GetDouble(GetNumStr(Text));
			} 
			set
			{
				DecVal = (decimal) value;
			}
		}
		#endregion

		#region Property setters
		/// <summary>
		/// Values above MaxLen are ignored without error.
		/// </summary>
		[Browsable(true)]
		[Localizable(true)]
		[Category("Appearance")]
		public int NumDigits 
		{ 
			get { return _numDig; }
			set 
			{ 
				if(value <= MaxLen)
					_numDig = value; 
			}
		}

		/// <summary>
		/// The getter reads only the currency digits, but the setter writes all three counts so
		/// they stay equal. FormatChanged then redraws the value; 1.5 with 2 places shows as 1.50.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[Localizable(true)]
		[Category("Appearance")]
		public int NumDecPlaces  
		{ 
			get { return NumFmt.CurrencyDecimalDigits; }
			set 
			{ 
				NumberFormatInfo priorFmt = (NumberFormatInfo)NumFmt.Clone();
				NumFmt.CurrencyDecimalDigits = value; 
				NumFmt.NumberDecimalDigits = value; 
				NumFmt.PercentDecimalDigits = value;
				FormatChanged(priorFmt);		// Force a redraw
			}
		}

		[Category("Behavior")]
		public decimal MinValue 
		{ 
			get { return _minVal; }
			set 
			{ 
				_minVal = value; 
			}
		}

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer, with ties going to even, so 2.5 gives 2
		/// and 3.5 gives 4.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int IntVal
		{ 
			get { return Convert.ToInt32(DecVal); } 
			set { DecVal = (decimal) value; } 
		}

		/// <summary>
		/// Only the setter is overridden; the getter is TextBox's. Assigned text replaces the whole
		/// value through ChangeVal, so it is stripped and range-checked like a paste. Null clears
		/// the box without raising events.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text 
		{
			set
			{
				SelectionStart = 0;
				SelectionLength = base.Text.Length;
				ChangeVal(value);
			}
		}
		#endregion

		#region Control updating
		private void OnValueChanged(EventArgs e) 
		{
			if(_valueChanged != null) 
			{
                _valueChanged(this, e);
            }
		}

		/// <summary>
		/// Returns how many characters of newText may be inserted at the caret. On empty text the
		/// limit is _numDig, plus the length of any fraction part. With the caret right of the
		/// separator the limit is NumDecPlaces. Otherwise it is _numDig minus the integer digits
		/// already present, floored at 0. For example, with _numDig 5 and "1,234" the result is 5 -
		/// 4 = 1; a result of 0 makes ChangeVal reject the key.
		/// </summary>
		private int CanChange(string currText, string newText)
		{ 
			int selStart = this.SelectionStart;
			int decPos = GetDecPos(currText);
			int addDecPos = GetDecPos(newText);

			// Check for empty strings
			if(String.IsNullOrEmpty(currText))
			{
				if(addDecPos < 0)
					return _numDig;
				else
					return _numDig + newText.Length - addDecPos + DecSep.Length;
			}

			if(decPos >=0 && selStart > decPos)
			{
				return NumDecPlaces;
			}

			if(decPos < 0)
				decPos = currText.Length;
			string currStr = currText.Substring(0, decPos);
			string absNum = UnFormat(currStr);
			int replCount;
			if(addDecPos < 0)
				replCount = Math.Max(0, _numDig - absNum.Length);
			else
				replCount = Math.Max(0, 
					_numDig - absNum.Length + 
					newText.Length - addDecPos + DecSep.Length);
			return replCount;
		}
		
		/// <summary>
		/// Empty text counts as non-negative; other text is parsed with GetDouble, which yields 0
		/// on failure.
		/// </summary>
		private bool IsNegative(string val)
		{
            if(String.IsNullOrEmpty(val))  
				return false;
			return SysMath.IsNegative(GetDouble(val));
		}

		private bool InValidRange(decimal val)
		{
			return (val >= MinValue && val <= MaxValue);
		}

		/// <summary>
		/// Empty text is checked as 0. Only FormatException is turned into a false result.
		/// </summary>
		private bool InValidRange(string newText)
		{
			decimal val;
			try
			{
				if (newText.Length == 0)
					val = 0;
				else 
					val = Convert.ToDecimal(GetNumStr(newText));
			}
			catch(FormatException )
			{
				return false;
			}
			return InValidRange(val);
		}

		/// <summary>
		/// Returns  position of the decimal separator in the text.
		/// </summary>
		/// <param name="currText">Edits text to analyze</param>
		private int GetDecPos(string currText)
		{
			// Finds the separator's index and skips a match that lies inside the symbol. For
			// example, with Symbol "kr." and "." as separator, "kr. 1.50" first matches index 2
			// inside the symbol, so the search restarts at 4 and returns 5. Returns -1 when there
			// is no separator.
			int symPos = currText.IndexOf(Symbol);
			int startOffset = symPos + Symbol.Length;
			int decPos = currText.IndexOf(DecSep);
			if (symPos != -1)
			{
				if (decPos > symPos && decPos < startOffset)
				{
					decPos = currText.IndexOf(DecSep, startOffset + 1);
				}
			}
			return decPos;
		}

		/// <summary>
		/// True when startPos lies right of the separator, meaning the edit lands in the fraction
		/// part.
		/// </summary>
		private bool IsDecPos(string currText, int startPos)
		{
			bool isDecPos = false;
			int symPos = currText.IndexOf(Symbol);
			if (symPos != -1 && symPos < startPos)
			{
				int decPos = GetDecPos(currText);
				if (startPos > decPos)
					isDecPos = true;
			}
			else
			{
				int decPos = GetDecPos(currText);
				if (decPos != -1 && startPos > decPos)
					isDecPos = true;
			}
			return isDecPos;
		}

		/// <summary>
		/// Returns the normalized text of the decimal representation
		/// removing all formatting chars like separator and
		/// $ leading zeros.
		/// </summary>
		private string GetNumStr(string currText) 
		{
			// Sequence: UnFormat, parse, force the sign from _neg, then print without grouping.
			// For example, "$1,234.50" with _neg true becomes "-1234.5", because '#' drops
			// trailing zeros. Unparsable text becomes "0".
			if(currText.Length == 0)
				return "0";
			decimal val;
			string temp = UnFormat(currText);
			val = GetDecimal(temp);
			if(_neg != (val < 0) && val != 0)  // Make sure string is unsigned before converting back to a num
				val *= -1;
			return val.ToString("0.############################");
		}

		/// <summary>
		/// Currency style accepts a symbol in the text; any parse failure yields 0 instead of
		/// throwing.
		/// </summary>
		private decimal GetDecimal(string str)
		{
			decimal val;
			if(_format == OldNBFormat.Currency)
			{
				if(!decimal.TryParse(str, NumberStyles.Currency, _numFmt, out val))
					return 0;
			}
			else if(!decimal.TryParse(str, NumberStyles.Number, _numFmt, out val))
				return 0;
			return val;
		}
		
		private bool IsDec(string text, int pos)
		{
			if(GetDecPos(text) == pos)
				return true;
			return false;
		}
		
		/// <summary>
		/// Checks only the first occurrence of the negative sign.
		/// </summary>
		private bool IsNegPos(string text, int pos)
		{
			int negPos = text.IndexOf(NegSym);
			if(negPos > -1 && negPos == pos)
				return true;
			return false;
		}

		/// <summary>
		/// Remove all unnecessary characters from string.
		/// </summary>
		private string UnFormat(string currText)
		{
			// Keeps digits and at most one separator. For example, "$ 1,234.56" becomes "1234.56"
			// and ".5" becomes "0.5". A leading minus is added only when the whole text is
			// selected, so in other cases the sign is carried solely by _neg.
			string newText = currText;
			if(Symbol.Length > 0)
				newText = newText.Replace(Symbol, "");
			newText = newText.Trim();
			int textLength = newText.Length;
			int decPos = GetDecPos(newText);
			if(decPos < 0)
				decPos = textLength;
			string leftStr = string.Empty;
			string rightStr =string.Empty;
			string absStr = string.Empty;
			if(textLength > 0 && SelectionStart == 0 && SelectionLength == TextLength)
			{
				if(_neg || newText.IndexOf(NegSym) > 0)
					absStr = "-";
			}

			// Append valid digits on the left
			for(int i = 0; i < decPos; i++)
			{
				if(char.IsDigit(newText[i]))
					leftStr += newText[i];
			}
			if(leftStr.Length == 0)
				leftStr = "0";

			// Append valid digits on the right of the decimal position
			if(decPos >= 0 && decPos < textLength)
			{
				for(int i = decPos; i < textLength; i++)
				{
					if(char.IsDigit(newText[i]))
						rightStr += newText[i];
				}
				rightStr = rightStr.Trim();
				if(rightStr.Length == 0)
					rightStr = "0";
				absStr += leftStr + DecSep + rightStr;
			}
			else
				absStr += leftStr;
			return  absStr;
		}

		///<summary>
		///Returns the number of digits from the beginning of the formatted text
		///up to the specified position startPos.
		///</summary>
		private static int GetNumStartPos(string currText, int startPos)
		{
			// Counts digits before startPos; "1,234" with startPos 3 gives 2, because the comma is
			// skipped.
			int numStart = 0;
			for(int i = 0; i < startPos; i++)
			{
				if(char.IsDigit(currText[i]))
					numStart++;
			}
			return numStart;
		}

		/// <summary>
		/// Returns next repl char position starting at the specified position.
		/// </summary>
		private static int GetNextNumPos(string currText, int pos)
		{
			// Returns the index just past the first digit at or after pos, or length + 1 if there
			// is none. "1,234" from 1 gives 3, so DoDelete selects ",2".
			int strLen = currText.Length;
			while(pos < strLen && !char.IsDigit(currText[pos]))
				pos++;
			return ++pos;
		}

		/// <summary>
		/// Same count as GetNumStartPos, but returns -1 when pos lies past the end.
		/// </summary>
		private static int GetNumIndex(string currText, int pos)
		{
			int strLen = currText.Length;
			if(pos > strLen)
				return -1;
			int numPos = 0;
			for(int i = 0; i < pos; i++)
			{
				if(char.IsDigit(currText[i]))
					numPos++;
			}
			return numPos;
		}

		private static int GetNumPos(string currText)
		{
			return GetNumPos(currText, 0);
		}

		/// <summary>
		/// Returns the index of the num-th digit (0-based), or the length when there are fewer
		/// digits. "1,234" with num 1 gives 2.
		/// </summary>
		private static int GetNumPos(string currText, int num)
		{
			if(num < 0)
				num = 0;
			int strLen = currText.Length;
			int numPos = 0;
			int pos;
			for(pos = 0; pos < strLen; pos++)
			{
				if(char.IsDigit(currText[pos]))
				{
					if(numPos == num)
						break;
					else
						numPos++;
				}
			}		
			return pos;
		}

		/// <summary>
		/// Returns the index just after the last digit; with no digits it returns the length.
		/// </summary>
		private static int GetLastNumPos(string currText)
		{
			int strLen = currText.Length;
			for(int i = strLen; i > 0; i--)
				if(char.IsDigit(currText[i-1]))
					return i;
			return strLen;
		}
		#endregion

		#region Cursor moves
		/// <summary>
		/// Places the caret just after the numStartPos-th digit of the newly formatted text, or
		/// after the first digit when numStartPos is 0. For example, "12,345" with numStartPos 3
		/// gives 4. GetNextEditPos then adjusts the position around separators and the fraction
		/// part.
		/// </summary>
		private void MoveCursor(int numStartPos, bool isDecPos, bool back)
		{
			string currText = Text;
			int strLen = currText.Length;
			// Determine the new cursor position
			int selPos = 0;
			bool strInit = false;
			for(int i = 0; i < strLen; i++)
			{
				if(char.IsDigit(currText[i]))
				{
					selPos++;
					if(numStartPos == 0 || selPos >= numStartPos)
					{
						selPos = i+1;
						strInit = true;
						break;
					}
				}
			}
			if(!strInit)
				selPos = strLen;
			if(selPos < 1)
				selPos = GetDecPos(currText);
			else if(selPos > strLen)
				selPos = strLen;
			selPos = GetNextEditPos(selPos, isDecPos, back);

			this.ClearNSetSel(selPos);
		}

		#endregion
		
		#region Key/Menu handlers
		/// <summary>
		/// Handles newly entered chars and the cursor updates after handling the
		/// character.
		/// </summary>
		/// <param name="numChar"></param>
		private bool DoNumChar(char numChar)
		{
			// Always returns true, so the keystroke is consumed even when the digit is rejected.
			return this.ChangeVal(Convert.ToString(numChar));
		}

		/// <summary>
		/// Text that fails to parse gives "0".
		/// </summary>
		private string ChangeSign(string currText)
		{
			decimal val = GetDecimal(currText);
			val *= -1;
			return val.ToString();
		}

		/// <summary>
		/// When the text shows no negative sign at all (for example, with a parenthesised pattern),
		/// the sign counts as selected only if the whole text is selected.
		/// </summary>
		private bool IsNegSignSelected()
		{
			int negPos = Text.IndexOf(NegSym);
			if (negPos < 0)
			{
				return _neg && SelectionLength == Text.Length;
			}
			int selStart = this.SelectionStart;
			return (selStart <= negPos) && (selStart + SelectionLength > negPos);
		}

		/// <summary>
		/// Changes the value of the control and returns True. The caller returns the
		/// value OnKeyPress to ignore the keypress after this method handles it.
		/// </summary>
		private bool ChangeVal(string newVal)
		{
			// Order matters: the caret digit count, leading zeros and fraction flag are taken from
			// the prior text before DelSelection. Then the insert is range-checked,
			// length-limited, unformatted, truncated in the fraction part, formatted, and the
			// caret is moved.
			if (newVal == null)
			{
				_updating = true;
				base.Text = "";
				_updating = false;
				return true;
			}
			int selStart = this.SelectionStart;
			string priorText = Text;
			bool signSelected = false;

			//Handle minus sign in text box - take out of text
			if (_neg && IsNegSignSelected())
			{
				// Clearing _neg lets a replacement of the selected sign drop it; every rejection
				// path below restores it.
				signSelected = true;
				_neg = false;
			}

			string valSegment = UnFormat(newVal);
			int numStartPos = GetNumStartPos(priorText, selStart);
			int leadingZeros = GetLeadingZeros(priorText);
			bool isDecPos = IsDecPos(priorText, selStart);
			priorText = DelSelection();	// Remove the string in the Text selection
			int canChangeLen = CanChange(priorText, valSegment);
			// The range check uses the raw insertion, before any length trimming.
			string checkValidRange = priorText.Substring(0, selStart) + valSegment + priorText.Substring(selStart);
			if (!InValidRange(checkValidRange))
			{
				if (signSelected)
					_neg = !_neg;
				if (this.CausesValidation)
					OnValidationError(checkValidRange, 
						selStart, VALUE_OUT_OF_RANGE);
				return true;
			}
			string validation;
			if (canChangeLen == 0)
			{	// Invalid replacement char
				if(signSelected)
					_neg = !_neg;
				if (this.CausesValidation)
				{
					validation = priorText.Substring(0, selStart) + valSegment + priorText.Substring(selStart);
					OnValidationError(validation, selStart);
				}
				return true; 
			}

			// An insert longer than allowed is cut to fit and still reported. For example, pasting
			// "12345" where 3 digits fit inserts "123".
			if (canChangeLen < GetAbsNumLen(valSegment))
			{	// Trim excess chars
				if(this.CausesValidation)
				{
					validation = priorText.Substring(0, selStart) + valSegment + priorText.Substring(selStart);
					OnValidationError(validation, selStart);
				}
				valSegment = valSegment.Substring(0, canChangeLen);
			}

			string addText = UnFormat(priorText.Substring(0, selStart) 
				+ valSegment + priorText.Substring(selStart));
			// In the fraction part, extra digits are cut rather than rounded. With 2 places,
			// "1.256" becomes "1.25".
			if (isDecPos)
				addText = GetDecStr(addText);
			string strVal = GetNumStr(addText);
			FormatText(strVal);
			if(!isDecPos)
			{
				// The caret advances by the inserted length minus the prior leading zeros, because
				// a leading 0 disappears once a digit is typed before or after it.
				numStartPos = numStartPos + valSegment.Length - leadingZeros;
				if(IsNegative(valSegment))			// num starting pos requires adjustment
					numStartPos--;					// for minus sign since it's not count
													// in numStartPos calc
			}

			MoveCursor(numStartPos, isDecPos, false);
			// Finishes a minus that was pressed while the value was zero.
			if(_negZero)
			{
				DoMinus();
				_negZero = false;
			}
			return true;
		}

		private int GetAbsNumLen(string currText)
		{
			if(currText.IndexOf(NegSym) >= 0)
				return currText.Length - NegSym.Length;
			return currText.Length;
		}
		#endregion

		#region handle backspaces
		/// <summary>
		/// With no selection, Backspace right after the minus sign selects the sign; otherwise it
		/// selects back to the previous digit. In "1,234" with the caret at 2, the selection is
		/// "1,", leaving 234. Empty text becomes 0. A range failure is always reported and leaves
		/// the text unchanged.
		/// </summary>
		private bool DoBack()
		{
			if(ReadOnly)
				return false;
			int selLength = SelectionLength;
			int selStart = SelectionStart;
			string currText = Text;
			int numStartPos = GetNumStartPos(currText, selStart);
			bool isDecPos = IsDecPos(currText, selStart);
			bool signSelected = false;

			if (selLength == 0)
			{
				int negLen = NegSym.Length;
				if (IsNegPos(currText, selStart - negLen))
				{	// cursor is right after the minus sign - select sign
					SelectionStart = selStart - negLen;
					SelectionLength = negLen;
				}
				else
				{
					int priorStart = selStart;
					selStart = GetPrevEditPos(selStart - 1);
					SelectionStart = selStart;
					SelectionLength = priorStart - selStart;
					if (selStart > 0)
						numStartPos--;
				}
			}
			//Handle minus sign in text box - take out of text
			if (_neg && IsNegSignSelected())
			{
				_neg = false;
				signSelected = true;
			}
			currText = DelSelection();
			if (currText.Length == 0)
				currText = "0";

			string strVal = GetNumStr(currText);
			if(InValidRange(strVal))
				FormatText(strVal);
			else
			{
				if(signSelected)
					_neg = !_neg;
				OnValidationError(strVal, 0, VALUE_OUT_OF_RANGE);
				return true;
			}
			MoveCursor(numStartPos, isDecPos, true);
			return true;
		}
		#endregion

		#region handle deletes
		/// <summary>
		/// With no selection and the caret not on the separator, Delete selects the sign, or the
		/// characters up to and including the next digit. For example, "1,234" with the caret at 1
		/// deletes ",2", leaving 134 with the caret at 1. posChange moves the caret past the
		/// separator when the sole leading digit is deleted, as in "0.50". decPosChange keeps the
		/// caret before the separator when a selection ends on it.
		/// </summary>
		public bool DoDelete()
		{
			if(ReadOnly)
				return false;
			int selStart = SelectionStart;
			string currText = Text;
			bool isPriorDecPos = IsDec(currText, selStart);
			int numStartPos, posChange = 0, decPosChange = 0;
			bool selectLastChar = SelectionLength == 0;
			int selNumIndex = GetNumIndex(currText, selStart);
			bool signSelected = false;

			if (selectLastChar && !isPriorDecPos)
			{
				if (IsNegPos(currText, selStart))
				{
					SelectionStart = selStart;
					SelectionLength = NegSym.Length;
				}
				else
				{
					numStartPos = GetNextNumPos(currText, selStart);
					SelectionStart = selStart;
					SelectionLength = numStartPos - selStart;
					if (numStartPos == GetDecPos(currText) && selStart == GetNumPos(currText))
						posChange++;
				}
			}
			else	// at decimal post or selected > 1
				if(!selectLastChar && SelectionStart + SelectionLength == GetDecPos(currText))
					decPosChange++;
			//Handle minus sign in text box - take out of text
			if (_neg && IsNegSignSelected())
			{
				_neg = false;
				signSelected = true;
			}
			string tmp = UnFormat(DelSelection());		// Remove the string
			if(tmp.Length == 0)
				tmp = "0";
			string strVal = GetNumStr(tmp);
			if(InValidRange(strVal))
				FormatText(strVal);
			else
			{
				if(signSelected)
					_neg = !_neg;
				OnValidationError(strVal, 0, VALUE_OUT_OF_RANGE);
				return true;
			}

			// Position the cursor after the delete
			if (selectLastChar && isPriorDecPos != false)
				selStart = GetDecPos(Text) + 1;
			else
				selStart = GetNumPos(Text, selNumIndex + posChange) - decPosChange;
			// With the caret on the separator and nothing selected, nothing is deleted and the
			// caret just steps past the separator. Otherwise the caret returns to the same digit
			// index in the new text.
			this.ClearNSetSel(selStart);
			return true;
		}
		#endregion

		#region Minus Key handler
		/// <summary>
		/// Toggles the sign and keeps the caret at the same offset from the first digit, clamped to
		/// the digits. For example, "1,234" with the caret at 3 becomes "-1,234" with the caret at
		/// 4. Returns false only when ReadOnly or when negatives are disallowed.
		/// </summary>
		private bool DoMinus()
		{
			if(this.ReadOnly)
				return false;
			if(!this._allowNegative)
				return false;
			int priorCursorStart = SelectionStart;
			string priorText = Text;
			int numPosChange = priorCursorStart - GetNumPos(priorText);
			string strVal = GetNumStr(priorText);
			// GetNumStr prints any zero, such as "0.00", as "0".
			if (strVal == "0")
			{
				_negZero = true;
				return true;
			}
			_neg = !_neg;
			if(_neg != IsNegative(strVal))	// GetNumStr returns an unsigned #
				strVal = ChangeSign(strVal);
			if(InValidRange(strVal))
			{
				FormatText(strVal);
				int numStartPos = GetNumPos(Text);
				int lastNumPos = GetLastNumPos(Text);
				int newPos = numPosChange + numStartPos;
				if(newPos < numStartPos)
					newPos = numStartPos;
				if(newPos > lastNumPos)
					newPos = lastNumPos;
				this.ClearNSetSel(newPos);
			}
			else
			{
				_neg = !_neg;
				OnValidationError(strVal, 0, VALUE_OUT_OF_RANGE);
			}
			return true; 
		}
		#endregion

		#region Decimal Key handler
		/// <summary>
		/// Never inserts a separator; the key only moves the caret just past the existing one. The
		/// key is still consumed when the separator is missing or at index 0.
		/// </summary>
		private bool DoDecimal()
		{
			int decPos = GetDecPos(Text);
			if(decPos > 0)		// if < 0 decimal sep can't be added
			{					// if 0 then decimal is after numbers
				decPos++;
				this.ClearNSetSel(decPos);
			}
			return true;
		}
		#endregion

		#region Format text for display
		/// <summary>
		/// Strips the old percent symbol and the current Symbol, parses with the prior format's
		/// settings, and falls back to GetNumStr if that fails. Does nothing during initialization.
		/// </summary>
		private void FormatChanged(NumberFormatInfo priorFmt)
		{
			if(_initializing)
				return;
			decimal val = 0;
			string currText = base.Text;
			if(!string.IsNullOrEmpty(currText))
			{
				if(priorFmt.PercentSymbol.Length > 0)
					currText = currText.Replace(priorFmt.PercentSymbol, string.Empty);
				if(Symbol.Length > 0)
					currText = currText.Replace(Symbol, string.Empty);
				if(!decimal.TryParse(currText, NumberStyles.Currency, priorFmt, out val))
					val = Convert.ToDecimal(GetNumStr(currText));
			}
			FormatText(val.ToString());
		}

		private string FormatStr(string str)
		{
			decimal val = 0;
			if(!string.IsNullOrEmpty(str))
				val = GetDecimal(str);
			switch (_format)
			{
				case OldNBFormat.Currency:
					return string.Format(NumFmt, "{0:C}", val);
				case OldNBFormat.Rate:
					// The P format multiplies by 100, so the stored value is scaled down first; a
					// value of 12.5 displays as 12.50 followed by the percent symbol.
					return string.Format(NumFmt, "{0:P}", val * 0.01m);
				default:
					return string.Format(NumFmt, "{0:N}", val);
			}
		}

		private double GetDouble(string str)
		{
			double val;
			if(_format == OldNBFormat.Currency)
			{
				if(!double.TryParse(str, NumberStyles.Currency, _numFmt, out val))
					return 0;
			}
			else if(!double.TryParse(str, NumberStyles.Number, _numFmt, out val))
				return 0;
			return val;
		}
		
		private void FormatText(string val)
		{
			// _neg is reset from val on every redraw. The two preliminary writes happen with
			// _updating true and raise no events. Only the final write can raise TextChanged and
			// ValueChanged, and only if the caller was not already updating.
			bool updating = _updating;
			_neg = IsNegative(val);
			string strVal = FormatStr(val);
			_updating = true;
			base.Text = val;
			base.Text = "";
			_updating = updating;
			base.Text = strVal;
		}

		/// <summary>
		/// Get position to move the cursor to when moving left-right
		/// ignores empty positions.
		/// </summary>
		private int GetNextEditPos(int startPos, bool isDecPos, bool back)
		{
			string currText = Text;
			int strLen = currText.Length;
			if(strLen == 0)
				return 0;
			int numCount = Math.Max(startPos, 0);
			int decPos = GetDecPos(currText);
			// A caret on the separator stays put when moving back or when editing outside the
			// fraction. Otherwise it skips forward to the next digit, and one further place when
			// moving forward in the fraction.
			if(startPos == decPos && (back || isDecPos == false))
			{
				// We don't want to jump over the decimal point.
				return startPos;
			}
			while(numCount < strLen && !char.IsDigit(currText[numCount]))
				numCount++;
			if(isDecPos && !back)
				numCount++;
			return Math.Min(strLen, numCount);
		}

		/// <summary>
		/// Get an edit position before this position.
		/// </summary>
		private int GetPrevEditPos(int startPos)
		{
			// Steps back from startPos to a digit and moves one place further if it lands on the
			// separator; the result is never below 0.
			string currText = Text;
			int strLen = currText.Length;
			if(strLen == 0)
				return 0;
			if(startPos >= strLen)
				return strLen;
			int decPos = GetDecPos(currText);
			int numCount = Math.Min(startPos, strLen-1);
			for(; numCount > 0 && !char.IsDigit(currText[numCount]); numCount--);
			if(numCount == decPos)
				numCount--;
			return Math.Max(0, numCount);
		}

		/// <summary>
		/// Delete selection so we don't have to worry about replacing selection
		/// </summary>
		private string DelSelection()
		{
			// Returns the text with the selection removed but leaves Text unchanged. A selection
			// that spans the separator keeps one separator; for example, selecting "2.3" in
			// "12.34" gives "1.4". Selecting everything gives an empty string.
			string newText = Text;
			int selStart = SelectionStart;
			int selEnd = selStart + SelectionLength;
			if (selEnd > selStart)
			{
				int decPos = GetDecPos(newText);
				if(selEnd > decPos && decPos >= selStart)
				{
					if(selStart == 0 && newText.Length == selEnd)
						newText = string.Empty;
					else
						newText = newText.Substring(0, selStart)
							+ DecSep + newText.Substring(selEnd);
				}
				else
					newText = newText.Substring(0, selStart)
						+ newText.Substring(selEnd);
			}
			return newText;
		}

	///<summary>
	///Remove trailing chars if decimal portion is larger then what is needed for
	///rounding.
	///</summary>
	private string GetDecStr(string text)
	{
		// Cuts fraction digits beyond NumDecPlaces. With 2 places, "3.14159" becomes "3.14". Text
		// with no separator, or with the separator at index 0, is returned unchanged.
		int decPos, strLen;
		string tempStr;
		decPos = GetDecPos(text);
		string strVal = text;
		if(decPos > 0)
		{
			tempStr = text.Substring(decPos+1, text.Length - decPos - DecSep.Length);
			if(tempStr.Length > NumDecPlaces)
			{
				strLen = tempStr.Length - NumDecPlaces;
				strVal = text.Remove(text.Length - strLen, strLen);
			}
		}
		return strVal;
	}

		///<summary>
		///Return the number of leading '0's in the number string.
		///</summary>
		private int GetLeadingZeros(string currText)
		{
			// Counts zeros from the first digit until any other character. "0.05" gives 1, because
			// the separator stops the count. The loop is bounded by the control's TextLength, so
			// currText is expected to be the current Text.
			bool pastFirstDigit = false;
			int leadingZeros = 0;
			int textLen = this.TextLength;
			for(int i = 0; i < textLen; i++)
				if(char.IsDigit(currText[i]) || pastFirstDigit)
				{
					if(currText[i] != '0')
						break;
					leadingZeros++;
					pastFirstDigit = true;
				}
			return leadingZeros;
		}
		#endregion
	}
}
