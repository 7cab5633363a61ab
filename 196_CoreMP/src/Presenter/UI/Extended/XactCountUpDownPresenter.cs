/*
 * Edits a plain, currency or percent number in a text box. ParseText strips the currency symbol,
 * group separators and whitespace, cuts extra fraction digits and parses with the model's
 * FormatInfo; FormatText rounds the value and writes it in the chosen format. ValidateText and
 * MeetsConstraints check typed text for separator counts, decimal places and the Minimum..Maximum
 * range. IncrementStart and the delete pre-handler work out where the caret goes once the text is
 * reformatted. DecimalPlacesToShow reads and writes the digit counts in FormatInfo, so one setting
 * drives rounding, truncation and display.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Core.MP.Model.UI.Extended;
using Core.Sys;

namespace Core.MP.Presenter.UI.Extended
{
	public class XactCountUpDownPresenter : XactNumberUpDownBasePresenter<XactCountUpDownModel>
	{
		public XactCountUpDownPresenter()
			: base(new XactCountUpDownModel())
		{
			// Turns on the range and decimal-place check in ValidateText by default.
			ConstrainInputRealTime = true;
		}

		protected override double ConstrainIncrement(double inc)
		{
			// Rounding to the shown places makes each scroll step, and Constrain, land on a value
			// the display can show; with 2 places 0.256 becomes 0.26.
			return Math.Round(inc, DecimalPlacesToShow);
		}

		public override double ParseText([CanBeNull] string text, double value)
		{
			// With 2 places, "$1,234.567" loses its symbol and group separator to give "1234.567",
			// then is cut to "1234.56" before parsing.
			string unformatted = UnFormatText(text ?? string.Empty);

			if(string.IsNullOrEmpty(unformatted))
			{
				// Empty input, or input made only of formatting characters, counts as zero rather
				// than as a parse failure.
				return Constrain(0);
			}
			
			double val;
			if(double.TryParse(unformatted, NumberStyles.Any, _model.FormatInfo, out val) == false)
			{
				// On failure the caller's fallback comes back unchanged; MeetsConstraints passes
				// NaN here to detect failure, and IncrementStart passes double.MinValue.
				return value;
			}

			// A successful parse is neither rounded nor range-checked here.
			return val;
		}

		public bool TwoOrMoreDecimalPlaces(string text)
		{
			// Returns true when the separator appears two or more times in text; it is escaped so
			// that '.' is not treated as a wildcard.
			return ContainsOnlyOne(text, Regex.Escape(_model.DecimalSeparator)) == false;
		}

		/// <summary>
		/// This is a measure to protect against entering decimal 
		/// separators into number textboxes more than once.
		/// </summary>
		public static bool ContainsOnlyOne([NotNull] string text, [NotNull] string pattern)
		{
			// Each pattern character is wrapped in a class, so the regex matches any two separator
			// characters with anything between them; no match means zero or one occurrence, and
			// both cases return true.
			string combined_pattern = string.Format("[{0}].*[{0}]", pattern);
			Match m = Regex.Match(text, combined_pattern);
			return (m.Success == false);
		}

		/// <summary>
		/// This version accommodates both of the separator characters: the currency symbol and the group separator.
		/// If the group separator character equals a space (' '), then it is replaced with the "whitespace character"
		/// \s. This is especially important for the French culture, although the same issues can arise with Chinese.
		/// </summary>
		[NotNull]
		private string UnFormatText([NotNull] string newString)
		{
			// Unformats New String
			string pattern = string.Format("[{0}{1}\\s]", _model.Symbol, _model.GroupSeparator);
			// Symbol and group separator sit inside one character class, and \s also removes
			// spaces used as group separators.
			var s1 = Regex.Replace(newString, pattern, String.Empty);

			int decimal_places = DecimalPlacesToShow;

			int dec_pos = s1.IndexOf(DecimalSeparator, StringComparison.Ordinal);
			// Fraction digits beyond DecimalPlacesToShow are cut, not rounded: in "1234.567" the
			// separator is at 4, so with 2 places max_length is 7 and the text becomes "1234.56".
			// Without a separator dec_pos is -1 and no cut is made.
			int max_length = dec_pos + decimal_places + 1;

			if(dec_pos >= 0 && s1.Length > max_length)
			{
				s1 = s1.Substring(0, max_length);
			}

			return s1;
		}

		[NotNull]
		public override string FormatText(double value)
		{
			value = Constrain(value);

			string ret_val;

			switch(_model.Format)
			{
				case NumberBoxFormat.Number:
					ret_val = String.Format(_model.FormatInfo, "{0:N}", value);
					break;

				case NumberBoxFormat.Currency:
					ret_val = String.Format(_model.FormatInfo, "{0:C}", value);
					break;

				case NumberBoxFormat.Rate:
					// The P specifier multiplies by 100, so the value is scaled down first; a
					// stored 12.5 shows as 12.5 percent, not 1250.
					ret_val = String.Format(_model.FormatInfo, "{0:P}", (value * 0.01));
					break;

				default:
					ret_val = String.Format(_model.FormatInfo, "{0:N}", value);
					break;
			}

			return ret_val;
		}

		public bool ValidateText([NotNull] string text)
		{
			// ValidCharactersCheck takes care of > 1 currency symbols and > 1 group symbols.

			if(string.IsNullOrEmpty(_model.DecimalSeparator) == false)
			{
				// Text is refused when it has two or more decimal separators or, if a symbol is
				// set, two or more symbols; otherwise it passes unless real-time constraining is
				// on. With no decimal separator defined, every text passes.
				if(Regex.Matches(text, Regex.Escape(_model.DecimalSeparator)).Count < 2
					&& (string.IsNullOrEmpty(_model.Symbol) || Regex.Matches(text, Regex.Escape(_model.Symbol)).Count < 2))
				{
					return ConstrainInputRealTime == false || MeetsConstraints(text); 
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Constrains the value to increments determined by the number format:
		/// decimal places... etc.
		/// </summary>
		public override double Constrain(double value)
		{
			// Only rounds to the shown decimal places; it does not clamp to Minimum and Maximum,
			// and in this class the range is checked only in MeetsConstraints.
			return ConstrainIncrement(value);
		}

		protected bool MeetsConstraints(string text)
		{
			string s = UnFormatText(text);

			string[] s2 = s.Split(new string[] { DecimalSeparator }, 2, StringSplitOptions.None);

			if(s2.Length > 1 && DecimalPlacesToShow < s2[1].Length)
			{
				return false;
			}

			// Empty text counts as 0, so it passes only if 0 is within range; the NaN fallback
			// marks text that cannot be parsed. Both bounds are inclusive.
			double value = s.Length > 0 ? ParseText(s, Double.NaN) : 0;

			if(double.IsNaN(value))
			{
				return false;
			}

			return value <= Maximum && value >= Minimum;
		}

		#region Properties

		/// <summary>
		/// The decimal separation symbol, whether '.' or ','
		/// </summary>
		public string DecimalSeparator
		{
			get { return _model.DecimalSeparator; }
		}
		
		public string GroupSeparator
		{
			get { return _model.GroupSeparator; }
		}

		#endregion

		#region IncrementStart...

		public void DeletePreHandler(bool isDelete, TextBoxData currentTextData)
		{
			DeleteAtDecimalPreHandler(isDelete, currentTextData);
		}

		private void DeleteAtDecimalPreHandler(bool isDelete, TextBoxData currentTextData)
		{
			string text = currentTextData.Text;

			// For backspace the character that is removed sits one place left of the caret, so
			// start is moved back by one before it is compared with the separator index.
			int sep = text.IndexOf(DecimalSeparator, StringComparison.Ordinal);

			int start = currentTextData.Start;

			if(isDelete == false)
			{
				start -= 1;
			}

			// With no selection, when the key would hit the decimal separator, the caret moves to
			// the far side of it: in "12.34", Delete at 2 gives Start 3, and Backspace at 3 gives
			// Start 2. The new position is clamped to 0..length.
			if(start == sep && currentTextData.Length == 0)
			{
				currentTextData.Start = isDelete ? start + 1 : start;

				int length = text.Length;
				if(length < currentTextData.Start)
				{
					currentTextData.Start = length;
				}
				else if(currentTextData.Start < 0)
				{
					currentTextData.Start = 0;
				}
			}
		}

		public int IncrementStart(int start, string incomingText, string updatedFormattedText)
		{
			// The incoming value is used only to check whether the formatted text equals a fresh
			// format of what was typed.
			double incomingValue = ParseText(incomingText, double.MinValue);

			int decSepSpot = updatedFormattedText.IndexOf(DecimalSeparator, StringComparison.Ordinal);

			// With no digit before the separator, the caret goes to the ones place of the
			// formatted text.
			if(HasWholePart(incomingText) == false)
			{
				return GetOnesPlaces(decSepSpot, updatedFormattedText);
			}

			string currencySymbol = string.Empty;
			switch(_model.Format)
			{
				case NumberBoxFormat.Currency:
					currencySymbol = _model.FormatInfo.CurrencySymbol;
					break;
				case NumberBoxFormat.Rate:
					currencySymbol = _model.FormatInfo.PercentSymbol;
					break;
			}

			// If we're at the end of a number, return the end of number after formatting.
			if(start == incomingText.Length && updatedFormattedText == FormatText(incomingValue))
			{
				// The caret keeps its offset after the separator: typing "1234.5" that is
				// formatted as "1,234.50" gives 5 + ".5".Length = 7, just after the 5.
				int incDecSepSpot = incomingText.IndexOf(DecimalSeparator, StringComparison.Ordinal);

				if(incDecSepSpot < 0)
				{
					return GetOnesPlaces(decSepSpot, updatedFormattedText);
				}

				if(decSepSpot >= 0)
				{
					var afterDec = incomingText.Substring(incDecSepSpot);

					return decSepSpot + afterDec.Length;
				}

				return updatedFormattedText.Length;
			}

			// Break strings up into chunks between separator characters.
			string groupSep = GroupSeparator;
			int endIndex = incomingText.Length;
			if(start > endIndex)
			{
				return endIndex;
			}

			// The number of group chunks on each side is counted before separators are stripped,
			// and is used later to shift the caret.
			string[] incomingGroupCounter = incomingText.Split(new[] { groupSep }, StringSplitOptions.None);
			string[] updatedGroupCounter = updatedFormattedText.Split(new[] { groupSep }, StringSplitOptions.None);

			// Chop off annoying elements that we know will no longer be included.
			string incomingListTrunc = incomingText;
			if(string.IsNullOrEmpty(currencySymbol) == false)
			{
				incomingListTrunc = incomingListTrunc.Replace(currencySymbol, string.Empty);
				updatedFormattedText = updatedFormattedText.Replace(currencySymbol, string.Empty);
			}
			if(string.IsNullOrEmpty(groupSep) == false)
			{
				incomingListTrunc = incomingListTrunc.Replace(groupSep, string.Empty);
				updatedFormattedText = updatedFormattedText.Replace(groupSep, string.Empty);
			}

			// remove leading zeros
			string incomingCleaned = CleanLeadingZeros(incomingListTrunc);
			string updatedFormattedCleaned = CleanLeadingZeros(updatedFormattedText);

			// trunc is the count of leading characters removed by CleanLeadingZeros, and it is
			// taken off the caret position.
			int trunc = (incomingListTrunc.Length - incomingCleaned.Length);
			int listPos = start - trunc;
			int listUpdated = listPos; // invariant to split formatting decisions
			// The loop walks the formatted text up to the old caret. Each character with no match
			// in the typed text, such as an inserted zero or decimal digit, pushes the caret one
			// place right.
			for(int incomingPos = 0, updatedFormattedPos = 0; updatedFormattedPos < start && incomingPos < incomingCleaned.Length && updatedFormattedPos < updatedFormattedCleaned.Length; updatedFormattedPos++)
			{
				if(incomingCleaned[incomingPos] != updatedFormattedCleaned[updatedFormattedPos])
				{
					listUpdated++;
				}
				else
				{
					incomingPos++;
				}
			}

			// Account for differences between the number of entered 'chunks' and updated formatted number "chunks".
			int newStart = listUpdated + (updatedGroupCounter.Length - incomingGroupCounter.Length);
			if(newStart < 0)
			{
				newStart = 0;
			}

			return newStart;
		}

		private static int GetOnesPlaces(int decSepSpot, string formattedText)
		{
			if(decSepSpot < 0)
			{
				// Without a separator the caret goes before the last digit, or to the end when
				// there are no digits.
				int lastDigit = formattedText.LastIndexOfAny(new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });

				return lastDigit >= 0 ? lastDigit : formattedText.Length;
			}

			return decSepSpot;
		}

		private bool HasWholePart(string decimalString)
		{
			int decSepSpot = decimalString.IndexOf(DecimalSeparator, StringComparison.Ordinal);

			string wholePart = (decSepSpot >= 0) ? decimalString.Substring(0, decSepSpot) : decimalString;

			// True only when a digit appears before the decimal separator, or anywhere in the text
			// if there is no separator.
			return wholePart.IndexOfAny("0123456789".ToCharArray()) >= 0;
		}

		private string CleanLeadingZeros(string numberString)
		{
			var numberChars = numberString.ToCharArray();
			int wholeMax = numberChars.Length;
			string decSep = DecimalSeparator;
			int decimalSeparatorSpot = numberString.IndexOf(decSep, StringComparison.Ordinal);
			if(decimalSeparatorSpot >= 0)
			{
				// The scan may reach the separator itself, so "00.5" stops there and becomes "0.5"
				// once the 0 is put back.
				wholeMax = decimalSeparatorSpot + 1;
			}

			int spot = -1;
			while(spot < wholeMax - 1)
			{
				spot++;
				char spotChar = numberChars[spot];
				if(char.IsDigit(spotChar) && (spotChar != '0'))
				{
					break;
				}
			}

			// Any leading character that is not a nonzero digit is dropped, not only zeros;
			// "007.5" becomes "7.5". Empty text leaves spot at -1 and is returned unchanged.
			if(spot > 0)
			{
				string trimmed = numberString.Substring(spot);
				if(trimmed.StartsWith(decSep))
				{
					trimmed = trimmed.Insert(0, "0");
				}

				numberString = trimmed;
			}

			return numberString;
		}

		#endregion

		#region Decimal Numbers

		public int DecimalPlacesToShow
		{
			get
			{
				switch(_model.Format)
				{
					case NumberBoxFormat.Currency:
						{
							return _model.FormatInfo.CurrencyDecimalDigits;
						}
					case NumberBoxFormat.Rate:
						{
							return _model.FormatInfo.PercentDecimalDigits;
						}

					default:
						{
							return _model.FormatInfo.NumberDecimalDigits;
						}
				}
			}
			set
			{
				// The value is clamped to 0..MaxLength-2, so MaxLength 10 turns a request for 12
				// into 8. It is written to the currency, percent and number counts alike, so
				// changing Format keeps the same places.
				int decPlaces = Math.Max(0, (Math.Min((MaxLength - 2), value)));
				if(_model.FormatInfo.CurrencyDecimalDigits != decPlaces
					|| _model.FormatInfo.PercentDecimalDigits != decPlaces
					|| _model.FormatInfo.NumberDecimalDigits != decPlaces)
				{
					_model.FormatInfo.CurrencyDecimalDigits = decPlaces;
					_model.FormatInfo.PercentDecimalDigits = decPlaces;
					_model.FormatInfo.NumberDecimalDigits = decPlaces;
				}
			}
		}

		#endregion

		#region Other properties

		public NumberBoxFormat Format 
		{
			get { return _model.Format; }
			set { _model.Format = value; }
		}

		public bool ConstrainInputRealTime { get; set; }
		#endregion
	}
}
