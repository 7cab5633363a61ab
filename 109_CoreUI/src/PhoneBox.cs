using System;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Data;

namespace Core.UI
{
	/// <summary>
	/// Safety-control that forces the user to conform to phone format
	/// </summary>
	public class PhoneBox : TextBox
	{
		// Template length 14, "(" at 0, ")" at 4, " " at 5, "-" at 9
		private static readonly string _emptyPhone = new string(' ', 10);
		private static readonly string _openParen = new string('(', 1);
		private static readonly string _closeParen = new string(')', 1);
		private static readonly string _dash = new string('-', 1);
		private const char		OPEN_PAREN = '(';			// Constant value of "("
		private const char		CLOSE_PAREN = ')';			// Constant value of ")"
		private const char		DASH = '-';					// Constant value of "-"
		private const char		BLANK_CHAR = ' ';			// Used when backspacing or creating initial black string
		private const int		MAX_NUMBER_FIELD_CHARS = 14;// Max number of characters across all fields
		// Position to help constrain field modification
		private const int		OPEN_PAREN_POS = 0;			// Position of "("
		private const int		CLOSE_PAREN_POS = 4;		// Position of ")"
		private const int		AFTER_PAREN_BLANK_POS = 5;	// Position of " " after ")"
		private const int		DASH_POS = 9;				// Position of "-"
		// Field lengths to help in navigation
		private const int		AREA_CODE_LENGTH = 3;
		private const int		PREFIX_LENGTH = 3;
		private const int		POSTFIX_LENGTH = 4;
		private const int		MAX_NUMBER_CHARS = 10;		// Max number of 0-9 digits to support

		private bool _backspacing;
		private bool _cutting;

		private MenuItem _miUndo;
		private MenuItem _miCut;
		private MenuItem _miCopy;
		private MenuItem _miPaste;
		private MenuItem _miDelete;
		private MenuItem _miSelectAll;
		private ContextMenu _contextMenu;

		#region Constructors
		public PhoneBox() : base()
		{
			InitializeComponent();

			_miUndo = new MenuItem(RS.CUI_UNDO, _miUndo_Click);
			_miCut = new MenuItem(RS.CUI_CUT, _miCut_Click);
			_miCopy = new MenuItem(RS.CUI_COPY, _miCopy_Click);
			_miPaste = new MenuItem(RS.CUI_PASTE, _miPaste_Click);
			_miDelete = new MenuItem(RS.CUI_DELETE, _miDelete_Click);
			_miSelectAll = new MenuItem(RS.CUI_SELECT_ALL, _miSelectAll_Click);
			_contextMenu.MenuItems.Add(_miUndo);
			_contextMenu.MenuItems.Add("-");
			_contextMenu.MenuItems.AddRange(new MenuItem[] { _miCut, _miCopy, _miPaste, _miDelete});
			_contextMenu.MenuItems.Add("-");
			_contextMenu.MenuItems.Add(_miSelectAll);

			Click += _phone_Click;
			PhoneUnformatted = null;
			MaxLength = MAX_NUMBER_FIELD_CHARS;
		}

		private void InitializeComponent()
		{
			_contextMenu = new ContextMenu();
			_contextMenu.Popup += _contextMenu_Popup;
			ContextMenu = _contextMenu;
		}
		#endregion

		#region Properties
		public string PhoneUnformatted
		{
			get { return GetAreaCode() + GetPrefix() + GetPostFix(); }
			set
			{
				string areaCode, prefix, postfix;

				SeparateNumber(value, out areaCode, out prefix, out postfix);
				// The result always follows the 14-character template because SeparateNumber pads
				// or cuts to exactly 10 characters.
				Text = OPEN_PAREN + areaCode + CLOSE_PAREN + BLANK_CHAR + prefix + DASH + postfix;
			}
		}

		public override string Text
		{
			// A null string or one that is not 14 characters long is rebuilt through the template.
			// A 14-character string is stored unchecked, and the Get* substrings expect that layout.
			set
			{
				// If value is not template length, format it as a phone, otherwise assume formatted
				if ((value == null) || (value.Length != MAX_NUMBER_FIELD_CHARS))
					PhoneUnformatted = value;
				else
					base.Text = value;
			}
		}
		#endregion

