/*
 * Groups a project's option sets into get-only child setting objects and adds a few display flags.
 * Callers change the settings through those children and cannot replace them.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IProjectSetting
    {
        IPrintOptionSettings PrintOpts { get; }
        ISketchOptSettings SktOpts { get; }
        IImageOptsSetting ImageOpts { get; }
        ILINPrefixSetting LinPrefixOpts { get; }
        ICoverageTypeSetting CoverageTypes { get; }
        IPrintCategoriesSetting PrintCategories { get; }
        IPrintActivitySettings PrintActivities { get; }
        IPrintFilterSettings PrintFilters { get; }
        IDocumentMergeListsDoc MergeLists { get; }
        /// <summary>
        /// These three flags are nullable bools, so null is a third state apart from false.
        /// AccumulateRemovalWithCategory below is a plain bool and has no such state.
        /// </summary>
        bool? ShowAttachments { get; set; }
        bool? ShowInspectionLink { get; set; }
        bool? ShowRealTimeInspectionToolTip { get; set; }
        bool AccumulateRemovalWithCategory { get; set; }
    }
}
