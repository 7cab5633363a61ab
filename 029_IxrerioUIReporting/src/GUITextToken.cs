/*
 * Renders a text token on the report editor canvas and builds its property-grid entries. Draw
 * scales the token's font by the editor zoom and grows the token when it is shorter than one text
 * line, then lets the base draw before taking one of two paths. Label tokens draw their real text,
 * wrapped into lines by GetWrapInfo and cached between paints. Any other instance draws a hatched
 * placeholder with corner brackets and its clipped description. GetWrapInfo and AddTokenToList
 * turn the text into per-line token copies, and GetProperties appends formatting, font, border and
 * layout entries to the inherited list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;

using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting {
	// GUITextToken
	// Gui extention of TextToken
	internal class GUITextToken : GUIToken, IDisposable
	{
		/// <summary>
		/// Pen width used for both the hatch lines and the corner brackets in DrawDataToken.
		/// </summary>
		private const float			_hashWidth =		1.0f;			// width of hash marks (units)
		/// <summary>
		/// Side of each hatch cell, and DrawDataToken draws an X in every full cell of this size.
		/// For example, a 23-unit-wide token gets 3 columns at offsets 0, 5.75 and 11.5, because a
		/// fourth column ending at 23 is not strictly inside the edge.
		/// </summary>
		private const float			_hashSpacing =		5.75f;		// spacing of hash marks (units)

		/// <summary>
		/// Shared by all instances and created by the first instance built through the positioned
		/// constructor; the other constructor leaves it as it is. GetWrapInfo measures line heights
		/// with it.
		/// </summary>
		private static StringFormat  _stringFormat = null;

		/// <summary>
		/// Raised by VerifyTokenHeight when the token must grow to fit its font.
		/// SetResizeToFontHandler attaches a handler only when none is attached yet.
		/// </summary>
		public event ResizeTokenToFontEventHandler ResizeToFont;

		private Color	_bracketColor =								Color.Black;
		private Color	_hashColor =								Color.DarkGray;
		/// <summary>
		/// Copied into the token's CurrentValue at the start of every Draw; GUIControlToken sets it
		/// before calling Draw.
		/// </summary>
		protected string _text = "";

		/// <summary>
		/// Cached result of GetWrapInfo, one NoWrapping TextToken copy per line. The five fields
		/// below record the inputs it was built from.
		/// </summary>
		private List<Token> _wrapInfo = new List<Token>(1);
		private RectangleF _wrapRect = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
		private WrapStyle _prevWrapStyle = WrapStyle.Wrap;
		private TextAlign _prevAlignment = TextAlign.Left;
		private string _wrapString = "";
		/// <summary>
		/// Because this starts as null, the first wrapped draw of a token that has a font always
		/// rebuilds the cache.
		/// </summary>
		private Font _prevFont = null;

		public GUITextToken(IXm8State xm8State, float x, float y, float width, float height)
			: base(xm8State, x, y, width, height)
		{
			if (_stringFormat == null)
			{
				// Create the string format.
				_stringFormat = new StringFormat(StringFormat.GenericTypographic);
				// Measure trailing spaces.
				_stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				// No trimming.
				_stringFormat.Trimming = StringTrimming.None;
				// Left alignment.
				_stringFormat.Alignment = StringAlignment.Near;
			}
		}

		/// <summary>
		/// The finalizer passes false, so the shared format is disposed only through an explicit
		/// Dispose call.
		/// </summary>
		~GUITextToken()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposing clears the static format for every instance. The next call to the positioned
		/// constructor then creates a new one.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _stringFormat != null)
			{
				_stringFormat.Dispose();
				_stringFormat = null;
			}
		}

		public GUITextToken(IXm8State xm8State)
			: base(xm8State)
		{			
		}

		/// <summary>
		/// Copies the bold, underline, italic and strikeout flags into one FontStyle, so the zoomed
		/// font keeps the original style. A plain font yields Regular.
		/// </summary>
		private static FontStyle SetupFontStyle(Font f)
		{
			FontStyle style = FontStyle.Regular;
			if (f.Bold)
				style |= FontStyle.Bold;
			if (f.Underline)
				style |= FontStyle.Underline;
			if (f.Italic)
				style |= FontStyle.Italic;
			if (f.Strikeout)
				style |= FontStyle.Strikeout;
			return style;
		}

		internal override void Draw(Graphics g)
		{
			// Hidden tokens are skipped unless permanent templates may be modified, and evaluation
			// tokens are never drawn. Because && binds tighter than ||, IsEvalToken alone is
			// enough to return.
			if (MyToken != null)
			{
				if (MyToken.NotShowOnUI && !FrmMain.CanModifyPermanentTemplates || MyToken.IsEvalToken)
					return;
			}

			TextToken t = (TextToken)MyToken;
			t.CurrentValue = Text;
			FontStyle fontStyle = SetupFontStyle(t.Font);

			// The size is multiplied by the editor zoom, so 10 pt at a zoom ratio of 1.5 draws at
			// 15 pt. The using block disposes the scaled font once drawing ends.
			using (Font font = new Font(t.Font.Name, t.Font.SizeInPoints * FrmReportEditor.ZoomRatio, fontStyle))
			{
				// The height of a single bar glyph in the zoomed font serves as the minimum height
				// of one text line.
				SizeF hashSize = g.MeasureString("|", font);
				WrapStyle wrapStyle = ((TextToken)MyToken).WrappingStyle;

				// Trailing spaces count toward measured width, nothing is trimmed, and everything
				// is drawn near-aligned, so the right and centre positions below are computed by
				// hand.
				StringFormat format = StringFormat.GenericTypographic;
				format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				format.Trimming = StringTrimming.None;
				format.Alignment = StringAlignment.Near;

				g.InterpolationMode = InterpolationMode.HighQualityBilinear;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				// Runs before base.Draw, so the height is already corrected when the base draws.
				VerifyTokenHeight(t, hashSize.Height);
				base.Draw(g);

				// Only label tokens draw their real text. Other text tokens show the placeholder
				// from DrawDataToken and stop here.
				if (!(this is GUILabelToken))
				{
					DrawDataToken(g);
					return;
				}

				// Upper-casing changes the token's current value, which is what gets wrapped and
				// drawn, but not Text.
				if (t.ForceUpperCase)
					t.CurrentValue = t.CurrentValue.ToUpper();

				using (SolidBrush textBrush = new SolidBrush(FontColor))
				{
					// Wrap and Chop draw the cached per-line tokens. Any other style draws the
					// whole value on one line, inset by the border width.
					if (wrapStyle == WrapStyle.Wrap || wrapStyle == WrapStyle.Chop)
					{
						RectangleF rect = new RectangleF(X, Y, Width, Height);
						// Rewrapping is costly, so the cached lines are reused until the wrap
						// style, bounds, text, alignment or font changes.
						if (wrapStyle != _prevWrapStyle || rect != _wrapRect || t.CurrentValue != _wrapString || ((TextToken)MyToken).Alignment != _prevAlignment || t.Font != _prevFont)
						{
							_wrapInfo = GetWrapInfo(g, (TextToken)MyToken);
							_prevFont = t.Font;
							_prevWrapStyle = wrapStyle;
							_prevAlignment = ((TextToken)MyToken).Alignment;
							_wrapRect = rect;
							_wrapString = t.CurrentValue;
						}

						float lineTop = Y;
						foreach (Token line in _wrapInfo)
						{
							TextToken lineToken = line as TextToken;
							// Measuring with no width limit gives the single-line width used for
							// the offsets below. With Width 100 and a 40-wide line, right-aligned
							// text starts at X + 60 and centred text starts at X + 30.
							SizeF lineSize = g.MeasureString(lineToken.CurrentValue, font, int.MaxValue, format);
							switch (lineToken.Alignment)
							{
								case TextAlign.Left:
									g.DrawString(line.CurrentValue, font, textBrush, X, lineTop, format);
									break;
								case TextAlign.Right:
									g.DrawString(line.CurrentValue, font, textBrush, X + Width - lineSize.Width, lineTop, format);
									break;
								case TextAlign.Center:
									float lineHalf = lineSize.Width / 2.0f;
									float tokenHalf = Width / 2.0f;
									g.DrawString(line.CurrentValue, font, textBrush, X + (tokenHalf - lineHalf), lineTop, format);
									break;
							}

							lineTop += lineSize.Height;
							// Chop draws only the first wrapped line, even if more fit.
							if (wrapStyle == WrapStyle.Chop)
								break;
						}
					}
					else
					{
						// The border width is converted with InchToPixels so that left text starts
						// inside the border and right text ends inside it. Centred text ignores
						// the border.
						float borderWidth = Core.Rpt.Data.Converter.InchToPixels(MyToken.BorderWidth);
						SizeF textSize = g.MeasureString(t.CurrentValue, font, int.MaxValue, format);
						switch (t.Alignment)
						{
							case TextAlign.Left:
								g.DrawString(MyToken.CurrentValue, font, textBrush, X + borderWidth, Y, format);
								break;
							case TextAlign.Right:
								g.DrawString(MyToken.CurrentValue, font, textBrush, X + Width - (textSize.Width + borderWidth), Y, format);
								break;
							case TextAlign.Center:
								float textHalf = textSize.Width / 2.0f;
								float tokenHalf = Width / 2.0f;
								g.DrawString(MyToken.CurrentValue, font, textBrush, X + (tokenHalf - textHalf), Y, format);
								break;
						}
					}
				}
			}
		}

		private void VerifyTokenHeight(Token t, float fontHeight)
		{
			// Acts only when the drawn height is below one text line. Listeners are told only when
			// the shortfall survives conversion with UnitSize, so a sub-unit shortfall grows the
			// height without raising the event.
			if (SysMath.CompareFloats(Height, fontHeight) < 0)
			{
				if (ResizeToFont != null && SysMath.CompareFloats(GUIObject.UnitSize(Height), GUIObject.UnitSize(fontHeight)) < 0)
				{
					using (ResizeToFontEventArgs args = new ResizeToFontEventArgs(this, GUIObject.UnitSize(fontHeight)))
					{
						ResizeToFont(this, args);
					}
				}

				// The GUI height takes the measured value directly, while the token's height is
				// converted with UnitSize.
				Height = fontHeight;
				t.Height = GUIObject.UnitSize(fontHeight);
			}
		}

		private void DrawDataToken(Graphics g)
		{
			TextToken t = (TextToken)MyToken;
			FontStyle fontStyle = SetupFontStyle(t.Font);
			using (Font dataTokenFont = new Font(t.Font.Name, t.Font.SizeInPoints * FrmReportEditor.ZoomRatio, fontStyle))
			{
				SizeF hashSize = g.MeasureString("|", dataTokenFont);

				// The same minimum-height rule as VerifyTokenHeight, but without raising
				// ResizeToFont.
				if(Height < hashSize.Height)
				{
					Height = hashSize.Height;
					t.Height = GUIObject.UnitSize(hashSize.Height);
				}

				// Hatch lines use the grey at alpha 180 of 255.
				using (SolidBrush backgroundBrush = new SolidBrush(Color.FromArgb(180, _hashColor)))
				using (Pen backgroundPen = new Pen(backgroundBrush, _hashWidth))
				{
					// Each cell gets two crossing diagonals. Cells that would reach the right or
					// bottom edge are left out, leaving an unhatched strip of at most one spacing.
					for (float i = X + 0.0f; i + _hashSpacing < X + Width - 0.0f; i += _hashSpacing) {
						for (float j = Y + 0.0f; j + _hashSpacing < Y + Height - 0.0f; j += _hashSpacing) {
							g.DrawLine(backgroundPen, i, j, i + _hashSpacing, j + _hashSpacing);
							g.DrawLine(backgroundPen, i + _hashSpacing, j, i, j + _hashSpacing);
						}
					}
				}
				
				// Two 7-unit strokes at each of the four corners mark the token bounds over the
				// hatching.
				using (SolidBrush bracketBrush = new SolidBrush(_bracketColor))
				using (Pen bracketPen = new Pen(bracketBrush, _hashWidth))
				{
					g.DrawLine(bracketPen, X + 0.0f, Y + 0.0f, X + 7.0f, Y + 0.0f);
					g.DrawLine(bracketPen, X + 0.0f, Y + 0.0f, X + 0.0f, Y + 7.0f);
					g.DrawLine(bracketPen, X + 0.0f, Y + Height - 0.0f, X + 7.0f, Y + Height - 0.0f);
					g.DrawLine(bracketPen, X + 0.0f, Y + Height - 0.0f, X + 0.0f, Y + Height - 7.0f);

					g.DrawLine(bracketPen, X + Width - 0.0f, Y + 0.0f, X + Width - 7.0f, Y + 0.0f);
					g.DrawLine(bracketPen, X + Width - 0.0f, Y + 0.0f, X + Width - 0.0f, Y + 7.0f);
					g.DrawLine(bracketPen, X + Width - 0.0f, Y + Height - 0.0f, X + Width - 7.0f, Y + Height - 0.0f);
					g.DrawLine(bracketPen, X + Width - 0.0f, Y + Height - 0.0f, X + Width - 0.0f, Y + Height - 7.0f);
				}
				
				// The placeholder shows the token's description in the state's culture, not its
				// data value.
				t.CurrentValue = Report.GetDisplayString(t.Description, _xm8State.CultureCode);
				
				float dummyLen = Core.Rpt.Data.GraphicsHelp.MeasureDisplayStringWidth(g,t.CurrentValue, dataTokenFont);
				float spaceLen = Core.Rpt.Data.GraphicsHelp.MeasureDisplayStringWidth(g," ",dataTokenFont);
				// Two space widths of padding are kept on each side. A 100-wide token with 5-wide
				// spaces leaves 80 for the description.
				float availableSpace = Width - spaceLen * 4.0f;

				if (availableSpace > 0.0f)
				{
					// Characters are dropped from the end one at a time and re-measured until the
					// text fits. A token no wider than four spaces shows nothing.
					while(dummyLen > availableSpace)
					{
						t.CurrentValue = t.CurrentValue.Remove(t.CurrentValue.Length - 1, 1);
						dummyLen = Core.Rpt.Data.GraphicsHelp.MeasureDisplayStringWidth(g,t.CurrentValue,dataTokenFont);
					}
				}
				else
				{
					t.CurrentValue = "";
				}

				dummyLen = Core.Rpt.Data.GraphicsHelp.MeasureDisplayStringWidth(g,t.CurrentValue,dataTokenFont);

				// Left text starts two spaces in from the left edge, and right text ends two
				// spaces before the right edge. Centred text is centred on X + Width / 2 with
				// integer truncation. With X 10, Width 100 and a space of 5, the midpoint is 60,
				// and a 31-wide string starts at 60 - 15 = 45.
				float xOffset = spaceLen * 2.0f;
				
				if(t.Alignment == TextAlign.Left)
				{
					g.DrawString(t.CurrentValue, dataTokenFont, new SolidBrush(t.FontColor), X + xOffset, Y);
				}
				else if(t.Alignment == TextAlign.Center)
				{
					int strHalf = (int)(dummyLen/2.0f);
					int tokenMid = (int)(X + xOffset + (availableSpace/2.0f));
					g.DrawString(t.CurrentValue, dataTokenFont, new SolidBrush(t.FontColor), tokenMid - strHalf, Y);
				}
				else if(t.Alignment == TextAlign.Right)
				{
					g.DrawString(t.CurrentValue, dataTokenFont, new SolidBrush(t.FontColor), X - xOffset + Width - dummyLen, Y);
				}
			}
		}

		private List<Token> GetWrapInfo(Graphics g, TextToken t)
		{
			// Splits the value into line tokens no wider than the limit, breaking at newlines,
			// whitespace or punctuation. Page units other than inch, pixel or display give an
			// empty list.
			List<Token> lines = new List<Token>(1);
			string text = t.CurrentValue;
			// Escaped newline and tab sequences typed as backslash pairs become real control
			// characters, and the converted text is stored back on the token.
			text = text.Replace("\\n", "\n");
			text = text.Replace("\\t", "\t");
			t.CurrentValue = text;

			g.InterpolationMode = InterpolationMode.HighQualityBilinear;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			float maxWidth;
			// Inch units use the token's own width, while pixel or display units use the drawn
			// width.
			if (g.PageUnit == GraphicsUnit.Inch)
				maxWidth = t.Width;
			else if (g.PageUnit == GraphicsUnit.Pixel || g.PageUnit == GraphicsUnit.Display)
				maxWidth = Width;
			else
				return lines;

			try
			{
				// Width is measured in preview format and converted to pixels. The line height
				// uses the shared format scaled by the zoom ratio, matching the zoomed font that
				// Draw uses.
				float textWidth = GUIObject.PixelSize(Core.Rpt.Data.PrintHelper.GetStringWidthByFormat(g, text, t.Font, PrintFormat.Preview));
				float lineHeight = g.MeasureString("|", t.Font, int.MaxValue, _stringFormat).Height * FrmReportEditor.ZoomRatio;
				int lineCount = 0;

				// the whole text fits on one line
				if (textWidth < maxWidth && text.IndexOf('\n') == -1 && text.IndexOf('\t') == -1)
				{
					TextToken singleLine = (TextToken)t.Copy();
					singleLine.CurrentValue = text.TrimEnd();
					singleLine.Height = lineHeight;
					AddTokenToList(lines, singleLine, t, t.Left, t.Top, lineHeight);
					return lines;
				}

				StringBuilder remaining = new StringBuilder(text);
				StringBuilder current;
				// Each pass builds one line by moving characters from remaining to current. It
				// stops when the width reaches the limit, a newline is met, or the text ends.
				while (remaining.Length > 0)
				{
					current = new StringBuilder();
					bool newLineFound = false;
					int charCount = 0;

					do
					{
						char c = remaining[0];
						current.Append(c);
						remaining = remaining.Remove(0, 1);
						// A newline ends the line at once; it stays in current and is later
						// dropped by TrimEnd.
						if (c == '\n')
						{
							newLineFound = true;
							current = current.Remove(charCount + 1, current.Length - (charCount + 1));
							break;
						}

						// The width is re-measured after each character, so the last character
						// appended is the one that reached or passed the limit.
						textWidth = GUIObject.PixelSize(Core.Rpt.Data.PrintHelper.GetStringWidthByFormat(g, current.ToString(), t.Font, PrintFormat.Preview));
						charCount++;
					} while (textWidth < maxWidth && current.Length > 0 && remaining.Length > 0);

					if (remaining.ToString().Length > 0 || textWidth > maxWidth)
					{
						if (!newLineFound)
						{
							// look back for a place to break the line
							bool breakFound = false;
							int breakIndex = 0;
							// Scanning back finds the last whitespace, where the break falls
							// before it, or the last punctuation not listed in DoNotWrapOn, where
							// the break falls after it, keeping that punctuation on the line.
							for (int i = current.Length - 1; i > -1; i--)
							{
								if (Core.Rpt.Data.PrintHelper.IsWhiteSpace(current[i]))
								{
									breakFound = true;
									breakIndex = i;
									break;
								}

								if (Core.Rpt.Data.PrintHelper.IsPunctuation(current[i]) && !Core.Rpt.Data.PrintHelper.IgnoreCharOnWrap(current[i], ReportDocExt.StringToCharList(t.DoNotWrapOn)))
								{
									breakFound = true;
									breakIndex = i + 1;
									break;
								}
							}

							// A break at index 0 is ignored, so the line is kept whole. Otherwise
							// the tail goes back to the front of remaining in order. For example,
							// "hello wor" becomes "hello", and " wor" is prepended to remaining.
							if (breakFound && breakIndex != 0)
							{
								for (int i = current.Length - 1; i >= breakIndex; i--)
									remaining.Insert(0, current[i]);

								current = current.Remove(breakIndex, current.Length - breakIndex);
								if (current.Length < 1)
								{
									current = new StringBuilder(remaining.ToString().Trim());
									remaining = new StringBuilder("");
								}
							}
						}
					}

					TextToken line = (TextToken)t.Copy();
					// Line ends are trimmed, and lines after the first also lose leading spaces,
					// so the space left by a whitespace break does not indent the next line.
					line.CurrentValue = current.ToString().TrimEnd();
					if (lineCount > 0)
						line.CurrentValue = line.CurrentValue.TrimStart();
					// This stored line height uses the unzoomed font measure.
					line.Height = g.MeasureString("|", t.Font, int.MaxValue, _stringFormat).Height;

					// Every line gets the token's own top-left position, and Draw stacks the lines
					// itself. isFull ends wrapping early for Chop tokens, as decided in
					// AddTokenToList.
					bool isFull = AddTokenToList(lines, line, t, t.Left, t.Top, lineHeight);
					lineCount++;
					if (isFull)
						return lines;
				}
			}
			catch (Exception)
			{
				// On any exception the unsplit original token becomes the only line, so Draw still
				// shows the text unwrapped.
				lines.Add(t);
			}

			return lines;
		}
		
		/// <summary>
		/// Normalises a wrapped line to NoWrapping with no border at the given position. It returns
		/// true when a Chop original has no more room, and the caller must then stop adding
		/// lines. The line that crosses the bottom edge is still kept if it starts inside the
		/// token. Incrementing y here has no effect for the caller.
		/// </summary>
		internal static bool AddTokenToList(List<Token> list, TextToken temp, TextToken original, float x, float y, float tokenHeight)
		{
			temp.WrappingStyle = WrapStyle.NoWrapping;
			temp.Left = x;
			temp.Top = y;
			temp.DrawBorder = false;
				
			// we went off the page and we only need one!
			if (original.WrappingStyle == WrapStyle.Chop
				 && y + tokenHeight > original.Top + original.Height)
			{
				if (y < original.Top + original.Height)
					list.Add(temp);

				return true;
			}
			
			list.Add(temp);
			y += tokenHeight;
			return false;
		}

		internal Color FontColor
		{
			get { return ((TextToken)MyToken).FontColor; }
		}

		internal virtual string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		internal override bool InvalidPosition()
		{
			if (!base.InvalidPosition())
				return false;

			return true;
		}

		/// <summary>
		/// Attaches the handler only when none is attached, so repeated calls do not stack
		/// duplicate notifications.
		/// </summary>
		internal void SetResizeToFontHandler(ResizeTokenToFontEventHandler handler)
		{
			if (ResizeToFont == null)
				ResizeToFont += handler;
		}

		/// <summary>
		/// Appends formatting, font, border and layout entries to the inherited list. The date
		/// token classes call this first and then add their own entries after these.
		/// </summary>
		internal override List<PropertyInfo> GetProperties()
		{
			List<PropertyInfo> props = base.GetProperties();
			TextToken t = (TextToken)MyToken;

			// Text token common properties
			PropertyInfo tProp = new PropertyInfo(
				_xm8State,
				OprType.OprText, 
				PropertyToolTip.PreAppendSym, 
				t.GetPreSymbol(_xm8State.CultureCode), 
				RS.REP_UI_PROP_FORMATTING,
				CellEditorType.TextEdit);
			props.Add(tProp);

			// The pre- and post-symbols are fetched for the state's culture code, so the grid
			// shows the culture-specific text.
			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprText, 
				PropertyToolTip.PostAppendSym, 
				t.GetPostSymbol(_xm8State.CultureCode), 
				RS.REP_UI_PROP_FORMATTING,
				CellEditorType.TextEdit);
			props.Add(tProp);

			// Formatted Token properties
			if (FrmMain.CanModifyPermanentTemplates)
			{
				// The formatting-code and customizable flags appear only when permanent templates
				// may be modified, the same permission that reveals hidden tokens in Draw.
				tProp = new PropertyInfo(
						_xm8State,
						OprType.OprBool, 
						PropertyToolTip.TextFormatted, 
						t.UseCodes.ToString(), 
						RS.REP_UI_PROP_LAYOUT,
						CellEditorType.ComboBox);
				props.Add(tProp);

				tProp = new PropertyInfo(
					_xm8State,
					OprType.OprBool, 
					PropertyToolTip.Customizable, 
					t.Customizable.ToString(), 
					RS.REP_UI_PROP_LAYOUT,
					CellEditorType.ComboBox);
				props.Add(tProp);
			}

			// Font token properties
			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprDialogFont, 
				PropertyToolTip.TokenFont, 
				ReportDocExt.GetFontStyle(t.Font), 
				RS.REP_UI_PROP_FONT,
				CellEditorType.ButtonEdit);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprColor, 
				PropertyToolTip.FontColor, 
				t.FontColor.ToString(),
				RS.REP_UI_PROP_FONT, 
				CellEditorType.ColorEdit);
			props.Add(tProp);

			// Border token properties
			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprColor, 
				PropertyToolTip.BorderColor, 
				t.BorderColor.ToString(), 
				RS.REP_UI_PROP_BORDER,
				CellEditorType.ColorEdit);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprBorderStyle, 
				PropertyToolTip.BorderStyle, 
				t.BorderStyle.ToString(), 
				RS.REP_UI_PROP_BORDER,
				CellEditorType.ComboBox);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprBool, 
				PropertyToolTip.DrawBorder, 
				t.DrawBorder.ToString(), 
				RS.REP_UI_PROP_BORDER,
				CellEditorType.ComboBox);
			props.Add(tProp);

			// The stored border width is converted by GetMeasurementToDisplay before it is shown.
			tProp = new PropertyInfo(
				_xm8State, 
				OprType.OprDecimal, 
				PropertyToolTip.BorderWidth, 
				FrmMain.GetMeasurementToDisplay(_xm8State, t.BorderWidth).ToString(), 
				RS.REP_UI_PROP_BORDER,
				CellEditorType.DecimalEdit);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprAlignment, 
				PropertyToolTip.Aligment, 
				t.Alignment.ToString(), 
				RS.REP_UI_PROP_LAYOUT,
				CellEditorType.ComboBox);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprWrapStyle, 
				PropertyToolTip.WrappingStyle, 
				t.WrappingStyle.ToString(),
				RS.REP_UI_PROP_LAYOUT, 
				CellEditorType.ComboBox);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprDoNotWrapOn, 
				PropertyToolTip.DoNotWrapOn, 
				Core.Rpt.Data.ReportDocExt.GetFormattedDoNotWrapOnDisplayString(t.DoNotWrapOn), 
				RS.REP_UI_PROP_LAYOUT,
				CellEditorType.ButtonEdit);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprBool, 
				PropertyToolTip.ForceUpperCase, 
				t.ForceUpperCase.ToString(), 
				RS.REP_UI_PROP_LAYOUT, 
				CellEditorType.ComboBox);
			props.Add(tProp);

			tProp = new PropertyInfo(
				_xm8State,
				OprType.OprBool, 
				PropertyToolTip.PrintAsBarcode, 
				t.PrintBarCode.ToString(), 
				RS.REP_UI_PROP_LAYOUT, 
				CellEditorType.ComboBox);
			props.Add(tProp);

			// An exact type check, so TreatAsData is offered only for plain TextToken instances
			// and not for any subclass.
			if (MyToken.GetType() == typeof(TextToken))
			{
				tProp = new PropertyInfo(
					_xm8State,
					OprType.OprBool, 
					PropertyToolTip.TreatAsData, 
					t.TreatAsData.ToString(), 
					RS.REP_UI_PROP_LAYOUT, 
					CellEditorType.ComboBox);
				props.Add(tProp);
			}

			return props;
		}
	}
}