		#region Legacy Number Methods
		private static void SeparateNumber(string number, out string areaCode, out string prefix, out string postfix)
		{
			// Null or all-blank input becomes 10 blanks. The space after ")" in a formatted number
			// is removed together with the separators.
			if ((number == null) || (number.Trim().Length == 0))
				number = _emptyPhone;
			else
			{
				number = number.Replace(_openParen, string.Empty);
				number = number.Replace(_closeParen + BLANK_CHAR, string.Empty);
				number = number.Replace(_closeParen, string.Empty);
				number = number.Replace(_dash, string.Empty);
			}

			// Make sure formattedNumber is the right length for below substring calls
			int actualNumberLen = number.Length;
			// Long input keeps its first 10 characters and short input is padded on the left. For
			// example, "5551234" becomes "   5551234", with the area code blank.
			if (actualNumberLen > MAX_NUMBER_CHARS)
				number = number.Substring(0, MAX_NUMBER_CHARS);
			else if (actualNumberLen < MAX_NUMBER_CHARS)
				number = number.PadLeft(MAX_NUMBER_CHARS, BLANK_CHAR);
			areaCode = number.Substring(0, AREA_CODE_LENGTH);
			prefix = number.Substring(AREA_CODE_LENGTH, PREFIX_LENGTH);
			postfix = number.Substring(AREA_CODE_LENGTH + PREFIX_LENGTH);
		}

		private string GetAreaCode()
		{
			// Each field is read at fixed offsets: area code 1-3, prefix 6-8, postfix 10-13.
			return Text.Length == 0 ? new string(BLANK_CHAR, AREA_CODE_LENGTH) : Text.Substring(OPEN_PAREN_POS + 1, AREA_CODE_LENGTH);
		}

		private string GetPrefix()
		{
			return Text.Length == 0 ? new string(BLANK_CHAR, PREFIX_LENGTH) : Text.Substring(AFTER_PAREN_BLANK_POS + 1, PREFIX_LENGTH);
		}

		private string GetPostFix()
		{
			return Text.Length == 0 ? new string(BLANK_CHAR, POSTFIX_LENGTH) : Text.Substring(DASH_POS + 1);
		}
		#endregion

		#region Mandatory phone formatting helpers
		private void PasteText(string pasteText)
		{
			// This is called when the text has already been parsed and stripped
			// of any unwanted characters

			// If there was a selection, delete it first except for Undo action.
			if (SelectionLength > 0)
				DoDelete();

			// Each pasted character takes the next digit slot, stepping over the separators;
			// anything past position 13 is dropped.
			int start = SelectionStart;
			int count = pasteText.Length;
			for (int i = 0; i < count; i++)
			{
				switch (start)
				{
					case OPEN_PAREN_POS:
					case CLOSE_PAREN_POS:
					case AFTER_PAREN_BLANK_POS:
					case DASH_POS:
						// From the close paren the cursor steps two places, over both ")" and the
						// blank after it.
						if (start == CLOSE_PAREN_POS)
							start++;
						start++;
						break;
				}
				if (start >= MAX_NUMBER_FIELD_CHARS)
					break;

				// Replace the character in the current position
				ChangeNumberChar(start, pasteText[i]);
				start++;
			}

			// Set our current position after the delete
			SelectionStart = start;

			// Make sure we aren't on a formatting character
			SetSelectionStartAndLength();
		}
		private void DoDelete()
		{
			// The cursor steps off a separator first, so a delete never blanks a template
			// character.
			int currentCursorLoc = SelectionStart;

			// Don't backspace right past any defaults, just overwrite them with a space
			// Rather than selection start and end, only maintain start on delete
			switch (currentCursorLoc)
			{
				case OPEN_PAREN_POS:
				case CLOSE_PAREN_POS:
				case AFTER_PAREN_BLANK_POS:
				case DASH_POS:
					// Skip past any Close Paren if hit
					if (currentCursorLoc == CLOSE_PAREN_POS)
						currentCursorLoc++;
					currentCursorLoc++;
					break;
			}

			// With no selection it blanks the first non-blank digit at or after the cursor and
			// stops there. With a selection it blanks every digit slot in the range.
			int cursor = (SelectionLength == 0) ? currentCursorLoc : SelectionStart;
			bool deletingSelf = SelectionLength == 0;
			int endIndex = deletingSelf ? MAX_NUMBER_FIELD_CHARS : (cursor + SelectionLength);
			for (; cursor < endIndex && cursor < MAX_NUMBER_FIELD_CHARS; ++cursor)
			{
				switch (cursor)
				{
					// If there are any deliniators just skip past them
					case OPEN_PAREN_POS:
						continue;
					case CLOSE_PAREN_POS:
						continue;
					case AFTER_PAREN_BLANK_POS:
						continue;
					case DASH_POS:
						continue;
				}
				// This handles the backspace behavior, so if we've found the location
				// where the previous number is, stop processing
				if (deletingSelf && Text[cursor] != BLANK_CHAR)
				{
					ChangeNumberChar(cursor, BLANK_CHAR);
					currentCursorLoc = cursor;
					break;
				}
				else
				{
					// Only if we deleted a selection should it be deleted
					ChangeNumberChar(cursor, BLANK_CHAR);
				}
			}

			// Set our current position after the delete
			SelectionStart = currentCursorLoc;
			SelectionLength = 0;
		}

