using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Per-tab state for a summary list.
    /// </summary>
    public interface ISummaryListStateDoc
    {
        //Used to store a state for each tab because we cannot save multiple doc when closing multiple summaries tab at once.
        //Need to do this because we have multiple groupBy option
        GroupBy GroupByEnum { get; set; }

        //when groupBy is enabled, it will show or hide the group footer
        bool ShowGroupFooter { get; set; }
        /// <summary>
        /// Getter-only smart list for this tab.
        /// </summary>
        ISmartListDoc SLDoc { get; }
        SummaryListType InSketch { get; set; }
    }
}
