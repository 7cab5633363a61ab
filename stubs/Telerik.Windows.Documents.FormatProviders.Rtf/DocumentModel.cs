// More of the Telerik document stand-in, for Core.UI (109)'s Xm8RtfFormatProvider, Xm8RtfDataProvider and
// Xm8TxtSingleLineFormatProvider: the document's paragraphs as Paragraph elements holding one plain Span
// each, the RTF and plain-text providers' stream forms (Import reads the text, Export writes it back as
// plain RTF or text) and RtfException (the RTF data provider that binds a provider to a rich text box stands beside
// the box, in the Telerik.Windows.Controls stand-in). Both providers
// are IDocumentFormatProviders (their byte forms go through the stream forms; Telerik declares the interface in
// Telerik.Windows.Documents, whose stand-in forwards it here, for 149's quick-entry description column).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Telerik.Windows.Documents.FormatProviders.Rtf.Exceptions;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocument
    {
        public RadDocument() : this(new List<string>()) { }

        /// <summary>True when the document holds no text.</summary>
        public bool IsEmpty { get { return Paragraphs.All(string.IsNullOrEmpty); } }

        /// <summary>The paragraphs as elements (only Paragraph and Span are held).</summary>
        public IEnumerable<T> EnumerateChildrenOfType<T>() where T : DocumentElement
        {
            foreach (var text in Paragraphs)
            {
                var paragraph = new Paragraph();
                paragraph.Inlines.Add(new Span { Text = text });
                if (paragraph is T) yield return (T)(DocumentElement)paragraph;
                foreach (var inline in paragraph.Inlines.OfType<T>()) yield return inline;
            }
        }

        /// <summary>Layout is not computed by the stand-in.</summary>
        public void EnsureDocumentMeasuredAndArranged() { }

        internal string GetText() { return string.Join(Environment.NewLine, Paragraphs); }
    }

    /// <summary>An element of a document.</summary>
    public abstract partial class DocumentElement { }

    /// <summary>A paragraph: its inlines, its left indent and its alignment.</summary>
    public partial class Paragraph : Block
    {
        public List<Inline> Inlines { get; } = new List<Inline>();
        public double LeftIndent { get; set; }
        public Telerik.Windows.Documents.Layout.RadTextAlignment TextAlignment { get; set; }
    }

    /// <summary>An element inside a paragraph.</summary>
    public abstract class Inline : DocumentElement { }

    /// <summary>A run of text with its font settings.</summary>
    public partial class Span : Inline
    {
        public Span() { }
        public Span(string text) { Text = text ?? string.Empty; }

        public string Text { get; set; } = string.Empty;
        public double FontSize { get; set; } = 12;
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public FontStyle FontStyle { get; set; } = FontStyles.Normal;
        public IUnderlineUIDecorationProvider UnderlineDecoration { get; set; } = UnderlineTypes.None;
    }

    /// <summary>An image in the text (the RTF stand-in never fills one; the PDF stand-in does not draw it).</summary>
    public class ImageInline : Inline
    {
        public ImageInline() { }

        /// <summary>An image read from the stream, shown at the size, of the given file kind ("jpg", "png", ...).</summary>
        public ImageInline(Stream imageSource, Size size, string extension)
        {
            ImageSource = imageSource;
            Size = size;
            Extension = extension;
        }

        public Stream ImageSource { get; private set; }
        public Size Size { get; set; }
        public string Extension { get; private set; }
    }

    /// <summary>A floating image (never filled by the stand-in).</summary>
    public class FloatingImageBlock : Inline { }

    /// <summary>An annotation marker (never filled by the stand-in).</summary>
    public abstract class AnnotationMarkerBase : Inline { }
}

namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    /// <summary>Draws an underline.</summary>
    public interface IUnderlineUIDecorationProvider { }

    /// <summary>The underline kinds.</summary>
    public static class UnderlineTypes
    {
        private sealed class Provider : IUnderlineUIDecorationProvider { }

        public static readonly IUnderlineUIDecorationProvider None = new Provider();
        public static readonly IUnderlineUIDecorationProvider Line = new Provider();
    }
}

namespace Telerik.Windows.Documents.Selection
{
    /// <summary>A selection in a document: the whole text, or the selection of the box that shows it.</summary>
    public partial class DocumentSelection
    {
        private readonly RadDocument _document;
        private bool _all;

        public DocumentSelection(RadDocument document) { _document = document; }

        public void SelectAll() { _all = true; }

        public string GetSelectedText() { return _all ? _document.GetText() : GetRangeText(); }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Rtf.Exceptions
{
    /// <summary>An RTF text that cannot be read.</summary>
    public class RtfException : Exception
    {
        public RtfException() { }
        public RtfException(string message) : base(message) { }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Rtf
{
    public partial class RtfFormatProvider : Telerik.Windows.Documents.FormatProviders.IDocumentFormatProvider
    {
        public RadDocument Import(byte[] input) { return Import(new MemoryStream(input)); }
        public byte[] Export(RadDocument document) { var output = new MemoryStream(); Export(document, output); return output.ToArray(); }

        /// <summary>Reads the stream as RTF text (UTF-8 or ASCII).</summary>
        public virtual RadDocument Import(Stream input)
        {
            return Import(new StreamReader(input, Encoding.UTF8).ReadToEnd());
        }

        /// <summary>Writes the document's paragraphs as plain RTF.</summary>
        public virtual void Export(RadDocument document, Stream output)
        {
            var rtf = new StringBuilder("{\\rtf1 ");
            foreach (var paragraph in document.Paragraphs)
            {
                foreach (var c in paragraph)
                {
                    if (c == '\\' || c == '{' || c == '}') rtf.Append('\\');
                    if (c <= 127) rtf.Append(c); else rtf.Append("\\u" + (int)c + "?");
                }
                rtf.Append("\\par ");
            }
            rtf.Append('}');
            var bytes = Encoding.UTF8.GetBytes(rtf.ToString());
            output.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Txt
{
    /// <summary>Reads and writes a document as plain text, one line a paragraph.</summary>
    public class TxtFormatProvider : Telerik.Windows.Documents.FormatProviders.IDocumentFormatProvider
    {
        public RadDocument Import(byte[] input) { return Import(new MemoryStream(input)); }
        byte[] Telerik.Windows.Documents.FormatProviders.IDocumentFormatProvider.Export(RadDocument document) { var output = new MemoryStream(); Export(document, output); return output.ToArray(); }

        /// <summary>The document's text, as the stream form writes it.</summary>
        public string Export(RadDocument document) { var output = new MemoryStream(); Export(document, output); return Encoding.UTF8.GetString(output.ToArray()); }

        public virtual RadDocument Import(Stream input)
        {
            var text = new StreamReader(input, Encoding.UTF8).ReadToEnd();
            return new RadDocument(text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList());
        }

        public virtual void Export(RadDocument document, Stream output)
        {
            var writer = new StreamWriter(output);
            writer.Write(document.GetText());
            writer.Flush();
        }
    }
}
