// Written for the build from its callers: SLColumnInfo.Styles and SLColumnView.AddColumn (a data list column's
// styles) and 182's SmartList3/SmartListColumn/StateSmartListUI, which pass these styles to the columns they build.
// The members are the ones those callers name.
namespace Core.UI.Extended
{
    /// <summary>
    /// A style of a data list column; a column takes a list of them.
    /// </summary>
    public enum ColumnStyleEnum
    {
        None = 0,
        Hidden,
        AlwaysHidden,
        ReadOnly,
        Sortable,
        CanFilter,
        FilterCheckboxes,
        FilterIncludeSpace,
        BestFitWidth,
        NoFixedWidth,
        NoMove,
        NoResize,
        NoTextColumn,
        NoneStandard,
        OwnCellStyle,
        Center,
        Right,
        WordWrap,
        WrapText,
        IgnoreExport,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        Alignment_None,
        Alignment_Near,
        Almost_Flexible,
        Money,
        Key,
        AlwaysIncrementForBlanks,
        RightLine,
        // Named by 029 (Ixrerio.UI.Reporting's estimate list), which no version of the enum held; added at the end, no number moved.
        NoPrefCtl,
        XML
    }
}
