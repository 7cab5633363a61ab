using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Core.UI
{
	public class NumberField : TextBox
	{
		bool _paste;
		double _amount;

		//
		// Allowable decimal places
		//   0 --> Integer
		//  -1 --> decmial places not restricted
		//   n --> n decimal digits displayed
		//
		private int _numIntegerPlaces = 8;
		private int _numDecimalPlaces = 2;

		private bool _allowNegative = true;
		private NumberFormatInfo _numberFormat = CultureInfo.CurrentCulture.NumberFormat;

		/// <summary>
		/// Creates a new NumberField object and attaches the event handlers
		/// for KeyDown, KeyPress and Validating
		/// </summary>
		public NumberField()
		{
			TextAlign = HorizontalAlignment.Right;
			KeyDown += new KeyEventHandler(NumberField_KeyDown);
			KeyPress += new KeyPressEventHandler(NumberField_KeyPress);
			Validating += new CancelEventHandler(NumberField_Validating);
		}

		/// <summary>
		/// Sets the value displayed in the control.
		/// </summary>
		public override string Text
		{
			set
			{
				base.Text = FormatField(value);
			}
		}

		/// <summary>
		/// Sets and returns the value in the control.
		/// </summary>
		public double Value
		{
			get 
			{
				// Typed input only sets Modified, so the amount is parsed lazily on first read and
				// then cached until the next edit.
				if (Modified)
				{
					ParseText(Text);
					Modified = false;
				}

				return _amount;
			}
			set 
			{
				_amount = value;
				base.Text = _amount.ToString();
			}
		}

		/// <summary>
		/// Sets and returns the number of integer digits allowed in the control.
		/// </summary>
		public int NumberIntegerPlaces
		{
			get
			{
				return _numIntegerPlaces;
			}
			set
			{
				_numIntegerPlaces = value;
			}
		}

		/// <summary>
		/// Sets and returns the number of decimal digits allowed in the control.
		/// </summary>
		public int NumberDecimalPlaces
		{
			get
			{
				return _numDecimalPlaces;
			}
			set
			{
				_numDecimalPlaces = value;
			}
		}

		/// <summary>
		/// Sets or returns wether the control accepts negative values.
		/// </summary>
		public bool AllowNegative
		{
			get
			{
				return _allowNegative;
			}
			set
			{
				_allowNegative = value;
			}
		}

		const int WM_PASTE = 0x0302;

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Returning without calling the base drops the paste, so an invalid clipboard text
				// never reaches the box.
				case WM_PASTE:
					if (IsPasteResultValid() == false)
					{
						return;
					}
					break;
			}

			base.WndProc(ref m);
		}

		private string FormatField(string text)
		{
			ParseText(text);
			return _amount.ToString();
		}

		private void ParseText(string text)
		{
			// On failure TryParse has already set _amount to 0; the assignment keeps that result
			// explicit.
			if (double.TryParse(text, out _amount) == false)
			{
				_amount = 0;
			}
		}

		private bool IsPasteResultValid()
		{
			IDataObject data;
			
			string newSubString;
			double newAmount;

			double postPasteValue;
			string postPasteString;

			try
			{
				data = Clipboard.GetDataObject();
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				return false;
			}


			if (data != null && data.GetDataPresent(DataFormats.Text))
			{
				//
				// Create the string that would result from a paste
				//

				//
				// The new sub string being pasted in
				//
				newSubString = (string)data.GetData(DataFormats.Text);

				//
				// Check if the sub string is valid
				//
				if (double.TryParse(newSubString, out newAmount) == false)
				{
					return false;
				}

				// The text after the paste is rebuilt by hand, replacing the selection with the
				// clipboard text, so the limits can be checked before the control changes.
				postPasteString = this.Text;
				//Remove the selected substring
				postPasteString = postPasteString.Remove(this.SelectionStart, this.SelectionLength);
				//Insert the new substring
				postPasteString = postPasteString.Insert(this.SelectionStart, newSubString);

				if (double.TryParse(postPasteString, out postPasteValue) == false)
				{
					return false;
				}

				if ((_allowNegative == false) && (postPasteValue < 0))
				{
					return false;
				}

				//
				// Test for number of integer places
				//
				if (_numIntegerPlaces >= 0)
				{
					// Math.Floor of a negative value rounds away from zero, so -12.5 becomes -13
					// and is checked as 2 integer digits.
					if (Math.Abs(Math.Floor(postPasteValue)).ToString().Length > _numIntegerPlaces)
					{
						return false;
					}
				}

				//
				// Test for number of decimal places
				//
				if (_numDecimalPlaces >= 0)
				{
					// The parsed value is formatted again, so trailing zeros are dropped: pasting
					// "1.500" with 2 places is accepted because it reads as "1.5".
					int pointIndex = postPasteValue.ToString().IndexOf(_numberFormat.NumberDecimalSeparator);
					if (pointIndex > -1)
					{
						if ((postPasteValue.ToString().Length - pointIndex - 1) > _numDecimalPlaces)
						{
							return false;
						}
					}
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Event handler for the KeyDown event.  Checks the for CntrV keypress
		/// and sets the control to 'paste' mode.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NumberField_KeyDown(object sender, KeyEventArgs e)
		{
			_paste = false;

			// Only Ctrl+V is caught here; pastes from the context menu or Shift+Insert arrive as
			// WM_PASTE in WndProc.
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
			{
				_paste = true;
			}
		}

		/// <summary>
		/// Event handler for the KeyPress event.  First, it handles all the control syles
		/// Second, it handles the paste sequence if in paste mode.
		/// Thrid, it acts as a filter on the normal and shift keys.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NumberField_KeyPress(object sender, KeyPressEventArgs e)
		{
			//
			// This handles all the non-character key presses (backspace, delete, tab,...)
			// If _paste == true then this was set by OnKeyDown and we need to ensure the
			// a paster would be valid.  If not reject it.  All the normal control keys are 
			// passed forward.
			//
			if (char.IsControl(e.KeyChar) == true)
			{
				// Ctrl+V also produces a control character in KeyPress, so the flag from KeyDown
				// is what tells a paste apart from backspace or tab.
				if (_paste == true)
				{
					if (IsPasteResultValid() == false)
					{
						e.Handled = true;
						return;
					}
				}
				return;
			}

			//
			// We're going to check for a valid character.  Only digits, negative-sign
			//  & decimal-positin are allowed.  If we alow for a negative there is only
			//  one location for it (first).  Once we pass the validity check we check
			//  if the new number is out of bounds --> we reject it if it is.
			//

			if (char.IsDigit(e.KeyChar) == true)
			{
				//
				// Anything goes if the box is empty
				//
				if (Text.Length == 0)
				{                    
					return;
				}


                // Typing over a whole selection replaces everything, so the digit limits of the
                // current text do not apply.
                if(SelectionLength == Text.Length)
                {
                    return;
                }

				//
				// Do not accept any new characters if they are at or before the negative sign
				//
				int negativePosition = Text.IndexOf(_numberFormat.NegativeSign);
				// A caret at or before the minus sign would put a digit in front of it; a leading
				// minus means typing starts only after it.
				if ((negativePosition != -1) && (SelectionStart <= (negativePosition)))
				{
					e.Handled = true;
					return;
				}

				//
				// Do not accept any value that would place the number outside of our decimal digit rules
				//
				int decimalPosition = Text.IndexOf(_numberFormat.NumberDecimalSeparator);
				if ((decimalPosition != -1) &&
					(SelectionStart > decimalPosition) &&
					((Text.Length - decimalPosition) > _numDecimalPlaces) &&
					(_numDecimalPlaces != -1))
				{
					e.Handled = true;
					return;
				}


				//
				// Do not accept any value that would place the number outside of our intger digit rules
				//
				if ((SelectionStart <= decimalPosition) || (decimalPosition == -1))
				{
					//Figure out our end value
					if (decimalPosition == -1)
					{
						decimalPosition = Text.Length;
					}

					//figure out # of integer digits
					int numberIntegerDigits = decimalPosition - negativePosition - 1;

					//check value up against our filter
					if ((_numIntegerPlaces > -1) && (numberIntegerDigits >= _numIntegerPlaces))
					{
						e.Handled = true;
					}
				}

				return;
			}

			//
			// Now filter on special value.  For now this is only the decimal and negative sign
			//

			//
			// Wait! Is it a Negative Sign? Only a negative sign at the first position is acceptable
			//
			if ((e.KeyChar == _numberFormat.NegativeSign[0]) && (SelectionStart == 0) && (_allowNegative == true))
			{
				//
				// Accept it unless the number is already negative and its sign is not being replaced
				//
				if ((Text.Length == 0) || (Text[0] != _numberFormat.NegativeSign[0]) || (SelectionLength > 1))
				{
					return;
				}
			}

			//
			// The only other key allowed is the decimal separator, and only if there is none yet
			// or the selection replaces the current one.  No decimals allowed if _numDecimalPlaces == 0
			//
			if ((e.KeyChar == _numberFormat.NumberDecimalSeparator[0]) && (_numDecimalPlaces != 0))
			{
				if (Text.Length == 0)
				{
					return;
				}

				//get the location of the decimal
				int decimalPosition = Text.IndexOf(_numberFormat.NumberDecimalSeparator);

				//no current decimal value to concerned with
				if (decimalPosition == -1)
				{
					return;
				}

				//we're surrounding the current value
				if ((SelectionStart <= decimalPosition) && ((SelectionStart + SelectionLength) > decimalPosition))
				{
					return;
				}
			}

			e.Handled = true;
		}

		private void NumberField_Validating(object sender, CancelEventArgs e)
		{
			// Assigning Text runs FormatField, so leaving the box rewrites it in the number's
			// default format, and text that cannot be parsed turns into 0.
			Text = Text;
		}
	}
}
