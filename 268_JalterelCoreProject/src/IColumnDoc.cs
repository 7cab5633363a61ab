namespace Jalterel.Core.Project
{
    public interface IColumnDoc
    {
        int ColNum { get; set; }
        string ColName { get; set; }  //This is the column name defined in IRColId.cs file in vlib project
        int VisibleIndex { get; set; }  //Order in the grid
        /// <summary>
        /// SortIndex 0 means unsorted; 1, 2 and so on give the sort priority, for example 1 sorts
        /// before 2.
        /// </summary>
        int SortIndex { get; set; }  //Order in sorting, not zero-based. 0 base is not sorted, 1 base is sorted first, 2 base is sorted second, etc.
        /// <summary>
        /// SortOrder 0 is descending and 1 is ascending.
        /// </summary>
        int SortOrder { get; set; }     //0 = descending ("decreasing"), 1 = ascending ("increasing")
        bool IsAutoWidth { get; set; }
        int Width { get; set; }
        bool Hidden { get; set; }
        bool NoneStandard { get; set; }

        string FieldName { get; set; }
        string DisplayName { get; set; }
    }
}
