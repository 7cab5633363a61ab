/*
 * Turns report token values into printable text, measures strings and splits text tokens into one
 * token per printed line. The type-specific FormatCurrentValue overloads each set CurrentValue and
 * then pass the token to the TextToken overload, which applies prefix and suffix symbols, bold,
 * underline and upper case. Widths are measured either through GDI+ on a per-thread Graphics set
 * to inches, or, for PDF output, through iTextSharp font metrics converted from points to inches.
 * GetWrapInfo and GetCodedTokenWrapInfo use these measurements to lay out non-wrapping line tokens
 * at successive tops. The PDF font and font-height caches are plain statics shared by all threads,
 * while the Graphics and StringFormat objects are per thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using RtfConvert = Jalterel.Core.Calculations.RtfConvert;
using RtfParser = Jalterel.Core.Calculations.RtfParser;
using TextStyle = Jalterel.Core.Calculations.TextStyle;

#region Using

using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using PdfFont = iTextSharp.text.Font;
using BaseFont = iTextSharp.text.pdf.BaseFont;

#endregion

namespace Core.Rpt.Data
{
	public static class PrintHelper
	{
		#region static constants

		/// <summary>
		/// Holds the same eleven characters that IsPunctuation accepts. PunctuationChars hands out
		/// this same array instance.
		/// </summary>
		private static readonly char[] _punctuationChars = new[] { ':', ';', '_', '?', '$', '\\', ')', '!', '=', '-', '.' };

		/// <summary>
		/// Fallback date and time patterns, used when an empty culture name is passed.
		/// </summary>
		private static readonly DateTimeFormatInfo _engDateTimeFormat = ApplicationData.DataCultureInfo.DateTimeFormat;

		/// <summary>
		/// Splits on each single space, so two spaces in a row produce an empty entry, which
		/// GetCodedTokenWrapInfo turns back into a space.
		/// </summary>
		private static readonly Regex _wordRegEx = new Regex(" ");
		private static readonly char[] _zeros = { '0' };

		#endregion

		#region Public constants

		public const char COLON = ':';
		public const char SEMICOLON = ';';
		public const char UNDERSCORE = '_';
		public const char QUESTION_MARK = '?';
		public const char CURRENCY_SYMBOL = '$';
		public const char BACKSLASH = '\\';
		public const char RIGHT_PAREN = ')';
		public const char EXCLAMATION_MARK = '!';
		public const char EQUALS_SIGN = '=';
		public const char HYPHEN = '-';
		public const char PERIOD_OR_DECIMAL_POINT = '.';

		#endregion

		#region Private constants

		/// <summary>
		/// GetCodedTokenWrapInfo removes everything up to the end of this marker, and removes the
		/// span from startMeta through endMeta, before parsing the text.
		/// </summary>
		private const string endDocType = "Transitional//EN\">";
		private const string startMeta = "<META http";
		private const string endMeta = "name=GENERATOR>";
		/// <summary>
		/// Printed in place of a date that cannot be parsed or that equals DateTime.MinValue.
		/// </summary>
		private const string EMPTY_DATE = "//";

		/// <summary>
		/// Added, in points, to every PDF width and ascent result.
		/// </summary>
		private const float SIZE_GAP = 0.0625f;

		#endregion

		#region Private fields

		/// <summary>
		/// Each thread starts with null in these fields, and the Local* properties create the
		/// objects on first use within that thread.
		/// </summary>
		[ThreadStatic]
		private static StringFormat _stringFormat;
		[ThreadStatic]
		private static Graphics _graphics;
		[ThreadStatic]
		private static Graphics _graphics2;
		/// <summary>
		/// The last PDF font seen and its base font, matched by reference. These fields are shared
		/// by all threads.
		/// </summary>
		private static BaseFont _baseFontCache;
		private static PdfFont _fontCache;

		#endregion

		#region Private methods

		#region Class init methods

		/// <summary>
		/// Uses page unit Inch, so MeasureString widths and heights from this Graphics are in
		/// inches.
		/// </summary>
		private static Graphics InitGraphic()
		{
			Graphics result;
			using (var bm = new Bitmap(1, 1))
			{
				result = Graphics.FromImage(bm);
			}

			result.PageUnit = GraphicsUnit.Inch;
			result.InterpolationMode = InterpolationMode.HighQualityBilinear;
			result.SmoothingMode = SmoothingMode.AntiAlias;
			return result;
		}

		/// <summary>
		/// The same setup with antialiased text rendering. GetCodedTokenWrapInfo measures with this
		/// one.
		/// </summary>
		private static Graphics InitGraphic2()
		{
			Graphics g = InitGraphic();

			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			return g;
		}

		/// <summary>
		/// MeasureTrailingSpaces makes a word that ends in a space measure wider than the bare
		/// word, which keeps the gaps between words in the wrap arithmetic.
		/// </summary>
		private static StringFormat InitStringFormat()
		{
			StringFormat result;
			var genericTypographic = new StringFormat(StringFormat.GenericTypographic);
			genericTypographic.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
			genericTypographic.Trimming = StringTrimming.None;
			genericTypographic.Alignment = StringAlignment.Near;
			result = genericTypographic;
			return result;
		}

		#endregion

		#region Private properties

		private static Graphics LocalGraphics
		{
			get
			{
				if (_graphics == null)
				{
					_graphics = InitGraphic();
				}

				return _graphics;
			}
		}

		private static Graphics LocalGraphics2
		{
			get
			{
				if (_graphics2 == null)
				{
					_graphics2 = InitGraphic2();
				}

				return _graphics2;
			}
		}

		private static StringFormat LocalStringFormat
		{
			get
			{
				if (_stringFormat == null)
				{
					_stringFormat = InitStringFormat();
				}

				return _stringFormat;
			}
		}

		public static char[] PunctuationChars { get { return _punctuationChars; } }

		#endregion

		/// <summary>
		/// Gets the date format to be printed out.
		/// </summary>
		public static string GetDateString(DateTime date, DateFormat format, string cultureName)
		{
			// The fixed-pattern cases format with the current thread culture, so "/" becomes that
			// culture's date separator and month names come from it. For the text-month cases,
			// cultureName only drives the title casing.
			switch (format)
			{
				case DateFormat.DD:
					// The custom "dd" pattern yields the two-digit day, for example "07" for the
					// seventh.
					DateTimeFormatInfo dtfi = new DateTimeFormatInfo { ShortDatePattern = "d" };
					return date.ToString("dd", dtfi);
				case DateFormat.DD_MM_YY_SLASH_SEPERATED:
					return date.ToString("dd/MM/yy");
				case DateFormat.DD_MM_YYYY_SLASH_SEPERATED:
					return date.ToString("dd/MM/yyyy");
				case DateFormat.MM_DD_YY_SLASH_SEPERATED:
					return date.ToString("MM/dd/yy");
				case DateFormat.MM_DD_YYYY_SLASH_SEPERATED:
					return date.ToString("MM/dd/yyyy");
				case DateFormat.TEXT_MONTH_COMMA_YYYY:
					string toReturn1 = date.ToString("MMMM, yyyy");
					TextInfo tiToReturn1 = new CultureInfo(cultureName, false).TextInfo;
					toReturn1 = tiToReturn1.ToTitleCase(toReturn1);
					return toReturn1;
				case DateFormat.TEXT_MONTH_DD_YYYY:
					string toReturn2 = date.ToString("MMMM dd, yyyy");
					TextInfo tiToReturn2 = new CultureInfo(cultureName, false).TextInfo;
					toReturn2 = tiToReturn2.ToTitleCase(toReturn2);
					return toReturn2;
				case DateFormat.LongDateFormat:
					return date.ToString(GetDateTimeFormatInfo(cultureName).LongDatePattern);
				default:
					return date.ToString(GetDateTimeFormatInfo(cultureName).ShortDatePattern);
			}
		}

		static DateTimeFormatInfo GetDateTimeFormatInfo(string cultureName)
		{
			// cultureName must not be null. An empty name selects the application data culture.
			if (cultureName.Length > 0)
			{
				return new CultureInfo(cultureName, false).DateTimeFormat;
			}

			return _engDateTimeFormat;
		}

		/// <summary>
		/// Gets the time format to be printed out.
		/// </summary>
		private static string GetTimeString(DateTime time, TimeFormat format, string cultureName)
		{
			// The AM/PM suffix is appended by hand from the hour rather than taken from the
			// culture. For example, 13:05 with HH_MM_AMPM gives "1:05 PM", and 00:30 gives "12:30
			// AM".
			switch (format)
			{
				case TimeFormat.HH_MM_24HR:
					return time.ToString("HH:mm");
				case TimeFormat.HH_MM_AMPM:
					string toReturn1 = time.ToString("h:mm");
					if (time.Hour >= 12)
					{
						toReturn1 += " PM";
					}
					else
					{
						toReturn1 += " AM";
					}

					return toReturn1;
				case TimeFormat.HH_MM_SS_24HR:
					return time.ToString("HH:mm:ss");
				case TimeFormat.HH_MM_SS_AMPM:
					string toReturn3 = time.ToString("h:mm:ss");
					if (time.Hour >= 12)
					{
						toReturn3 += " PM";
					}
					else
					{
						toReturn3 += " AM";
					}

					return toReturn3;

				case TimeFormat.LongTimeFormat:
					return time.ToString(GetDateTimeFormatInfo(cultureName).LongTimePattern);
				default:
					return time.ToString(GetDateTimeFormatInfo(cultureName).ShortTimePattern);
			}
		}

		#region Print value adjustments

		/// <summary>
		/// Formats the text to be printed out.
		/// </summary>
		public static void FormatCurrentValue(NumericToken t, string cultureName)
		{
			double tmpVal;
			// A value that is not numeric is left as it is, and the TextToken formatting step is
			// skipped as well.
			if (!SysConvert.StringToDouble(t.CurrentValue, out tmpVal))
			{
				return;
			}

			bool isNegative = false;
			// The sign is removed here so the "C" and "N" formats emit none of their own. The
			// negative mark is added later according to SymbolForNegative.
			if (SysMath.CompareDoubles(tmpVal, 0.0) < 0)
			{
				isNegative = true;
				tmpVal = Math.Abs(tmpVal);
			}

			var nf = t.UseCommas ? t.RegularNumberFormat : t.NoSepNumberFormat;
			// For example, with a format using "," for groups and "." for decimals, 1234.5 with 2
			// decimal places and UseCommas gives "1,234.50".
			string toPrint = t.CurrencySymbol ? tmpVal.ToString("C" + t.DecimalPlaces, nf) : tmpVal.ToString("N" + t.DecimalPlaces, nf);

			if (t.StripTrailingZero)
			{
				// Zeros are trimmed only when a decimal separator exists, so "100" stays intact.
				// For example, "1,234.50" becomes "1,234.5", and "12.00" becomes "12." and then
				// "12".
				int decimalIndex = toPrint.LastIndexOf(nf.NumberDecimalSeparator);
				if (decimalIndex != -1)
				{
					toPrint = toPrint.TrimEnd(_zeros);
					if (decimalIndex == (toPrint.Length - 1))
					{
						toPrint = toPrint.Remove(toPrint.Length - 1);
					}
				}
			}

			if (t.UsePercentage)
			{
				// Only a "%" sign is appended; the number is not multiplied by 100.
				toPrint += '%';
			}

			// For example, -5 with "()" gives "(5.00)". Any other SymbolForNegative value prints
			// the number with no negative mark.
			if (isNegative)
				switch (t.SymbolForNegative)
				{
					case "()":
						toPrint = "(" + toPrint + ")";
						break;
					case "<>":
						toPrint = "<" + toPrint + ">";
						break;
					case "-123.10":
						toPrint = "-" + toPrint;
						break;
				}

			t.CurrentValue = toPrint;
			// Casting selects the TextToken overload for the shared final formatting step.
			FormatCurrentValue((TextToken)t, cultureName);
		}

		/// <summary>
		/// Formats the text to be printed out into the desired date format.
		/// </summary>
		public static void FormatCurrentValue(DateToken t, string cultureName)
		{
			DateTime date;
			// A text that fails to parse and one that parses to MinValue both print as EMPTY_DATE.
			if (!DateTime.TryParse(t.CurrentValue, out date))
			{
				date = DateTime.MinValue;
			}

			t.CurrentValue = date != DateTime.MinValue ? GetDateString(date, t.GetPrintDateFormat(cultureName), cultureName) : EMPTY_DATE;
			FormatCurrentValue((TextToken)t, cultureName);
		}


		public static void FormatCurrentValue(TimeToken t, string cultureName)
		{
			try
			{
				// Any exception while reading or formatting the time leaves an empty value, which
				// still passes through the text formatting.
				XWDateTime XWD = t.TimeToPrint;

				t.CurrentValue = XWD.SavesTime ? GetTimeString(XWD.DateTime, t.PrintTimeFormat, cultureName) : "";
			}
			catch
			{
				t.CurrentValue = "";
			}

			FormatCurrentValue((TextToken)t, cultureName);
		}

		public static void FormatCurrentValue(DateTimeToken t, string cultureName)
		{
			// When no time is saved, time stays empty, so the joined result has a leading or
			// trailing space.
			XWDateTime XWD = XWDateTime.FromDb(t.CurrentValue);

			string time = "";

			if (XWD.SavesTime)
			{
				time = GetTimeString(XWD.DateTime, t.PrintTimeFormat, cultureName);
			}

			string date = XWD.DateTime != DateTime.MinValue ? GetDateString(XWD.DateTime, t.GetPrintDateFormat(cultureName), cultureName) : EMPTY_DATE;

			if (t.PrintTimeFirst)
			{
				t.CurrentValue = time + " " + date;
			}
			else
			{
				t.CurrentValue = date + " " + time;
			}

			FormatCurrentValue((TextToken)t, cultureName);
		}

		public static void FormatCurrentValue(LabelToken t, string cultureName)
		{
			// The culture text replaces whatever CurrentValue held before.
			var defValue = t.GetText(cultureName);
			t.CurrentValue = defValue;
			FormatCurrentValue((TextToken)t, cultureName);
		}

		/// <summary>
		/// Performs the final formatting of the currentValue string to be printed out in the print preview.
		/// </summary>
		public static void FormatCurrentValue(TextToken t, string cultureName)
		{
			// If this is a tag which represents some in memory data...
			// ie. page#, page range, etc...then proceed with the base
			// formatting...

			if (t.DataPath != "@#")
			{
				//*** Check for the Pre-symbol (which is a prefix)
				var preSymbol = t.GetPreSymbol(cultureName);
				// The prefix is added only if the value does not already start with it. It is then
				// cleared on the token, so a second call adds nothing.
				if (preSymbol.Length > 0)
				{
					if (!t.CurrentValue.StartsWith(preSymbol))
					{
						t.CurrentValue = preSymbol + t.CurrentValue;
					}
					t.SetPreSymbol("", cultureName);
				}

				//*** Check for the Post-symbol (which is a suffix)
				var postSymbol = t.GetPostSymbol(cultureName);
				if (postSymbol.Length > 0)
				{
					// The suffix is cleared right after it is appended; otherwise a repeated call
					// would append it again.
					t.CurrentValue += postSymbol;
					t.SetPostSymbol("", cultureName);
				}
			}

			// Bold and underline are only ever added, never removed. A font is fetched from
			// FontCache only when the style actually changes.
			var f = t.Font;
			var newStyle = f.Style;

			if (t.PrintBold)
			{
				newStyle |= FontStyle.Bold;
			}
			if (t.PrintUnderline)
			{
				newStyle |= FontStyle.Underline;
			}

			if (newStyle != f.Style)
			{
				t.Font = FontCache.GetFont(f.Name, f.SizeInPoints, newStyle);
			}

			// This runs after the symbols have been added, so they are upper-cased too.
			if (t.ForceUpperCase)
			{
				t.CurrentValue = t.CurrentValue.ToUpper();
			}
		}

		/// <summary>
		/// Determination of the 'checkmark' (even if it is a glyph made of text).
		/// </summary>
		public static void FormatCurrentValue(CheckToken t)
		{
			// Only "1" counts as checked. With ReverseValue, "1" becomes "", and any other value,
			// including "", becomes "1".
			if (t.ReverseValue)
			{
				t.CurrentValue = t.CurrentValue == "1" ? "" : "1";
			}
		}


		#endregion

		/// <summary>
		/// Gets the width necessary for the given font and string..
		/// <para>accepts Graphic pointer to prevent the need to make a Graphic Object each call.</para>
		/// </summary>
		public static float GetStringWidthByFormat(Graphics g, string toTest, Font f, PrintFormat format)
		{
			float toReturn;
			// Both branches return inches when g is LocalGraphics. With any other Graphics, the
			// GDI branch returns whatever unit that Graphics uses.
			if (format == PrintFormat.PDF)
			{
				float t = GetPDFStringWidth(toTest, FontCache.GetITextFont(f, Color.Black));
				toReturn = Converter.PointsToInches(t);
			}
			else
			{
				toReturn = g.MeasureString(toTest, f, int.MaxValue, LocalStringFormat).Width;
			}

			return toReturn;
		}

		/// <summary>
		/// Gets the Size of the given font and string.
		/// </summary>
		public static SizeF GetPDFStringSize(string toTest, PdfFont f)
		{
			BaseFont bf;
			// The cast to object forces a reference comparison, so the cache hits only when the
			// same font instance is passed twice in a row.
			if ((object)f == _fontCache)
			{
				bf = _baseFontCache;
			}
			else
			{
				bf = f.GetCalculatedBaseFont(false);
				_baseFontCache = bf;
				_fontCache = f;
			}

			// The height is the ascent of this particular text at the font size, not a full line
			// height.
			float w = bf.GetWidthPoint(toTest, f.Size) + SIZE_GAP;
			float h = bf.GetAscentPoint(toTest, f.Size) + SIZE_GAP;
			return new SizeF(w, h);
		}

		/// <summary>
		/// Gets the width of the given font and string.
		/// </summary>
		public static float GetPDFStringWidth(string toTest, PdfFont f)
		{
			BaseFont bf;
			if ((object)f == _fontCache)
			{
				bf = _baseFontCache;
			}
			else
			{
				bf = f.GetCalculatedBaseFont(false);
				_baseFontCache = bf;
				_fontCache = f;
			}

			// For example, a run 50 points wide returns 50.0625 points.
			return bf.GetWidthPoint(toTest, f.Size) + SIZE_GAP;
		}

		/// <summary>
		/// Gets the width necessary for the given font and string.
		/// </summary>
		public static float GetStringWidthByFormat(string toTest, Font f, PrintFormat format)
		{
			// Measures with the per-thread inch-based Graphics.
			return GetStringWidthByFormat(LocalGraphics, toTest, f, format);
		}

		private static Font _lastFont;
		private static float _lastHeight;

		/// <summary>
		/// The line height is the measured height of "|", cached for the last font instance, with
		/// the cache shared across threads.
		/// </summary>
		private static float GetFontHeight(Font f, PrintFormat format)
		{
			if ((object)f == _lastFont)
			{
				return _lastHeight;
			}

			_lastFont = f;
			_lastHeight = LocalGraphics.MeasureString(@"|", f, int.MaxValue, LocalStringFormat).Height;
			return _lastHeight;
		}

		#region Test string for formatting...

		/// <summary>
		/// Works on a copy of the token. After the header cut and tab expansion, the text is
		/// converted to RTF and parsed into styled runs; if parsing throws, the RTF string becomes
		/// a single plain run. Each run is laid out word by word from the running left and top. A
		/// "\n" run moves down one line height and back to the left edge. The result is a list of
		/// non-wrapping tokens, one per line segment of each run.
		/// </summary>
		public static TokenBaseList GetCodedTokenWrapInfo(TextToken tok, PrintFormat format) {
			TextToken temp = (TextToken)tok.Copy();
			TokenBaseList diffs = new TokenBaseList(1);

			string curVal = temp.CurrentValue;
			int i = curVal.IndexOf(endDocType);
			// The checks use i > 0, so a marker found at position 0 is left in place.
			if (i > 0) {
				curVal = curVal.Substring(i + endDocType.Length, curVal.Length - (i + endDocType.Length));
			}

			string meta = "";
			i = curVal.IndexOf(startMeta);
			if (i > 0) {
				meta = curVal.Substring(0, i);
				curVal = curVal.Substring(i, curVal.Length - i);
			}

			i = curVal.IndexOf(endMeta);
			if (i > 0) {
				curVal = curVal.Substring(i + endMeta.Length, curVal.Length - (i + endMeta.Length));
			}

			curVal = meta + curVal;

			temp.CurrentValue = curVal;

			// Tabs become five spaces before the RTF conversion.
			temp.CurrentValue = temp.CurrentValue.Replace("\t", "     ");

			// Load up the default styles.
			using (StringFormat fo = StringFormat.GenericTypographic) {
				fo.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				fo.Trimming = StringTrimming.None;
				fo.Alignment = StringAlignment.Near;
				// Get the substyles.
				List<TextStyle> result;
				string parseString = RtfConvert.MleAndHtmlToRtf(temp.CurrentValue);
				try {
					result = RtfParser.ParseRtf(parseString, new TextStyle()); // parse the RTF...
				} catch (Exception) {
					TextStyle ts = new TextStyle();
					result = new List<TextStyle>();
					ts.Text = parseString;
					result.Add(ts);
				}
				float left = temp.Left;
				float top = temp.Top;
				// Print the RTF out.
				foreach (TextStyle r in result) {
					FontStyle fs = FontStyle.Regular;
					if (r.Bold) fs |= FontStyle.Bold;
					if (r.Underline) fs |= FontStyle.Underline;
					if (r.Italic) fs |= FontStyle.Italic;
					if (temp.Font.Strikeout) fs |= FontStyle.Strikeout;
					// Bold, underline and italic come from the run, while strikeout comes from the
					// token's own font.
					Font f = (fs == temp.Font.Style) ? temp.Font : FontCache.GetFont(temp.Font.Name, temp.Font.SizeInPoints, fs);
					float fheight = GetFontHeight(f, format);
					if (r.Text == "\n") {
						// Line break/carriage return.
						top = top + fheight;
						left = temp.Left;
					} else {
						// Split our text into words.
						string[] words = _wordRegEx.Split(r.Text);
						// Make a token to this one.
						TextToken wordTok = (TextToken)temp.Copy();
						wordTok.CurrentValue = "";
						wordTok.WrappingStyle = WrapStyle.NoWrapping;
						wordTok.Font = f;
						wordTok.Width = 0;
						wordTok.Left = left;
						wordTok.Top = top;
						wordTok.DrawBorder = false;
						wordTok.Height = fheight;
						// Go over the words.
						for (int j = 0; j < words.Length; j++) {
							// Empty word...
							if (words[j].Length == 0) {
								// Break.
								if (j == words.Length - 1) continue;
								// Space.
								words[j] = " ";
							}
							// And we should print with the space...
							if ((!words[j].EndsWith(" ")) && j != words.Length - 1) {
								// Every word except the last keeps a trailing space, so its
								// measured width includes the gap.
								words[j] += " ";
							}
							// All UPPERCASE don't matter. All lowercase converted to UPPERCASE when forceUpperCase is set.
							if (temp.ForceUpperCase) {
								words[j] = words[j].ToUpper();
							}
							words[j] = words[j].Replace("\t", "    ");

							float wsize;
							try {
								wsize = GetStringWidthByFormat(LocalGraphics2, words[j], f, format);
							} catch {
								// If measuring fails, the width is estimated as one space width
								// per character.
								wsize = LocalGraphics2.MeasureString(" ", f, 10000, fo).Width * words[j].Length;
							}
							// This one is too big...
							if (wordTok.Left + wordTok.Width + wsize > temp.Width + temp.Left) {
								// reached the end of the wrap area so stop
								if (tok.WrappingStyle == WrapStyle.Chop && top + fheight > tok.Top + tok.Height) {
									if (wordTok.Top + wordTok.Height < tok.Top + tok.Height) {
										diffs.Add(wordTok);
									}
									return diffs;
								}
								// else...
								string extra = "";
								// A word wider than the whole area is cut from its end into extra.
								// For example, 30 characters measuring 3.4 widths gives maxWidths
								// 3 and interval 30/3*2 = 20, so 10 characters remain to be
								// measured again. At a ratio below 2, one character moves per
								// pass.
								while (wsize > temp.Width && words[j].Length > 1) {
									int interval = 1;
									int maxWidths = (int) (wsize / temp.Width);
									if (maxWidths > 1) {
										interval = Math.Max(1, words[j].Length / maxWidths * (maxWidths - 1));
									}
									extra = words[j].Substring(words[j].Length - interval, interval) + extra;
									words[j] = words[j].Substring(0, words[j].Length - interval);
									wsize = GetStringWidthByFormat(LocalGraphics2, words[j], f, format);
								}
								// Word would be too large.
								// Make a new line...
								diffs.Add(wordTok);
								// The new line starts as a copy holding this word, one line height
								// lower, at the left edge.
								wordTok = (TextToken)wordTok.Copy();
								wordTok.CurrentValue = words[j];
								wordTok.Width = wsize;
								wordTok.Height = fheight;
								top += fheight;
								// Return to the start.
								left = temp.Left;
								wordTok.Left = left;
								wordTok.Top = top;
								// Remember our dump.
								if (extra.Length > 0) {
									words[j] = extra;
									j--;
								}
							} else {
								// Token would fit fine in the given bounds.
								wordTok.CurrentValue += words[j];
								wordTok.Width = wordTok.Width + wsize;
							}
							// Move ahead the word size...
							left += wsize;
						}
						// The last line of every run is added, so each non-newline run yields at
						// least one token.
						diffs.Add(wordTok);
						LocalGraphics2.ResetClip();
					}
				}
			}
			return diffs;
		}

		/// <summary>
		/// Tests the given string for formatting info, such as new Lines and if it should be truncated
		/// </summary>
		public static TokenBaseList GetWrapInfo(TextToken t, PrintFormat format)
		{
			TokenBaseList toReturn = new TokenBaseList(1);
			string toTest = t.CurrentValue;
			// Literal backslash-n and backslash-t sequences in the value become real newline and
			// tab characters, and the token keeps the converted text.
			toTest = toTest.Replace("\\n", "\n");
			toTest = toTest.Replace("\\t", "\t");
			t.CurrentValue = toTest;
			float curLeft = t.Left;
			float curTop = t.Top;
			float width = t.Width;
			try
			{
				float curWidth = GetStringWidthByFormat(LocalGraphics, toTest, t.Font, format);
				var lineHeight = GetFontHeight(t.Font, format);
				int numLines = 0;

				// Fast path: text that fits and has no newline or tab yields one token.
				if (curWidth < width && toTest.IndexOf('\n') == -1 && toTest.IndexOf('\t') == -1)
				{
					TextToken newToken = (TextToken)t.Copy();
					newToken.CurrentValue = toTest.TrimEnd(null);

					if (numLines > 0)
					{
						newToken.CurrentValue = newToken.CurrentValue.TrimStart(null);
					}

					newToken.Height = lineHeight;
					newToken.WrappingStyle = WrapStyle.NoWrapping;
					newToken.Left = curLeft;
					newToken.Top = curTop;
					newToken.DrawBorder = false;
					// With Chop, a line whose bottom passes the area bottom is kept only if its
					// top is still inside.
					if (t.WrappingStyle == WrapStyle.Chop && curTop + lineHeight > t.Top + t.Height)
					{
						if (curTop < t.Top + t.Height)
						{
							toReturn.Add(newToken);
						}

						return toReturn;
					}
					toReturn.Add(newToken);
					return toReturn;
				}

				StringBuilder remainingString = new StringBuilder(toTest);
				while (remainingString.Length > 0)
				{
					StringBuilder tester = new StringBuilder();
					bool newLineFound = false;
					int maxPosible = 0;

					do
					{
						// Characters move one at a time from remainingString into tester until the
						// measured width reaches the limit, a newline is taken, or the text runs
						// out. The newline itself is dropped later by TrimEnd.
						char c = remainingString[0];
						tester.Append(c);
						remainingString = remainingString.Remove(0, 1);

						if (c == '\n')
						{
							newLineFound = true;
							tester = tester.Remove(maxPosible + 1, tester.Length - (maxPosible + 1));
							break;
						}

						curWidth = GetStringWidthByFormat(LocalGraphics, tester.ToString(), t.Font, format);
						maxPosible++;
					}
					while (curWidth < width && (tester.Length > 0 && remainingString.Length > 0));

					// Unless the line ended at a newline, an overflowing or unfinished line backs
					// off to the last break character.
					if (remainingString.ToString().Length > 0 || curWidth > width)
					{
						if (!newLineFound)
						{
							bool punctWhiteFound = false;
							int useI = 0;
							// Scans backwards: at whitespace the line breaks before it, and at
							// punctuation not listed in DoNotWrapOn the line breaks after it. For
							// example, "Hello wo" breaks at the space and keeps "Hello", pushing "
							// wo" back.
							for (int i = tester.Length - 1; i > -1; i--)
							{
								// If space or Tab
								if (IsWhiteSpace(tester[i]))
								{
									punctWhiteFound = true;
									useI = i;
									break;
								}
								// If Punctuation
								if ((IsPunctuation(tester[i])) && (!IgnoreCharOnWrap(tester[i], ReportDocExt.StringToCharList(t.DoNotWrapOn))))
								{
									punctWhiteFound = true;
									useI = i + 1; // This is so we keep the punctuation with the previous words
									break;
								}
							}
							// A break character at index 0, or none at all, leaves tester as it
							// is.
							if (punctWhiteFound && (useI != 0))
							{
								// The characters are pushed back last to first, so they return to
								// the front of remainingString in their original order.
								for (int i = tester.Length - 1; i >= useI; i--)
								{
									remainingString.Insert(0, tester[i]);
								}
								tester = tester.Remove(useI, tester.Length - useI);

								if (tester.Length < 1)
								{
									tester = new StringBuilder(remainingString.ToString().Trim());
									remainingString = new StringBuilder("");
								}
							}
						}
					}

					TextToken newToken = (TextToken)t.Copy();
					newToken.CurrentValue = tester.ToString().TrimEnd(null);

					// Lines after the first lose the leading whitespace left over from the break.
					if (numLines > 0)
					{
						newToken.CurrentValue = newToken.CurrentValue.TrimStart(null);
					}

					newToken.Height = GetFontHeight(t.Font, format);
					newToken.WrappingStyle = WrapStyle.NoWrapping;
					newToken.Left = curLeft;
					newToken.Top = curTop;
					newToken.DrawBorder = false;
					numLines++;
					if (t.WrappingStyle == WrapStyle.Chop && curTop + lineHeight > t.Top + t.Height)
					{
						if (curTop < t.Top + t.Height)
						{
							toReturn.Add(newToken.Copy());
						}

						return toReturn;
					}
					toReturn.Add(newToken);
					curTop += lineHeight;
				}
			}
			catch (Exception)
			{
				// On any exception the original token itself is added after any lines already
				// collected.
				toReturn.Add(t);
			}
			return toReturn;
		}

		#endregion

		#region Testing characters

		/// <summary>
		/// Determines if the given character is a Whitespace Character
		/// </summary>
		public static bool IsWhiteSpace(char test)
		{
			// Carriage return is not counted as whitespace.
			switch (test)
			{
				case (char)9: // Tab
				case (char)10: // New Line
				case (char)32: // Space
					return true;
				default:
					return false;
			}
		}

		public static bool IsPunctuation(char test)
		{
			switch (test)
			{
				case ':':
				case ';':
				case '_':
				case '?':
				case '$':
				case '\\':
				case ')':
				case '!':
				case '=':
				case '-':
				case '.':
					return true;
			}

			return false;
		}

		/// <summary>
		/// Tests if the character is included in the don't wrap list
		/// </summary>
		public static bool IgnoreCharOnWrap(char testChar, [NotNull] List<char> doNotWrapOnChars)
		{
			return doNotWrapOnChars.Contains(testChar);
		}

		#endregion

		#region Locatity Data fixes...

		/// <summary>
		/// Applies only to Chop tokens that are too wide. The steps are: remove the currency
		/// symbol, then the group separator, then fill the field with as many "#" as fit. For
		/// example, a width of 1.0 with "#" measuring 0.12 gives floor(8.33) = 8 marks.
		/// </summary>
		public static void FixLongNumeric(NumericToken t)
		{
			float maxWidth = t.Width;
			float curWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, t.CurrentValue, t.Font);

			if (t.WrappingStyle == WrapStyle.Chop && curWidth > maxWidth)
			{
				// Remove the $ symbol...
				t.CurrentValue = t.CurrentValue.Replace(t.RegularNumberFormat.CurrencySymbol, "");
				curWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, t.CurrentValue, t.Font);

				if (curWidth > maxWidth)
				{
					// Remove the Comma...
					t.CurrentValue = t.CurrentValue.Replace(t.RegularNumberFormat.CurrencyGroupSeparator, "");
					curWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, t.CurrentValue, t.Font);
				}

				if (curWidth > maxWidth)
				{
					// OK.  Fill the field with '#' instead...
					curWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, "#", t.Font);
					var maxPrint = (int)Math.Floor(maxWidth / curWidth);
					t.CurrentValue = "";
					for (int i = 0; i < maxPrint; i++)
					{
						t.CurrentValue += ('#');
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Tests the given Token to see if there is an actual value.
		/// </summary>
		public static bool IsTokenEmpty(Token t, string cultureName)
		{
			if (t is NumericToken)
			{
				double tmpVal;
				SysConvert.StringToDouble(((NumericToken)t).CurrentValue, out tmpVal);
				// A numeric token is empty when its value is blank, or when it is zero with
				// PrintIfZero off and no PrintOnlyIf condition.
				if (((NumericToken)t).CurrentValue.Length == 0 || ((SysMath.CompareDoubles(tmpVal, 0.00) == 0) && (!((NumericToken)t).PrintIfZero) && t.GetPrintOnlyIf(cultureName).Length < 1))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (t is DateToken)
			{
				DateTime tmpDT;
				if (!DateTime.TryParse(t.CurrentValue, out tmpDT))
				{
					tmpDT = DateTime.MinValue;
				}
				// An unparseable date counts as MinValue, and a MinValue date is empty unless
				// PrintIfEmpty is set.
				if ((tmpDT == DateTime.MinValue) && (!((DateToken)t).PrintIfEmpty))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (t is LineToken)
			{
				// A line is empty when it is not treated as data, or when it has a PrintOnlyIf
				// condition and an empty value.
				if ((!((LineToken)t).TreatAsData) || (((!((LineToken)t).TreatAsData) && (((LineToken)t).CurrentValue.Length == 0)) || ((((LineToken)t).GetPrintOnlyIf(cultureName).Length > 0) && (((LineToken)t).CurrentValue.Length == 0))))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (t is CheckToken)
			{
				if (t.CurrentValue.Length == 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (t is GraphicToken)
			{
				if ((((GraphicToken)t).ImageBytes == null) && (((GraphicToken)t).CurrentValue.Length == 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (t is LabelToken)
			{
				if ((((LabelToken)t).CurrentValue.Length == 0) && (((LabelToken)t).GetText(cultureName).Length == 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// Other tokens are empty only if the value is blank, they are not treated as data,
				// and the data path is not "@#".
				if ((t.CurrentValue.Length == 0 && (!t.TreatAsData)) && (t.DataPath != "@#"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Overload choice follows the static type, so a TextToken passed as Token gets no font
		/// scaling. For example, a ratio of 0.5 halves the position and the size.
		/// </summary>
		public static void ScaleToken(Token t, float ratio)
		{
			t.Width = t.Width * ratio;
			t.Height = t.Height * ratio;
			t.Top = t.Top * ratio;
			t.Left = t.Left * ratio;
		}

		public static void ScaleToken(TextToken t, float ratio)
		{
			ScaleToken((Token)t, ratio);
			// Builds a new Font of the same family, style and unit at the scaled size.
			t.Font = new Font(t.Font.FontFamily, t.Font.Size * ratio, t.Font.Style, t.Font.Unit);
		}

		public static void ScaleToken(BorderToken t, float ratio)
		{
			ScaleToken((Token)t, ratio);
			t.BorderWidth = t.BorderWidth * ratio;
		}

		public static void ScaleToken(LineToken t, float ratio)
		{
			ScaleToken((Token)t, ratio);
			t.LineHeight = t.LineHeight * ratio;
		}

		/// <summary>
		/// Draws the text in black at the origin of a white 640 by 480 bitmap and scans it row by
		/// row. Any non-white pixel, including antialiasing, counts as ink.
		/// </summary>
		public static float GetAccurateStringHeight(TextToken t)
		{
			int curHeight = 0;

			// create a new bitmap
			using (Bitmap bmp = new Bitmap(640, 480))
			{
				// fill it with white to erase the content
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					// draw a black character on it
					g.DrawString(t.CurrentValue, t.Font, Brushes.Black, new PointF(0, 0));
					int topSpace = 0;
					for (int i = 0; i < 480; i++)
					{
						bool pixelOfCharacterFound = false;
						// for each row scan each column
						for (int j = 0; j < 640; j++)
						{
							Color c = bmp.GetPixel(j, i);
							// if the pixel is not white, then character part was detected
							if (c.R != 255 || c.G != 255 || c.B != 255)
							{
								curHeight = i;
								pixelOfCharacterFound = true;
								break;
							}
						}
						// The scan stops at the first blank row after ink. For example, ink on
						// rows 3 to 14 gives topSpace 3 and a height of 15 - 3 = 12 pixels. A
						// blank row inside the glyphs ends the scan early.
						if (!pixelOfCharacterFound && curHeight > 0)
						{
							curHeight = i - topSpace;                        // we've got entire height
							break;
						}
						// Ink on row 0 leaves curHeight at 0, so that row still counts as top
						// space.
						if (curHeight == 0)
						{
							topSpace++;                       // adding top space height
						}
					}
				}
			}

			return Converter.PixelsToInch(curHeight);
		}

		#endregion
	}
}
