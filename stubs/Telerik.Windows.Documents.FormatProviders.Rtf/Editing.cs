// More of the Telerik document stand-in, for the rich text box's stand-in (RadRichTextBox in Telerik.Windows.Controls)
// and Core.UI.Extended's RtfEditorControl (028): a document shown in a rich text box reads its paragraphs from the box,
// and its caret position, selection and undo history are the box's (the box is the document's IDocumentHost, so no
// WPF control type stands in the document's fields and the document loads where WPF does not, as under Mono); a
// fragment is a document's or a selection's text, inserted at the caret; ClipboardEx gives the clipboard's text as a
// document; the span colours and font, an element's parent and children, and the paragraph spacing and page margin
// the editor sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocument
    {
        private DocumentPosition _caretPosition;
        private Telerik.Windows.Documents.Selection.DocumentSelection _selection;

        /// <summary>The rich text box that shows the document (set by the box), or null.</summary>
        internal IDocumentHost Box { get; set; }

        /// <summary>The space after each paragraph, applied when the document is shown in a box.</summary>
        public double ParagraphDefaultSpacingAfter { get; set; } = 12;

        /// <summary>The page margin of the sections, applied as the shown document's page padding.</summary>
        public Telerik.Windows.Documents.Layout.Padding SectionDefaultPageMargin { get; set; }

        /// <summary>The caret: the box's caret once the document is shown.</summary>
        public DocumentPosition CaretPosition { get { return _caretPosition ?? (_caretPosition = new DocumentPosition(this)); } }

        /// <summary>The selection: the box's selection once the document is shown.</summary>
        public Telerik.Windows.Documents.Selection.DocumentSelection Selection
        {
            get { return _selection ?? (_selection = new Telerik.Windows.Documents.Selection.DocumentSelection(this)); }
        }

        /// <summary>What can be undone and redone: the box's undo stack.</summary>
        public DocumentHistory History { get { return new DocumentHistory(this); } }
    }

    /// <summary>What a rich text box does for the document it shows.</summary>
    internal interface IDocumentHost
    {
        /// <summary>The text of each paragraph of the box.</summary>
        IEnumerable<string> ReadParagraphs();

        /// <summary>Moves the caret one position forward (1) or back (-1).</summary>
        void MoveCaret(int step);

        void MoveCaretToStart();

        void MoveCaretToEnd();

        /// <summary>A mark of where the caret stands.</summary>
        object MarkCaret();

        /// <summary>Selects from the mark to the caret.</summary>
        void SelectFrom(object mark);

        bool IsSelectionEmpty { get; }

        string SelectedText { get; }

        bool CanUndo { get; }

        bool CanRedo { get; }
    }

    /// <summary>What can be undone and redone in a document.</summary>
    public class DocumentHistory
    {
        private readonly RadDocument _document;

        internal DocumentHistory(RadDocument document) { _document = document; }

        public bool CanUndo { get { return _document.Box != null && _document.Box.CanUndo; } }
        public bool CanRedo { get { return _document.Box != null && _document.Box.CanRedo; } }
    }

    public abstract partial class DocumentElement
    {
        /// <summary>The element that holds this one.</summary>
        public DocumentElement Parent { get; set; }

        /// <summary>The element's children (a section's blocks, a paragraph's inlines).</summary>
        public IList Children { get { return GetChildren(); } }

        internal virtual IList GetChildren() { return new DocumentElement[0]; }
    }

    public partial class Paragraph
    {
        /// <summary>The paragraph's inlines of the type.</summary>
        public IEnumerable<T> EnumerateChildrenOfType<T>() where T : DocumentElement { return Inlines.OfType<T>(); }

        internal override IList GetChildren() { return Inlines; }
    }

    public partial class Section
    {
        internal override IList GetChildren() { return Blocks; }
    }

    /// <summary>A piece of a document (a whole document or a selection's text) to insert at the caret.</summary>
    public class DocumentFragment
    {
        /// <summary>The whole document: its paragraphs, each ended by a paragraph break.</summary>
        public DocumentFragment(RadDocument document)
        {
            Text = string.Concat(document.Paragraphs.Select(p => p + Environment.NewLine));
        }

        /// <summary>The selected text.</summary>
        public DocumentFragment(Telerik.Windows.Documents.Selection.DocumentSelection selection)
        {
            Text = selection.GetSelectedText();
        }

        /// <summary>The text the fragment inserts.</summary>
        internal string Text { get; }

        /// <summary>The fragment as a document of its paragraphs.</summary>
        public RadDocument ToDocument()
        {
            return new RadDocument(Text.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None).ToList());
        }
    }

    public partial class Span
    {
        public Color ForeColor { get; set; } = Colors.Black;
        public Color HighlightColor { get; set; } = Colors.Transparent;
        public FontFamily FontFamily { get; set; }
    }
}

namespace Telerik.Windows.Documents
{
    /// <summary>A position in a document: a shown document's caret position is the box's caret.</summary>
    public class DocumentPosition
    {
        private readonly RadDocument _document;

        internal DocumentPosition(RadDocument document) { _document = document; }

        public void MoveToPrevious() { _document.Box.MoveCaret(-1); }

        public void MoveToNext() { _document.Box.MoveCaret(1); }

        public void MoveToFirstPositionInDocument() { _document.Box.MoveCaretToStart(); }

        public void MoveToLastPositionInDocument() { _document.Box.MoveCaretToEnd(); }
    }
}

namespace Telerik.Windows.Documents.Selection
{
    public partial class DocumentSelection
    {
        private object _anchor;

        /// <summary>True when nothing is selected in the box.</summary>
        public bool IsEmpty { get { return Box.IsSelectionEmpty; } }

        /// <summary>Starts the box's selection at its caret (nothing is selected yet).</summary>
        public void SetSelectionStart(DocumentPosition position)
        {
            _all = false;
            _anchor = Box.MarkCaret();
            Box.SelectFrom(_anchor);
        }

        /// <summary>Selects from the start set last to the position (a shown document's position is the caret).</summary>
        public void AddSelectionEnd(DocumentPosition position)
        {
            Box.SelectFrom(_anchor ?? Box.MarkCaret());
        }

        private IDocumentHost Box { get { return _document.Box; } }

        private string GetRangeText() { return Box != null ? Box.SelectedText : string.Empty; }
    }
}

namespace Telerik.Windows.Documents.Base
{
    /// <summary>The clipboard as documents.</summary>
    public static class ClipboardEx
    {
        /// <summary>The clipboard's text as a document fragment, or null when it holds no text.</summary>
        public static DocumentFragment GetDocument()
        {
            if (!Clipboard.ContainsText())
                return null;
            return new DocumentFragment(new RadDocument(Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList()));
        }
    }
}

namespace Telerik.Windows.Documents.Layout
{
    public partial struct Padding
    {
        /// <summary>The same space on all four sides.</summary>
        public Padding(int all) : this(all, all, all, all) { }
    }
}
