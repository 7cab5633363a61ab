// Stand-in for Telerik's RadRichTextBox: a plain WPF RichTextBox (as Ixrerio.UI.PrintLib's signature dialog (169) places
// it to show the licence text), with the members Core.UI.Extended's RtfEditorControl (028) calls. The document it shows
// (a RadDocument of the RTF stand-in) reads its text from the box, and its caret, selection and undo are the box's; its
// commands (RichTextBoxUI.cs) do their work on the box: the toggles run WPF's editing commands and report the
// selection's state, the clipboard commands, undo, redo and select all are the box's own, and the find dialog selects
// the next match in the box. Every command goes through OnCommandExecuting first (a keyboard paste too). Spell checking
// is only a flag: the spell checker and its dialog are plain stand-ins.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telerik.Windows.Controls.RichTextBoxUI.Dialogs;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.RichTextBoxCommands;

namespace Telerik.Windows.Controls
{
    /// <summary>A WPF RichTextBox with Telerik's document, commands and dialogs.</summary>
    public class RadRichTextBox : RichTextBox, IDocumentHost
    {
        public static readonly DependencyProperty IsSpellCheckingEnabledProperty =
            DependencyProperty.Register("IsSpellCheckingEnabled", typeof(bool), typeof(RadRichTextBox),
                new PropertyMetadata(true, (d, e) => ((RadRichTextBox)d).Commands?.ToggleSpellCheckingCommand.UpdateState()));

        private RadDocument _document;
        private bool _nativeCommand;

        public RadRichTextBox()
        {
            _document = new RadDocument { Box = this };
            Commands = new RichTextBoxCommands(this);
            SpellChecker = new DocumentSpellChecker();
            TextChanged += (sender, e) => OnDocumentContentChanged();
            SelectionChanged += (sender, e) => Commands?.UpdateToggleStates();
            CommandManager.AddPreviewExecutedHandler(this, OnPreviewExecuted);
        }

        /// <summary>The box's commands (null once the editor drops them).</summary>
        public RichTextBoxCommands Commands { get; set; }

        /// <summary>The document shown: setting one puts its paragraphs in the box.</summary>
        public new RadDocument Document
        {
            get { return _document; }
            set
            {
                RadDocument document = value ?? new RadDocument();
                var flow = new FlowDocument();
                var margin = document.SectionDefaultPageMargin;
                flow.PagePadding = new Thickness(margin.Left, margin.Top, margin.Right, margin.Bottom);
                foreach (string text in document.Paragraphs)
                    flow.Blocks.Add(new System.Windows.Documents.Paragraph(new Run(text)) { Margin = new Thickness(0, 0, 0, document.ParagraphDefaultSpacingAfter) });
                if (_document != document)
                    _document.Box = null;
                document.Box = this;
                _document = document;
                base.Document = flow;
            }
        }

        public ISpellChecker SpellChecker { get; set; }

        public ISpellCheckingDialog SpellCheckingDialog { get; set; }

        public IFindReplaceDialog FindReplaceDialog { get; set; }

        /// <summary>Whether spell checking is on (a flag: the stand-in marks no words).</summary>
        public bool IsSpellCheckingEnabled
        {
            get { return (bool)GetValue(IsSpellCheckingEnabledProperty); }
            set { SetValue(IsSpellCheckingEnabledProperty, value); }
        }

        /// <summary>Held: the stand-in shows no mini toolbar.</summary>
        public bool IsSelectionMiniToolBarEnabled { get; set; }

        /// <summary>Held: the box's font is the document's.</summary>
        public bool DocumentInheritsDefaultStyleSettings { get; set; }

        /// <summary>Raised after the text changes.</summary>
        public event EventHandler DocumentContentChanged;

        protected virtual void OnDocumentContentChanged()
        {
            DocumentContentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Called before each command runs; a handler that cancels it stops it.</summary>
        protected virtual void OnCommandExecuting(CommandExecutingEventArgs e)
        {
        }

        /// <summary>Inserts the text at the caret, in place of the selection.</summary>
        public void Insert(string text)
        {
            Selection.Text = text ?? string.Empty;
            CaretPosition = Selection.End;
        }

        /// <summary>Inserts the fragment's text at the caret, in place of the selection.</summary>
        public void InsertFragment(DocumentFragment fragment)
        {
            Insert(fragment.Text);
        }

        /// <summary>Deletes the selection, or else the character before (or after) the caret.</summary>
        public void Delete(bool deletePrevious)
        {
            if (!Selection.IsEmpty)
                Selection.Text = string.Empty;
            else
                (deletePrevious ? EditingCommands.Backspace : EditingCommands.Delete).Execute(null, this);
        }

        /// <summary>Shows the find-and-replace dialog over the box (made on first use).</summary>
        public void ShowFindReplaceDialog()
        {
            if (FindReplaceDialog == null)
                FindReplaceDialog = new FindReplaceDialog();
            FindReplaceDialog.Show(this);
        }

        /// <summary>Shows the spell-checking dialog, if the box has one.</summary>
        public void ShowSpellCheckingDialog()
        {
            SpellCheckingDialog?.Show(this);
        }

        /// <summary>Composes the box's parts: the stand-in has its providers, menu and dialogs built in.</summary>
        public void SatisfyImports()
        {
        }

        /// <summary>Runs the command if OnCommandExecuting lets it.</summary>
        internal bool CanRun(RichTextBoxCommandBase command, object parameter)
        {
            var e = new CommandExecutingEventArgs(command, parameter);
            OnCommandExecuting(e);
            return !e.Cancel;
        }

        /// <summary>Runs WPF's own command on the box (the paste command's work).</summary>
        internal void RunNative(RoutedCommand command)
        {
            _nativeCommand = true;
            try { command.Execute(null, this); }
            finally { _nativeCommand = false; }
        }

        // The document's side of the box: its paragraphs, caret, selection and undo are the WPF box's.
        IEnumerable<string> IDocumentHost.ReadParagraphs()
        {
            foreach (System.Windows.Documents.Block block in base.Document.Blocks)
                yield return new TextRange(block.ContentStart, block.ContentEnd).Text;
        }

        void IDocumentHost.MoveCaret(int step)
        {
            TextPointer next = CaretPosition.GetNextInsertionPosition(step < 0 ? LogicalDirection.Backward : LogicalDirection.Forward);
            if (next != null)
                CaretPosition = next;
        }

        void IDocumentHost.MoveCaretToStart() { CaretPosition = base.Document.ContentStart.GetInsertionPosition(LogicalDirection.Forward); }

        void IDocumentHost.MoveCaretToEnd() { CaretPosition = base.Document.ContentEnd.GetInsertionPosition(LogicalDirection.Backward); }

        object IDocumentHost.MarkCaret() { return CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward); }

        void IDocumentHost.SelectFrom(object mark) { Selection.Select((TextPointer)mark, CaretPosition); }

        bool IDocumentHost.IsSelectionEmpty { get { return Selection.IsEmpty; } }

        string IDocumentHost.SelectedText { get { return Selection.Text; } }

        /// <summary>A keyboard paste goes through the paste command, as Telerik's does.</summary>
        private void OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Paste && !_nativeCommand && Commands != null)
            {
                e.Handled = true;
                Commands.PasteCommand.Execute(e.Parameter);
            }
        }
    }
}
