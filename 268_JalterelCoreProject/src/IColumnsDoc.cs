/*
 * Column collection of a view, plus the grid's sort direction and sort column.
 */
namespace Jalterel.Core.Project
{
    using Jalterel.Core.Pricelist;

    public interface IColumnsDoc : ICollectionDoc<IColumnDoc>
    {
        SortDirectionEnum SortDirection { get; set; }
        int SortColumn { get; set; }
    }
}