		private void ChangeNumberChar(int index, char newChar)
		{
			// Rewrites the whole Text through the override, so each change replaces the string.
			Text = Text.Substring(0, index) + newChar + Text.Substring(index + 1);
		}

		private void SetSelectionStartAndLength()
		{
			// True indicates go forward unless already there
			SetSelectionStartAndLength(true);
		}

		/// <summary>
		/// With no selection the cursor leaves a separator in the given direction, never landing on
		/// position 0, and then one character is selected so that typing overwrites it. A selection
		/// that is already there is left untouched.
		/// </summary>
		private void SetSelectionStartAndLength(bool forward)
		{
			if (SelectionLength == 0)
			{
				int oldStart = SelectionStart;
				switch (oldStart)
				{
					case OPEN_PAREN_POS:
					case CLOSE_PAREN_POS:
					case AFTER_PAREN_BLANK_POS:
					case DASH_POS:
					{
						// Get correct start position
						if (forward && oldStart == CLOSE_PAREN_POS)
							oldStart++;
						else if (!forward && oldStart == AFTER_PAREN_BLANK_POS)
							oldStart--;
						oldStart += forward ? 1 : -1;

						// Leave it at least one forward
						if (oldStart <= 0)
							oldStart = 1;
						// Moving back from the blank after ")" steps two places, onto the last
						// digit of the area code.
						SelectionStart = oldStart;
						break;
					}
				}

				SelectionLength = 1;
			}
		}
		#endregion

		#region Overridden methods
		protected override void InitLayout()
		{
			base.InitLayout();
			PhoneUnformatted = PhoneUnformatted;
		}

