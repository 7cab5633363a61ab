/*
 * Describes a column's number and names, its visible and sort positions, its sort order, auto or
 * fixed width, hidden state and field name.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    public interface IColumnDoc
    {
        int ColNum { get; set; }
        string ColName { get; set; }
        int VisibleIndex { get; set; }
        int SortIndex { get; set; }
        int SortOrder { get; set; }
        bool IsAutoWidth { get; set; }
        int Width { get; set; }
        bool Hidden { get; set; }
        bool NoneStandard { get; set; }
        string FieldName { get; set; }
        string DisplayName { get; set; }
    }
}
