/*
 * Saved layout for a summary matrix: a version, view enums, get-only smart list and grouping
 * filter children, docking layouts as byte arrays, popup size and state, and a search pad flag.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISummaryMatrixStateDoc
    {
        VersionEnum Version { get; set; }
        ViewState CurrentViewEnum { get; set; }
        LineItemViewState CurrentLineItemView { get; set; }
        ISmartListsDoc SmartListsDoc { get; }
        IGroupingFilterStateDoc GroupingFilterDoc { get; }
        /// <summary>
        /// The docking members are opaque byte arrays with no format fixed here, and null is not
        /// ruled out by the type.
        /// </summary>
        byte[] ItemDocking { get; set; }
        byte[] ContentItemDocking { get; set; }
        bool IsContentDockingView { get; set; }
        byte[] BSCDocking { get; set; }
        byte[] SPTDocking { get; set; }
        byte[] MarkupDocking { get; set; }
        byte[] LabSumDocking { get; set; }
        /// <summary>
        /// Width, height and state are plain ints with no range checks here.
        /// </summary>
        int EditGroupingPopupWidth { get; set; }
        int EditGroupingPopupHeight { get; set; }
        int EditGroupingPopupState { get; set; }
        bool IsSearchPadHidden { get; set; }
    }
}
