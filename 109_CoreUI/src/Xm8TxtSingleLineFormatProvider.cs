/*
 * Text format provider whose export writes only the document's first line. GetFirstLine measures
 * the document, selects all of its text, and splits it on CRLF or LF.
 */
using System;
using System.IO;
using Core.Sys;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Core.UI {
	public class Xm8TxtSingleLineFormatProvider : TxtFormatProvider {
		public override void Export([NotNull] RadDocument document, [NotNull] Stream output) {
			var data = GetFirstLine(document);
			// The writer is flushed but not disposed, so the output stream stays open for the
			// caller.
			var streamWriter = new StreamWriter(output);
			streamWriter.Write(data);
			streamWriter.Flush();
		}

		[NotNull]
		public string GetFirstLine([NotNull] RadDocument document) {
			document.EnsureDocumentMeasuredAndArranged();
			var documentSelection = new DocumentSelection(document);
			documentSelection.SelectAll();
			var allText = documentSelection.GetSelectedText();
			// Empty or whitespace-only text gives "". For example, "a\r\nb" gives "a", and Split
			// always returns at least one element.
			if (!String.IsNullOrWhiteSpace(allText)) {
				var lines = allText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
				//No lines? Shouldn't be. Ok just show the text.
				return lines.Length > 0 ? lines[0] : allText;
			}
			return "";
		}
	}
}
