namespace Core.UI.WinForms
{
    /// <summary>
    /// Identifies what extended options there are that we can refer to 
    /// </summary>
    public enum OptionEnum
    {
        Search,

        Duplicate,

        Cut,

        Copy,

        Paste,

        Count,

        SelectAll,

        Refresh,

        ResetToSLDefaults,

        PrintSmartList,

        PrintPreview,

        SendTo,

        Excel,

        OtherOptions,        

        /// <summary>
        /// number of enum definitions just always put this last
        /// </summary>
        count,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        MultiSelect,
        ExtendedSelect,
        AllowMiscAdd,
        CheckBoxes,
        Columns,
        ExportRowsAsText,
        PrintSmart,
        PrintSmartTable,
        // Named by 029 (Ixrerio.UI.Reporting's estimate list), which no version of the enum held; added at the end, no number moved.
        AddCol,
        CustomSearch,
        RemCol,
        CommonView,
        // Named by 132 (Ixrerio.UI.ThirdParty), which no version of the enum held; added at the end, no number moved.
        FilterOption,
        ColumnFilterOption,
        AutoSelectOne,
        AutoUpdate,
        AutoWidth,
        ShowColumnFooter,
        FilterRow,
        GroupBy,
        RECALC,
        SAVE_COL
    }
}
