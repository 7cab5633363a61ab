/*
 * A collection of column docs that also stores the sort column and its direction.
 */
using Sketch.CoreEnumerations;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface IColumnsDoc : ICollectionDoc<IColumnDoc>
    {
        SortDirectionEnum SortDirection { get; set; }
        int SortColumn { get; set; }
    }
}
