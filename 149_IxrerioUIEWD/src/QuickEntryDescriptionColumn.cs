/*
 * Renders the description column. Modify and summary rows show read-only text and edit in a text
 * box, the add row shows empty blocks, and note rows show the first plain-text line of the note's
 * rich text. Editing a modify row raises FocusChanged(true), and reading the value back raises
 * FocusChanged(false), so the two calls bracket each edit. Note descriptions are converted from
 * RTF to plain text by one shared static converter.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryDescriptionColumn : QuickEntryDataColumn
    {
        #region Constructors

        public QuickEntryDescriptionColumn()
        {
            // Editing starts from a click on the current cell.
            EditTriggers = GridViewEditTriggers.CurrentCellClick;
        }

        #endregion

        #region Method

        protected override FrameworkElement GetModifyRow(IQuickEntryModifyRow quickEntryModifyRow)
        {
            return GetBaseReadOnly(quickEntryModifyRow);
        }

        protected override FrameworkElement GetNoteRow(QuickEntryNoteRow noteRow)
        {
            var description = noteRow.Description;

            // The note's rich text is converted to plain text, so its text is shown without
            // formatting codes.
            var txt = _rtfConverter.Convert(description, typeof (string), null, null) as string;

            // Both Windows and Unix line endings split, so a note of "Roof\r\nWalls" shows just
            // "Roof".
            var lines = txt.Split(new[] {"\r\n", "\n"}, System.StringSplitOptions.None);

            var firstLine = lines.Length > 0 ? lines[0] : txt;

            // The block takes the column's desired width.
            var textBlock = new TextBlock
                                {
                                    Text = firstLine,
                                    Width = this.Width.DesiredValue,
                                };

                // Bold and underline come from the note row's flags, not from the RTF.
                if (noteRow.IsBold)
                {
                    textBlock.FontWeight = FontWeights.Bold;
                }

                if (noteRow.IsUnderline)
                {
                    textBlock.TextDecorations = TextDecorations.Underline;
                }

                return textBlock;
            
        }

        protected override FrameworkElement GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            return EmptyBlock;
        }

        protected override FrameworkElement GetAddRowEdit(QuickEntryAddRow quickEntryAddRow)
        {
            return EmptyBlock;
        }

        protected override FrameworkElement GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            // first make sure the we stop everything else so that if we have descriptions open elsewhere they stop (telerk diplay bug with resizing when on)
            if (FocusChanged != null)
            {
                this.FocusChanged(true);
            }

            // Only a PatternMatchingTextBox gets the 1024-character cap; otherwise a newly built
            // base editor is returned without one.
            var box = GetBaseEditTextBox(quickEntryModifyRow) as PatternMatchingTextBox; ;

            if (box == null)
            {
                return GetBaseEditTextBox(quickEntryModifyRow);
            }
            else
            {
                box.MaxLength = 1024;
                return box;
            }
        }

        public override object GetNewValueFromEditor(object editor)
        {
            // Closes the bracket opened in GetModifyRowEdit before the base reads the value.
            if (FocusChanged != null)
            {
                this.FocusChanged(false);
            }

            return base.GetNewValueFromEditor(editor);
        }

        protected override FrameworkElement GetSummaryRow(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            return GetBaseReadOnly(quickEntrySummaryRow);
        }

        protected override FrameworkElement GetSummaryRowEdit(QuickEntrySummaryRow quickEntrySummaryRow)
        {
            return GetBaseEditTextBox(quickEntrySummaryRow);
        }

        #endregion

        #region Private Static Fields

        /// <summary>
        /// Static, so every instance of the column shares one converter.
        /// </summary>
        private static FormatProviderConverter _rtfConverter =
            new FormatProviderConverter()
            {
                FromProvider = new Xm8RtfFormatProvider(),
                ToProvider = new TxtFormatProvider()
            };

        #endregion
    }
}
