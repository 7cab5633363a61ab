using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Core.Sys;

using Telerik.Windows.Documents.FormatProviders.Rtf;
using Telerik.Windows.Documents.FormatProviders.Rtf.Exceptions;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Core.UI {
	/// <summary>
	/// Writes minimal RTF with only bold, italic, underline, left indent and text. Reads RTF and
	/// falls back to plain text.
	/// </summary>
	public class Xm8RtfFormatProvider : RtfFormatProvider {

		[NotNull] readonly char[] ESCAPED_CHARS = { '\\', '{', '}' };

		const char CLOSE_BRACKET = '}';
		const char OPEN_BRACKET = '{';
		const char SLASH = '\\';
		const char WHITESPACE = ' ';
		const string BOLD_TAG = @"\b";
		const string ITALIC_TAG = @"\i";
		const string None = "none";
		const string PARAGRAPH_TAG = @"\par";
		const string RTF_TAG = @"\rtf";
		const string UNDERLINE_TAG = @"\ul";
		const string ZERO = "0";
		const string TAB_TAG = @"\tab";

		const int LEFT_INDENT_TO_RTF_VALUE = 24;

		public override void Export([CanBeNull] RadDocument document, [NotNull] Stream output) {
			if (document == null || document.IsEmpty) {
				// A null or empty document writes no bytes, not even the enclosing braces.
				return;
			}

			var stringBuilder = new StringBuilder();
			var boldTagOn = false;
			var italicTagOn = false;
			var underlineTag = false;
			stringBuilder.Append(OPEN_BRACKET);
			stringBuilder.Append(RTF_TAG);

			foreach (var paragraph in document.EnumerateChildrenOfType<Paragraph>()) {
				if (paragraph.LeftIndent > 0) {
					// The indent becomes whole tabs, truncated. A LeftIndent of 60 gives 2 \tab,
					// and anything under 24 gives none.
					var numTabs = (int)(paragraph.LeftIndent / LEFT_INDENT_TO_RTF_VALUE);
					for (var i = 0; i < numTabs; i++) {
						stringBuilder.Append(TAB_TAG);
					}
				}

				foreach (var inline in paragraph.Inlines) {
					var span = inline as Span;
					// Images, annotation markers and any inline that is not a Span are left out.
					if (span == null || inline is ImageInline || inline is FloatingImageBlock || inline is AnnotationMarkerBase) { continue; }
					// Formatting state carries across spans and paragraphs, so a tag is written
					// only when it changes.
					boldTagOn = SetFormattingTag(stringBuilder, boldTagOn, span.FontWeight == System.Windows.FontWeights.Bold, BOLD_TAG);
					italicTagOn = SetFormattingTag(stringBuilder, italicTagOn, span.FontStyle == System.Windows.FontStyles.Italic, ITALIC_TAG);
					underlineTag = SetFormattingTag(stringBuilder, underlineTag, span.UnderlineDecoration != UnderlineTypes.None, UNDERLINE_TAG);
					// Ends the control words so the text is not read as part of them.
					stringBuilder.Append(WHITESPACE);

					var data = span.Text;
					for (var i = 0; i < data.Length; i++) {
						var c = data[i];

						if (ESCAPED_CHARS.Contains(c)) {
							stringBuilder.Append(SLASH);
						}

						if ((int) c <= 127) {
							stringBuilder.Append(c);
						}
						else {
							stringBuilder.Append(@"\u" + Convert.ToUInt32(c) + @"?");
						}
					}
				}
				stringBuilder.Append(PARAGRAPH_TAG);
			}

			CloseTag(stringBuilder, boldTagOn, BOLD_TAG);
			CloseTag(stringBuilder, italicTagOn, ITALIC_TAG);
			CloseTag(stringBuilder, underlineTag, UNDERLINE_TAG);

			stringBuilder.Append(CLOSE_BRACKET);

			// Every character is ASCII by now, so the UTF-8 bytes match ASCII.
			var byteArray = Encoding.UTF8.GetBytes(stringBuilder.ToString());
			output.Write(byteArray, 0, byteArray.Length);
		}

		/// <summary>
		/// Closes formatting that is still on after the last span.
		/// </summary>
		private static void CloseTag([NotNull] StringBuilder stringBuilder, bool lastOn, string tag) {
			if (lastOn) {
				stringBuilder.Append(tag);

				if (tag == UNDERLINE_TAG) {
					stringBuilder.Append(None);
				}
				else {
					stringBuilder.Append(ZERO);
				}
			}
		}

		/// <summary>
		/// Returns the new state. It writes the tag when going off to on. When going on to off it
		/// writes the tag plus 0, or "none" for underline.
		/// </summary>
		private static bool SetFormattingTag([NotNull] StringBuilder stringBuilder, bool lastOn, bool currentlyOn, [NotNull] string tag) {

			//If the tag was never on, then check if we need to turn it on
			if (lastOn == false) {
				if (currentlyOn) {
					stringBuilder.Append(tag);
					return true;
				}
			}

			//If the tag was on, but we no longer need it, then turn it off
			if (lastOn && !currentlyOn) {
				stringBuilder.Append(tag);
				stringBuilder.Append(tag == UNDERLINE_TAG ? None : ZERO);
				return false;
			}

			//Either we changed tags or there was no change. Either way, return the last state.
			return lastOn;
		}

		public override RadDocument Import(Stream input) {

			//Null stream or empty stream, dont bother with conversion
			if (input == null || input.Length == 0) {
				return new RadDocument();
			}

			//Create a copy of the stream, as this method will attempt to use the original stream twice in cases of failure
			Stream copyStream = new MemoryStream();
			// The input must be seekable, since Length is read and Position is reset.
			input.CopyTo(copyStream);

			//Set the streams to the beginning positions
			input.Position = copyStream.Position = 0;

			//Attempt to provide RTF conversion first
			try {
				// Only RtfException falls back to plain text. Other exceptions propagate.
				return base.Import(input);
			}
			catch (RtfException) {
				var txtFormatProvider = new TxtFormatProvider();
				return txtFormatProvider.Import(copyStream);
			}
			finally {
				// Runs after the fallback import returns, so the copy stays open while it is read.
				copyStream.Close();
			}
		}

	}
}