		private static bool IsPasteValid()
		{
			// Check to see if their is anything to paste
			IDataObject data;
			try
			{
				data = Clipboard.GetDataObject();
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				return false;
			}
			if (data == null)
				return false;

			if (data.GetDataPresent(typeof(string)))
			{
				// Only digits and blanks are accepted after unformatting, so paste is refused if
				// anything else remains.
				string dataString = PhoneFormatting.GetPhoneUnformatted(PhoneFormats.Null, (string)data.GetData(typeof(string)));
				bool valid = true;
				foreach (char c in dataString)
				{
					if (!Char.IsDigit(c) && (c != BLANK_CHAR))
					{
						valid = false;
						break;
					}
				}
				return valid;
			}
			else
				return false;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Always mark it as handled because the control is so specialized
			e.Handled = true;
			if (ReadOnly)
				return;

			int currentCursorLoc = SelectionStart;
			int selectionLength = SelectionLength;

			// If any control characters were pressed, it might need to be handled
			if (Char.IsControl(e.KeyChar))
			{
				// Backspace and cut arrive here as control characters; the flags are set in
				// OnKeyDown and cleared in OnKeyUp.
				if (_backspacing || _cutting)
				{
					// Parse highlighted characters b4 orig positions
					if (selectionLength > 0)
					{
						int cursor = currentCursorLoc;
						DoDelete();
						if (_cutting)
						{
							SelectionStart = cursor;
							SelectionLength = 0;
						}
						else
						{
							// After a backspace over a selection, the cursor steps back one place
							// and then retreats off a separator.
							if (cursor > 0)
								cursor--;
							// Position based on where it backspaced to from highlighted chars using DoDelete code
							SelectionStart = cursor;
							SelectionLength = 0;
							SetSelectionStartAndLength(false);
						}
					}
					else if (_backspacing && (currentCursorLoc > 0))
					{
						// Backspace was pressed, so remove the previous number
						currentCursorLoc--;
						switch (currentCursorLoc)
						{
							case OPEN_PAREN_POS:
							case CLOSE_PAREN_POS:
							case AFTER_PAREN_BLANK_POS:
							case DASH_POS:
								// Backspace onto the blank after ")" skips back two places, past
								// ")" as well.
								if (currentCursorLoc == AFTER_PAREN_BLANK_POS)
									currentCursorLoc--;
								currentCursorLoc--;
								break;
						}

						// Only change the char if we're within bounds
						if (currentCursorLoc > 0)
						{
							// Setting the char below past MAX breaks the phone control
							ChangeNumberChar(currentCursorLoc, BLANK_CHAR);
						}
						else
							currentCursorLoc = 1;

						SelectionStart = currentCursorLoc;
						SetSelectionStartAndLength();
					}
				}
				// Unset cutting (not connected to effect code, just safety)
				_cutting = false;
			}
			if (Char.IsDigit(e.KeyChar) || e.KeyChar == BLANK_CHAR)
			{
				// End of text being overwritten/replaced if any
				int endOfSelection = currentCursorLoc + selectionLength;

				// A OnKeyDown will delete selected text in theory
				// (Notifications are done to Control.TextChanged() to update!)

				// Just add it to the current position
				switch (currentCursorLoc)
				{
					case OPEN_PAREN_POS:
					case CLOSE_PAREN_POS:
					case AFTER_PAREN_BLANK_POS:
					case DASH_POS:
						// Skip close paren if on it, else the open paren but make sure is advanced
						if (currentCursorLoc == CLOSE_PAREN_POS)
							currentCursorLoc++;
						currentCursorLoc++;
						break;
				}
				if (currentCursorLoc < MAX_NUMBER_FIELD_CHARS)
				{
					ChangeNumberChar(currentCursorLoc, e.KeyChar);
					int start = ++currentCursorLoc;

					// If there was some selected text to replace, don't advanced too
					// far, take into account any new formatting chars
					if (selectionLength > 1)
					{
						// Typing over a selection blanks the remaining digit slots of the
						// selection, keeping the separators.
						for (; start < endOfSelection; start++)
						{
							switch (start)
							{
								// If there are any deliniators just skip past them and don't count
								case OPEN_PAREN_POS:
									continue;
								case CLOSE_PAREN_POS:
									continue;
								case AFTER_PAREN_BLANK_POS:
									continue;
								case DASH_POS:
									continue;
							}
							ChangeNumberChar(start, BLANK_CHAR);
						}
					}
					else
					{
						switch (currentCursorLoc)
						{
							case OPEN_PAREN_POS:
							case CLOSE_PAREN_POS:
							case AFTER_PAREN_BLANK_POS:
							case DASH_POS:
								if (currentCursorLoc == CLOSE_PAREN_POS)
									currentCursorLoc++;
								currentCursorLoc++;
								break;
						}
					}
					// Set our new current cursor
					SelectionStart = currentCursorLoc;
					SelectionLength = 0;

					SetSelectionStartAndLength();
				}
			}

			base.OnKeyPress(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (ReadOnly)
			{
				e.Handled = true;
				return;
			}
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
				DoDelete();
			}
			else if (e.KeyCode == Keys.Back)
			{
				_backspacing = true;
			}
			else if (e.KeyCode == Keys.Home)
			{
				if (!e.Shift)
				{
					SelectionStart = 0;
					SelectionLength = 0;
					SetSelectionStartAndLength();
					e.Handled = true;
				}
			}
			else if (!e.Shift && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left))
			{
				bool forward = e.KeyCode == Keys.Down || e.KeyCode == Keys.Right;
				// Arrow keys move one place and stay within 0..14, then step off a separator in
				// the direction of travel.
				if ((forward && SelectionStart != MAX_NUMBER_FIELD_CHARS) || (!forward && SelectionStart != 0))
					SelectionStart += forward ? 1 : -1;
				SelectionLength = 0;
				SetSelectionStartAndLength(forward);
				e.Handled = true;
			}
			if (e.Control)
			{
				if (e.KeyCode == Keys.V)
				{
					// Use the unformatted method to ignore any weird formatting
					if (IsPasteValid())
					{
						try
						{
							IDataObject data = Clipboard.GetDataObject();
							PasteText(PhoneFormatting.GetPhoneUnformatted(PhoneFormats.Null,
										(string)data.GetData(typeof(string))));
						}
						catch (System.Runtime.InteropServices.ExternalException)
						{
						}
					}
					// Ctrl+V is always handled so that the base paste cannot insert unformatted
					// text.
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.X || e.KeyCode == Keys.C)
				{
					// Only the clipboard copy happens here; the blanking for a cut happens in
					// OnKeyPress through _cutting.
					_cutting = e.KeyCode == Keys.X;
					Copy();
				}
			}

			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Unset any key-state vars
			_backspacing = false;
			_cutting = false;

