/*
 * Declares shared UI types: enums that name controls, fields, grouping and view modes, event
 * delegates, two plain value-type records, and the IBaseGridData contract. Through IBaseGridData a
 * grid asks its data provider for the DataSet and views to show, for layout choices such as
 * detail, room and total columns, and for per-cell rules on editors, masks, options, colors and
 * deletion. Every enum but ChildWindowFlags is numbered implicitly from zero, so member order
 * fixes each value.
 */
using System;
using System.Windows.Forms;
using Core.UI;

namespace XV.UI {
    public enum ACVCondition {
        Excellent,
        Average,
        Fair
    }

    public enum ACVType {
        /// <summary>
        /// Shows the ACV Age field
        /// </summary>
        AgeOfStructure,

        /// <summary>
        /// Shows the ACV Percentage field
        /// </summary>
        Percentage
    }

    #region EventHandlers
    /// <summary>
    /// Every delegate here except AdditionItemNameChangedEventHandler passes plain EventArgs, so
    /// handlers learn nothing from the arguments and must read any changed state from the sender.
    /// </summary>
    public delegate void AdditionItemDeleteClickedEventHandler(object sender, EventArgs e);
    public delegate void AddRemoveAuxiliaryStructureClicked(object sender, EventArgs e);
    public delegate void AdditionItemNameChangedEventHandler(object sender, AdditionNameChangedEventArgs e);
    public delegate void AuxiliaryStructureListItemChangedEventHandler(object sender, EventArgs e);
    public delegate void AuxiliaryStructureTagChangedEventHandler(object sender, EventArgs e);
    public delegate void AuxiliaryStructureChangedEventHandler(object sender, EventArgs e);
    public delegate void AuxiliaryStructureCountItemChangedEventHandler(object sender, EventArgs e);
    public delegate void AuxiliaryStructuresControlChangedEventHandler(object sender, EventArgs e);
    #endregion

    /// <summary>
    /// As a struct it is copied whole on assignment or when passed, so editing a copy leaves the
    /// original unchanged; a default instance has null Name and StoryTag and zero YearBuilt and
    /// SqFt.
    /// </summary>
    public struct AdditionItemData {
        /// <summary>
        /// Name of the addition
        /// </summary>
        public string Name;

        /// <summary>
        /// Year the addition was built
        /// </summary>
        public int YearBuilt;

        /// <summary>
        /// Square footage of the addition
        /// </summary>
        public int SqFt;

        /// <summary>
        /// String holding the story tag of the addition
        /// </summary>
        public string StoryTag;
    }

    /// <summary>
    /// Value type whose default has null tag and description and an amount of 0.0.
    /// </summary>
    public struct CostBreakdown {
        public string tag;
        public string description;
        public double amount;
    }

    /// <summary>
    /// Each value is a distinct power of two, so flags combine with bitwise OR; for example
    /// ALLOW_VSCROLL | AUTO_CENTER is 5, and a single flag is tested with &amp;. No member is zero,
    /// so an empty set exists only as the cast value 0.
    /// </summary>
    [Flags]
    public enum ChildWindowFlags {
        ALLOW_VSCROLL = 1,
        ALLOW_HSCROLL = 2,
        AUTO_CENTER = 4,
        AUTO_SIZE = 8
    }

    /// <summary>
    /// Values run from Length 0 through BushelCapacity 4.
    /// </summary>
    public enum BuildingItemControlID {
        Length,
        Width,
        Diameter,
        Height,
        BushelCapacity,
    }

    /// <summary>
    /// Shares three names with BuildingItemControlID but not their numbers: Diameter is 1 here and
    /// 2 there, BushelCapacity 2 against 4, and only Height matches at 3, so a value cannot be cast
    /// from one enum to the other. None is zero and so the default.
    /// </summary>
    public enum DBCHDisabledControl {
        None,
        Diameter,
        BushelCapacity,
        Height
    }

    /// <summary>
    /// Numbered from PROFILE 0 to NUMBER_OF_UNITS 13; inserting a member shifts every later value.
    /// </summary>
    public enum StructureControlID {
        PROFILE,
        AVG_STORY_HEIGHT,
        FOUNDATION,
        BASEMENT_QUALITY,
        SUPPORTING_WALLS,
        HEIGHT,
        NUMBER_OF_WALLS,
        LOFT,
        YEAR_BUILT,
        UNFINISHED,
        FOUNDATION_SHAPE,
        NUMBER_OF_STORIES,
        STORY_HEIGHT,        
        NUMBER_OF_UNITS
    }

    /// <summary>
    /// Order must match the tabs on Worksheet/structure.aw
    /// </summary>
    public enum UseDimensionedBy {
        /// <summary>
        /// Each value is its tab index, so LengthWidth is the first tab at 0 and LengthWidthProfile
        /// the fifth at 4.
        /// </summary>
        LengthWidth,
        DiameterHeight,
        DiameterBushelCapacityHeight,
        HeightBushelCapacity,
        LengthWidthProfile
    }

