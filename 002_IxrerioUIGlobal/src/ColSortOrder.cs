namespace Ixrerio.UI.Global
{
    /// <summary>
    /// The values of a saved grid column's sort order (Core.Data's ColumnDoc.SortOrder, an int), as
    /// Xm8ControlContainsGrid.LoadGridState reads them; written for this project: its one user names it and no part
    /// declares it (nothing in the tree writes a sort order, so the numbering is this file's).
    /// </summary>
    internal static class ColSortOrder
    {
        public const int None = 0;
        public const int Asc = 1;
        public const int Desc = 2;
    }
}