			base.OnKeyUp(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Parent handles any focus action
			base.OnMouseUp(e);

			// Make sure the phone is fixed up in case a weird place is selected
			if (PhoneUnformatted.Trim().Length == 0)
			{
				SelectionStart = 0;
				SelectionLength = 0;
			}

			// Save the select position for the OnEnter() call
			SetSelectionStartAndLength();
		}

		protected override void OnEnter(EventArgs e)
		{
			// Parent handles any focus action
			base.OnEnter(e);

			// Hilite the proper characters
			SetSelectionStartAndLength();
		}

		private void _contextMenu_Popup(object sender, EventArgs e)
		{
			_miUndo.Enabled = CanUndo;
			// Only selection length is checked, so Cut and Delete stay enabled when only
			// separators are selected.
			_miCut.Enabled = _miCopy.Enabled = _miDelete.Enabled = SelectionLength > 0;
			_miPaste.Enabled = IsPasteValid();
			_miSelectAll.Enabled = SelectionLength != Text.Length;
		}
		private void _miUndo_Click(object sender, EventArgs e)
		{
			Undo();
		}
		private void _miCut_Click(object sender, EventArgs e)
		{
			Copy();
			DoDelete();
		}
		private void _miCopy_Click(object sender, EventArgs e)
		{
			Copy();
		}
		private void _miPaste_Click(object sender, EventArgs e)
		{
			// Use the unformatted method to ignore any weird formatting
			try
            {
                IDataObject data = Clipboard.GetDataObject();
                if (data != null)
                {
                    PasteText(PhoneFormatting.GetPhoneUnformatted(PhoneFormats.Null,
                                (string)data.GetData(typeof(string))));
                }
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
            }
		}
		private void _miDelete_Click(object sender, EventArgs e)
		{
			DoDelete();
		}
		private void _miSelectAll_Click(object sender, EventArgs e)
		{
			SelectAll();
		}
		private void _phone_Click(object sender, EventArgs e)
		{
			// A click with nothing or a single blank selected moves the caret to the first blank
			// that is not the one after ")". In an empty template that is position 1.
			if (string.IsNullOrEmpty(SelectedText) || (SelectedText == " "))
			{
				for ( int i = 0; i < Text.Length; ++i )
				{
					if ( Text[ i ] == ' ' )
					{
						if ( i == 0 || Text[ i - 1 ] != ')' )
						{
							SelectionStart = i;
							break;
						}
					}
				}
				SelectionLength = 0;
			}
		}
		#endregion
	}
}