    public enum UseItemControlID {
        Use,
        Quality,
        SquareFootage
    }

    /// <summary>
    /// None is 2, not 0, so an unset field of this type means Category.
    /// </summary>
    public enum SummaryGroupBy {
        Category,
        Phase,
        None,
        Trade,
        // Named by 097 (XV.UI.Residential: the finish grid groups its summary by room), which no version of the enum held; added at the end, no number moved.
        Room,
    }

    public enum GridViewType {
        Summary,
        Grouping
    }

    public interface IBaseGridData {
        System.Data.DataSet DataSet { get; }
        System.Data.DataView GroupedItemsView { get; }
        GridViewType ViewType { get; }

        bool ReadOnly { get; }
        int[] DetailColumns { get; }
        int[] RoomColumns { get; }
        bool HasRoomColumns { get; }
        int[] TotalColumns { get; }
        int FocusRowID { get; set; }
        SummaryGroupBy DefaultSummaryGroupBy { get; }
        bool DrawGroupExpandButton { get; }
        bool DrawRowButtonOnHeader { get; }
        bool EnableTotalUpdates { get; set; }
        bool PercentTotals { get; }
        GridDistribType DistributionType { get; set; }
        bool DoCustomDefaultRowAction { get; set; }
        string DescriptionColCaption { get; set; }
        string DescriptionColName { get; set; }
        string CatSelColName { get; set; }
        string CatSelColCaption { get; set; }
        bool ShowFooterForExpandedGroups { get; }
        bool GroupingExpanded { get; set; }
        bool UseGroupingCollapsible { get; set; }
        bool ShowRoomMenuIcon { get; }
        bool DontUpdateCurrentRow { get; set; }
        bool FilterDetailsAndTotals { get; set; }
        bool CalcDetailColumnMinWidth { get; }
        bool ShowProjectGroup { get; }
        event DataUpdateEventHandler StartDataUpdate;
        event DataUpdateEventHandler EndDataUpdate;

        bool ContainsRoom(int ordinal);
        void ChangeViewType(GridViewType newType);
        bool AllowSummaryGroupBy(SummaryGroupBy groupBy);
        void SummaryGroupByChanged(SummaryGroupBy newGroupBy);
        object GetDefaultValue(System.Data.DataRow row, System.Data.DataColumn column, string szVal);
        void UpdateShowAlways(System.Data.DataRow row);
        bool IsCellDisabled(System.Data.DataRow row, System.Data.DataColumn column);
        /// <summary>
        /// isEditorDisabled is passed by ref, so the caller must assign it before the call and the
        /// implementation may change it alongside the options it returns.
        /// </summary>
        GridCellOption[] GetCellOptions(System.Data.DataRow row, System.Data.DataColumn column, ref bool isEditorDisabled);
        bool HasCellOptions(System.Data.DataRow row, System.Data.DataColumn column);
        CellEditorType GetCellEditorType(System.Data.DataRow row, System.Data.DataColumn column);
        EditorMaskData GetEditorMask(System.Data.DataRow row, System.Data.DataColumn column);
        bool IsEditorValueValid(System.Data.DataRow row, System.Data.DataColumn column, string val, System.Data.DataColumn[] columns);
        object GetLastValidEditorValue(object val);
        /// <summary>
        /// Because seperatorAdded is out, every implementation must assign it on each return path.
        /// </summary>
        ContextMenu GetRoomHeaderMenu(System.Data.DataColumn column, System.Data.DataColumn[] columns, out bool seperatorAdded);
        ContextMenu GetDescriptionHeaderMenu();
        bool CanDeleteCell(System.Data.DataRow row, System.Data.DataColumn column);
        System.Drawing.Color GetCellTextColor(System.Data.DataRow row, System.Data.DataColumn column, System.Drawing.Color color);
        bool CallCustomEditor(System.Data.DataRow row, System.Data.DataColumn column);
        void SelectionChanged();
        /// <summary>
        /// msgShown is passed by ref, so a caller that reuses one variable across the rows of a
        /// multiple delete lets each call see and update what earlier calls set.
        /// </summary>
        bool CanDeleteOnRow(System.Data.DataRow row, bool partOfMultipleDelete, ref bool msgShown);
        void Refresh();
        void RefreshRow(System.Data.DataRow row, bool callBeginEndUpdate);
        string GetEditableGroupRowTotal(string groupRowText, bool formated);
        bool EditableGroupRowTotalChanged(string groupRowText, string newVal);
        GridColumnSettings SetGridColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gridColumn, System.Data.DataColumn dataColumn);
    }

}
