/*
 * Formats report token values for printing and splits text tokens into line or word-run tokens
 * whose positions, widths and heights are in inches. The FormatCurrentValue overloads turn a raw
 * value (number, date, time, date-time, label) into display text, and each ends by calling the
 * TextToken overload, which adds pre/post symbols, bold/underline style and upper-casing. The
 * CheckToken overload only flips the check state. GetWrapInfo and GetCodedTokenWrapInfo measure
 * text with GDI+ on a 1x1-bitmap Graphics, or with iTextSharp font metrics for PDF, and return
 * copies of the source token, one per placed line or run. The Graphics objects, the string format
 * and the font caches are per thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Report;
using iTextSharp.text.pdf;

namespace Jalterel.Core.Report {

	public static class PrintHelper {
		//HACK rather crude and ugly hack to fix the flash broken encoding in the html coded token and indent spacing.
		const string endDocType = "Transitional//EN\">";
		const string startMeta = "<META http";
		const string endMeta = "name=GENERATOR>";
		/// <summary>
		/// Printed in place of a date that fails to parse or equals DateTime.MinValue.
		/// </summary>
		private const string EMPTY_DATE = "//";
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
		/// <summary>
		/// Points added to every iTextSharp width and ascent measurement, giving each measured
		/// string a small margin.
		/// </summary>
		private const float SIZE_GAP = 0.0625f;

		/// <summary>
		/// Holds the same characters that IsPunctuation tests; exposed through PunctuationChars.
		/// </summary>
		private static readonly char[] _punctuationChars = new[] { COLON, SEMICOLON, UNDERSCORE, QUESTION_MARK, CURRENCY_SYMBOL, BACKSLASH, RIGHT_PAREN, EXCLAMATION_MARK, EQUALS_SIGN, HYPHEN, PERIOD_OR_DECIMAL_POINT };

		/// <summary>
		/// Each thread gets its own lazily created instance through the Local* properties below.
		/// </summary>
		[ThreadStatic]
		private static StringFormat _stringFormat;
		[ThreadStatic]
		private static Graphics _graphics;
		[ThreadStatic]
		private static Graphics _graphics2;
		/// <summary>
		/// The iText font last resolved and its BaseFont, so repeated measurements with the same
		/// font skip GetCalculatedBaseFont; compared with ==.
		/// </summary>
		[ThreadStatic]
		private static BaseFont _baseFontCache = null;
		[ThreadStatic]
		private static iTextSharp.text.Font _fontCache = null;
		/// <summary>
		/// One-entry cache for GetFontHeight: the last measured font and its height.
		/// </summary>
		[ThreadStatic]
		private static Font _lastFont = null;
		[ThreadStatic]
		private static float _lastHeight;
		/// <summary>
		/// Used by GetDateTimeFormatInfo when the culture name is empty.
		/// </summary>
		private static readonly System.Globalization.DateTimeFormatInfo _engDateTimeFormat = new CultureInfo("en-US").DateTimeFormat;

		/// <summary>
		/// Splits on each single space, so two adjacent spaces yield an empty element, which
		/// GetCodedTokenWrapInfo turns back into a space.
		/// </summary>
		private static readonly Regex _wordRegEx = new Regex(" ");

		/// <summary>
		/// Builds a measuring-only Graphics with inch units, so every GDI+ width and height matches
		/// the inch positions of tokens. The using block disposes the bitmap; only the Graphics is
		/// returned.
		/// </summary>
		private static Graphics InitGraphic() {
			Graphics g;
			using (Bitmap bmap = new Bitmap(1, 1)) {
				g = Graphics.FromImage(bmap);
			}
			g.PageUnit = GraphicsUnit.Inch;
			g.InterpolationMode = InterpolationMode.HighQualityBilinear;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			return g;
		}

		/// <summary>
		/// Same as InitGraphic plus anti-aliased text rendering; used when laying out coded text in
		/// GetCodedTokenWrapInfo.
		/// </summary>
		private static Graphics InitGraphic2() {
			Graphics g = InitGraphic();
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			return g;
		}

        /// <summary>
        /// Trim set for StripTrailingZero in FormatCurrentValue(NumericToken).
        /// </summary>
        private static readonly char[] _zeros = new[] { '0' };

		/// <summary>
		/// GenericTypographic drops GDI+ padding around measured text, and MeasureTrailingSpaces
		/// makes trailing spaces count toward the width.
		/// </summary>
		private static StringFormat InitStringFormat() {
			var sf = new StringFormat(StringFormat.GenericTypographic) {
				FormatFlags =
					StringFormatFlags.MeasureTrailingSpaces,
				Trimming = StringTrimming.None,
				Alignment = StringAlignment.Near
			};
			return sf;
		}

		private static Graphics LocalGraphics {
			get {
				if (_graphics == null) {
					_graphics = InitGraphic();
				}
				return _graphics;
			}
		}

		private static Graphics LocalGraphics2 {
			get {
				if (_graphics2 == null) {
					_graphics2 = InitGraphic2();
				}
				return _graphics2;
			}
		}

		private static StringFormat LocalStringFormat {
			get {
				if (_stringFormat == null) {
					_stringFormat = InitStringFormat();
				}
				return _stringFormat;
			}
		}

		public static char[] PunctuationChars { get { return _punctuationChars; } }

		/// <summary>
		/// Maps a DateFormat to a fixed pattern or, for LongDateFormat and unlisted values, to the
		/// culture's long or short date pattern. The fixed patterns format with the current thread
		/// culture, whose date separator replaces each '/'.
		/// </summary>
		public static String GetDateString(DateTime date, DateFormat format, string cultureName) {
			String ret;
			switch (format) {
				case DateFormat.DD:
					// Gives the two-digit day of month, formatted with a new DateTimeFormatInfo,
					// which carries invariant-culture settings.
					DateTimeFormatInfo shortDateFormat = new DateTimeFormatInfo { ShortDatePattern = "d" };
					ret = date.ToString("dd", shortDateFormat);
					break;
				case DateFormat.DD_MM_YY_SLASH_SEPERATED:
					ret = date.ToString("dd/MM/yy");
					break;
				case DateFormat.DD_MM_YYYY_SLASH_SEPERATED:
					ret = date.ToString("dd/MM/yyyy");
					break;
				case DateFormat.MM_DD_YY_SLASH_SEPERATED:
					ret = date.ToString("MM/dd/yy");
					break;
				case DateFormat.MM_DD_YYYY_SLASH_SEPERATED:
					ret = date.ToString("MM/dd/yyyy");
					break;
				case DateFormat.TEXT_MONTH_COMMA_YYYY:
					ret = date.ToString("MMMM, yyyy");
					// Month names come from the current culture and are then title-cased by
					// cultureName's TextInfo; an empty name gives the invariant culture and an
					// unrecognised one makes the CultureInfo constructor throw.
					ret = new CultureInfo(cultureName, false).TextInfo.ToTitleCase(ret);
					break;
				case DateFormat.TEXT_MONTH_DD_YYYY:
					ret = date.ToString("MMMM dd, yyyy");
					ret = new CultureInfo(cultureName, false).TextInfo.ToTitleCase(ret);
					break;
				case DateFormat.LongDateFormat:
					ret = date.ToString(GetDateTimeFormatInfo(cultureName).LongDatePattern);
					break;
				default:
					ret = date.ToString(GetDateTimeFormatInfo(cultureName).ShortDatePattern);
					break;
			}
			return ret;
		}

		private static DateTimeFormatInfo GetDateTimeFormatInfo(string cultureName) {
			// An empty name falls back to en-US formats; a null name throws on Length.
			return cultureName.Length > 0 ? new CultureInfo(cultureName, false).DateTimeFormat : _engDateTimeFormat;
		}

		/// <summary>
		/// The AM/PM cases append a fixed English suffix chosen by the hour (12 and later is PM)
		/// rather than the culture's designator; 'h' is the 12-hour hour without a leading zero, so
		/// 13:05 gives "1:05 PM".
		/// </summary>
		private static String GetTimeString(DateTime time, TimeFormat format, string cultureName) {
			string ret;
			switch (format) {
				case TimeFormat.HH_MM_24HR:
					ret = time.ToString("HH:mm");
					break;
				case TimeFormat.HH_MM_AMPM:
					ret = time.ToString("h:mm");
					if (time.Hour >= 12) { ret += " PM"; } else { ret += " AM"; }
					break;
				case TimeFormat.HH_MM_SS_24HR:
					ret = time.ToString("HH:mm:ss");
					break;
				case TimeFormat.HH_MM_SS_AMPM:
					ret = time.ToString("h:mm:ss");
					if (time.Hour >= 12) { ret += " PM"; } else { ret += " AM"; }
					break;
				case TimeFormat.LongTimeFormat:
					ret = time.ToString(GetDateTimeFormatInfo(cultureName).LongTimePattern);
					break;
				default:
					ret = time.ToString(GetDateTimeFormatInfo(cultureName).ShortTimePattern);
					break;
			}
			return ret;
		}

		/// <summary>
		/// Parses the text, formats its absolute value with the token's separators, decimals and
		/// optional currency symbol, optionally strips trailing zeros, appends % and marks
		/// negatives by SymbolForNegative, then applies the shared text formatting. Text that does
		/// not parse is left untouched and skips the shared formatting too.
		/// </summary>
		public static void FormatCurrentValue(NumericToken t, String cultureName) {
			double curVal;
			if (!Converter.StringToDouble(t.CurrentValue, out curVal)) return;

			Boolean isNeg = false;
			// The sign is removed before formatting, so SymbolForNegative alone decides how a
			// negative shows; a value not listed in the switch prints with no sign.
			if (SysMath.CompareDoubles(curVal, 0) < 0) {
				isNeg = true;
				curVal = curVal * -1;
			}

			NumberFormatInfo nfi = (t.UseCommas ? t.RegularNumberFormat : t.NoSepNumberFormat);
			String s = t.CurrencySymbol ? curVal.ToString("C" + t.DecimalPlaces, nfi) : curVal.ToString("N" + t.DecimalPlaces, nfi);
			// With '.' as separator, "12.500" trims to "12.5", and "12.000" trims to "12." and
			// then, since the separator is now last, to "12". Text with no separator is not
			// trimmed, so "100" keeps its zeros.
			if (t.StripTrailingZero) {
				Int32 i = s.LastIndexOf(nfi.NumberDecimalSeparator);
				if (i != -1) {
					s = s.TrimEnd(_zeros);
					// if we just trimmed off all of the zeros after the decimal, then trim off the decimal itself
					if (i == (s.Length - 1)) {
						s = s.Remove(s.Length - 1); // should only be one char, so remove 1 from end
					}
				}
			}
			// The value is not multiplied by 100; the sign is only appended.
			if (t.UsePercentage) s += "%";

			if (isNeg) {
				switch (t.SymbolForNegative) {
					case "()":
						s = "(" + s + ")";
						break;
					case "<>":
						s = "<" + s + ">";
						break;
					case "-123.10":
						s = "-" + s;
						break;
				}
			}

			t.CurrentValue = s;
			// The cast selects the shared overload for symbols, bold/underline and upper-casing.
			FormatCurrentValue(t as TextToken, cultureName);
		}

		public static void FormatCurrentValue(DateToken t, String cultureName) {
			DateTime curVal;
			// Unparseable text is treated as MinValue, which prints EMPTY_DATE.
			if (!DateTime.TryParse(t.CurrentValue, out curVal)) {
				curVal = DateTime.MinValue;
			}

			t.CurrentValue = !curVal.Equals(DateTime.MinValue) ? GetDateString(curVal, t.GetPrintDateFormat(cultureName), cultureName) : EMPTY_DATE;
			FormatCurrentValue(t as TextToken, cultureName);
		}

		public static void FormatCurrentValue(TimeToken t, String cultureName) {
			// Any exception from reading TimeToPrint or formatting it leaves an empty value.
			try {
				var curVal = t.TimeToPrint;
				t.CurrentValue = GetTimeString(curVal, t.PrintTimeFormat, cultureName);
			} catch {
				t.CurrentValue = "";
			}
			FormatCurrentValue(t as TextToken, cultureName);
		}

		public static void FormatCurrentValue(DateTimeToken t, String cultureName) {
			// When the parsed value equals MinValue, the date part becomes EMPTY_DATE while the
			// time part is still formatted, so the 24-hour format gives "// 00:00".
			DateTime curVal = DateTime.MinValue.DateTimeFromDbFormat(t.CurrentValue);
			String curTime = "";
			curTime = GetTimeString(curVal, t.PrintTimeFormat, cultureName);
			String curDate = !curVal.Equals(DateTime.MinValue) ? GetDateString(curVal, t.GetPrintDateFormat(cultureName), cultureName) : EMPTY_DATE;

			if (t.PrintTimeFirst) {
				t.CurrentValue = curTime + " " + curDate;
			} else {
				t.CurrentValue = curDate + " " + curTime;
			}

			FormatCurrentValue(t as TextToken, cultureName);
		}

		public static void FormatCurrentValue(LabelToken t, String cultureName) {
			// Resolves the label's text for the culture before the shared formatting.
			t.CurrentValue = t.GetText(cultureName);
			FormatCurrentValue(t as TextToken, cultureName);
		}

		/// <summary>
		/// Moves the pre/post symbols into CurrentValue and clears them on the token, so a second
		/// call does not add them again; a pre-symbol already at the start is not repeated. The
		/// "@#" data path skips symbol handling. Bold and underline are only added to the existing
		/// style, and FontCache is asked for a font only if the style changed.
		/// </summary>
		public static void FormatCurrentValue(TextToken t, String cultureName) {
			if (t.DataPath != "@#") {
				String preSym = t.GetPreSymbol(cultureName);
				if (preSym.Length > 0) {
					if (!t.CurrentValue.StartsWith(preSym)) {
						t.CurrentValue = preSym + t.CurrentValue;
					}
					t.SetPreSymbol("", cultureName);
				}
				String postSym = t.GetPostSymbol(cultureName);
				if (postSym.Length > 0) {
					t.CurrentValue += postSym;
					t.SetPostSymbol("", cultureName);
				}
			}

			Font curFont = t.Font;
			FontStyle newStyle = curFont.Style;
			if (t.PrintBold) {
				newStyle |= FontStyle.Bold;
			}
			if (t.PrintUnderline) {
				newStyle |= FontStyle.Underline;
			}
			if (newStyle != curFont.Style) {
				t.Font = FontCache.GetFont(curFont.Name, curFont.SizeInPoints, newStyle);
			}
			if (t.ForceUpperCase) {
				t.CurrentValue = t.CurrentValue.ToUpper();
			}
		}

		/// <summary>
		/// "1" becomes empty and any other value, including empty, becomes "1".
		/// </summary>
		public static void FormatCurrentValue(CheckToken t){
			if (t.ReverseValue) {
				t.CurrentValue = (t.CurrentValue == "1" ? "" : "1");
			}
		}

		/// <summary>
		/// Returns inches in both branches: iTextSharp widths in points are converted, while GDI+
		/// widths are already in inches when g uses the inch page unit as LocalGraphics does.
		/// </summary>
		public static float GetStringWidthByFormat(Graphics g, String toTest, Font f, PrintFormat format) {
			if (format == PrintFormat.PDF) {
				return Converter.PointsToInches(GetPDFStringWidth(toTest, FontCache.GetITextFont(f, System.Drawing.Color.Black)));
			} else {
				SizeF ssize = g.MeasureString(toTest, f, int.MaxValue, LocalStringFormat);
				return ssize.Width;
			}
		}
		/// <summary>
		/// Width and height in points, each padded by SIZE_GAP; height is the ascent of the given
		/// text only, without descent.
		/// </summary>
		public static SizeF GetPDFStringSize(String toTest, iTextSharp.text.Font f) {
			BaseFont bf;
			// Reuses the BaseFont when the same iText font is measured again on this thread.
			if (f == _fontCache) {
				bf = _baseFontCache;
			} else {
				bf = f.GetCalculatedBaseFont(false);
				_baseFontCache = bf;
				_fontCache = f;
			}
			var width = (float) bf.GetWidthPoint(toTest, f.Size) + SIZE_GAP;
			var height = (float) bf.GetAscentPoint(toTest, f.Size) + SIZE_GAP;
			return new SizeF(width, height);
		}

		public static float GetPDFStringWidth(String toTest, iTextSharp.text.Font f) {
			BaseFont bf;
			if (f == _fontCache) {
				bf = _baseFontCache;
			} else {
				bf = f.GetCalculatedBaseFont(false);
				_baseFontCache = bf;
				_fontCache = f;
			}
			return (float)bf.GetWidthPoint(toTest, f.Size) + SIZE_GAP;
		}

		/// <summary>
		/// Line height in inches: ascent of '|' minus its descent (zero or negative, so subtracting
		/// adds it), plus SIZE_GAP.
		/// </summary>
		public static float GetPDFFontHeight(Font font) {
			var font2 = FontCache.GetITextFont(font, Color.Black);
			BaseFont bf;
			if (font2 == _fontCache) {
				bf = _baseFontCache;
			} else {
				bf = font2.GetCalculatedBaseFont(false);
				_baseFontCache = bf;
				_fontCache = font2;
			}
			return Converter.PointsToInches((float)bf.GetAscentPoint("|", font2.Size) + SIZE_GAP - bf.GetDescentPoint("|", font2.Size));
		}

		public static float GetStringWidthByFormat(String toTest, Font f, PrintFormat format) {
			return GetStringWidthByFormat(LocalGraphics, toTest, f, format);
		}

		/// <summary>
		/// Height comes from GDI+ measuring '|' on LocalGraphics whatever the format; only the last
		/// font is remembered, so alternating fonts are re-measured each time.
		/// </summary>
		private static float GetFontHeight(Font f, PrintFormat format) {
			// use cache because this is called in a loop
			if (f == _lastFont)
				return _lastHeight;

			_lastFont = f;
			SizeF hsize = LocalGraphics.MeasureString("|", f, int.MaxValue, LocalStringFormat);
			_lastHeight = hsize.Height;
			return _lastHeight;
		}

		/// <summary>
		/// Splits a text token into one copy per printed line, stacked down from the token's top by
		/// the font height. The escape pairs "\n" and "\t" are first turned into a real newline and
		/// tab, and the token's own value is updated with that. A bordered token loses 1/8 inch of
		/// usable width. If any exception is thrown, the original token is returned alone.
		/// </summary>
		public static List<TokenBase> GetWrapInfo(TextToken t, PrintFormat format, Font reportFont = null) {
			List<TokenBase> diffs = new List<TokenBase>(1);
			string curValSavings = t.CurrentValue;
			curValSavings = curValSavings.Replace("\\n", "\n");
			curValSavings = curValSavings.Replace("\\t", "\t");
			t.CurrentValue = curValSavings; // Record the changes.

			float left = t.Left;
			float top = t.Top;
			float width = t.DrawBorder ? t.Width - .125f : t.Width;
			// A token without its own font uses reportFont when one is given.
			var tokenFont = !t.HasFont ? (reportFont ?? t.Font) : t.Font;
			Font f = tokenFont;

			try {
				float sHeight = GetStringWidthByFormat(LocalGraphics, curValSavings, f, format);
				var fheight = GetFontHeight(f, format);

				Int32 lineCount = 0;
				// Text narrower than the width with no newline or tab becomes a single unwrapped
				// line.
				if (sHeight < width && curValSavings.IndexOf('\n') == -1 && curValSavings.IndexOf('\t') == -1) {
					// all on one line
					TextToken tok = (TextToken)t.Copy();
					tok.CurrentValue = curValSavings.TrimEnd();
					if (lineCount > 0) {
						tok.CurrentValue = tok.CurrentValue.TrimStart();
					}
					tok.Height = fheight;
					tok.WrappingStyle = WrapStyle.NoWrapping;
					tok.Left = left;
					tok.Top = top;
					tok.DrawBorder = false;
					// Chop: a line whose bottom would pass the token's bottom is kept only if its
					// top is still inside, and no further lines are made.
					if (t.WrappingStyle == WrapStyle.Chop && top + fheight > t.Top + t.Height) {
						if (top < t.Top + t.Height) {
							diffs.Add(tok);
						}
						return diffs;
					} else {
						diffs.Add(tok);
						return diffs;
					}
				} else {
					// Words listed in SoftHyphenatedStrings get a hyphen at their stored position,
					// which gives the wrap search a punctuation break point.
					if (SoftHyphenatedStrings.Strings.ContainsKey(curValSavings)) {
						curValSavings = curValSavings.Insert(SoftHyphenatedStrings.Strings[curValSavings], '-'.ToString());
					}

					StringBuilder tobuf = new StringBuilder(curValSavings);
					// Each pass moves characters one at a time into linebuf until it reaches the
					// width, the text runs out or a newline is met.
					while (tobuf.Length > 0) {
						StringBuilder linebuf = new StringBuilder();
						bool forced = false;
						int linebufPos = 0;

						do {
							char ch = tobuf[0];
							linebuf.Append(ch);
							tobuf = tobuf.Remove(0, 1);
							// do we need to force a wrap?
							if (ch == '\n') {
								forced = true;
								// The newline sits at index linebufPos, so it stays in the line
								// for TrimEnd to drop, and forced skips the break search.
								linebuf = linebuf.Remove(linebufPos + 1, linebuf.Length - (linebufPos + 1));
								break;
							}
							sHeight = GetStringWidthByFormat(LocalGraphics, linebuf.ToString(), f, format);
							++linebufPos;
						} while (sHeight < width && linebuf.Length > 0 && tobuf.Length > 0);

						// On overflow, search backward for a break: whitespace breaks before
						// itself, punctuation not in DoNotWrapOn breaks after itself, and the
						// characters after the break go back to the front of tobuf. For "pay now"
						// overflowing at "pay no", the break is the space, "pay" prints and " no"
						// returns ahead of the remaining "w".
						if (tobuf.ToString().Length > 0 || sHeight > width) {
							if (!forced) {
								bool foundCharacter = false;
								int charPos = 0;
								for (int i = linebuf.Length - 1; i > -1; i--) {
									if (IsWhiteSpace(linebuf[i])) {
										foundCharacter = true;
										charPos = i;
										break;
									} else if (IsPunctuation(linebuf[i]) && !IgnoreCharOnWrap(linebuf[i], ReportDocExt.StringToCharList(t.DoNotWrapOn))) {
										foundCharacter = true;
										charPos = i + 1; // want to include the puctuation
										break;
									}
								}

								// A break at index 0 is not used, so a line with no usable break
								// is cut mid-word at the width.
								if (foundCharacter && charPos != 0) {
									for (int i = linebuf.Length - 1; i >= charPos; i--) {
										tobuf.Insert(0, linebuf[i]);
									}
									linebuf = linebuf.Remove(charPos, linebuf.Length - charPos);

									if (linebuf.Length < 1) {
										linebuf = new StringBuilder(tobuf.ToString().Trim());
										tobuf = new StringBuilder("");
									}
								}
							}
						}

						// Each line is an unbordered, non-wrapping copy of the source token at the
						// computed position.
						TextToken tok = (TextToken)t.Copy();
						tok.CurrentValue = linebuf.ToString().TrimEnd();
						if (lineCount > 0) {
							tok.CurrentValue = tok.CurrentValue.TrimStart();
						}
						tok.Height = GetFontHeight(f, format);
						tok.WrappingStyle = WrapStyle.NoWrapping;
						tok.Left = left;
						tok.Top = top;
						tok.DrawBorder = false;
						lineCount++;
						if (t.WrappingStyle == WrapStyle.Chop && top + fheight > t.Top + t.Height) {
							if (top < t.Top + t.Height) {
								diffs.Add(tok.Copy());
							}
							return diffs;
						} else {
							diffs.Add(tok);
						}
						// The next line starts one font height lower.
						top += fheight;
					}
				}
			} catch (Exception) {
				diffs.Add(t);
			}
			return diffs;
		}

		/// <summary>
		/// Only tab, newline and space count; other Unicode whitespace is not a break point.
		/// </summary>
		public static bool IsWhiteSpace(char test) {
			if (test == '\t' || test == '\n' || test == ' ') {
				return true;
			}
			return false;
		}

		public static bool IsPunctuation(char test) {
			switch (test) {
				case (COLON):
				case (SEMICOLON):
				case (UNDERSCORE):
				case (QUESTION_MARK):
				case (CURRENCY_SYMBOL):
				case (BACKSLASH):
				case (RIGHT_PAREN):
				case (EXCLAMATION_MARK):
				case (EQUALS_SIGN):
				case (HYPHEN):
				case (PERIOD_OR_DECIMAL_POINT):
					return true;
				default:
					return false;
			}
		}

		public static bool IgnoreCharOnWrap(char testChar, List<char> doNotWrapOnChars) {
			return doNotWrapOnChars.Contains(testChar);
		}

		/// <summary>
		/// For Chop tokens wider than their width, shortens the text in steps, re-measuring after
		/// each: remove the currency symbol, then the group separator, and if still too wide
		/// replace the value with as many '#' as fit. With width 0.5 and '#' 0.1 wide this gives
		/// "#####". Other wrap styles are left unchanged.
		/// </summary>
		public static void FixLongNumeric(NumericToken t) {
			if (string.IsNullOrWhiteSpace(t.CurrentValue)) {
				return;
			}
			float w = t.Width;
			float numWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, t.CurrentValue, t.Font);
			if (t.WrappingStyle == WrapStyle.Chop) {
				if (numWidth > w) {
					// remove special characters first, then remove commas
					if (!string.IsNullOrWhiteSpace(t.RegularNumberFormat.CurrencySymbol)) {
						t.CurrentValue = t.CurrentValue.Replace(t.RegularNumberFormat.CurrencySymbol, "");
						numWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, t.CurrentValue, t.Font);
					}
				}
				if (numWidth > w) {
					if (!string.IsNullOrWhiteSpace(t.RegularNumberFormat.CurrencyGroupSeparator)) {
						t.CurrentValue = t.CurrentValue.Replace(t.RegularNumberFormat.CurrencyGroupSeparator, "");
						numWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, t.CurrentValue, t.Font);
					}
				}

				if (numWidth > w) {
					// if still don't fit, make all '#'s
					numWidth = GraphicsHelp.MeasureDisplayStringWidth(LocalGraphics, "#", t.Font);
					// Floor keeps the row of '#' within the width.
					var numAsterisk = (int) Math.Floor(w / numWidth);
					t.CurrentValue = "";
					for (int i = 0; i < numAsterisk; i++) {
						t.CurrentValue += "#";
					}
				}
			}
		}

		/// <summary>
		/// Lays out coded text: strips the HTML prolog, converts it to RTF, parses that into styled
		/// runs and places words left to right, starting a new line of the run's font height when
		/// the next word will not fit. Each returned token is one line's run of words in one style,
		/// with Width set to its measured width. If parsing throws, the RTF string is placed as a
		/// single plain run.
		/// </summary>
		public static List<TokenBase> GetCodedTokenWrapInfo(TextToken tok, PrintFormat format) {
			TextToken temp = (TextToken)tok.Copy();
			List<TokenBase> diffs = new List<TokenBase>(1);

			string curVal = temp.CurrentValue;
			// Drops everything through the DOCTYPE end; a marker at position 0 is not cut, since i
			// must be above 0.
			int i = curVal.IndexOf(endDocType);
			if (i > 0) {
				curVal = curVal.Substring(i + endDocType.Length, curVal.Length - (i + endDocType.Length));
			}

			string meta = "";
			// Text before the META tag is kept in meta and joined back on after the span through
			// endMeta is cut out.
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

			// Tabs become five spaces before conversion; tabs still inside words later become
			// four.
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
					// Strikeout comes only from the token's font, and bold, underline and italic
					// only from the run, so a bold token font with a plain run prints regular.
					if (temp.Font.Strikeout) fs |= FontStyle.Strikeout;
					Font f = (fs == temp.Font.Style) ? temp.Font : FontCache.GetFont(temp.Font.Name, temp.Font.SizeInPoints, fs);
					float fheight = GetFontHeight(f, format);
					// A run that is a single newline moves down one line height of its font and
					// back to the left edge.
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
								// A word wider than the whole width is cut from its end and the
								// tail saved in extra. With maxWidths = wsize / width rounded
								// down, each step moves about (maxWidths - 1) / maxWidths of its
								// characters: a 20-character word three widths wide moves 20 / 3 *
								// 2 = 12 characters (integer math), then one at a time once it is
								// under two widths.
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
						diffs.Add(wordTok);
						LocalGraphics2.ResetClip();
					}
				}
			}
			return diffs;
		}

		/// <summary>
		/// Chooses the emptiness rule by token type. Numeric: empty text, or zero without
		/// PrintIfZero and without a print-only-if condition (&amp;&amp; binds tighter than ||).
		/// Date: unparseable or MinValue unless PrintIfEmpty. Line: not treated as data, or a
		/// print-only-if condition with no value. Check: no value. Graphic: no image bytes and no
		/// value. Label: no value and no culture text. Any other token: no value, not treated as
		/// data and a data path other than "@#".
		/// </summary>
		public static bool IsTokenEmpty(Token t, String cultureName) {
			var numToken = t as NumericToken;
			if (numToken != null) {
				double tmpNum;
				Converter.StringToDouble(numToken.CurrentValue, out tmpNum);
				return numToken.CurrentValue.Length == 0 || SysMath.CompareDoubles(tmpNum, 0) == 0 && !numToken.PrintIfZero && t.GetPrintOnlyIf(cultureName).Length < 1;
			}
			var dateToken = t as DateToken;
			if (dateToken != null) {
				DateTime curVal;
				if (!DateTime.TryParse(t.CurrentValue, out curVal)) {
					curVal = DateTime.MinValue;
				}
				return curVal.Equals(DateTime.MinValue) && !dateToken.PrintIfEmpty;
			}
			var lt = t as LineToken;
			if (lt != null) {
				return !lt.TreatAsData || !lt.TreatAsData && lt.CurrentValue.Length == 0 || lt.GetPrintOnlyIf(cultureName).Length > 0 && lt.CurrentValue.Length == 0;
			}
			if (t is CheckToken) {
				return t.CurrentValue.Length == 0;
			}
			var gt = t as GraphicToken;
			if (gt != null) {
				return gt.ImageBytes == null && gt.CurrentValue.Length == 0;
			}
			var lt2 = t as LabelToken;
			if (lt2 != null) {
				return lt2.CurrentValue.Length == 0 && lt2.GetText(cultureName).Length == 0;
			}
			return t.CurrentValue.Length == 0 && !t.TreatAsData && t.DataPath != "@#";
		}

		/// <summary>
		/// Scales position and size by ratio; the typed overloads also scale the font size, border
		/// width or line height. The overload is chosen by static type, so a TextToken held as a
		/// Token only has its position and size scaled.
		/// </summary>
		public static void ScaleToken(Token t, float ratio) {
			t.Width = t.Width * ratio;
			t.Height = t.Height * ratio;
			t.Top = t.Top * ratio;
			t.Left = t.Left * ratio;
		}

		public static void ScaleToken(TextToken t, float ratio) {
			ScaleToken(t as Token, ratio);
			// The new Font keeps family, style and unit; ratio 0.5 turns size 10 into 5 in the
			// same unit.
			t.Font = new Font(t.Font.FontFamily, (t.Font.Size * ratio), t.Font.Style, t.Font.Unit);
		}

		public static void ScaleToken(BorderToken t, float ratio) {
			ScaleToken(t as Token, ratio);
			t.BorderWidth = t.BorderWidth * ratio;
		}

		public static void ScaleToken(LineToken t, float ratio) {
			ScaleToken(t as Token, ratio);
			t.LineHeight = t.LineHeight * ratio;
		}
	}
}
