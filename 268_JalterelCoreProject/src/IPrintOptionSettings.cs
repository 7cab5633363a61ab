using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// Collection of print selections plus report-wide print flags.
    /// </summary>
    public interface IPrintOptionSettings : ICollectionDoc<IPrintOptionSelection>
    {
        // Gets or sets a value indicating paper option selection.
        LetterHeadEnum PaperTypeSetting { get; set; }

        // Gets or sets ReportName
        string ReportName { get; set; }

        // Gets or sets a value indicating whether the report is Landscape or not.
        // true if the report is Landscape, false if the report is Portrait
        bool ReportOrientation { get; set; }

        // Gets or sets a value indicating whether to not print line item notes.
        bool ExcludeLineItemNote { get; set; }

        // Gets or sets a value indicating whether to not print internal notes.
        bool ExcludeInternalNotes { get; set; }

        // Gets or sets the Print Culture.
        string PrintCulture { get; set; }

        // Gets or sets a value indicating whether to not print line items numbers.
        bool ExcludeLineNumbers { get; set; }

        // Gets or sets a value indicating whether or not to include the Table of Contents.
        bool IncludeTOC { get; set; }

        // Gets or sets a value indicating whether the Payment Tracker should print Line Item Notes.
        bool PTIncludeLINotes { get; set; }

        // Gets or sets a value indicating whether the Payment Tracker should print System Notes.
        bool PTIncludeSystemNotes { get; set; }

        // Gets or sets a value indicating whether the Payment Tracker should print Internal Notes.
        bool PTIncludeInternalNotes { get; set; }

        // Gets or sets a value indicating whether the Payment Tracker should print Line item numbers.
        bool PTIncludeLineNumbers { get; set; }

        // Gets or sets a value indicating whether the Payment Tracker should print R&R and Install-Only line items separately.
        bool SplitRemoveAndReplaceItems { get; set; }

        // Gets or sets a value indicating whether to use the full filter
        bool UseFullFilter { get; set; }

    }
}
