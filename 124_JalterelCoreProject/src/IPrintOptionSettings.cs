/*
 * Print settings: a collection of selection descriptions plus letterhead paper type, report name,
 * orientation, culture, and flags for notes, line numbers, table of contents and splitting items.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface IPrintOptionSelection
    {
        string Desc { get; set; }
    }

    public interface IPrintOptionSettings : ICollectionDoc<IPrintOptionSelection>
    {
        LetterHeadEnum PaperTypeSetting { get; set; }
        string ReportName { get; set; }
        /// <summary>
        /// Being a bool, it can express only two orientations.
        /// </summary>
        bool ReportOrientation { get; set; }
        bool ExcludeLineItemNote { get; set; }
        bool ExcludeInternalNotes { get; set; }
        string PrintCulture { get; set; }
        bool ExcludeLineNumbers { get; set; }
        bool IncludeTOC { get; set; }
        bool PTIncludeLINotes { get; set; }
        bool PTIncludeSystemNotes { get; set; }
        bool PTIncludeInternalNotes { get; set; }
        bool PTIncludeLineNumbers { get; set; }
        bool SplitRemoveAndReplaceItems { get; set; }
        bool UseFullFilter { get; set; }
    }
}
